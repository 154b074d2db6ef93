using PelteVel.PCImage.Common;
using PelteVel.PCImage.Models.PCImageServices;

namespace PelteVel.PCImage.Models
{
    /// <summary>
    /// Represents an address container with street address, city, state and zip code.
    /// </summary>
    public class Address
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Address"/> class.
        /// </summary>
        /// <param name="address">The underlying service address.</param>
        public Address(PCImageServices.Address address)
        {
            // A null address is replaced with an empty one so the accessors never dereference
            // null. That replacement is not attached to the caller's object, so writes stay with
            // this wrapper until its DataObject is stored somewhere.
            if (address == null)
            {
                address = new PCImageServices.Address();
            }
            this.dataObject = address;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>The address1.</value>
        public string StreetAddress1
        {
            get
            {
                return this.dataObject.StreetAddress1;
            }
            set
            {
                this.dataObject.StreetAddress1 = value;
            }
        }

        /// <summary>
        /// Gets or sets the address2.
        /// </summary>
        /// <value>The address2.</value>
        public string StreetAddress2
        {
            get
            {
                return this.dataObject.StreetAddress2;
            }
            set
            {
                this.dataObject.StreetAddress2 = value;
            }
        }

        /// <summary>
        /// Gets or sets the city.
        /// </summary>
        /// <value>The city.</value>
        public string City
        {
            get
            {
                return this.dataObject.City;
            }
            set
            {
                this.dataObject.City = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the state.
        /// </summary>
        /// <value>The state.</value>
        public string State
        {
            get
            {
                return this.dataObject.State;
            }
            set
            {
                this.dataObject.State = value;
            }
        }

        /// <summary>
        /// Gets or sets the zip code.
        /// </summary>
        /// <value>The zip code.</value>
        public string ZipCode
        {
            get
            {
                return this.dataObject.ZipCode;
            }
            set
            {
                this.dataObject.ZipCode = value;
            }
        }

        /// <summary>
        /// Gets or sets the country code.
        /// </summary>
        /// <value>The country code.</value>
        public string CountryCode
        {
            get
            {
                return this.dataObject.CountryCode;
            }
            set
            {
                this.dataObject.CountryCode = value;
            }
        }

        /// <summary>
        /// Gets the data object.
        /// </summary>
        /// <value>The data object.</value>
        public PCImageServices.Address DataObject
        {
            get
            {
                // Returns the same object the setters write to. Account.Address stores exactly
                // this reference.
                return this.dataObject;
            }
        }
        #endregion

        #region Instance Fields
        /// <summary>
        /// Field for DataObject backing property.
        /// </summary>
        private PCImageServices.Address dataObject;
        #endregion
    }
}
