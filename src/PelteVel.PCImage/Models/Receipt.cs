using PelteVel.PCImage.Models.PCImageServices;
using System;

namespace PelteVel.PCImage.Models
{
	/// <summary>Menu Card on the start up screen to navigate
	/// users to their last purchase on the current machine.</summary>
	public sealed class Receipt
	{
		#region Fields (1)

		private BillingContract purchasedataObject;

		#endregion Fields

		#region Constructors (1)

		/// <summary>Constructor for Receipt</summary>
		/// <param name="purchasehistory">purchasehistory datacontract from service</param>
		public Receipt(BillingContract purchasehistory)
		{
			if (purchasehistory == null)
				throw new ArgumentNullException("purchasehistory");

			this.purchasedataObject = purchasehistory;
		}

		#endregion Constructors

		#region Properties (14)

		/// <summary>Sku for the current contract</summary>
		public string SKU
		{
			get { return purchasedataObject.SKU; }
			set { purchasedataObject.SKU = value; }
		}

		/// <summary>Sku category for the current contract.</summary>
		public string SKUCategory
		{
			get { return purchasedataObject.SKUCategory; }
			set { purchasedataObject.SKUCategory = value; }
		}

		/// <summary>Amount for the next bill</summary>
		public decimal NextBillAmt
		{
			get { return purchasedataObject.NextBillAmount; }
			set { purchasedataObject.NextBillAmount = value; }
		}

		/// <summary>Customers refunds contract status</summary>
		public string ContractStatus
		{
			get { return purchasedataObject.ContractStatus; }
			set { purchasedataObject.ContractStatus = value; }
		}

		/// <summary>Recurring bill amount</summary>
		public decimal ProductPrice
		{
			get { return purchasedataObject.ProductPrice; }
			set { purchasedataObject.ProductPrice = value; }
		}

		/// <summary>Start date of the service</summary>
		public DateTime StartDate
		{
			get { return purchasedataObject.StartDate; }
			set { purchasedataObject.StartDate = value; }
		}

		/// <summary>Keycode number for this purchase</summary>
		public string Keycode
		{
			get { return purchasedataObject.ProductKey; }
			set { purchasedataObject.ProductKey = value; }
		}

		/// <summary>Serial number for this machine.</summary>
		public string SerialNumber
		{
			get { return purchasedataObject.SerialNumber; }
			set { purchasedataObject.SerialNumber = value; }
		}

		/// <summary>How frequently this bill will be applied. This is
		/// free text input to Activation System that is set by the store
		/// employee at time of PAB activation</summary>
		public string BillingFrequency
		{
			get { return purchasedataObject.BillingFrequency; }
			set { purchasedataObject.BillingFrequency = value; }
		}

		/// <summary>Credit Card type</summary>
		public CreditCard creditcard
		{
			// Returns a new wrapper on each call, or null when the contract has no card.
			get
			{
				CreditCard creditCard = purchasedataObject.CreditCard != null ? new CreditCard(purchasedataObject.CreditCard) : null;

				return creditCard;
			}

			// The value must not be null, because its DataObject is read directly.
			set { purchasedataObject.CreditCard = value.DataObject; }
		}

		/// <summary>Next Billing Date at time of activation</summary>
		public DateTime NextBillingDate
		{
			get { return purchasedataObject.NextBillingDate; }
			set { purchasedataObject.NextBillingDate = value; }
		}

		/// <summary>When this system will expire</summary>
		public DateTime ExpireDate
		{
			get { return purchasedataObject.ExpiryDate; }
			set { purchasedataObject.ExpiryDate = value; }
		}

		/// <summary>Activation Id</summary>
		public string ActivationId
		{
			get { return purchasedataObject.ActivationID; }
			set { purchasedataObject.ActivationID = value; }
		}

		/// <summary>contract Id</summary>
		public int ContractId
		{
			get { return purchasedataObject.ContractID; }
			set { purchasedataObject.ContractID = value; }
		}

		#endregion Properties

		#region Methods (1)

		/// <summary>Gets the current contract's data object.</summary>
		public BillingContract GetDataObject()
		{
			return purchasedataObject;
		}

		#endregion Methods
	}
}
