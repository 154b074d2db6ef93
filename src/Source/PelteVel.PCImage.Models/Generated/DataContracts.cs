/*
 * Describes messages exchanged with the store service as DataContractSerializer types: a category
 * holds groups, each group an array of offerings, and each offering is one of four subclasses of
 * BaseOffering. Other types carry account, payment and billing data. No member sets IsRequired, so
 * a missing element leaves null, 0, false or DateTime.MinValue. With no Name or Order given,
 * element names are the property names and members are written alphabetically, base class members
 * first.
 */
using System;
using System.Runtime.Serialization;

namespace PelteVel.PCImage.Models.PCImageServices
{
    /// <summary>
    /// KnownType lets a BaseOffering slot, such as an element of OfferingGroup.Offerings, hold any
    /// of these four subclasses; each arrives with a type attribute naming its subclass, and a
    /// subclass not listed here cannot be read.
    /// </summary>
    [DataContract]
    [KnownType(typeof(Product))]
    [KnownType(typeof(DesktopShortcut))]
    [KnownType(typeof(Favorite))]
    [KnownType(typeof(Personalization))]
    public class BaseOffering
    {
        [DataMember] public string Id { get; set; }
        [DataMember] public string FeedbackOfferingId { get; set; }
        [DataMember] public string LearnMoreURI { get; set; }
        [DataMember] public int DisplayOrder { get; set; }
        [DataMember] public bool IsRecommended { get; set; }
        /// <summary>
        /// Kept as a string on the wire, as in the sample's "30", so a numeric value must be parsed
        /// by whoever reads it.
        /// </summary>
        [DataMember] public string AverageInstallationTime { get; set; }
        [DataMember] public string ShortName { get; set; }
        [DataMember] public string ToolTip { get; set; }
        /// <summary>
        /// A long, so sizes past 2 GB fit; like DisplayOrder, it reads as 0 when absent.
        /// </summary>
        [DataMember] public long InstallSizeInBytes { get; set; }
        [DataMember] public string LongDescription { get; set; }
        [DataMember] public string ShortDescription { get; set; }
        [DataMember] public string SpecialOffer { get; set; }
        [DataMember] public string CartWarningMessage { get; set; }
        [DataMember] public string VideoPath { get; set; }
        [DataMember] public string EulaPath { get; set; }
        [DataMember] public string Logo { get; set; }
        [DataMember] public string TransactionType { get; set; }
    }

    /// <summary>
    /// A Product's elements follow all of BaseOffering's, from AverageInstallationTime to
    /// VideoPath, then run from DownloadURI to SilentInstallPath; an element sent out of this order
    /// is not read and keeps its default.
    /// </summary>
    [DataContract]
    public class Product : BaseOffering
    {
        [DataMember] public string DownloadURI { get; set; }
        /// <summary>
        /// IgnoreInstallErrors and InstallDependencies are strings, not a bool or an array, so
        /// their format is whatever the service sends.
        /// </summary>
        [DataMember] public string IgnoreInstallErrors { get; set; }
        [DataMember] public string InstallDependencies { get; set; }
        [DataMember] public bool IsSingleUserInstall { get; set; }
        [DataMember] public bool IsRestartRequired { get; set; }
        [DataMember] public string NativeInstallArguments { get; set; }
        [DataMember] public string NativeInstallPath { get; set; }
        [DataMember] public string PlanSKU { get; set; }
        [DataMember] public string PostInstallCommands { get; set; }
        /// <summary>
        /// A decimal keeps the price exact in base ten, e.g. 19.99 stays 19.99 rather than a nearby
        /// binary fraction.
        /// </summary>
        [DataMember] public decimal Price { get; set; }
        [DataMember] public string ProductSKU { get; set; }
        [DataMember] public string RegistryDisplayName { get; set; }
        [DataMember] public string SilentInstallArguments { get; set; }
        [DataMember] public string SilentInstallPath { get; set; }
    }

    [DataContract]
    public class DesktopShortcut : BaseOffering
    {
        [DataMember] public string TargetPath { get; set; }
        [DataMember] public string IconPath { get; set; }
    }

    [DataContract]
    public class Favorite : BaseOffering
    {
        [DataMember] public string Url { get; set; }
        [DataMember] public string FavoriteCategory { get; set; }
    }

    [DataContract]
    public class Personalization : BaseOffering
    {
        [DataMember] public string Parameters { get; set; }
        /// <summary>
        /// Name is a separate element from the inherited ShortName, so setting one leaves the other
        /// null, as in the sample, which sets only ShortName.
        /// </summary>
        [DataMember] public string Name { get; set; }
        [DataMember] public string ImagePath { get; set; }
        [DataMember] public string Margin { get; set; }
        [DataMember] public string SubItem { get; set; }
    }

    [DataContract]
    public class OfferingGroup
    {
        [DataMember] public string Id { get; set; }
        [DataMember] public string SmallLogo { get; set; }
        [DataMember] public string LargeLogo { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Description { get; set; }
        /// <summary>
        /// Declared as BaseOffering[], so the KnownType list on BaseOffering decides which
        /// offerings can appear; a missing element gives a null array, not an empty one.
        /// </summary>
        [DataMember] public BaseOffering[] Offerings { get; set; }
        [DataMember] public int DisplayOrder { get; set; }
    }

    [DataContract]
    public class OfferingCategory
    {
        [DataMember] public string Id { get; set; }
        [DataMember] public string Name { get; set; }
        [DataMember] public string Description { get; set; }
        [DataMember] public string IconPath { get; set; }
        [DataMember] public bool IsAntivirusAntispywareCategory { get; set; }
        [DataMember] public bool IsSpecialOfferingCategory { get; set; }
        /// <summary>
        /// Reads 0 when the service omits it, the same as an explicit 0.
        /// </summary>
        [DataMember] public int MaxItemsInCart { get; set; }
        [DataMember] public int DisplayOrder { get; set; }
        [DataMember] public OfferingGroup[] OfferingGroups { get; set; }
    }

    [DataContract]
    public class Address
    {
        [DataMember] public string StreetAddress1 { get; set; }
        [DataMember] public string StreetAddress2 { get; set; }
        [DataMember] public string City { get; set; }
        [DataMember] public string State { get; set; }
        [DataMember] public string ZipCode { get; set; }
        [DataMember] public string CountryCode { get; set; }
    }

    [DataContract]
    public class CreditCard
    {
        [DataMember] public string NameOnCard { get; set; }
        [DataMember] public string CreditCardNumber { get; set; }
        [DataMember] public string CreditCardToken { get; set; }
        [DataMember] public string CreditCardType { get; set; }
        [DataMember] public string ExpirationDate { get; set; }
        [DataMember] public Address Address { get; set; }
        [DataMember] public string CVC { get; set; }
    }

    [DataContract]
    public class Account
    {
        [DataMember] public string FirstName { get; set; }
        [DataMember] public char MiddleInitial { get; set; }
        [DataMember] public string LastName { get; set; }
        [DataMember] public string Email { get; set; }
        [DataMember] public string PhoneAreaCode { get; set; }
        [DataMember] public string PhoneNumber { get; set; }
        [DataMember] public string CellPhoneAreaCode { get; set; }
        [DataMember] public string CellPhoneNumber { get; set; }
        [DataMember] public Address Address { get; set; }
        [DataMember] public string RewardZoneNumber { get; set; }
        [DataMember] public CreditCard[] CustomerPaymentMethods { get; set; }
        [DataMember] public string Password { get; set; }
        /// <summary>
        /// Nests Account inside Account, so the XML forms a tree in which each level is a full
        /// Account with its own address and payment methods.
        /// </summary>
        [DataMember] public Account[] SubAccounts { get; set; }
    }

    [DataContract]
    public class BillingContract
    {
        [DataMember] public string SKU { get; set; }
        [DataMember] public string SKUCategory { get; set; }
        [DataMember] public decimal NextBillAmount { get; set; }
        [DataMember] public decimal ProductPrice { get; set; }
        [DataMember] public string ContractStatus { get; set; }
        /// <summary>
        /// DateTime members are written with their Kind; a missing date reads as DateTime.MinValue.
        /// </summary>
        [DataMember] public DateTime StartDate { get; set; }
        [DataMember] public string ProductKey { get; set; }
        [DataMember] public string SerialNumber { get; set; }
        [DataMember] public string BillingFrequency { get; set; }
        [DataMember] public CreditCard CreditCard { get; set; }
        [DataMember] public DateTime NextBillingDate { get; set; }
        [DataMember] public DateTime ExpiryDate { get; set; }
        [DataMember] public string ActivationID { get; set; }
        [DataMember] public int ContractID { get; set; }
    }

    // Types that only the service contract (PCImage) names; nothing reads their members.
    [DataContract] public class BaseFault { }
    /// <summary>
    /// With no data members these serialize as empty elements, and the serializer skips any
    /// elements a message carries for them.
    /// </summary>
    [DataContract] public class ValidationFailed { }
    [DataContract] public class SystemUnavailable { }
    [DataContract] public class SessionExpired { }
    [DataContract] public class AccountDoesNotExist { }
    [DataContract] public class AccountInvalid { }
    [DataContract] public class AuthenticationFailed { }
    [DataContract] public class InvalidFilterCriteria { }
    [DataContract] public class PurchaseFailed { }
    [DataContract] public class FeedbackRequest { }
    [DataContract] public class FilterCriteria { }
    [DataContract] public class PelteVelUserIdentity { }
    [DataContract] public class PurchaseLineItem { }
    [DataContract] public class PurchaseResponse { }
    [DataContract] public class CheckoutResponse { }
    [DataContract] public class TranslationXmlResponse { }
    [DataContract] public class SecurityQuestion { }
}
