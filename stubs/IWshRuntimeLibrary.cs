// Stand-in for IWshRuntimeLibrary, the COM interop of the Windows Script Host shell, which Linux does
// not have. A shortcut is saved as plain text (not the binary .lnk format): its target, description
// and icon location, one per line, under [Shortcut].
using System.IO;

namespace IWshRuntimeLibrary
{
    public interface WshShell
    {
        object CreateShortcut(string pathLink);
    }

    public interface IWshShortcut
    {
        string TargetPath { get; set; }

        string Description { get; set; }

        string IconLocation { get; set; }

        void Save();
    }

    public class WshShellClass : WshShell
    {
        public object CreateShortcut(string pathLink)
        {
            // Takes any path; WSH rejects one not ending in .lnk or .url.
            return new WshShortcut(pathLink);
        }
    }

    internal sealed class WshShortcut : IWshShortcut
    {
        private readonly string pathLink;

        internal WshShortcut(string pathLink)
        {
            this.pathLink = pathLink;
        }

        public string TargetPath { get; set; }

        public string Description { get; set; }

        public string IconLocation { get; set; }

        public void Save()
        {
            File.WriteAllLines(pathLink, new[]
            {
                "[Shortcut]",
                "TargetPath=" + TargetPath,
                "Description=" + Description,
                "IconLocation=" + IconLocation
            });
        }
    }
}
