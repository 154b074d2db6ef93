/*
 * Installs each kind of link offering (desktop shortcut, favorite, personalization link and the
 * green-PC power plan) through Install(true). It then checks the files written, the status a fresh
 * offering reports, and the errors a LogRecorder captures for the offering's FeedbackOfferingId.
 * Tests that touch shared places, namely the desktop shortcut folder, the process's current
 * directory and the power plan, put them back in finally blocks or at the end of the test.
 */
using System;
using System.IO;
using System.Linq;
using PelteVel.PCImage.Common;
using PelteVel.PCImage.Models.PCImageServices;
using Xunit;

namespace PelteVel.PCImage.Models.Tests
{
    public class LinkOfferingTests
    {
        [Fact]
        public void DesktopShortcutInstallsALnkFileWithTheFetchedIconAndIsFoundAgain()
        {
            // The icon sits in its own temp folder and is passed as a file URI, and the assertions
            // expect the install to copy it into the Icons data folder and point the shortcut at
            // that copy.
            var iconFolder = TestSupport.NewTempFolder();
            var icon = Path.Combine(iconFolder, TestSupport.NewName("icon") + ".ico");
            File.WriteAllText(icon, "icon");
            var name = TestSupport.NewName("Shortcut");
            // Recorded so that cleanup deletes the desktop folder only when this test created it.
            var desktopExisted = Directory.Exists(DesktopShortcutOffering.ShortcutDirectory);
            Directory.CreateDirectory(DesktopShortcutOffering.ShortcutDirectory);
            var shortcut = Path.Combine(DesktopShortcutOffering.ShortcutDirectory, name + ".lnk");
            string iconCache;
            Utility.CreateDataPath("Icons", out iconCache);
            try
            {
                var offering = new DesktopShortcutOffering(new DesktopShortcut { Id = "d", FeedbackOfferingId = "2", ShortName = name, TargetPath = "https://example.com/", IconPath = new Uri(icon).AbsoluteUri });

                Assert.True(offering.Install(true));

                // The shortcut is read back as text lines of Key=value pairs, so its target and
                // icon location can be checked directly.
                var lines = File.ReadAllLines(shortcut);
                Assert.Contains("TargetPath=https://example.com/", lines);
                Assert.Contains("IconLocation=" + Path.Combine(iconCache, Path.GetFileName(icon)), lines);
                Assert.True(File.Exists(Path.Combine(iconCache, Path.GetFileName(icon))));
                // A second offering holding only the id and name must find the shortcut on disk,
                // reporting AppearsInstalled and an installation date.
                var found = new DesktopShortcutOffering(new DesktopShortcut { Id = "d", ShortName = name });
                Assert.Equal(InstallationStatus.AppearsInstalled, found.UpdateInstallationStatus());
                Assert.NotNull(found.InstallationDate);
            }
            finally
            {
                File.Delete(shortcut);
                File.Delete(Path.Combine(iconCache, Path.GetFileName(icon)));
                Directory.Delete(iconFolder, true);
                if (!desktopExisted)
                {
                    Directory.Delete(DesktopShortcutOffering.ShortcutDirectory, true);
                }
            }
        }

        [Fact]
        public void DesktopShortcutNamedOutsideTheDesktopFolderFails()
        {
            using (var log = new LogRecorder())
            {
                // The leading ../ would place the .lnk outside the desktop folder; the install is
                // expected to refuse it, set IntallationFailed and log exactly one error.
                var offering = new DesktopShortcutOffering(new DesktopShortcut { Id = "d", FeedbackOfferingId = "2", ShortName = "../" + TestSupport.NewName("Outside"), IconPath = "file:///nowhere/icon.ico" });
                _ = offering.OfferingStatus; // read once, as the catalogue shows it before any install

                Assert.False(offering.Install(true));

                Assert.Equal(InstallationStatus.IntallationFailed, offering.OfferingStatus);
                Assert.Single(log.ErrorsFor(offering));
            }
        }

        [Fact]
        public void FavoriteInstallsAUrlFileThatIsFoundAgain()
        {
            // Mono has no Favorites folder, so the .url file goes to the current folder.
            var folder = TestSupport.NewTempFolder();
            // The current directory is process-wide, so it is restored before the temp folder is
            // deleted.
            var previous = Environment.CurrentDirectory;
            Environment.CurrentDirectory = folder;
            try
            {
                var data = new Favorite { Id = "f", FeedbackOfferingId = "3", ShortName = "PelteVel Help", Url = "https://example.com/help" };

                Assert.True(new FavoriteLinkOffering(data).Install(true));

                // Lines are trimmed so that line endings and padding don't matter; the file must
                // hold exactly the section header and the URL line.
                var lines = File.ReadAllLines(Path.Combine(folder, "PelteVel Help.url")).Select(l => l.Trim()).ToArray();
                Assert.Equal(new[] { "[InternetShortcut]", "URL=https://example.com/help" }, lines);
                // A fresh favorite offering reports Installed, where the shortcut test above
                // expects AppearsInstalled.
                Assert.Equal(InstallationStatus.Installed, new FavoriteLinkOffering(data).UpdateInstallationStatus());
            }
            finally
            {
                Environment.CurrentDirectory = previous;
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void FavoriteWithMalformedUrlFails()
        {
            using (var log = new LogRecorder())
            {
                var offering = new FavoriteLinkOffering(new Favorite { Id = "f", FeedbackOfferingId = "3", ShortName = "Broken", Url = "not a url" });
                _ = offering.OfferingStatus;

                Assert.False(offering.Install(true));

                // A malformed URL sets Failed, a different member from the IntallationFailed used
                // for shortcuts, and the raw value is logged under Url.
                Assert.Equal(InstallationStatus.Failed, offering.OfferingStatus);
                Assert.Equal("not a url", log.ErrorsFor(offering).Single().AdditionalProperties["Url"]);
            }
        }

        [Fact]
        public void PersonalizationLinkCannotReachTheControlPanelHere()
        {
            using (var log = new LogRecorder())
            {
                var offering = new PersonalizationLinkOffering(new Personalization { Id = "p", FeedbackOfferingId = "4", ShortName = "Desktop background", Parameters = "desk.cpl" });

                // Opening desk.cpl is expected to fail here, and the logged error carries the
                // parameters.
                Assert.False(offering.Install(true));

                Assert.Equal("desk.cpl", log.ErrorsFor(offering).Single().AdditionalProperties["Parameters"]);
                // PersonalizationName falls back to ShortName when Name is unset and uses Name
                // when it is given.
                Assert.Equal("Desktop background", offering.PersonalizationName);
                Assert.Equal("Themes", new PersonalizationLinkOffering(new Personalization { ShortName = "Desktop background", Name = "Themes" }).PersonalizationName);
            }
        }

        [Fact]
        public void GreenPcMovesThePowerPlanToPowerSaver()
        {
            // Starting from Balanced makes the switch observable, and the plan is set back to
            // Balanced at the end because the setting outlives the test.
            PowerPlan.SetPowerPlan(PowerPlanType.BalancedMode);
            Assert.Equal("Balanced", PowerPlan.CurrentPowerScheme);

            Assert.True(new GreenPcPersonalizationOffering(new Personalization { Id = "green" }).Install(true));

            Assert.Equal("Power saver", PowerPlan.CurrentPowerScheme);
            PowerPlan.SetPowerPlan(PowerPlanType.BalancedMode);
            Assert.Equal("Balanced", PowerPlan.CurrentPowerScheme);
        }
    }
}
