/*
 * Wraps the service-layer credit card object so its fields appear as properties, and most setters
 * write straight through to it. The card number is reduced to digits when set. The expiration date
 * is kept as a "yyyyMM" string, parsed on first read and cached. The address wrapper is built on
 * first read. CreditCardType is a separate plain record of a card type code, its name and two
 * flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelteVel.PCImage.Models.PCImageServices;
using System.Globalization;
using PelteVel.PCImage.Common;

namespace PelteVel.PCImage.Models
{
    public sealed class CreditCard
    {
        /// <summary>
        /// The wrapped object is set once in the constructor, and every property reads or writes
        /// it.
        /// </summary>
        readonly PelteVel.PCImage.Models.PCImageServices.CreditCard dataObject;
        Address address;
        /// <summary>
        /// Stays null until a parse succeeds or the setter runs.
        /// </summary>
        DateTime? expirationDate;

        public string NameOnCard
        {
            get { return this.dataObject.NameOnCard; }
            set { this.dataObject.NameOnCard = value; }
        }

        public string Number
        {
            get { return this.dataObject.CreditCardNumber; }
            // A null value is stored as null; otherwise separators are dropped, so "4111-1111
            // 1111" becomes "41111111111".
            set { this.dataObject.CreditCardNumber = value == null ? null : RemoveNonNumericCharacters(value); }
        }

        public string Token
        {
            get { return this.dataObject.CreditCardToken; }
            set { this.dataObject.CreditCardToken = value; }
        }

        public string Type
        {
            get { return this.dataObject.CreditCardType; }
            set { this.dataObject.CreditCardType = value; }
        }

        public DateTime ExpirationDate
        {
            get
            {
                if (!expirationDate.HasValue)
                {
                    DateTime dt;
                    // Tries the exact "yyyyMM" form first, which yields the first day of that
                    // month.
                    if (DateTime.TryParseExact(
                        this.dataObject.ExpirationDate, 
                        "yyyyMM", 
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None,
                        out dt))
                    {
                        expirationDate = dt;
                    }
                    else if (DateTime.TryParse(this.dataObject.ExpirationDate, CultureInfo.InvariantCulture,DateTimeStyles.None, out dt))
                    {
                        expirationDate = dt;
                    }
                    else
                    {
                        // Neither parse worked, so the cache stays null and every later read
                        // parses again and logs this warning again.
                        Logging.WriteLogEntry(
                            string.Format(
                                CultureInfo.InvariantCulture, 
                                "Could not format '{0}' into DateTime. Expiration Date for CreditCard {1} will be set to one month from now.",
                                this.dataObject.ExpirationDate,
                                this.dataObject.CreditCardToken),                       
                            System.Diagnostics.TraceEventType.Warning);
                    }
                }
                // Gives today's date whenever parsing failed.
                return expirationDate.GetValueOrDefault(DateTime.Today);
            }
            set
            {
                expirationDate = value;
                // Only year and month are written back, so the day and time in the cached value
                // are not stored.
                this.dataObject.ExpirationDate = string.Format(CultureInfo.InvariantCulture, "{0:yyyyMM}", expirationDate);
            }
        }

        public Address Address
        {
            get
            {
                if (this.address == null)
                {
                    this.address = new Address(this.dataObject.Address);
                }

                return this.address;
            }
            set
            {
                // The value must not be null, because its data object is read directly.
                this.dataObject.Address = value.DataObject;
            }
        }

        public string CVC
        {
            // Write-only: the code can set the value but never read it back.
            set { this.dataObject.CVC = value; }
        }

        public PelteVel.PCImage.Models.PCImageServices.CreditCard DataObject
        {
            // Returns the same instance that every property modifies.
            get { return this.dataObject; }
        }

        public CreditCard(PelteVel.PCImage.Models.PCImageServices.CreditCard card)
        {
            if (card == null)
            {
                throw new ArgumentNullException("card", "Data object cannot be null");
            }
            this.dataObject = card;
        }

        private string RemoveNonNumericCharacters(string value)
        {
            // char.IsNumber also accepts non-ASCII numeric characters, not only 0-9.
            return new string(
                value.ToCharArray()
                    .Where(c => char.IsNumber(c))
                    .ToArray());
        }
    }

    public class CreditCardType
    {
        /// <summary>
        /// Gets or sets the credit card type code.
        /// </summary>
        /// <value>The credit card type code.</value>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the name of the credit card type.
        /// </summary>
        /// <value>The name of the credit card type.</value>
        public string Name { get; set; }

        public bool RequiresDate { get; set; }

        public bool CIDOnBack { get; set; }
    }
}
