using System;
using System.Timers;

using PelteVel.PCImage.Common;

namespace PelteVel.PCImage.Models
{
    /// <summary>
    /// The InstallationJob class encapsulates the Offering class and provides methods and events for robust
    /// installation behavior and feedback. You can create this class directly to install an application, but
    /// GetInstallCommand is the normal route so that the offering object can be prerequisite checked.
    /// Schedule the job to install using the InstallationManager.InstallApplications method.
    /// </summary>
    public sealed class InstallationJob
    {
        public enum InstallationStatus { Installing, Queued, Completed, Error, Paused }

        #region Fields
        private readonly object priorityLock = new object();
        private readonly Offering offering;
        private readonly Timer progressTimer;
        private readonly double totalSeconds;
        private int installTime;
        private int priority;
        private InstallationStatus status;
        #endregion

        #region Events
        /// <summary>
        /// Event that indicates that the installation job is completed
        /// </summary>
        public event EventHandler InstallationCompleted;

        /// <summary>
        /// Event that indicates that the installation job has had properties modified
        /// </summary>
        public event EventHandler InstallationModified;

        /// <summary>
        /// Event that indicates that the installation job has been started
        /// </summary>
        public event EventHandler InstallationStarted;

        /// <summary>
        /// Event that indicates that the installation job status has changed
        /// </summary>
        public event EventHandler InstallationStatusChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Determines whether this instance has failed or not.
        /// </summary>
        /// <value><c>true</c> if failed; otherwise, <c>false</c>.</value>
        public bool Failed { get; set; }

        /// <summary>
        /// Gets the offering installed by this job.
        /// </summary>
        /// <value>The offering.</value>
        public Offering InstallationJobOffering
        {
            get
            {
                return offering;
            }
        }

        /// <summary>
        /// Gets or sets the priority of this instance.
        /// </summary>
        /// <value>The priority.</value>
        public int Priority
        {
            get
            {
                lock (priorityLock)
                {
                    return priority;
                }
            }

            set
            {
                lock (priorityLock)
                {
                    priority = value;
                }
            }
        }

        /// <summary>
        /// Gets the progress of this instance.
        /// </summary>
        /// <value>The progress.</value>
        public double Progress
        {
            get
            {
                // Stays 0 until the first timer tick. installTime stops at totalSeconds - 1, so
                // progress stays below 1: with an average of 60 s it reaches at most 59 / 60,
                // about 0.98.
                if (installTime > 0)
                {
                    return installTime / offering.AverageInstallTime.TotalSeconds;
                }

                return 0;
            }
        }

        /// <summary>
        /// Gets or sets the status of this instance.
        /// </summary>
        /// <value>The status.</value>
        public InstallationStatus Status
        {
            get
            {
                return status;
            }

            set
            {
                status = value;
                InvokeInstallationStatusChanged();
            }
        }

        /// <summary>
        /// Gets or sets the install size in bytes.
        /// </summary>
        /// <value>The install size in bytes.</value>
        public ulong InstallSizeBytes { get; set; }

        /// <summary>
        /// Gets or sets the installation duration.
        /// </summary>
        public TimeSpan InstallDuration { get; set; }
        #endregion

        #region Constructors
        public InstallationJob(Offering off, int priority) : this(off)
        {
            Priority = priority;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstallationJob"/> class.
        /// </summary>
        /// <param name="off">The off.</param>
        public InstallationJob(Offering off)
        {
            status = InstallationStatus.Queued;
            offering = off;
            // Captured once, so later changes to the offering's average do not move the progress
            // cap.
            totalSeconds = off.AverageInstallTime.TotalSeconds;

            // Ticks every second on a thread-pool thread, separate from the thread that runs
            // Start.
            progressTimer = new Timer(1000);
            progressTimer.Elapsed += ProgressTimerElapsed;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Pauses this instance.
        /// </summary>
        public void Pause()
        {
            Status = InstallationStatus.Paused;
        }

        /// <summary>
        /// Resumes this instance.
        /// </summary>
        public void Resume()
        {
            Status = InstallationStatus.Queued;
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            // Start blocks until offering.Install returns; only the timer raises
            // InstallationModified while it runs.
            InvokeInstallationStarted();

            // Progress timer for feedback
            progressTimer.Start();

            // Install analytics
            ulong freeSpace = HardDiskInfo.FreeSpace;
            // Wall-clock time, so InstallDuration includes any time spent waiting inside Install.
            DateTime startTime = DateTime.Now;

            // Install applications
            Failed = !offering.Install(true);

            if (Failed)
            {
                // Status is changed here only on failure; on success it stays as it was before
                // Start.
                Status = InstallationStatus.Error;
            }

            InstallDuration = DateTime.Now - startTime;
            // Math.Min keeps the ulong subtraction from wrapping when free space grew during the
            // install: 100 before and 120 after gives 0, not a huge value.
            InstallSizeBytes = freeSpace - Math.Min(freeSpace, HardDiskInfo.FreeSpace);

            progressTimer.Stop();
            InvokeInstallationCompleted();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Invokes event that indicates that the installation job has been completed
        /// </summary>
        private void InvokeInstallationCompleted()
        {
            if (InstallationCompleted != null)
            {
                InstallationCompleted(this, new EventArgs());
            }
        }

        /// <summary>
        /// Invokes event that indicates that the installation job has been started
        /// </summary>
        private void InvokeInstallationStarted()
        {
            if (InstallationStarted != null)
            {
                InstallationStarted(this, new EventArgs());
            }
        }

        /// <summary>
        /// Invokes event that indicates that the installation job status has changed
        /// </summary>
        private void InvokeInstallationStatusChanged()
        {
            if (InstallationStatusChanged != null)
            {
                InstallationStatusChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Progresses the timer elapsed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Timers.ElapsedEventArgs" /> instance containing the event data.</param>
        private void ProgressTimerElapsed(object sender, ElapsedEventArgs e)
        {
            // Holds the counter below the expected time so progress never shows completion before
            // Install returns.
            if (installTime < totalSeconds - 1)
            {
                installTime++;
            }

            if (InstallationModified != null)
            {
                InstallationModified(this, new EventArgs());
            }
        }
        #endregion
        #region Public Methods
       
        ///<summary>
        /// No elevation fail for installation
        /// </summary>
        public void NoElevationFail()
        {
            // Reports failure without calling Install, when the install could not run because it
            // was not elevated.
            Failed = true;
            Status = InstallationStatus.Error;
            InvokeInstallationCompleted();
        }
        #endregion
    }
}
