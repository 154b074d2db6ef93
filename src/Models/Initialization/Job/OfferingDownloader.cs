using System.Collections.Generic;
using System.Linq;

using SharpBits.Base;

namespace PelteVel.PCImage.Models
{
    /// <summary>
    /// This class will download an offering that is selected by the user
    /// </summary>
    public class OfferingDownloader
    {
        #region Fields
        /// <summary>
        /// BitsManager object used to find the bits job
        /// </summary>
        private readonly BitsManager bitsManager = new BitsManager();

        /// <summary>
        /// Queue used to keep track of all the downloads
        /// </summary>
        private readonly List<DownloadJob> downloadQueue = new List<DownloadJob>();

        /// <summary>
        /// Download job that is currently being downloaded
        /// </summary>
        private DownloadJob currentJob;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets a value indicating whether this instance is downloading.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is downloading; otherwise, <c>false</c>.
        /// </value>
        public bool IsDownloading { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has download items.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has download items; otherwise, <c>false</c>.
        /// </value>
        public bool HasDownloadItems
        {
            get
            {
                lock (downloadQueue)
                {
                    return downloadQueue.Count > 0;
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is paused.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is paused; otherwise, <c>false</c>.
        /// </value>
        public bool IsPaused { get; set; }
        #endregion

        #region Methods
        
        /// <summary>
        /// Adds the specified job to the internal queue and registers for completion notification.
        /// </summary>
        /// <param name="job">The job.</param>
        public void Add(DownloadJob job)
        {
            // The completion handler is attached inside the lock, so a job is never in the queue
            // without it.
            lock (downloadQueue)
            {
                downloadQueue.Add(job);
                job.DownloadCompleted += JobDownloadCompleted;
            }
        }

        /// <summary>
        /// Creates a job with the shared BitsManager but does not add it to the queue; call Add for
        /// that.
        /// </summary>
        public DownloadJob GetJob(DownloadJob.UpdateRemotePathDelegate remotePathUpdater, Offering off, string localPath, string remotePath, int priority)
        {
            return new DownloadJob(off, localPath, remotePath, bitsManager, priority)
                       {
                           UpdateRemotePath = remotePathUpdater
                       };
        }
        /// <summary>
        /// Pauses the downloads.
        /// </summary>
        public void Pause()
        {
            lock (downloadQueue)
            {
                foreach (var job in downloadQueue)
                {
                    if (currentJob != null)
                    {
                        currentJob = null;
                    }

                    job.Pause();
                }
            }

            IsPaused = true;
        }

        /// <summary>
        /// Cancels the given queued download, or removes it from the queue when not cancelling.
        /// </summary>
        public void RemoveFromQueue(DownloadJob job, bool cancel)
        {
            lock (downloadQueue)
            {
                // A cancelled job raises DownloadCompleted, and JobDownloadCompleted then removes
                // it from the queue. Without cancel, the job is only removed and its handler stays
                // attached.
                if (downloadQueue.Contains(job) && cancel)
                {
                    job.Cancel(); 
                }
                else if (!cancel)
                {
                    downloadQueue.Remove(job);
                }
            }
        }
        
        /// <summary>
        /// Resumes the downloads.
        /// </summary>
        public void ResumeDownloads()
        {
            lock (downloadQueue)
            {
                foreach (var job in downloadQueue)
                {
                    job.Resume();
                }
            }

            // Called while IsPaused is still true, so the guard in Start lets it through even
            // though IsDownloading stayed true across the pause.
            Start();
            IsPaused = false;
        }
        
        /// <summary>
        /// Starts downloading the first queued downloadJob.
        /// </summary>
        public void Start()
        {
            // While paused, the guard passes even if a download is marked as running.
            if (IsDownloading && !IsPaused)
            {
                return;
            }

            lock (downloadQueue)
            {
                // The lowest Priority value starts first; OrderBy is stable, so jobs with equal
                // priority start in the order they were added.
                var firstDownload = downloadQueue.OrderBy(j => j.Priority).FirstOrDefault();
                if (firstDownload != null)
                {
                    currentJob = firstDownload;
                    IsDownloading = true;
                    firstDownload.Start();
                }
            }
        }
        
        /// <summary>
        /// Jobs the download completed.
        /// </summary>
        /// <param name="obj">The obj.</param>
        /// <param name="e">The <see cref="System.EventArgs" /> instance containing the event data.</param>
        private void JobDownloadCompleted(object obj, System.EventArgs e)
        {
            var job = obj as DownloadJob;
            if (job != null)
            {
                // Removal and the handler detach happen before the next job starts, so Start does
                // not pick this job again.
                Remove(job);
                // Only the end of the current job starts the next one; a queued job that was
                // cancelled just leaves the queue.
                if (job == currentJob)
                {
                    IsDownloading = false;
                    currentJob = null;
                    Start();
                }
            }
        }
        
        /// <summary>
        /// Removes all queued downloads which match the current instance.
        /// </summary>
        /// <param name="job">Download to remove.</param>
        private void Remove(DownloadJob job)
        {
            lock (downloadQueue)
            {
                // Unregister download complete event so that we don't end up with duplicate events
                job.DownloadCompleted -= JobDownloadCompleted;

                // Remove the job from the queue
                downloadQueue.Remove(job);
            }
        }

        /// <summary>
        /// Resets the bits jobs.
        /// </summary>
        public void ResetBitsJobs()
        {
            lock (downloadQueue)
            {
                // Iterates a copy because cancelling raises DownloadCompleted, which removes the
                // job from downloadQueue during the loop. The nested lock in RemoveFromQueue is
                // taken again on the same thread.
                var jobs = downloadQueue.ToList();
                foreach (var job in jobs)
                {
                    RemoveFromQueue(job, true);
                }
            }

            // Cancels every job of the current user with this display name, including ones left
            // over from earlier sessions that are not in the queue.
            bitsManager.EnumJobs(JobOwner.CurrentUser);

            var existingJobs = bitsManager.Jobs.ToList();
            foreach (var existingJob in existingJobs)
            {
                if (existingJob.Value.DisplayName == "PC Image Download")
                {
                    existingJob.Value.Cancel();
                }
            }
        }
        #endregion
    }
}
