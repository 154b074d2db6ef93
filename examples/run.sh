#!/usr/bin/env bash
# Builds the example and its sample archive (a zip holding a tiny installer), then runs the example on it.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build Example/Example.csproj -c Release -nologo -v q
mkdir -p obj/sample
mcs -nologo -out:obj/sample/setup.exe SampleInstaller.cs
rm -f obj/sample.zip
(cd obj/sample && zip -q ../sample.zip setup.exe)
# Run from obj/: Mono has no Favorites folder, so the favourite's .url file is written to the current folder.
cd obj && mono ../Example/bin/Release/net48/Example.exe sample.zip
