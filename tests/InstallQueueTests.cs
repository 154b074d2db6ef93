/*
 * Exercises the OfferingInstaller queue with throwaway TestApp offerings whose setup.sh scripts
 * sleep, exit, are never written or create a marker file. Each test builds jobs with GetJob and a
 * priority number, pauses the installer, queues the jobs, resumes, and then blocks on a
 * CountdownEvent that the jobs' InstallationCompleted events count down. The order in which jobs
 * start is captured from InstallationStarted handlers. xUnit makes a new instance per test, so
 * each test gets a fresh installer, and Dispose deletes the download folder of every app it made.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using PelteVel.PCImage.Common;
using Xunit;

namespace PelteVel.PCImage.Models.Tests
{
    public class InstallQueueTests : IDisposable
    {
        private readonly List<TestApp> apps = new List<TestApp>();
        private readonly OfferingInstaller installer = new OfferingInstaller();

        public void Dispose()
        {
            apps.ForEach(a => a.Dispose());
        }

        /// <summary>
        /// The script is saved as setup.sh, the name TestApp sets as the silent install path, so
        /// with no script the offering has nothing to run; currentUserOnly false makes the install
        /// machine-wide.
        /// </summary>
        private TestApp NewApp(bool currentUserOnly = true, string installer = null)
        {
            var app = new TestApp(p => p.IsSingleUserInstall = currentUserOnly);
            apps.Add(app);
            if (installer != null)
            {
                app.Script("setup.sh", installer);
            }

            return app;
        }

        /// <summary>
        /// The count starts at the number of jobs and drops by one per InstallationCompleted, so
        /// Wait returns true only once every job has completed.
        /// </summary>
        private static CountdownEvent Completions(params InstallationJob[] jobs)
        {
            var completions = new CountdownEvent(jobs.Length);
            foreach (var job in jobs)
            {
                job.InstallationCompleted += (s, e) => completions.Signal();
            }

            return completions;
        }

        [Fact]
        public void QueuedJobsRunOneAtATimeInPriorityOrder()
        {
            // This job has priority 2 and the next one, which gets no script and is expected to
            // fail with Error status, has priority 1; the test expects the lower number to start
            // first although it was queued second.
            var slow = installer.GetJob(NewApp(installer: "sleep 0.3").Offering, 2);
            var missing = installer.GetJob(NewApp().Offering, 1);
            var started = new List<InstallationJob>();
            slow.InstallationStarted += (s, e) => started.Add(slow);
            missing.InstallationStarted += (s, e) => started.Add(missing);

            var completions = Completions(slow, missing);
            installer.Pause();
            installer.AddToQueue(slow);
            installer.AddToQueue(missing);
            installer.Pause();
            Assert.Equal(InstallationJob.InstallationStatus.Paused, slow.Status);
            installer.Resume();

            Assert.True(completions.Wait(TimeSpan.FromSeconds(30)));

            Assert.Equal(new[] { missing, slow }, started);
            Assert.True(missing.Failed);
            Assert.Equal(InstallationJob.InstallationStatus.Error, missing.Status);
            Assert.False(slow.Failed);
            // The script sleeps 0.3 seconds, so the recorded duration cannot be shorter.
            Assert.True(slow.InstallDuration >= TimeSpan.FromSeconds(0.3));
            // The flag is polled rather than read once, so it may clear a little after the last
            // completion event.
            Assert.True(TestSupport.WaitFor(() => !installer.IsInstalling));
        }

        [Fact]
        public void EveryQueuedJobFailsWhereTheElevatedServiceCannotStart()
        {
            // The script creates ran.txt beside itself, so the file's absence later proves the
            // script never ran.
            const string Installer = "touch \"$(dirname \"$0\")/ran.txt\"";
            var machineWide = new[] { NewApp(false, Installer), NewApp(false, Installer) };
            var jobs = machineWide.Select(a => installer.GetJob(a.Offering, 1)).ToList();
            var completions = Completions(jobs.ToArray());
            // The host is a shared instance, so the finally block restores it; otherwise later
            // tests would see it unavailable.
            ElevatedServiceHost.Instance.IsUnavailable = true;
            try
            {
                installer.Pause();
                jobs.ForEach(installer.AddToQueue);
                installer.Resume();

                Assert.True(completions.Wait(TimeSpan.FromSeconds(30)));

                Assert.All(jobs, j => Assert.True(j.Failed && j.Status == InstallationJob.InstallationStatus.Error));
                Assert.All(machineWide, a => Assert.False(File.Exists(Path.Combine(a.Folder, "ran.txt"))));
            }
            finally
            {
                ElevatedServiceHost.Instance.IsUnavailable = false;
            }
        }

        [Fact]
        public void RemovedJobIsNotInstalled()
        {
            var kept = installer.GetJob(NewApp(installer: "exit 0").Offering, 1);
            var removed = installer.GetJob(NewApp(installer: "exit 0").Offering, 2);
            var started = new List<InstallationJob>();
            kept.InstallationStarted += (s, e) => started.Add(kept);
            removed.InstallationStarted += (s, e) => started.Add(removed);

            // Only the kept job is counted, because the removed one never completes and would make
            // Wait time out.
            var completions = Completions(kept);
            installer.Pause();
            installer.AddToQueue(kept);
            installer.AddToQueue(removed);
            Assert.True(installer.RemoveFromQueue(removed));
            // A second removal of the same job finds nothing and returns false.
            Assert.False(installer.RemoveFromQueue(removed));
            installer.Resume();

            Assert.True(completions.Wait(TimeSpan.FromSeconds(30)));
            Assert.Equal(new[] { kept }, started);
        }

        // The paused worker has already taken the only job's count, so that job can't be removed.
        [Fact]
        public void RemovingTheJobThatThePausedWorkerHoldsReturnsAndTheJobRunsOnResume()
        {
            var job = installer.GetJob(NewApp(installer: "exit 0").Offering, 1);
            var completions = Completions(job);
            Thread.Sleep(200); // the worker waits for a job
            installer.Pause();
            installer.AddToQueue(job);
            Thread.Sleep(200); // the worker takes the job's count, then waits for Resume

            // Starts true so that a false result can only come from RemoveFromQueue itself.
            var removed = true;
            // The call runs on a background thread joined with a timeout, so a RemoveFromQueue
            // that blocks fails the test instead of hanging it.
            var removal = new Thread(() => removed = installer.RemoveFromQueue(job)) { IsBackground = true };
            removal.Start();

            Assert.True(removal.Join(TimeSpan.FromSeconds(5)));
            Assert.False(removed);
            installer.Resume();
            Assert.True(completions.Wait(TimeSpan.FromSeconds(30)));
        }
    }
}
