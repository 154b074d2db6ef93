/*
 * Turns a DesktopShortcut data object into an offering that installs by placing a .lnk file on the
 * user's desktop through the Windows Script Host shortcut object. It reports the offering as
 * installed when that file exists. Install builds the path with GetShortcutPath, caches the icon
 * in a local Icons folder, then sets target and description, saves, and records date and status.
 * Any exception reaching its outer handler is logged and marks the offering as failed.
 * UpdateInstallationStatus looks for the same file name and reads its creation time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PelteVel.PCImage.Models.PCImageServices;
using System.Net;
using System.IO;
using PelteVel.PCImage.Common;

namespace PelteVel.PCImage.Models
{
    public sealed class DesktopShortcutOffering : Offering
    {
        /// <summary>
        /// Source of the target, name, description and icon; the base class receives the same
        /// object.
        /// </summary>
        private readonly DesktopShortcut desktopShortcut;

        /// <summary>
        /// Resolved on every access from the current user's desktop folder. It may be empty, which
        /// GetShortcutPath maps to the working directory.
        /// </summary>
        public static string ShortcutDirectory
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            }
        }

        public string TargetPath
        {
            get { return this.desktopShortcut.TargetPath; }
        }

        public string TargetName
        {
            get { return this.desktopShortcut.ShortName; }
        }

        public string TargetDescription
        {
            get { return this.desktopShortcut.ShortDescription; }
        }
        
        /// <summary>
        /// Creates a desktop shortcut to a web link
        /// </summary>
        /// <param name="isSilentInstall"></param>
        /// <returns>returns true if the desktop shortcut was create else false</returns>
        public override bool Install(bool isSilentInstall)
        {
            try
            {
                IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();
                // Throws if the name escapes the desktop folder; the outer catch turns that into a
                // failed install.
                string path = GetShortcutPath(TargetName);
                IWshRuntimeLibrary.IWshShortcut shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(path);

                string appDirectory;

                // Icons are cached in a data folder. When CreateDataPath yields null, the shortcut
                // keeps its default icon.
                Utility.CreateDataPath("Icons", out appDirectory);

                if (appDirectory != null)
                {
                    // The cache file is named after the last segment of IconPath, so two icons
                    // with the same file name share one cached file.
                    string shortcutIconPath = Path.Combine(appDirectory, Path.GetFileName(IconPath));
                    if (!File.Exists(shortcutIconPath))
                    {
                        // Only download the icon if we don't already have it cached locally.
                        WebClient client = new WebClient();
                        try
                        {
                            client.DownloadFile(IconPath, shortcutIconPath);
                        }
                        catch (Exception fileDownloadException)
                        {
                            // A failed download is logged but does not stop the install.
                            // IconLocation is still set to the cache path, which may not exist.
                            this.LogException(fileDownloadException);
                        }
                        finally
                        {
                            client.Dispose();
                        }

                    }

                    shortcut.IconLocation = shortcutIconPath;
                }

                if (shortcut != null)
                {
                    shortcut.TargetPath = TargetPath;
                    shortcut.Description = TargetDescription;
                    shortcut.Save();

                    // Date and status are set only after Save returns, so a save error leaves the
                    // offering marked failed by the catch below.
                    InstallationDate = DateTime.Now;
                    OfferingStatus = InstallationStatus.AppearsInstalled;
                    DesktopShortcutOffering.LogSuccessfulResult(this.DefaultName);
                    return true;
                }
                else
                {
                    OfferingStatus = InstallationStatus.IntallationFailed; // InstallationFailed
                    return false;
                }
            }
            catch (Exception ex)
            {
                OfferingStatus = InstallationStatus.IntallationFailed; // InstallationFailed
                LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Gets the shortcut file creation date
        /// </summary>
        /// <returns>returns the system infered Installation Status</returns> 
        public override InstallationStatus UpdateInstallationStatus()
        {
            // Builds the same file name as GetShortcutPath but without the desktop-folder check.
            // The file's creation time becomes the installation date.
            if (!String.IsNullOrEmpty(ShortcutDirectory) && !String.IsNullOrEmpty(TargetName) && File.Exists(Path.ChangeExtension(Path.Combine(ShortcutDirectory, TargetName), ".lnk")))
            {
                InstallationDate = File.GetCreationTime(Path.ChangeExtension(Path.Combine(ShortcutDirectory, TargetName), ".lnk"));
                OfferingStatus = InstallationStatus.AppearsInstalled;
                return this.OfferingStatus;
            }
            else
            {
                OfferingStatus = InstallationStatus.NotInstalled;
                return this.OfferingStatus;
            }
        }

        private static string GetShortcutPath(string targetName)
        {
            string baseDirectory = Path.GetFullPath(String.IsNullOrEmpty(ShortcutDirectory) ? "." : ShortcutDirectory);
            // The trailing separator keeps a sibling folder such as Desktop2 from passing the
            // prefix test.
            string basePrefix = baseDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseDirectory : baseDirectory + Path.DirectorySeparatorChar;
            // ChangeExtension replaces any existing extension, so a name like "Site.com" becomes
            // Site.lnk.
            string path = Path.GetFullPath(Path.ChangeExtension(Path.Combine(baseDirectory, targetName), ".lnk"));
            if (!path.StartsWith(basePrefix, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException("The shortcut name resolves to a location outside the desktop folder.");
            }
            return path;
        }

        /// <summary>
        /// Builds the error text plus analytics data holding FeedbackOfferingId and the stack
        /// trace, and passes both to Logging.WriteLogEntry.
        /// </summary>
        private void LogException(Exception ex)
        {
            StringBuilder logComment = new StringBuilder();
            logComment.Append("The installation for the ");
            logComment.Append(DefaultName);
            logComment.Append(" shortcut threw an exception: ");
            logComment.Append(ex.Message);
            logComment.Append("\r\nShortcut Name: ");
            logComment.Append(TargetName);
            logComment.Append("\r\nShortcut Target: ");
            logComment.Append(TargetPath);

            Dictionary<string, object> analyticsData = new Dictionary<string, object>
            {
                    { "FeedbackOfferingId", this.FeedbackOfferingId },
                    { "Stack Trace", ex.StackTrace }
            };

            Logging.WriteLogEntry(logComment.ToString(), System.Diagnostics.TraceEventType.Error,analyticsData);
        }

        /// <summary>
        /// Write a successful installation of the given desktop shortcut to the PC Image log.
        /// </summary>
        /// <param name="desktopShortcutName">The name of the desktop shortcut which was successfully created.</param>
        private static void LogSuccessfulResult(string desktopShortcutName)
        {
            StringBuilder logComment = new StringBuilder();
            logComment.Append(desktopShortcutName);
            logComment.Append(" has been installed successfully.");

            Logging.WriteLogEntry(logComment.ToString(), System.Diagnostics.TraceEventType.Information);
        }

        private string IconPath
        {
            get { return this.desktopShortcut.IconPath; }
        }

        public DesktopShortcutOffering(DesktopShortcut offering)
            : base(offering)
        {
            this.desktopShortcut = offering;
        }
    }
}
