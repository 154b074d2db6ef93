/*
 * Names six states a download can take, such as Queued, Paused and Completed.
 */
namespace PelteVel.PCImage.Models
{
    public enum DownloadStatus
    {
        Downloading, Queued, Paused, Error, Completed, Canceled
    }
}
