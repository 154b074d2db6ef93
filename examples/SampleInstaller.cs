// The sample archive's installer: registers the sample application under the registry's Uninstall
// key, as a real installer would, and exits 0.
using System;
using Microsoft.Win32;

internal static class SampleInstaller
{
    private static int Main()
    {
        using (var key = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\PelteVelSampleApp"))
        {
            key.SetValue("DisplayName", "PelteVel Sample App");
            key.SetValue("DisplayVersion", "1.0.0");
            key.SetValue("InstallDate", DateTime.Today.ToString("yyyyMMdd"));
        }

        return 0;
    }
}
