/*
 * Drives OfferingDownloader with zip archives written to a temporary folder and read through file
 * URIs. It checks extraction, priority order, pause and resume, cancellation, remote-path updates
 * and error reporting. xUnit builds a new instance per test, so each test gets its own source
 * folder, downloader and apps, and Dispose removes them afterwards. Jobs come from GetJob, are
 * queued with Add and run on Start, and tests wait on DownloadCompleted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace PelteVel.PCImage.Models.Tests
{
    public class DownloadTests : IDisposable
    {
        private readonly string source = TestSupport.NewTempFolder();
        private readonly List<TestApp> apps = new List<TestApp>();
        private readonly OfferingDownloader downloader = new OfferingDownloader();

        public void Dispose()
        {
            apps.ForEach(a => a.Dispose());
            Directory.Delete(source, true);
        }

        private TestApp NewApp()
        {
            var app = new TestApp();
            apps.Add(app);
            return app;
        }

        /// <summary>
        /// Writes an archive holding the named entries under a new name in the source folder and
        /// returns it as a file URI.
        /// </summary>
        private string Zip(params string[] entryNames)
        {
            return new Uri(TestSupport.WriteZip(Path.Combine(source, TestSupport.NewName("archive") + ".zip"), entryNames)).AbsoluteUri;
        }

        private DownloadJob NewJob(TestApp app, string remote, int priority = 1, DownloadJob.UpdateRemotePathDelegate updater = null)
        {
            // Every job downloads to app.zip in its offering's folder.
            return downloader.GetJob(updater, app.Offering, Path.Combine(app.Folder, "app.zip"), remote, priority);
        }

        private static bool WaitForCompletion(DownloadJob job, Action start)
        {
            var completed = new ManualResetEvent(false);
            // Subscribing before start means a job that completes at once is not missed; WaitOne
            // returns false after 30 seconds.
            job.DownloadCompleted += (s, e) => completed.Set();
            start();
            return completed.WaitOne(TimeSpan.FromSeconds(30));
        }

        [Fact]
        public void ZipDownloadCompletesExtractedAndItsFilesCanBeDeleted()
        {
            var app = NewApp();
            var job = NewJob(app, Zip("setup.sh", "docs/readme.txt"));
            downloader.Add(job);

            Assert.True(WaitForCompletion(job, downloader.Start));

            Assert.Equal(DownloadStatus.Completed, job.Status);
            Assert.False(job.Failed);
            Assert.True(app.Offering.HasSilentInstaller);
            Assert.True(File.Exists(Path.Combine(app.Folder, "docs", "readme.txt")));
            // The archive is extracted with its docs subfolder and the downloaded zip is removed.
            // The presence of setup.sh makes the offering report a silent installer.
            Assert.False(File.Exists(Path.Combine(app.Folder, "app.zip")));
            Assert.True(job.DeleteFiles());
            Assert.Empty(Directory.GetFiles(app.Folder));
        }

        [Fact]
        public void JobsStartInPriorityOrderTheNextWhenOneCompletes()
        {
            // The priority-2 job is queued first, yet the priority-1 job starts first. Waiting on
            // the later job covers both, since it starts only when the first completes.
            var later = NewJob(NewApp(), Zip("setup.sh"), 2);
            var first = NewJob(NewApp(), Zip("setup.sh"), 1);
            var started = new List<DownloadJob>();
            first.DownloadStarted += (s, e) => started.Add(first);
            later.DownloadStarted += (s, e) => started.Add(later);
            downloader.Add(later);
            downloader.Add(first);

            Assert.True(WaitForCompletion(later, downloader.Start));

            Assert.Equal(new[] { first, later }, started);
            Assert.Equal(DownloadStatus.Completed, first.Status);
            Assert.Equal(DownloadStatus.Completed, later.Status);
        }

        [Theory]
        [InlineData("../outside.txt", "outside the extraction folder")]
        [InlineData("readme.txt", "Installer files could not be located")]
        public void ArchiveWithAnEscapingEntryOrWithoutTheInstallerEndsInError(string entryName, string reason)
        {
            using (var log = new LogRecorder())
            {
                var app = NewApp();
                // The escaping case keeps setup.sh so only the ../ entry can cause the failure,
                // while the other archive has no installer at all.
                var entries = entryName == "readme.txt" ? new[] { entryName } : new[] { "setup.sh", entryName };
                var job = NewJob(app, Zip(entries));
                downloader.Add(job);

                Assert.True(WaitForCompletion(job, downloader.Start));

                Assert.Equal(DownloadStatus.Error, job.Status);
                Assert.True(job.Failed);
                // Nothing may be written into the parent of the offering's folder.
                Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(app.Folder), "outside.txt")));
                Assert.Contains(log.Entries, e => e.Message.StartsWith("Zip archive extraction failed.") && e.Message.Contains(reason));
            }
        }

        [Fact]
        public void MissingRemoteFileEndsInErrorThroughTheBitsError()
        {
            using (var log = new LogRecorder())
            {
                var remote = new Uri(Path.Combine(source, "missing.zip")).AbsoluteUri;
                var job = NewJob(NewApp(), remote);
                downloader.Add(job);

                Assert.True(WaitForCompletion(job, downloader.Start));

                Assert.Equal(DownloadStatus.Error, job.Status);
                // The failure is logged with the remote URI under the RemoteNameName property.
                Assert.Contains(log.Entries, e => e.Message.StartsWith("BITS job transfer failed") && Equals(e.AdditionalProperties["RemoteNameName"], remote));
            }
        }

        [Fact]
        public void PausedDownloadFinishesOnceResumed()
        {
            var job = NewJob(NewApp(), Zip("setup.sh"));
            downloader.Add(job);
            // Pausing before Start leaves the queued job Paused, and ResumeDownloads alone starts
            // it and clears IsPaused.
            downloader.Pause();
            Assert.Equal(DownloadStatus.Paused, job.Status);

            Assert.True(WaitForCompletion(job, downloader.ResumeDownloads));

            Assert.Equal(DownloadStatus.Completed, job.Status);
            Assert.False(downloader.IsPaused);
        }

        [Fact]
        public void RemovingAQueuedDownloadWithCancelCancelsIt()
        {
            var job = NewJob(NewApp(), Zip("setup.sh"));
            downloader.Add(job);

            // Removing with cancel set completes the job as Canceled and empties the queue.
            Assert.True(WaitForCompletion(job, () => downloader.RemoveFromQueue(job, true)));

            Assert.Equal(DownloadStatus.Canceled, job.Status);
            Assert.False(downloader.HasDownloadItems);
        }

        [Fact]
        public void SecondJobForTheSameFilesReusesTheBitsJob()
        {
            var app = NewApp();
            var remote = Zip("setup.sh");
            var first = NewJob(app, remote);
            // The same folder and remote give one shared transfer, so cancelling the second job,
            // never queued, cancels the first.
            var second = NewJob(app, remote);

            second.Cancel();

            Assert.Equal(DownloadStatus.Canceled, first.Status);
        }

        [Fact]
        public void UpdatedRemotePathIsUsedAtStart()
        {
            var remote = Zip("setup.sh");
            // expired.zip doesn't exist, so the job completes only because the updater's URI
            // replaces it when the download starts.
            var job = NewJob(NewApp(), new Uri(Path.Combine(source, "expired.zip")).AbsoluteUri, updater: off => new Uri(remote));
            downloader.Add(job);

            Assert.True(WaitForCompletion(job, downloader.Start));

            Assert.Equal(DownloadStatus.Completed, job.Status);
        }

        [Fact]
        public void ResetBitsJobsCancelsTheProductsJobs()
        {
            var job = NewJob(NewApp(), Zip("setup.sh"));

            // The job was never queued, yet resetting cancels it.
            downloader.ResetBitsJobs();

            Assert.Equal(DownloadStatus.Canceled, job.Status);
        }
    }
}
