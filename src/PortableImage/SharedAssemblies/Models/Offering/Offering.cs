using System;
using PelteVel.PCImage.Common;
using PelteVel.PCImage.Models.PCImageServices;
using Properties = PelteVel.PCImage.Common.Properties;

namespace PelteVel.PCImage.Models
{
    /// <summary>
    /// An abstract base class for Offering objects such as Applications and Offers.
    /// </summary>
    public abstract class Offering : IComparable<Offering>
    {
        #region Construct and Destroy
        /// <summary>
        /// Initializes a new instance of the <see cref="Offering"/> class.
        /// </summary>
        /// <param name="offering">The underlying service application object.</param>
        protected Offering(BaseOffering offering)
        {
            if(offering == null)
            {
                // Rejecting null here lets every accessor use BaseOffering without null checks.
                throw new ArgumentNullException("offering");
            }

            BaseOffering = offering;
        }

        #endregion

        #region Public Events
        /// <summary>
        /// Occurs when the offering's installation status has changed.
        /// </summary>
        public event EventHandler InstallationStatusChanged;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the URL of the desktop page that opens when the offering name or the "Learn More" link is clicked.
        /// </summary>				
        public string RemoteURL
        {
            get
            {
                return BaseOffering.LearnMoreURI;
            }
        }

        /// <summary>
        /// Gets the sort order of Offering within its category.
        /// </summary>
        public int SortOrder
        {
            get
            {
                return BaseOffering.DisplayOrder;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the Offering is visible in the list of available offerings.
        /// </summary>
        /// <value>
        /// <c>true</c> if the Offering is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsVisible { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the offering is currently in the user's queue.
        /// </summary>
        /// <value>
        /// <c>true</c> if the offering is in the user's queue; otherwise, <c>false</c>.
        /// </value>
        public bool IsInQueue { get; set; }

        /// <summary>
        /// Gets or sets the category to which this offering belongs.
        /// </summary>
        public Category Category { get; set; }

        /// <summary>
        /// Gets the underlying service data object.
        /// </summary>
        public BaseOffering DataObject
        {
            get
            {
                return this.BaseOffering;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the offering is recommended.
        /// </summary>
        /// <value>
        /// <c>true</c> if the offering is recommended; otherwise, <c>false</c>.
        /// </value>
        [System.ComponentModel.DefaultValue(false)]
        public bool IsRecommended
        {
            get
            {
                return this.BaseOffering.IsRecommended;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the offering is OEM.
        /// </summary>
        /// <value><c>true</c> if this instance is OEM; otherwise, <c>false</c>.</value>
        public bool IsOem { get; set; }

        /// <summary>
        /// Gets the feedback service id.
        /// </summary>
        /// <value>The feedback service id.</value>
        public int FeedbackOfferingId
        {
            get
            {
                // Parsed on every read. A null or non-numeric value throws.
                return Int32.Parse(this.BaseOffering.FeedbackOfferingId);
            }
        }

        /// <summary>
        /// Gets the average install time of the offering.
        /// </summary>
        /// <value>The average install time.</value>
        public TimeSpan AverageInstallTime
        {
            get
            {
                // Parsed once and cached, including the fallback. For example, "90" gives 1m30s,
                // while a missing or unparsable value gives zero.
                if (this.averageInstallTime == null)
                {
                    long seconds;
                    this.averageInstallTime = Int64.TryParse(this.BaseOffering.AverageInstallationTime, out seconds) ? TimeSpan.FromSeconds(seconds) : TimeSpan.Zero;
                }

                // The field was always assigned above, so the default is never used.
                return this.averageInstallTime.GetValueOrDefault(TimeSpan.Zero);
            }
        }

        /// <summary>
        /// Gets the offering's unique identifier.
        /// </summary>
        public string Id
        {
            get
            {
                return this.BaseOffering.Id;
            }
        }

        /// <summary>
        /// Gets the default name of the offering.
        /// </summary>
        public string DefaultName
        {
            get
            {
                return this.BaseOffering.ShortName;
            }
        }

        public string ToolTip
        {
            get
            {
                return this.BaseOffering.ToolTip;
            }
        }

        /// <summary>
        /// Gets the current installation status of the offering.  By accessing this property, the backing implementation will have
        /// its <see cref="Offering.UpdateInstallationStatus()"/> method invoked to determine the most recent status,
        /// as the installation status could change at any time, outside the scope of the application.
        /// </summary>
        public InstallationStatus OfferingStatus
        {
            get
            {
                // The flag is set before the virtual call because
                // ApplicationOffering.UpdateInstallationStatus reads OfferingStatus itself, and
                // setting it afterwards would recurse. Only the first read refreshes; later
                // refreshes need a direct UpdateInstallationStatus call.
                if (!this.isInstallationStatusUpdated)
                {
                    this.isInstallationStatusUpdated = true;
                    // The derived update already assigns OfferingStatus through the setter, which
                    // may raise the event during this first read. This line stores the same value
                    // again.
                    this.installationStatus = this.UpdateInstallationStatus();
                }

                return this.installationStatus;
            }

            set
            {
                var oldStatus = this.installationStatus;
                this.installationStatus = value;

                // The event fires only on an actual change, so assigning the same status is
                // silent.
                if (oldStatus != this.installationStatus)
                {
                    this.OnInstallationStatusChanged();
                }
            }
        }

        /// <summary>
        /// Gets the installed size in bytes.
        /// </summary>
        /// <value>The size of the installed in bytes.</value>
        public ulong InstalledSizeInBytes
        {
            get
            {
                return (ulong)this.BaseOffering.InstallSizeInBytes;
            }
        }

        /// <summary>
        /// Gets or sets the installation date of the offering.  If this value is null, the offering has not been installed.
        /// </summary>
        public DateTime? InstallationDate { get; set; }

        /// <summary>
        /// Gets the long description of the offering.
        /// </summary>
        public string Description
        {
            get
            {
                // An assigned description overrides the service text. Assigning null falls back to
                // the service value again.
                if (this.description == null)
                {
                    this.description = this.BaseOffering.LongDescription;
                }

                return this.description;
            }

            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// Gets a value indicating whether a download is required to install this offering.
        /// </summary>
        /// <value>
        /// <c>true</c> if a download is required; otherwise, <c>false</c>.
        /// </value>
        public bool RequiresDownload { get; protected set; }

        /// <summary>
        /// Gets the short description of the offering.
        /// </summary>
        public string ShortDescription
        {
            get
            {
                return this.BaseOffering.ShortDescription;
            }
        }

        /// <summary>
        /// Gets the name of the offering, which may be the default name or a name supplied by a Web Campaign.
        /// </summary>
        public string Name
        {
            get
            {
                // Name can be overridden while DefaultName always stays the service ShortName.
                // LocalDownloadFolder in ApplicationOffering is derived from Name.
                if (this.name == null)
                {
                    this.name = this.BaseOffering.ShortName;
                }

                return this.name;
            }

            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Gets the special offer message which should be displayed in conjunction with this offering.
        /// </summary>
        /// <value>The special offer.</value>
        public string SpecialOffer
        {
            get
            {
                return this.BaseOffering.SpecialOffer;
            }
        }

        /// <summary>
        /// Gets the custom message that should be displayed when the user selects offer from cart.
        /// </summary>
        /// <value>The custom message for cart.</value>
        public string CartWarningMessage
        {
            get
            {
                return this.BaseOffering.CartWarningMessage;
            }
        }

        /// <summary>
        /// Gets the URI to the Flash video associated with this offering.
        /// </summary>
        /// <value>The URI.</value>
        /// <remarks>If the underlying data does not specify a file path, or the specified file path does not exist, this property will return null.</remarks>
        public Uri VideoUri
        {
            get
            {
                if (!string.IsNullOrEmpty(this.VideoPath))
                {
                    // A relative VideoPath resolves against Utility.BaseDirectoryPath, while a
                    // rooted one is used as is. Null is returned when the file is missing.
                    var videoFilePath = System.IO.Path.Combine(Utility.BaseDirectoryPath, this.VideoPath);
                    if (System.IO.File.Exists(videoFilePath))
                    {
                        return new Uri(videoFilePath);
                    }
                }

                return null;
            }
        }

        public String FullEulaPath
        {
            get
            {
                // Null becomes an empty string; the path is otherwise returned unchanged.
                if (string.IsNullOrEmpty(this.EulaPath)) return String.Empty;

                return this.EulaPath;
            }          
        }

        private string VideoPath
        {
            get
            {
                return this.BaseOffering.VideoPath;
            }
        }

        private string EulaPath
        {
            get
            {
                return this.BaseOffering.EulaPath;
            }
        }
        /// <summary>
        /// Gets a URI to the logo associated with this offering, or null if the offering does not have a logo.
        /// </summary>		
        public Uri LogoUri
        {
            get
            {
                if (string.IsNullOrEmpty(this.LogoPath))
                {
                    return null;
                }
                else
                {
                    // LogoPath must be an absolute URI; a relative path throws UriFormatException.
                    return new Uri(LogoPath, UriKind.Absolute);
                }
            }
        }

        /// <summary>
        /// Gets or sets the path to this offering's logo file.
        /// </summary>
        /// <value>The logo path.</value>
        public string LogoPath
        {
            get
            {
                if (this.logoPath == null)
                {
                    this.logoPath = this.BaseOffering.Logo;
                }

                return this.logoPath;
            }
            set
            {
                this.logoPath = value;
            }
        }

        /// <summary>
        /// Gets the type of the transaction.
        /// </summary>
        /// <value>The type of the transaction.</value>
        public string TransactionType
        {
            get
            {
                return this.BaseOffering.TransactionType;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Installs the offering.
        /// </summary>
        /// <param name="isSilentInstall">if set to <c>true</c> install the offerings silently.</param>
        /// <returns>
        /// <c>true</c> if installation started; otherwise <c>false</c>.
        /// </returns>
        public abstract bool Install(bool isSilentInstall);

        /// <summary>
        /// Updates the offering's OfferingStatus property with the current installation status for the offering on the machine.
        /// </summary>
        /// <returns>
        /// The offering's updated OfferingStatus property.
        /// </returns>
        public abstract InstallationStatus UpdateInstallationStatus();

        #endregion

        #region Protected Fields

        /// <summary>
        /// Underlying service data object.
        /// </summary>
        protected BaseOffering BaseOffering;

        #endregion

        #region Private Methods

        /// <summary>
        /// Called when the offering's installation status has changed.
        /// </summary>
        private void OnInstallationStatusChanged()
        {
            if (this.InstallationStatusChanged != null)
            {
                // Raised synchronously on whichever thread changed the status, including the
                // thread-pool thread after a native install.
                this.InstallationStatusChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Private Fields

        private TimeSpan? averageInstallTime;
        private InstallationStatus installationStatus;
        private bool isInstallationStatusUpdated;
        private string description;
        private string name;
        private string logoPath;

        #endregion

        #region IComparable

        public int CompareTo(Offering offering)
        {
            // Orders by SortOrder first; for example, 1 sorts before 2. Ties are broken by Id
            // using the string's default comparison. A null argument or a null Id throws.
            var compareResult = this.SortOrder.CompareTo(offering.SortOrder);
            if (compareResult != 0)
            {
                return compareResult;
            }

            return this.Id.CompareTo(offering.Id);
        }

        #endregion

    }
}
