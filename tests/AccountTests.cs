/*
 * Checks how the account, credit card, receipt and vendor models translate the service contracts
 * they wrap. Phone numbers, card numbers and middle initials are normalized on set, expiration
 * dates are parsed in two formats with a fallback, and vendors compare by sort order and id.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Xunit;
using Services = PelteVel.PCImage.Models.PCImageServices;

namespace PelteVel.PCImage.Models.Tests
{
    public class AccountTests
    {
        [Fact]
        public void PhoneNumbersReadBackInOneFormat()
        {
            // The digits 5551234567 split as area code 555, exchange 123 and last four 4567, then
            // read back joined by dashes whatever punctuation was given.
            const string number = "(555) 123-4567";
            var account = new Account(new Services.Account()) { BillingPhoneNumber = number, MobilePhone = number };

            Assert.Equal("555-123-4567", account.BillingPhoneNumber);
            Assert.Equal("555-123-4567", account.MobilePhone);
            Assert.Equal("555", account.DataObject.PhoneAreaCode);
        }

        [Fact]
        public void AccountKeepsItsInitialCardsAndSubAccounts()
        {
            var card = new CreditCard(new Services.CreditCard()) { Number = "4111 1111-1111 1111" };
            var account = new Account(new Services.Account())
            {
                MiddleInitial = "Quincy",
                CreditCards = new[] { card }.ToList().AsReadOnly(),
                SubAccounts = new[] { new Account(new Services.Account { FirstName = "Ann" }) }.ToList().AsReadOnly()
            };

            // Only the first letter of the initial is kept, and an empty value stays empty rather
            // than failing.
            Assert.Equal("Q", account.MiddleInitial);
            account.MiddleInitial = string.Empty;
            Assert.Empty(account.MiddleInitial);
            // Address is available even though the contract set none, and its City is unset.
            Assert.Null(account.Address.City);
            Assert.Equal("4111111111111111", account.CreditCards.Single().Number);
            Assert.Equal("Ann", account.SubAccounts.Single().FirstName);
        }

        /// <summary>
        /// A six-digit value reads as year and month on day 1, while a full date keeps its day.
        /// </summary>
        [Theory]
        [InlineData("202703", 2027, 3, 1)]
        [InlineData("2027-03-15", 2027, 3, 15)]
        public void ExpirationDateIsReadFromTheContract(string expiration, int year, int month, int day)
        {
            Assert.Equal(new DateTime(year, month, day), new CreditCard(new Services.CreditCard { ExpirationDate = expiration }).ExpirationDate);
        }

        [Fact]
        public void UnreadableExpirationDateIsTodayWithAWarningAndIsWrittenBackAsYearAndMonth()
        {
            using (var log = new LogRecorder())
            {
                var card = new CreditCard(new Services.CreditCard { ExpirationDate = "soon" });

                // An unreadable value falls back to today and logs a warning quoting it. Writing a
                // date back keeps only year and month, so July 2030 is stored as 203007.
                Assert.Equal(DateTime.Today, card.ExpirationDate);
                Assert.Contains(log.Entries, e => e.Severity == TraceEventType.Warning && e.Message.Contains("'soon'"));
                card.ExpirationDate = new DateTime(2030, 7, 4);
                Assert.Equal("203007", card.DataObject.ExpirationDate);
            }
        }

        [Fact]
        public void ReceiptHasACreditCardOnlyWhereTheContractHasOne()
        {
            Assert.Null(new Receipt(new Services.BillingContract()).creditcard);
            Assert.Equal("4111", new Receipt(new Services.BillingContract { CreditCard = new Services.CreditCard { CreditCardNumber = "4111" } }).creditcard.Number);
        }

        [Fact]
        public void VendorsSortBySortOrderAndAreEqualById()
        {
            var vendors = new[] { 3, 1, 2 }.Select(i => new VendorInfo(new DataObjects.VendorInfo { Id = "v" + i, SortOrder = i })).ToList();

            vendors.Sort();

            Assert.Equal(new[] { "v1", "v2", "v3" }, vendors.Select(v => v.Id));
            // Equality looks only at Id, so a copy of v1 with SortOrder 9 still equals it.
            Assert.True(vendors[0].Equals(new VendorInfo(new DataObjects.VendorInfo { Id = "v1", SortOrder = 9 })));
            Assert.False(vendors[0].Equals(vendors[1]));
        }
    }
}
