using PelteVel.PCImage.Common;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;

namespace PelteVel.PCImage.Models
{
	/// <summary>Used to asynchronously install offerings in a thread-safe manner.</summary>
	public sealed class OfferingInstaller
	{
		#region Fields (5) 

		private readonly List<InstallationJob> installationQueue = new List<InstallationJob>();
		private readonly Semaphore installCountSemaphore;
		private readonly BackgroundWorker installerThread;
		private readonly ManualResetEvent pauseWaitHandle;
		private InstallationJob currentJob;

		#endregion Fields 

		#region Constructors (1) 

		public OfferingInstaller()
		{
			// The semaphore count tracks the number of queued jobs the worker has not yet taken;
			// more than 999 outstanding releases throws SemaphoreFullException.
			installCountSemaphore = new Semaphore(0, 999);
			pauseWaitHandle = new ManualResetEvent(true);

			installerThread = new BackgroundWorker { WorkerSupportsCancellation = true };
			installerThread.DoWork += InstallerThreadDoWork;
			installerThread.RunWorkerAsync();
		}

		#endregion Constructors 

		#region Properties (3) 

		/// <summary>Gets a value indicating if there are items waiting to be installed.</summary>
		public bool HasItemsQueued
		{
			get
			{
				lock (installationQueue)
				{
					// The running job stays in the queue until Start returns, so more than one
					// entry means something is waiting behind it.
					return installationQueue.Count > 1;
				}
			}
		}

		/// <summary>Gets a value indicating if any offering is installing.</summary>
		public bool IsInstalling
		{
			get
			{
				lock (installationQueue)
				{
					return installationQueue.Count > 0;
				}
			}
		}

		/// <summary>Gets a value indicating if the installer is paused.</summary>
		public bool IsPaused { get; set; }

		#endregion Properties 

		#region Methods (7) 

		/// <summary>Adds an item to the install queue.</summary>
		public void AddToQueue(InstallationJob installJob)
		{
			lock (installationQueue)
			{
				installationQueue.Add(installJob);
			}
			installCountSemaphore.Release();
		}

		/// <summary>Gets a job specifying the given offering and its priority.</summary>
		public InstallationJob GetJob(Offering off, int priority)
		{
			return new InstallationJob(off) { Priority = priority };
		}

		/// <summary>Pauses the current install offering thread.</summary>
		public void Pause()
		{
			IsPaused = true;
			pauseWaitHandle.Reset();

			lock (installationQueue)
			{
				foreach (InstallationJob contentItem in installationQueue)
				{
					if (contentItem != currentJob) // Currently installing job (current installation thread) will take care of pausing itself
						contentItem.Pause();
				}
			}
		}

		/// <summary>Removes a specified installation job.</summary>
		public bool RemoveFromQueue(InstallationJob installJob)
		{
			bool removed = false;

			lock (installationQueue)
			{
				if (installJob != currentJob && installationQueue.Contains(installJob))
				{
					try
					{
						// Taking one semaphore count keeps the worker from waking for a job that
						// is no longer queued.
						removed = installCountSemaphore.WaitOne(0) && installationQueue.Remove(installJob);
					}
					catch (Exception ex)
					{
						Logging.WriteLogEntry(ex, System.Diagnostics.TraceEventType.Error);
					}
				}
			}

			return removed;
		}

		/// <summary>Resumes the current install offering thread.</summary>
		public void Resume()
		{
			IsPaused = false;
			pauseWaitHandle.Set();

			lock (installationQueue)
			{
				foreach (InstallationJob contentItem in installationQueue)
				{
					if (contentItem != currentJob) // Currently installing job (current installation thread) will take care of resuming itself
						contentItem.Resume();
				}
			}
		}

		/// <summary>Runs queued jobs one at a time on the worker thread.</summary>
		private void InstallerThreadDoWork(object sender, DoWorkEventArgs e)
		{
			while (true)
			{
				pauseWaitHandle.WaitOne();
				installCountSemaphore.WaitOne();
				// Checked again after the semaphore wait, so a Pause issued while the worker was
				// idle still holds before the next job starts.
				pauseWaitHandle.WaitOne();

				bool elevationNeeded = false;
				lock (installationQueue)
				{
					// The elevated service is started if any queued job is a machine-wide
					// application, not only the next one.
					foreach (InstallationJob job in installationQueue)
					{
						var app = job.InstallationJobOffering as ApplicationOffering;
						if (app != null && !app.InstalledForCurrentUserOnly)
						{
							elevationNeeded = true;
							break;
						}
					}
				}

				bool serviceReady = true;
				if (elevationNeeded)
					serviceReady = ElevatedServiceHost.Instance.StartService();

				if (serviceReady)
				{
					lock (installationQueue)
					{
						// Pull the next job from the queue and start running it.
						currentJob = installationQueue.OrderBy(j => j.Priority).First();
					}
					// Start the job running in this thread.
					currentJob.Start();

					lock (installationQueue)
					{
						installationQueue.Remove(currentJob);
					}
				}
				else  // We can't do the installation, so don't bother queueing anything for install.
				{
					// If the service can't be started, every queued job is failed and dropped
					// instead of being retried.
					lock (installationQueue)
					{
						var job = installationQueue.OrderBy(j => j.Priority).First();

						job.NoElevationFail();
						installationQueue.Remove(job);

						var jobs = installationQueue.ToList();
						foreach (InstallationJob remaining in jobs)
						{
							remaining.NoElevationFail();
							RemoveFromQueue(remaining);
						}
					}
				}
			}
		}

		#endregion Methods 
	}
}
