// Stand-in for SharpBits.Base, the managed wrapper of the Windows Background Intelligent Transfer
// Service (BITS), which Linux does not have. It keeps the jobs of the process in one list and copies
// each job's files itself, from file:// or http:// URLs, on a background thread, as BITS would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace SharpBits.Base
{
    /// <summary>
    /// Each of these enums has only one member, unlike SharpBits, which also names upload jobs,
    /// other priorities and jobs of all users.
    /// </summary>
    public enum JobType { Download }

    public enum JobPriority { Foreground }

    public enum JobOwner { CurrentUser }

    public enum JobState { Suspended, Transferring, Error, TransientError, Transferred, Acknowledged, Cancelled }

    public enum ErrorContext { LocalFile, RemoteFile }

    [Flags]
    public enum NotificationFlags { JobTransferred = 1, JobError = 2, JobModified = 8 }

    public class BitsManager
    {
        /// <summary>
        /// Jobs live only in this static dictionary, so they end with the process and no other
        /// process sees them, unlike BITS jobs, which the service keeps across restarts.
        /// </summary>
        private static readonly Dictionary<Guid, BitsJob> AllJobs = new Dictionary<Guid, BitsJob>();

        public BitsManager()
        {
            Jobs = new Dictionary<Guid, BitsJob>();
        }

        /// <summary>Gets the jobs as the last call of EnumJobs or CreateJob saw them.</summary>
        public Dictionary<Guid, BitsJob> Jobs { get; private set; }

        public Dictionary<Guid, BitsJob> EnumJobs()
        {
            return EnumJobs(JobOwner.CurrentUser);
        }

        /// <summary>
        /// The owner is ignored and every job of the process is returned.
        /// </summary>
        public Dictionary<Guid, BitsJob> EnumJobs(JobOwner owner)
        {
            lock (AllJobs)
            {
                Jobs = new Dictionary<Guid, BitsJob>(AllJobs);
            }

            return Jobs;
        }

        public BitsJob CreateJob(string displayName, JobType jobType)
        {
            var job = new BitsJob(displayName);
            lock (AllJobs)
            {
                AllJobs.Add(job.JobId, job);
            }

            Jobs[job.JobId] = job;
            return job;
        }

        internal static void Remove(BitsJob job)
        {
            lock (AllJobs)
            {
                AllJobs.Remove(job.JobId);
            }
        }
    }

    public class BitsJob : IDisposable
    {
        private readonly object sync = new object();

        // Counts the transfers begun or stopped; a transfer whose number is no longer current stops.
        private int run;

        internal BitsJob(string displayName)
        {
            JobId = Guid.NewGuid();
            DisplayName = displayName;
            Files = new List<BitsFile>();
            Progress = new JobProgress();
            State = JobState.Suspended;
        }

        public event EventHandler<JobNotificationEventArgs> OnJobTransferred;

        public event EventHandler<JobNotificationEventArgs> OnJobModified;

        public event EventHandler<JobErrorNotificationEventArgs> OnJobError;

        internal Guid JobId { get; private set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public JobPriority Priority { get; set; }

        /// <summary>
        /// This defaults to no flags, so no event fires until flags are set, whereas BITS starts a
        /// job with the transferred and error notifications on.
        /// </summary>
        public NotificationFlags NotificationFlags { get; set; }

        public JobState State { get; private set; }

        public JobProgress Progress { get; private set; }

        public List<BitsFile> Files { get; private set; }

        public void AddFile(string remoteName, string localName)
        {
            lock (sync)
            {
                Files.Add(new BitsFile(remoteName, localName));
            }
        }

        /// <summary>Refreshes Files; this list is always current, so there is nothing to read.</summary>
        public void EnumFiles()
        {
        }

        /// <summary>Starts transferring the files of a suspended or failed job.</summary>
        public void Resume()
        {
            int current;
            lock (sync)
            {
                // A job in another state makes this return silently, and a job with no files still
                // starts; BITS reports an invalid state or an empty job instead.
                if (State != JobState.Suspended && State != JobState.Error && State != JobState.TransientError)
                {
                    return;
                }

                current = ++run;
                State = JobState.Transferring;
            }

            new Thread(() => Transfer(current)) { IsBackground = true }.Start();
        }

        public void Suspend()
        {
            lock (sync)
            {
                if (State != JobState.Transferring && State != JobState.Error && State != JobState.TransientError)
                {
                    return;
                }

                run++;
                State = JobState.Suspended;
            }

            Notify(NotificationFlags.JobModified, OnJobModified);
        }

        /// <summary>Stops the job, deletes what it wrote and ends it.</summary>
        public void Cancel()
        {
            lock (sync)
            {
                if (State == JobState.Acknowledged || State == JobState.Cancelled)
                {
                    return;
                }

                run++;
                State = JobState.Cancelled;
                foreach (var file in Files.Where(f => File.Exists(f.TemporaryName)))
                {
                    File.Delete(file.TemporaryName);
                }
            }

            BitsManager.Remove(this);
            Notify(NotificationFlags.JobModified, OnJobModified);
        }

        /// <summary>Puts the transferred files at their local names and ends the job.</summary>
        public void Complete()
        {
            lock (sync)
            {
                run++;
                foreach (var file in Files.Where(f => File.Exists(f.TemporaryName)))
                {
                    File.Delete(file.LocalName);
                    File.Move(file.TemporaryName, file.LocalName);
                }

                State = JobState.Acknowledged;
            }

            BitsManager.Remove(this);
            Notify(NotificationFlags.JobModified, OnJobModified);
        }

        /// <summary>Releases the wrapper; the job itself goes on, as with BITS.</summary>
        public void Dispose()
        {
        }

        private void Transfer(int current)
        {
            Notify(NotificationFlags.JobModified, OnJobModified);
            BitsFile file = null;
            try
            {
                List<BitsFile> files;
                lock (sync)
                {
                    files = Files.ToList();
                    Progress.BytesTotal = 0;
                    Progress.BytesTransferred = 0;
                }

                foreach (var each in files)
                {
                    file = each;
                    using (var response = WebRequest.Create(file.RemoteName).GetResponse())
                    using (var source = response.GetResponseStream())
                    using (var target = File.Create(file.TemporaryName))
                    {
                        // An unknown length counts as 0 here, whereas BITS reports an unknown size
                        // as the largest unsigned value.
                        Progress.BytesTotal += (ulong)Math.Max(0, response.ContentLength);
                        var buffer = new byte[81920];
                        int read;
                        while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            lock (sync)
                            {
                                if (run != current)
                                {
                                    return;
                                }

                                target.Write(buffer, 0, read);
                                Progress.BytesTransferred += (ulong)read;
                            }

                            Notify(NotificationFlags.JobModified, OnJobModified);
                        }
                    }
                }

                lock (sync)
                {
                    if (run != current)
                    {
                        return;
                    }

                    State = JobState.Transferred;
                }

                Notify(NotificationFlags.JobModified, OnJobModified);
                Notify(NotificationFlags.JobTransferred, OnJobTransferred);
            }
            catch (Exception ex)
            {
                lock (sync)
                {
                    if (run != current)
                    {
                        return;
                    }

                    State = JobState.Error;
                }

                Notify(NotificationFlags.JobModified, OnJobModified);
                var handler = OnJobError;
                if ((NotificationFlags & NotificationFlags.JobError) != 0 && handler != null)
                {
                    handler(this, new JobErrorNotificationEventArgs { Error = new BitsError(file, ex) });
                }
            }
        }

        private void Notify(NotificationFlags flag, EventHandler<JobNotificationEventArgs> handler)
        {
            if ((NotificationFlags & flag) != 0 && handler != null)
            {
                handler(this, new JobNotificationEventArgs());
            }
        }
    }

    public class BitsFile
    {
        internal BitsFile(string remoteName, string localName)
        {
            RemoteName = remoteName;
            LocalName = localName;
            TemporaryName = Path.Combine(Path.GetDirectoryName(localName), "BIT" + Guid.NewGuid().ToString("N").Substring(0, 8) + ".tmp");
        }

        public string RemoteName { get; set; }

        public string LocalName { get; private set; }

        internal string TemporaryName { get; private set; }
    }

    public class JobProgress
    {
        public ulong BytesTotal { get; internal set; }

        public ulong BytesTransferred { get; internal set; }
    }

    public class BitsError
    {
        internal BitsError(BitsFile file, Exception exception)
        {
            File = file;
            Uri remote;
            Protocol = file != null && Uri.TryCreate(file.RemoteName, UriKind.Absolute, out remote) ? remote.Scheme : string.Empty;
            ErrorContext = exception is WebException || exception is UriFormatException || exception is NotSupportedException ? ErrorContext.RemoteFile : ErrorContext.LocalFile;
            ContextDescription = ErrorContext == ErrorContext.RemoteFile
                ? "The error occurred while the remote file was being processed."
                : "The error occurred while the local file was being processed.";
            Description = exception.Message;
            ErrorCode = exception.HResult;
        }

        public BitsFile File { get; private set; }

        public string Protocol { get; private set; }

        public ErrorContext ErrorContext { get; private set; }

        public string ContextDescription { get; private set; }

        public string Description { get; private set; }

        public long ErrorCode { get; private set; }
    }

    public class JobNotificationEventArgs : EventArgs
    {
    }

    public class JobErrorNotificationEventArgs : JobNotificationEventArgs
    {
        public BitsError Error { get; internal set; }
    }
}
