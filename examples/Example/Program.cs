// Uses the models library the way the PC Image client does: catalogue, cart, download, install and
// saved state. Run it through examples/run.sh, which hands it the sample archive.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using PelteVel.PCImage.Models;
using Services = PelteVel.PCImage.Models.PCImageServices;

/// <summary>
/// Runs the library from catalogue to saved state. It builds a one-category catalogue from service
/// data objects and wraps it in the model Category, cart and PersistedState. It downloads the
/// archive named by the first argument through OfferingDownloader and installs it through
/// OfferingInstaller, then installs the shortcut, favourite and power plan offerings and writes the
/// saved state as XML to the temp folder. The download and install steps each block on a
/// ManualResetEvent set by the job's completion event, with a time limit. The exit code is 1 when
/// either job reports failure.
/// </summary>
internal static class Program
{
    private static int Main(string[] args)
    {
        // 1. The catalogue, as the store service hands it over.
        var icon = Path.Combine(Path.GetTempPath(), "pelte-vel-example.ico");
        // Writes a small file so that the shortcut's IconPath names a file that exists.
        File.WriteAllBytes(icon, new byte[] { 0, 0, 1, 0 });
        var personalization = new Services.Personalization { Id = "green", FeedbackOfferingId = "4", ShortName = "Green PC", Parameters = "powercfg.cpl" };
        var category = new Category(new Services.OfferingCategory
        {
            Id = "starter", Name = "Starter kit",
            OfferingGroups = new[]
            {
                new Services.OfferingGroup
                {
                    Id = "essentials", Name = "Essentials",
                    Offerings = new Services.BaseOffering[]
                    {
                        new Services.Product
                        {
                            Id = "sample", FeedbackOfferingId = "1", ShortName = "PelteVel Sample App", AverageInstallationTime = "30",
                            SilentInstallPath = "setup.exe", RegistryDisplayName = "PelteVel Sample App"
                        },
                        new Services.DesktopShortcut { Id = "news", FeedbackOfferingId = "2", ShortName = "PelteVel News", TargetPath = "https://example.com/news", IconPath = new Uri(icon).AbsoluteUri },
                        new Services.Favorite { Id = "help", FeedbackOfferingId = "3", ShortName = "PelteVel Help", Url = "https://example.com/help" },
                        personalization
                    }
                }
            }
        });
        // Flattens every group's offerings into one list; the later steps pick from it by type.
        var offerings = category.OfferingGroups.SelectMany(g => g.Offerings).ToList();
        foreach (var offering in offerings)
        {
            Console.WriteLine("1. {0}: {1}, {2}", offering.GetType().Name, offering.Name, offering.OfferingStatus);
        }

        // 2. The application goes into the cart, and the cart into the saved state.
        var app = offerings.OfType<ApplicationOffering>().Single();
        var cart = new Cart { app };
        var state = new PersistedState(new PelteVel.PCImage.DataObjects.PersistedState());
        // The saved state holds only offering ids, so the cart is reduced to its ids before
        // SetCart.
        state.SetCart(cart.Select(o => o.Id).ToList());
        Console.WriteLine("2. In cart: {0}", state.GetIsInCart(app.Id));

        // 3. Download the archive into the application's download folder.
        var downloader = new OfferingDownloader();
        var remote = new Uri(Path.GetFullPath(args[0])).AbsoluteUri;
        var download = downloader.GetJob(null, app, Path.Combine(app.LocalDownloadFolder, Path.GetFileName(args[0])), remote, 1);
        var downloaded = new ManualResetEvent(false);
        // The handler is attached before Add and Start, so a completion raised at once is not
        // missed.
        download.DownloadCompleted += (s, e) => downloaded.Set();
        downloader.Add(download);
        downloader.Start();
        // Waits at most one minute, and the result of WaitOne is not checked, so a download that
        // is still running goes on to the status line and the install.
        downloaded.WaitOne(TimeSpan.FromMinutes(1));
        Console.WriteLine("3. Download: {0}, into {1}", download.Status, app.LocalDownloadFolder);

        // 4. Install it from the queue.
        var installer = new OfferingInstaller();
        var install = installer.GetJob(app, 1);
        var installed = new ManualResetEvent(false);
        install.InstallationCompleted += (s, e) => installed.Set();
        installer.AddToQueue(install);
        installed.WaitOne(TimeSpan.FromMinutes(5));
        // Durations are keyed by the feedback id rather than the offering id, so for the sample
        // app the key is "1".
        state.InstallDurations[app.FeedbackOfferingId] = install.InstallDuration;
        state.SetInstalls(new[] { app.Id }.ToList());
        Console.WriteLine("4. Install: Failed={0}, took {1}, status {2}, version {3}", install.Failed, install.InstallDuration, app.UpdateInstallationStatus(), app.InstalledVersion);

        // 5. The desktop shortcut, the favourite and the Green PC power plan.
        Directory.CreateDirectory(DesktopShortcutOffering.ShortcutDirectory); // a Linux machine may have no desktop folder yet
        foreach (var offering in offerings.Where(o => o is DesktopShortcutOffering || o is FavoriteLinkOffering))
        {
            // Arguments are evaluated left to right, so Install(true) runs before
            // UpdateInstallationStatus and the printed status is the one after installing.
            Console.WriteLine("5. {0}: installed {1}, status {2}", offering.Name, offering.Install(true), offering.UpdateInstallationStatus());
        }

        Console.WriteLine("5. Power plan before: {0}", PowerPlan.CurrentPowerScheme);
        // Reuses the service Personalization from step 1 in its model offering; the scheme printed
        // before and after shows the change.
        new GreenPcPersonalizationOffering(personalization).Install(true);
        Console.WriteLine("5. Power plan after: {0}", PowerPlan.CurrentPowerScheme);

        // 6. Save the state.
        var statePath = Path.Combine(Path.GetTempPath(), "pelte-vel-state.xml");
        using (var writer = File.CreateText(statePath))
        {
            // Serializes the data object behind the model state, not the model itself.
            new XmlSerializer(typeof(PelteVel.PCImage.DataObjects.PersistedState)).Serialize(writer, state.StateDataObject);
        }

        Console.WriteLine("6. State saved to {0}", statePath);
        return download.Failed || install.Failed ? 1 : 0;
    }
}
