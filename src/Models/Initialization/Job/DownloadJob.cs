using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;

using PelteVel.PCImage.Common;

using Ionic.Zip;

using SharpBits.Base;

namespace PelteVel.PCImage.Models
{
    /// <summary>
    /// The DownloadJob class contains information and methods for downloading applications.
    /// The RMAP service is requested for the remote file path and the bits job is created 
    /// and controls put in place to track download progress.
    /// </summary>
    public class DownloadJob : IDisposable
    {
        #region Fields
        /// <summary>
        /// Guards only the priority field; status and the other fields are read and written without
        /// a lock.
        /// </summary>
        private readonly object priorityLock = new object();
        private readonly object transferredLock = new object();
        /// <summary>
        /// Null when either path was null or the file could not be added to a BITS job; every
        /// member checks for null before using it.
        /// </summary>
        private readonly BitsJob bitsJob;
        private readonly BitsManager bitsManager;
        private readonly string localDownloadFilePath;
        private readonly Offering offering;
        private readonly string remoteFilePath;
        private bool isCompleted;
        private int priority;
        private DownloadStatus status;
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadJob"/> class with the given priority.
        /// </summary>
        /// <param name="off">The offering to download.</param>
        /// <param name="localPath">The local file path.</param>
        /// <param name="remotePath">The remote file path.</param>
        /// <param name="manager">The bits manager.</param>
        /// <param name="priority">The priority.</param>
        public DownloadJob(Offering off, string localPath, string remotePath, BitsManager manager, int priority)
            : this(off, localPath, remotePath, manager)
        {
            // Runs after the chained constructor, so the BITS job already exists (or is null) when
            // the priority is stored.
            Priority = priority;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadJob"/> class.
        /// </summary>
        /// <param name="off">The offering to download.</param>
        /// <param name="localPath">The local file path.</param>
        /// <param name="remotePath">The remote file path.</param>
        /// <param name="manager">The bits manager.</param>
        public DownloadJob(Offering off, string localPath, string remotePath, BitsManager manager)
        {
            bitsManager = manager;
            offering = off;
            // With either path missing no BITS job is made, and Start then finishes at once as
            // Completed or Error, depending on RequiresDownload.
            if (localPath != null && remotePath != null)
            {
                localDownloadFilePath = localPath;
                remoteFilePath = remotePath;
                // GetJob reads localDownloadFilePath and remoteFilePath, so both must be assigned
                // before this call.
                bitsJob = GetJob();
                if (bitsJob != null)
                {
                    // These handlers are removed again in Dispose; subscribing only here keeps
                    // each one attached at most once.
                    bitsJob.OnJobError += BitsJobOnJobError;
                    bitsJob.OnJobTransferred += BitsJobOnJobTransferred;
                    bitsJob.OnJobModified += BitsJobOnJobModified;
                }
            }

            status = DownloadStatus.Queued;
        }
        #endregion

        #region Events
        /// <summary>
        /// Event that indicates that the download job is completed
        /// </summary>
        public event EventHandler DownloadCompleted;

        /// <summary>
        /// Event that indicates that the download job has had properties modified
        /// </summary>
        public event EventHandler DownloadModified;

        /// <summary>
        /// Event that indicates that the download job has been started
        /// </summary>
        public event EventHandler DownloadStarted;

        /// <summary>
        /// Event that indicates that the download job status has changed
        /// </summary>
        public event EventHandler DownloadStatusChanged;
        #endregion

        #region Properties
        /// <summary>
        /// When set, Start replaces the remote name of every file in the job with a fresh URI
        /// before resuming, so a download resumed later does not keep an old token.
        /// </summary>
        public UpdateRemotePathDelegate UpdateRemotePath { get; set; }

        /// <summary>
        /// Gets the number of bytes transferred in the download job
        /// </summary>
        /// <value>The number of bytes transferred.</value>
        public ulong BytesTransferred
        {
            get
            {
                try
                {
                    // Reading this property has side effects: a NullReferenceException marks the
                    // job failed and raises DownloadCompleted from inside the getter.
                    return bitsJob == null ? 0 : bitsJob.Progress.BytesTransferred;
                }
                catch (NullReferenceException)
                {
                    Status = DownloadStatus.Error;
                    Failed = true;
                    InvokeDownloadCompleted();
                    return 0;
                }
            }
        }

        /// <summary>
        /// Determines whether the download job has failed or not
        /// </summary>
        /// <value><c>true</c> if failed; otherwise, <c>false</c>.</value>
        public bool Failed { get; set; }

        /// <summary>
        /// Gets or sets the priority of the download job.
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
        /// Gets or sets the status of the download job.
        /// </summary>
        /// <value>The status.</value>
        public DownloadStatus Status
        {
            get
            {
                return status;
            }

            set
            {
                // DownloadStatusChanged fires on every assignment, even when the value is
                // unchanged.
                status = value;
                InvokeDownloadStatusChanged();
            }
        }

        /// <summary>
        /// Gets the total size in bytes of the download job
        /// </summary>
        /// <value>The total size.</value>
        public ulong TotalSize
        {
            get
            {
                try
                {
                    // Same side effects as BytesTransferred on a NullReferenceException; returns 0
                    // when no BITS job exists.
                    return bitsJob == null ? 0 : bitsJob.Progress.BytesTotal;
                }
                catch (NullReferenceException)
                {
                    Status = DownloadStatus.Error;
                    Failed = true;
                    InvokeDownloadCompleted();
                    return 0;
                }
            }
        }
        #endregion

        #region Delegates
        /// <summary>
        /// Called once for each file in the job when a download starts; the AbsoluteUri of the
        /// result becomes that file's new remote name.
        /// </summary>
        public delegate Uri UpdateRemotePathDelegate(ApplicationOffering off);
        #endregion

        #region Public Methods
        /// <summary>
        /// Cancel this instance.
        /// </summary>
        public void Cancel()
        {
            try
            {
                if (bitsJob != null)
                {
                    bitsJob.Cancel();
                }
            }
            catch (NullReferenceException e)
            {
                Debug.WriteLine(e);
            }
            finally
            {
                // Runs even when the BITS cancel throws, so a cancelled job is always reported as
                // failed and completed.
                Status = DownloadStatus.Canceled;
                Failed = true;
                InvokeDownloadCompleted();
            }
        }

        /// <summary>
        /// Releases all resources used by this <see cref="DownloadJob"/> object.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Reuses a BITS job left over from an earlier run when its file has the same local path
        /// and the same remote address. The query string is ignored, so a job whose token was
        /// refreshed still matches. Otherwise it creates a new job.
        /// </summary>
        public BitsJob GetJob()
        {
            bitsManager.EnumJobs();
            
            // Check for existing job
            var currentJobList = bitsManager.Jobs.Values.ToList();
            foreach (var currentJob in currentJobList)
            {
                try
                {
                    // Only jobs with this display name are considered;
                    // OfferingDownloader.ResetBitsJobs cancels jobs by the same name.
                    if (currentJob.DisplayName == "PC Image Download")
                    {
                        currentJob.EnumFiles();
                        foreach (BitsFile bitsFile in currentJob.Files)
                        {
                            Uri remoteUri;
                            if (Uri.TryCreate(bitsFile.RemoteName, UriKind.Absolute, out remoteUri))
                            {
                                // Keeps scheme, host, port and path and drops the query, so
                                // remoteFilePath must be given without a query to match.
                                var remoteWithoutQuery = remoteUri.GetComponents(UriComponents.Scheme | UriComponents.Host | UriComponents.Port | UriComponents.Path, UriFormat.Unescaped);
                                if (bitsFile.LocalName == localDownloadFilePath && remoteWithoutQuery == remoteFilePath)
                                {
                                    return currentJob;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.WriteLogEntry("Error while searching for bitsjob.", ex, TraceEventType.Error);
                }
            }
            
            var newJob = bitsManager.CreateJob("PC Image Download", JobType.Download);
            newJob.Description = offering.DefaultName;
            newJob.Priority = JobPriority.Foreground;
            newJob.NotificationFlags = NotificationFlags.JobTransferred | NotificationFlags.JobError | NotificationFlags.JobModified;
            var localPath = Path.GetDirectoryName(localDownloadFilePath);
            // Creates the download folder before the file is added, so the local destination is
            // inside an existing directory.
            if (!Directory.Exists(localPath))
            {
                Utility.CreateDataPath(localPath);
            }

            try
            {
                newJob.AddFile(remoteFilePath, localDownloadFilePath);
                return newJob;
            }
            catch (Exception ex)
            {
                Logging.WriteLogEntry("File is being used by another process", ex, TraceEventType.Error);
                // On failure the new job is cancelled and disposed so it does not stay in the BITS
                // queue without a file; the caller gets null.
                newJob.Cancel();
                newJob.Dispose();
                return null;
            }
        }

        /// <summary>
        /// Pauses this instance.
        /// </summary>
        public void Pause()
        {
            try
            {
                if (bitsJob != null)
                {
                    bitsJob.Suspend();
                }

                Status = DownloadStatus.Paused;
            }
            catch (NullReferenceException e)
            {
                Debug.WriteLine(e);
                Status = DownloadStatus.Error;
                Failed = true;
                InvokeDownloadCompleted();
            }
        }

        public void Resume()
        {
            Status = DownloadStatus.Queued;
        }

        public void Start()
        {
            try
            {
                if (localDownloadFilePath != null && remoteFilePath != null && bitsJob != null)
                {
                    // A reused job may already have finished transferring; it then goes straight
                    // to the completion path instead of being resumed.
                    if (bitsJob.State == JobState.Transferred)
                    {
                        Status = DownloadStatus.Completed;
                        BitsJobOnJobTransferred(bitsJob, new JobNotificationEventArgs());
                    }
                    else
                    {
                        Status = DownloadStatus.Downloading;
                        // Must run before Resume so BITS fetches from the refreshed remote names.
                        UpdateRemotePaths();
                        bitsJob.Resume();
                        InvokeDownloadStarted();
                    }
                }
                else
                {
                    if (!offering.RequiresDownload)
                    {
                        Status = DownloadStatus.Completed;
                    }
                    else
                    {
                        Status = DownloadStatus.Error;
                        Failed = true;
                    }
                    InvokeDownloadCompleted();
                }
            }
            catch (NullReferenceException e)
            {
                Debug.WriteLine(e);
                Status = DownloadStatus.Error;
                Failed = true;
                InvokeDownloadCompleted();
            }
        }

        private void UpdateRemotePaths()
        {
            if (UpdateRemotePath != null)
            {
                // Update the remote file path with a new rmap token to avoid expiration issue
                bitsJob.EnumFiles();
                if (bitsJob.Files != null)
                {
                    // Every file in the job gets the URI produced for this one offering.
                    bitsJob.Files.ForEach(f => f.RemoteName = UpdateRemotePath.Invoke(offering as ApplicationOffering).AbsoluteUri);
                }
            }
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="disposing"><c>true</c> to release both unmanaged and managed resources;
        /// <c>false</c> to release only unmanaged resources.</param>
        protected virtual void Dispose(bool disposing)
        {
            try
            {
                if (bitsJob != null)
                {
                    // The job is suspended, not cancelled, so GetJob can pick it up again later by
                    // its paths.
                    bitsJob.Suspend();
                    bitsJob.OnJobError -= BitsJobOnJobError;
                    bitsJob.OnJobTransferred -= BitsJobOnJobTransferred;
                    bitsJob.OnJobModified -= BitsJobOnJobModified;
                    bitsJob.Dispose();
                }
            }
            catch (NullReferenceException e)
            {
                Debug.WriteLine(e);
            }

            GC.SuppressFinalize(this);           
        }
        #endregion

        #region Private Methods
        private void BitsJobOnJobError(object sender, JobErrorNotificationEventArgs e)
        {
            // Failed is set before Status so handlers of DownloadStatusChanged already see the
            // failure.
            Failed = true;
            Status = DownloadStatus.Error;
            var analyticsData = new Dictionary<string, object>()
                                    {
                                        { "ContextDescription", e.Error.ContextDescription ?? string.Empty },
                                        { "Description", e.Error.Description ?? string.Empty },
                                        { "Protocol", e.Error.Protocol ?? string.Empty },
                                        { "ErrorCode", e.Error.ErrorCode },
                                        { "ErrorContext", e.Error.ErrorContext.ToString() },
                                        { "LocalFileName", e.Error.File == null ? string.Empty : e.Error.File.LocalName ?? string.Empty },
                                        { "RemoteNameName", e.Error.File == null ? string.Empty : e.Error.File.RemoteName ?? string.Empty },
                                    };

            Logging.WriteLogEntry("BITS job transfer failed: " + e.Error.Description, TraceEventType.Error, analyticsData);
            InvokeDownloadCompleted();
        }

        private void BitsJobOnJobModified(object sender, JobNotificationEventArgs e)
        {
            try
            {
                // The !Failed check stops repeated TransientError notifications from raising
                // DownloadCompleted more than once.
                if (bitsJob.State == JobState.TransientError && !Failed)
                {
                    Failed = true;
                    Status = DownloadStatus.Error;
                    InvokeDownloadCompleted();
                    return;
                }

                // A cancel made outside this class ends up here; Failed is left as it is.
                if (bitsJob.State == JobState.Cancelled)
                {
                    Status = DownloadStatus.Canceled;
                    InvokeDownloadCompleted();
                    return;
                }

                InvokeDownloadModified();
            }
            catch (NullReferenceException ex)
            {
                Debug.WriteLine(ex);
                Status = DownloadStatus.Error;
                Failed = true;
                InvokeDownloadCompleted();
            }
        }

        private void BitsJobOnJobTransferred(object sender, JobNotificationEventArgs e)
        {
            // Start and the BITS notification can both call this method; the lock and isCompleted
            // make Complete and extraction run only once.
            lock (transferredLock)
            {
                if (!isCompleted)
                {
                    try
                    {
                        // Complete finishes the BITS job and makes the downloaded file available
                        // at its local name; if it fails, the download is reported as cancelled.
                        bitsJob.Complete();
                    }
                    catch (Exception ex)
                    {
                        Debug.WriteLine(ex);
                        Cancel();
                        return;
                    }

                    // Set only after Complete succeeds, so a failed Complete leaves the flag
                    // false.
                    isCompleted = true;
                    var unZipper = new BackgroundWorker();
                    unZipper.DoWork += ExtractDownload;
                    unZipper.RunWorkerCompleted += UnZipperRunWorkerCompleted;
                    // Extraction runs on a background worker; DownloadCompleted is raised from
                    // UnZipperRunWorkerCompleted once it ends.
                    unZipper.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// Extracts zip archives to the full downloads directory.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.ComponentModel.DoWorkEventArgs" /> instance containing the event data.</param>
        private void ExtractDownload(object sender, DoWorkEventArgs e)
        {
            if (Path.GetExtension(localDownloadFilePath).ToLower(CultureInfo.InvariantCulture) == ".zip")
            {
                try
                {
                    var downloadFolder = Path.GetDirectoryName(localDownloadFilePath);
                    // An empty folder name means the current directory; the entry check below
                    // needs an absolute root.
                    var extractRoot = Path.GetFullPath(string.IsNullOrEmpty(downloadFolder) ? "." : downloadFolder);
                    using (ZipFile zip = new ZipFile(localDownloadFilePath))
                    {
                        // Every entry is checked before anything is written, so a single entry
                        // that resolves outside the folder stops the whole extraction.
                        foreach (ZipEntry entry in zip)
                        {
                            if (!IsInsideFolder(extractRoot, entry.FileName))
                            {
                                throw new InvalidDataException("Archive entry resolves outside the extraction folder: " + entry.FileName);
                            }
                        }

                        zip.ExtractAll(downloadFolder, ExtractExistingFileAction.OverwriteSilently);
                    }

                    var application = offering as ApplicationOffering;
                    if (application != null)
                    {
                        // Needs at least one kind of installer after extraction; without one, the
                        // whole download folder is deleted and the download fails.
                        if (!application.HasNativeInstaller && !application.HasSilentInstaller)
                        {
                            Directory.Delete(downloadFolder, true);
                            throw new FileNotFoundException("Installer files could not be located after extraction.");
                        }
                    }

                    // The archive is deleted only after a successful extraction and installer
                    // check.
                    File.Delete(localDownloadFilePath);
                    e.Result = true;
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex);
                    e.Result = false;
                    Logging.WriteLogEntry("Zip archive extraction failed.", ex, TraceEventType.Error);
                }
            }
            else
            {
                // Files other than .zip need no extraction and count as success.
                e.Result = true;
            }
        }

        /// <summary>
        /// Determines whether an archive entry name resolves to a location within the given folder.
        /// </summary>
        private static bool IsInsideFolder(string basePath, string entryName)
        {
            // The trailing separator stops a sibling folder from passing as inside: with root
            // "C:\dl", the target "C:\dl2\a.exe" would match a plain prefix test but does not
            // match "C:\dl\".
            var root = basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal)
                ? basePath
                : basePath + Path.DirectorySeparatorChar;
            var target = Path.GetFullPath(Path.Combine(basePath, entryName));
            // Paths on Windows are case-insensitive, so the prefix test ignores case.
            return target.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Invokes event that indicates that the download job has been completed
        /// </summary>
        private void InvokeDownloadCompleted()
        {
            if (DownloadCompleted != null)
            {
                DownloadCompleted(this, new EventArgs());
            }
        }

        /// <summary>
        /// Invokes event that indicates that the download job has had properties modified
        /// </summary>
        private void InvokeDownloadModified()
        {
            if (DownloadModified != null)
            {
                DownloadModified(this, new EventArgs());
            }
        }

        /// <summary>
        /// Invokes event that indicates that the download job has been started
        /// </summary>
        private void InvokeDownloadStarted()
        {
            if (DownloadStarted != null)
            {
                DownloadStarted(this, new EventArgs());
            }
        }

        /// <summary>
        /// Invokes event that indicates that the download job status has changed
        /// </summary>
        private void InvokeDownloadStatusChanged()
        {
            if (DownloadStatusChanged != null)
            {
                DownloadStatusChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Handles the RunWorkerCompleted event of the UnZipper control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.ComponentModel.RunWorkerCompletedEventArgs" /> instance containing the event data.</param>
        private void UnZipperRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Failed is set before Status so status-change handlers see the final outcome.
            Failed = !(bool)e.Result;
            Status = Failed ? DownloadStatus.Error : DownloadStatus.Completed;
            InvokeDownloadCompleted();
        }

        #endregion

        /// <summary>
        /// Deletes the downloaded files from the download directory.
        /// </summary>
        /// <returns><c>true</c> if the files were deleted, otherwise <c>false</c>.</returns>
        public bool DeleteFiles()
        {
            var directoryPath = Path.GetDirectoryName(localDownloadFilePath);
            if (Directory.Exists(directoryPath))
            {
                // Only files directly in the folder are deleted; subfolders, for example from an
                // extracted archive, are kept.
                var files = Directory.GetFiles(directoryPath);
                try
                {
                    // Stops at the first file that cannot be deleted and returns false. A missing
                    // folder returns true.
                    foreach (var file in files)
                    {
                        if (File.Exists(file))
                        {
                            File.Delete(file);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logging.WriteLogEntry("Unable to delete downloaded files for" + offering.Name, ex, TraceEventType.Error);
                    return false;
                }
            }

            return true;
        }
    }
}
