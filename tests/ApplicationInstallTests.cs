/*
 * Runs offerings' installers as shell scripts in a test folder. A silent install must pass the CD
 * key in its arguments, map the exit code through the ignored-error list to Installed or Broken,
 * and run post-install commands only on success. A native install must read the status again once
 * its installer exits.
 */
using System.IO;
using System.Linq;
using Microsoft.Win32;
using PelteVel.PCImage.Models.PCImageServices;
using Xunit;

namespace PelteVel.PCImage.Models.Tests
{
    public class ApplicationInstallTests
    {
        // The installer writes its arguments to ran.txt and exits with the first of them: the CD key.
        private const string Installer = "echo \"$@\" > \"$(dirname \"$0\")/ran.txt\"\nexit $1";

        // Exit code 3010 (installed, restart required) can't be had here: a Linux exit status is 8 bits.
        [Theory]
        [InlineData(true, "0", null, true)]
        [InlineData(false, "0", null, true)]
        [InlineData(true, "7", "5,7", true)]
        [InlineData(false, "9", "*", true)]
        [InlineData(true, "9", "5", false)]
        public void SilentInstallReadsTheInstallersExitCode(bool currentUserOnly, string exitCode, string ignoredErrors, bool installed)
        {
            using (var log = new LogRecorder())
            using (var app = new TestApp(p =>
            {
                p.IsSingleUserInstall = currentUserOnly;
                // IgnoreInstallErrors lists exit codes to accept anyway: 5,7 accepts exit 7, *
                // accepts exit 9, and 5 leaves exit 9 a failure.
                p.IgnoreInstallErrors = ignoredErrors;
                // {0} takes the CD key, which the script returns as its exit code, so each case's
                // code reaches the installer as its first argument.
                p.SilentInstallArguments = "{0} /quiet";
                p.PostInstallCommands = "post.sh";
            }))
            {
                app.Script("setup.sh", Installer);
                app.Script("post.sh", "touch \"$(dirname \"$0\")/post.txt\"");
                app.Offering.CDKey = exitCode;

                Assert.Equal(installed, app.Offering.Install(true));

                Assert.Equal(exitCode + " /quiet", File.ReadAllText(Path.Combine(app.Folder, "ran.txt")).Trim());
                Assert.Equal(installed ? InstallationStatus.Installed : InstallationStatus.Broken, app.Offering.OfferingStatus);
                var postInstall = Path.Combine(app.Folder, "post.txt");
                // On success post.txt is polled for, since the post-install script may finish
                // later; after a failure it must not appear.
                Assert.True(installed ? TestSupport.WaitFor(() => File.Exists(postInstall)) : !File.Exists(postInstall));
                // A failed install logs exactly one error for the offering, a successful one none.
                Assert.Equal(installed ? 0 : 1, log.ErrorsFor(app.Offering).Count);
            }
        }

        [Fact]
        public void SilentInstallWithoutItsInstallerIsBroken()
        {
            using (var log = new LogRecorder())
            using (var app = new TestApp())
            {
                // No setup.sh was written, so the install fails, marks the offering Broken and
                // logs one could-not-be-found error.
                Assert.False(app.Offering.Install(true));

                Assert.Equal(InstallationStatus.Broken, app.Offering.OfferingStatus);
                Assert.Contains("could not be found", log.ErrorsFor(app.Offering).Single().Message);
            }
        }

        [Fact]
        public void NativeInstallStartsTheInstallerAndReadsTheStatusAgainAfterItExits()
        {
            using (var app = new TestApp(p => p.NativeInstallPath = "native.sh"))
            {
                // The delay keeps the installer running for a moment, so the status change is
                // waited for rather than assumed when Install returns.
                app.Script("native.sh", "sleep 0.3\ntouch \"$(dirname \"$0\")/native.txt\"");
                var changed = false;
                app.Offering.InstallationStatusChanged += (s, e) => changed = true;
                // Registering the product under the Uninstall key is what makes the re-read status
                // AppearsInstalled.
                using (var key = Registry.CurrentUser.CreateSubKey(TestSupport.UninstallPath + @"\" + app.Product.Id))
                {
                    key.SetValue("DisplayName", app.Product.Id);
                }

                try
                {
                    Assert.True(app.Offering.Install(false));

                    Assert.True(TestSupport.WaitFor(() => changed));
                    Assert.True(File.Exists(Path.Combine(app.Folder, "native.txt")));
                    Assert.Equal(InstallationStatus.AppearsInstalled, app.Offering.OfferingStatus);
                }
                finally
                {
                    TestSupport.DeleteUninstallKey(app.Product.Id);
                }
            }
        }

        [Fact]
        public void NativeInstallWithoutItsInstallerReturnsFalse()
        {
            using (var log = new LogRecorder())
            using (var app = new TestApp(p => p.NativeInstallPath = "native.sh"))
            {
                Assert.False(app.Offering.Install(false));
                Assert.Single(log.ErrorsFor(app.Offering));
            }
        }
    }
}
