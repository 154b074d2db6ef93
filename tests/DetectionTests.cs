/*
 * Writes Uninstall and ARPCache registry keys for a made-up application and checks what
 * UpdateInstallationStatus reads back: status, install date, version and usage. It also checks
 * that an unmatched or empty display name resets an offering to NotInstalled. Each test removes
 * its keys in a finally block.
 */
using System;
using Microsoft.Win32;
using PelteVel.PCImage.Models.PCImageServices;
using Xunit;

namespace PelteVel.PCImage.Models.Tests
{
    public class DetectionTests
    {
        /// <summary>
        /// Per-application cache key whose SlowInfoCache value supplies the usage figure in these
        /// tests.
        /// </summary>
        private const string ArpCachePath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Management\ARPCache";

        [Theory]
        [InlineData("20240131", "2.5", null, null)]
        [InlineData("01/31/2024", null, 3, 1)]
        public void RegisteredApplicationAppearsInstalledWithItsDateVersionAndUsage(string installDate, string displayVersion, int? versionMajor, int? versionMinor)
        {
            var name = TestSupport.NewName("Detected");
            // The test writes 7 as a 32-bit integer at byte 24 of a 32-byte value and expects
            // UsageFrequency 7 back.
            var slowInfoCache = new byte[32];
            BitConverter.GetBytes(7).CopyTo(slowInfoCache, 24);
            using (var key = Registry.CurrentUser.CreateSubKey(TestSupport.UninstallPath + @"\" + name))
            using (var cache = Registry.CurrentUser.CreateSubKey(ArpCachePath + @"\" + name))
            {
                // The registered name has a suffix the product's RegistryDisplayName lacks, and
                // detection still matches it.
                key.SetValue("DisplayName", name + " Suite");
                // The compact year-month-day form and the month/day/year form must give the same
                // install date.
                key.SetValue("InstallDate", installDate);
                if (displayVersion != null)
                {
                    key.SetValue("DisplayVersion", displayVersion);
                }
                else
                {
                    // Without DisplayVersion the version is built from VersionMajor and
                    // VersionMinor, so 3 and 1 give 3.1.
                    key.SetValue("VersionMajor", versionMajor, RegistryValueKind.DWord);
                    key.SetValue("VersionMinor", versionMinor, RegistryValueKind.DWord);
                }

                cache.SetValue("SlowInfoCache", slowInfoCache, RegistryValueKind.Binary);
            }

            try
            {
                var app = new ApplicationOffering(new Product { Id = name, RegistryDisplayName = name });

                Assert.Equal(InstallationStatus.AppearsInstalled, app.UpdateInstallationStatus());
                Assert.Equal(new DateTime(2024, 1, 31), app.InstallationDate);
                Assert.Equal(displayVersion ?? "3.1", app.InstalledVersion);
                Assert.Equal(7, app.UsageFrequency);
            }
            finally
            {
                TestSupport.DeleteUninstallKey(name);
                Registry.CurrentUser.DeleteSubKeyTree(ArpCachePath + @"\" + name, false);
            }
        }

        [Fact]
        public void RegisteredApplicationWithoutUsageDataStillAppearsInstalled()
        {
            var name = TestSupport.NewName("Detected");
            using (var key = Registry.CurrentUser.CreateSubKey(TestSupport.UninstallPath + @"\" + name))
            using (Registry.CurrentUser.CreateSubKey(ArpCachePath + @"\" + name))
            {
                key.SetValue("DisplayName", name);
            }

            try
            {
                // An empty cache key gives no usage figure but doesn't stop detection.
                Assert.Equal(InstallationStatus.AppearsInstalled, new ApplicationOffering(new Product { Id = name, RegistryDisplayName = name }).UpdateInstallationStatus());
            }
            finally
            {
                TestSupport.DeleteUninstallKey(name);
                Registry.CurrentUser.DeleteSubKeyTree(ArpCachePath + @"\" + name, false);
            }
        }

        [Theory]
        [InlineData("NotRegisteredAnywhere")]
        [InlineData("")]
        public void UnmatchedOrEmptyDisplayNameIsNotInstalled(string registryDisplayName)
        {
            // Neither a name that no key carries nor an empty name may match, and the earlier
            // Installed status and date are cleared.
            var app = new ApplicationOffering(new Product { Id = "app", RegistryDisplayName = registryDisplayName });
            app.OfferingStatus = InstallationStatus.Installed;
            app.InstallationDate = DateTime.Now;

            Assert.Equal(InstallationStatus.NotInstalled, app.UpdateInstallationStatus());
            Assert.Null(app.InstallationDate);
        }
    }
}
