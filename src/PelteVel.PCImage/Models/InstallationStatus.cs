namespace PelteVel.PCImage.Models
{
    /// <summary>
    /// The installation state of an offering on this machine.
    /// </summary>
    public enum InstallationStatus
    {
        NotInstalled,
        Installed,
        AppearsInstalled,
        Failed,
        IntallationFailed,
        Broken
    }
}
