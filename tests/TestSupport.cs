/*
 * Helpers shared by the tests: unique names and temp folders, a polling wait, executable shell
 * scripts, zip archives and removal of uninstall registry keys under the current user. TestApp
 * pairs a generated Product with an ApplicationOffering, creates that offering's download folder
 * and deletes it on Dispose. LogRecorder subscribes to Logging.LogEntryWritten while it is open
 * and filters the captured entries by severity and offering id.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using PelteVel.PCImage.Common;
using PelteVel.PCImage.Models;
using PelteVel.PCImage.Models.PCImageServices;

namespace PelteVel.PCImage.Models.Tests
{
    internal static class TestSupport
    {
        public const string UninstallPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";

        public static string NewName(string prefix)
        {
            // Appends the first 8 of the 32 hex digits a GUID gives in N format, so the prefix app
            // becomes app followed by 8 hex characters.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        public static string NewTempFolder()
        {
            var path = Path.Combine(Path.GetTempPath(), NewName("pcimage-"));
            Directory.CreateDirectory(path);
            return path;
        }

        public static bool WaitFor(Func<bool> condition)
        {
            // The condition is checked before the deadline, so one that is already true returns at
            // once; otherwise it is polled every 20 ms, and the method returns false once 30
            // seconds have passed.
            var until = DateTime.Now.AddSeconds(30);
            while (!condition())
            {
                if (DateTime.Now > until)
                {
                    return false;
                }

                Thread.Sleep(20);
            }

            return true;
        }

        /// <summary>Writes an executable shell script.</summary>
        public static string WriteScript(string path, string body)
        {
            File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            // chmod runs to completion before returning, so the script can be executed as soon as
            // the caller has the path; the path is quoted to allow spaces.
            Process.Start(new ProcessStartInfo("chmod", "+x \"" + path + "\"") { UseShellExecute = false }).WaitForExit();
            return path;
        }

        /// <summary>Writes a zip archive holding the named entries, each with a line of text.</summary>
        public static string WriteZip(string path, params string[] entryNames)
        {
            using (var archive = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                foreach (var name in entryNames)
                {
                    using (var writer = new StreamWriter(archive.CreateEntry(name).Open()))
                    {
                        writer.WriteLine("#!/bin/sh");
                    }
                }
            }

            return path;
        }

        public static void DeleteUninstallKey(string keyName)
        {
            // The false argument makes a missing key a no-op instead of an exception.
            Registry.CurrentUser.DeleteSubKeyTree(UninstallPath + @"\" + keyName, false);
        }
    }

    /// <summary>An application offering with its own download folder, removed afterwards.</summary>
    internal sealed class TestApp : IDisposable
    {
        public TestApp(Action<Product> configure = null)
        {
            // The random id falls in 1000 to 99999 because Next excludes its upper bound, and
            // SilentInstallPath names the setup.sh that NewApp writes.
            Product = new Product { Id = TestSupport.NewName("app"), FeedbackOfferingId = new Random().Next(1000, 100000).ToString(), SilentInstallPath = "setup.sh" };
            Product.ShortName = Product.Id;
            Product.RegistryDisplayName = Product.Id;
            if (configure != null)
            {
                // configure runs after the defaults, so it can override any of them before the
                // offering is built.
                configure(Product);
            }

            Offering = new ApplicationOffering(Product);
            _ = Offering.OfferingStatus; // read once, as the catalogue shows it before any install
            // The folder comes from the offering, so it can only be created once the offering
            // exists.
            Directory.CreateDirectory(Folder);
        }

        public Product Product { get; private set; }

        public ApplicationOffering Offering { get; private set; }

        public string Folder
        {
            get { return Offering.LocalDownloadFolder; }
        }

        public string Script(string name, string body)
        {
            return TestSupport.WriteScript(Path.Combine(Folder, name), body);
        }

        public void Dispose()
        {
            if (Directory.Exists(Folder))
            {
                Directory.Delete(Folder, true);
            }
        }
    }

    /// <summary>Records the log entries written while it is open.</summary>
    internal sealed class LogRecorder : IDisposable
    {
        /// <summary>
        /// Every access holds the lock on this list, and Entries hands out a copy, so callers
        /// enumerate a snapshot while recording goes on.
        /// </summary>
        private readonly List<LogEntryWrittenEventArgs> entries = new List<LogEntryWrittenEventArgs>();

        public LogRecorder()
        {
            Logging.LogEntryWritten += Record;
        }

        public List<LogEntryWrittenEventArgs> Entries
        {
            get
            {
                lock (entries)
                {
                    return entries.ToList();
                }
            }
        }

        /// <summary>Gets the error entries that carry the given offering's FeedbackOfferingId.</summary>
        public List<LogEntryWrittenEventArgs> ErrorsFor(Offering offering)
        {
            object id;
            // Matches Error severity only, not Critical, and compares ids with object Equals, so
            // the logged value must match the offering's id in type as well as in value.
            return Entries.Where(e => e.Severity == TraceEventType.Error
                && e.AdditionalProperties.TryGetValue("FeedbackOfferingId", out id)
                && Equals(id, offering.FeedbackOfferingId)).ToList();
        }

        public void Dispose()
        {
            // Unsubscribing ends recording; without it the handler would stay attached to Logging
            // after the test.
            Logging.LogEntryWritten -= Record;
        }

        private void Record(object sender, LogEntryWrittenEventArgs e)
        {
            lock (entries)
            {
                entries.Add(e);
            }
        }
    }
}
