using PelteVel.PCImage.Common;

namespace PelteVel.PCImage.Models
{
    /// <summary>
    /// This class represents a Collection of offering being placed in the Cart for downloading and installation.
    /// </summary>
    public sealed class Cart : PcImageObservableCollection<Offering>
    {   
    }
}
