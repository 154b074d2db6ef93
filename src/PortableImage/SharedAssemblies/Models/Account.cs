using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using PelteVel.PCImage.Common;
using PelteVel.PCImage.Models.PCImageServices;

namespace PelteVel.PCImage.Models
{
    /// <summary>
    /// Service request containing all the customer profile information.
    /// </summary>
    public class Account
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="Account"/> class.
        /// </summary>
        /// <param name="serviceAccount">The service account.</param>
        public Account(PCImageServices.Account serviceAccount)
        {
            // The wrapper keeps the service object itself, not a copy, so every property reads and
            // writes it directly. A null argument is not checked and fails on the first property
            // access.
            this.dataObject = serviceAccount;
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>
        public string FirstName
        {
            get { return this.dataObject.FirstName; }
            set { this.dataObject.FirstName = value; }
        }

        /// <summary>
        /// Gets or sets the middle initial.
        /// </summary>
        /// <value>The middle initial.</value>
        public string MiddleInitial
        {
            get
            {
                // A '\0' middle initial means "none" and is shown as an empty string.
                return dataObject.MiddleInitial == '\0' ? string.Empty : Char.ConvertFromUtf32(dataObject.MiddleInitial);
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Only the first character is kept, so "Jo" is stored as 'J'. Null or empty
                    // input stores the '\0' "none" marker.
                    this.dataObject.MiddleInitial = Convert.ToChar(value.Substring(0,1));
                }
                else
                {
                    this.dataObject.MiddleInitial = '\0';
                }
            }
        }

        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>The last name.</value>
        public string LastName
        {
            get { return this.dataObject.LastName; }
            set { this.dataObject.LastName = value; }
        }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        public string Email
        {
            get { return this.dataObject.Email; }
            set { this.dataObject.Email = value; }
        }

        /// <summary>
        /// Gets or sets the billing phone number.
        /// </summary>
        /// <value>The billing phone number.</value>
        public string BillingPhoneNumber
        {
            get
            {
                string areaCode;
                string exchange;
                string lineNumber;
                // Area code and number are stored separately, so they are joined before being
                // split into parts and rebuilt in the display format.
                PelteVel.PCImage.Common.Utility.SplitPhoneNumberIntoParts(
                    this.dataObject.PhoneAreaCode + this.dataObject.PhoneNumber,
                    out areaCode,
                    out exchange,
                    out lineNumber);
                return PelteVel.PCImage.Common.Utility.BuildPhoneNumber(areaCode, exchange, lineNumber);
            }
            set
            {
                string areaCode;
                string exchange;
                string lineNumber;
                PelteVel.PCImage.Common.Utility.SplitPhoneNumberIntoParts(
                    value,
                    out areaCode,
                    out exchange,
                    out lineNumber);
                this.dataObject.PhoneAreaCode = areaCode;
                // The area code goes into its own field, and the rest is stored as
                // "exchange-lineNumber". The getter joins both fields again before splitting.
                this.dataObject.PhoneNumber = exchange + "-" + lineNumber;
            }
        }

        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        /// <value>The phone number.</value>
        public string MobilePhone
        {
            get
            {
                string areaCode;
                string exchange;
                string lineNumber;
                PelteVel.PCImage.Common.Utility.SplitPhoneNumberIntoParts(
                    this.dataObject.CellPhoneAreaCode + this.dataObject.CellPhoneNumber,
                    out areaCode,
                    out exchange,
                    out lineNumber);
                return PelteVel.PCImage.Common.Utility.BuildPhoneNumber(areaCode, exchange, lineNumber);
            }
            set
            {
                string areaCode;
                string exchange;
                string lineNumber;
                PelteVel.PCImage.Common.Utility.SplitPhoneNumberIntoParts(
                    value,
                    out areaCode,
                    out exchange,
                    out lineNumber);
                this.dataObject.CellPhoneAreaCode = areaCode;
                // Same storage layout as the billing phone: area code alone, then
                // "exchange-lineNumber".
                this.dataObject.CellPhoneNumber = exchange + "-" + lineNumber;
            }
        }

        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>The address.</value>
        public Address Address
        {
            // A new wrapper is built on every read. It wraps the service address itself, so edits
            // made through it reach this account. A null service address yields a wrapper over a
            // fresh empty address.
            get { return new Address(this.dataObject.Address); }
            set
            {
                // Stores the wrapper's own data object, so later edits through that wrapper also
                // show up here. A null value throws.
                this.dataObject.Address = value.DataObject;
            }
        }

        /// <summary>
        /// Gets or sets the reward zone id.
        /// </summary>
        /// <value>The reward zone id.</value>
        public string RewardZoneId
        {
            get
            {
                return this.dataObject.RewardZoneNumber;
            }
            set
            {
                this.dataObject.RewardZoneNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets the credit cards.
        /// </summary>
        /// <value>The credit cards.</value>
        public ReadOnlyCollection<CreditCard> CreditCards
        {
            get
            {
                // Each read builds a new read-only snapshot, so adding or removing cards through
                // it is impossible. Each card still wraps the live service card. A null source
                // list gives an empty collection.
                var creditCards = new List<CreditCard>();
                if (dataObject.CustomerPaymentMethods != null)
                {
                    foreach (var serviceCard in this.dataObject.CustomerPaymentMethods)
                    {
                        creditCards.Add(new CreditCard(serviceCard));
                    }
                }
                return creditCards.AsReadOnly();
            }
            set
            {
                // Replaces the whole service array. An empty collection stores a zero-length
                // array, not null, and a null value throws.
                var serviceCards = new PCImageServices.CreditCard[value.Count];
                for (int i = 0; i < value.Count; i++)
                {
                    serviceCards[i] = value[i].DataObject;
                }

                this.dataObject.CustomerPaymentMethods = serviceCards;
            }
        }
        
        /// <summary>
        /// Gets or sets the password.
        /// </summary>
        /// <value>The password.</value>
        public string Password
        {
            get
            {
                return this.dataObject.Password;
            }
            set
            {
                this.dataObject.Password = value;
            }
        }

        /// <summary>
        /// Gets or sets the sub accounts.
        /// </summary>
        /// <value>The sub accounts.</value>
        public ReadOnlyCollection<Account> SubAccounts
        {
            get
            {
                // Each read builds a new snapshot of wrappers over the live service sub-accounts.
                // A null source list gives an empty collection.
                var accounts = new List<Account>();
                if (this.dataObject.SubAccounts != null)
                {
                    foreach (var serviceAccount in this.dataObject.SubAccounts)
                    {
                        accounts.Add(new Account(serviceAccount));
                    }
                }
                return accounts.AsReadOnly();
            }
            set
            {
                // Replaces the whole service array. A null value throws.
                var serviceAccounts = new PCImageServices.Account[value.Count];
                for (int i = 0; i < value.Count; i++)
                {
                    serviceAccounts[i] = value[i].DataObject;
                }

                this.dataObject.SubAccounts = serviceAccounts;
            }
        }

        /// <summary>
        /// Gets the data object.
        /// </summary>
        /// <value>The data object.</value>
        public PCImageServices.Account DataObject
        {
            get
            {
                // Exposes the live service object that every property above writes to.
                return this.dataObject;
            }
        }
        #endregion

        #region Instance Fields
        /// <summary>
        /// Field for DataObject backing property.
        /// </summary>
        private PelteVel.PCImage.Models.PCImageServices.Account dataObject;
        #endregion
    }
}
