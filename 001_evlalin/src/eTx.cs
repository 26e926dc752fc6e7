/*
 * Defines the row types for a transaction header, its bundles, its line details and its line eco
 * fees, as read and written through the data access lists. Every property keeps its value in a
 * private backing field and raises PropertyChanged with its own name on each set, even when the
 * value is unchanged. [PrimaryKey] marks the key columns: TxID for the header, TxID and TxBundleID
 * for bundles, TxID and LineNumber for details, and TxID, LineNumber and EcoFeeID for eco fees.
 * Each constructor sets the string properties to empty strings, while numbers, flags and nullable
 * dates keep their defaults. Transaction fills the computed money fields during CalculateTotal.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	/// <summary>
	/// The header row. Its totals, profit, margin, deposit, progress payment and admin fee are
	/// overwritten by Transaction.LoadHeader on every CalculateTotal, so values set on them
	/// directly last only until the next recalculation.
	/// </summary>
	public class eTx : INotifyPropertyChanged
	{
		private int m_TxID;
		private int m_CustomerID;
		private int m_StoreID;
		private int m_BranchID;
		private int m_SalesPersonID;
		private string m_Status;
		private DateTime? m_ValidTo;
		private bool m_IsQuote;
		private string m_PONumber;
		private string m_QuotationNotes;
		private string m_SetupNotes;
		private string m_TrainingNotes;
		private string m_CustomerIssue;
		private decimal m_SubtotalBeforeDiscount;
		private decimal m_Subtotal;
		private decimal m_TransactionDiscount;
		private decimal m_Discount;
		private decimal m_Taxes;
		private decimal m_AdminFeeRatio;
		private decimal m_AdminFee;
		private decimal m_EcoFee;
		private decimal m_Cost;
		private decimal m_Total;
		private string m_Software;
		private string m_CurrencyCode;
		private double m_Margin;
		private decimal m_Profit;
		private string m_ShipName;
		private string m_ShipSuite;
		private string m_ShipAddress;
		private string m_ShipCity;
		private string m_ShipProvince;
		private string m_ShipCountry;
		private string m_ShipPostal;
		private string m_ShipPhone;
		private string m_ShipEmail;
		private string m_ShipContact;
		private DateTime? m_CreateTime;
		private string m_QuotationDesc;
		private string m_Contact;
		private string m_ContactEmail;
		private string m_HWWarranty;
		private string m_SWWarranty;
		private string m_OrderType;
		private DateTime? m_HWInstallDate;
		private DateTime? m_SWInstallDate;
		private string m_InstallType;
		private string m_Installer;
		private int m_HardwareWaranty;
		private double m_DepositPercentage;
		private decimal m_Deposit;
		private string m_TemplateName;
		private string m_CreditApproval;
		private string m_SupervisorApproval;
		private bool m_HasRevision;
		private int m_TaxCodeID;
		private DateTime? m_SupervisorApprovalDate;
		private DateTime? m_CreditApprovalDate;
		private bool m_IsNewCustomer;
		private string m_PaymentNotes;
		private string m_SiteID;
		private DateTime? m_SaaSSubscriptionStartDate;
		private DateTime? m_SaaSSubscriptionEndDate;
		private bool m_UseStoreAsBillTo;
		private string m_NetsuiteID;
		private double m_SmsPercentage;
		private bool m_HasSmsToggle;
		private DateTime? m_SmsSubscriptionStartDate;
		private decimal m_SmsMonthly;
		private decimal m_SmsAnnually;
		private decimal m_SmsMonths;
		private decimal m_SmsTotal;
		private decimal m_SmsTaxes;
		private DateTime? m_RecentTime;
		private string m_DepositComment;
		private decimal m_ProgressPayment;
		private double m_ProgressPaymentPercentage;

		/// <summary>
		/// Raised from every property setter, including the assignments made in the constructor.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Does nothing when no handler is attached. Otherwise it passes the property name given by
		/// the setter.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// The sole key column. Transaction.Create takes it from Access.CreateID, and every child
		/// row copies it.
		/// </summary>
		[PrimaryKey]
		public int TxID
		{
			set { m_TxID = value; OnPropertyChanged("TxID"); }
			get { return m_TxID; }
		}

		/// <summary>
		/// Set by ChangeCustomerCurrency. Open uses it to find the customer row through a subquery.
		/// </summary>
		public int CustomerID
		{
			set { m_CustomerID = value; OnPropertyChanged("CustomerID"); }
			get { return m_CustomerID; }
		}

		/// <summary>
		/// Set by SaveShipToInfoFromStore. Open uses it to load the store row.
		/// </summary>
		public int StoreID
		{
			set { m_StoreID = value; OnPropertyChanged("StoreID"); }
			get { return m_StoreID; }
		}

		public int BranchID
		{
			set { m_BranchID = value; OnPropertyChanged("BranchID"); }
			get { return m_BranchID; }
		}

		/// <summary>
		/// Identifies the user who receives the promotion-ended notification written by
		/// UpdateCostInTxDetailFromItem.
		/// </summary>
		public int SalesPersonID
		{
			set { m_SalesPersonID = value; OnPropertyChanged("SalesPersonID"); }
			get { return m_SalesPersonID; }
		}

		/// <summary>
		/// Create stores the enum name of TransactionStatus.InProgress here as text.
		/// </summary>
		public string Status
		{
			set { m_Status = value; OnPropertyChanged("Status"); }
			get { return m_Status; }
		}

		public DateTime? ValidTo
		{
			set { m_ValidTo = value; OnPropertyChanged("ValidTo"); }
			get { return m_ValidTo; }
		}

		public bool IsQuote
		{
			set { m_IsQuote = value; OnPropertyChanged("IsQuote"); }
			get { return m_IsQuote; }
		}

		public string PONumber
		{
			set { m_PONumber = value; OnPropertyChanged("PONumber"); }
			get { return m_PONumber; }
		}

		public string QuotationNotes
		{
			set { m_QuotationNotes = value; OnPropertyChanged("QuotationNotes"); }
			get { return m_QuotationNotes; }
		}

		public string SetupNotes
		{
			set { m_SetupNotes = value; OnPropertyChanged("SetupNotes"); }
			get { return m_SetupNotes; }
		}

		public string TrainingNotes
		{
			set { m_TrainingNotes = value; OnPropertyChanged("TrainingNotes"); }
			get { return m_TrainingNotes; }
		}

		public string CustomerIssue
		{
			set { m_CustomerIssue = value; OnPropertyChanged("CustomerIssue"); }
			get { return m_CustomerIssue; }
		}

		/// <summary>
		/// The sum over lines of Amount plus Discount, which is the line value before unit
		/// discounts.
		/// </summary>
		public decimal SubtotalBeforeDiscount
		{
			set { m_SubtotalBeforeDiscount = value; OnPropertyChanged("SubtotalBeforeDiscount"); }
			get { return m_SubtotalBeforeDiscount; }
		}

		/// <summary>
		/// The sum over lines of Amount less both discount portions. LoadHeader bases Profit and
		/// Margin on it.
		/// </summary>
		public decimal Subtotal
		{
			set { m_Subtotal = value; OnPropertyChanged("Subtotal"); }
			get { return m_Subtotal; }
		}

		/// <summary>
		/// Not written by CalculateTotal. CheckSanity subtracts it when checking Total against the
		/// line rows.
		/// </summary>
		public decimal TransactionDiscount
		{
			set { m_TransactionDiscount = value; OnPropertyChanged("TransactionDiscount"); }
			get { return m_TransactionDiscount; }
		}

		/// <summary>
		/// The sum of line unit discounts plus both discount portions.
		/// </summary>
		public decimal Discount
		{
			set { m_Discount = value; OnPropertyChanged("Discount"); }
			get { return m_Discount; }
		}

		/// <summary>
		/// All line taxes plus all eco fee taxes.
		/// </summary>
		public decimal Taxes
		{
			set { m_Taxes = value; OnPropertyChanged("Taxes"); }
			get { return m_Taxes; }
		}

		/// <summary>
		/// Read from the configuration on each CalculateTotal and multiplied by Cost to give
		/// AdminFee.
		/// </summary>
		public decimal AdminFeeRatio
		{
			set { m_AdminFeeRatio = value; OnPropertyChanged("AdminFeeRatio"); }
			get { return m_AdminFeeRatio; }
		}

		/// <summary>
		/// Cost times AdminFeeRatio, money-rounded.
		/// </summary>
		public decimal AdminFee
		{
			set { m_AdminFee = value; OnPropertyChanged("AdminFee"); }
			get { return m_AdminFee; }
		}

		/// <summary>
		/// The sum of the eco fee row amounts, added into Total.
		/// </summary>
		public decimal EcoFee
		{
			set { m_EcoFee = value; OnPropertyChanged("EcoFee"); }
			get { return m_EcoFee; }
		}

		/// <summary>
		/// The sum of line costs, each being UnitCost times Qty.
		/// </summary>
		public decimal Cost
		{
			set { m_Cost = value; OnPropertyChanged("Cost"); }
			get { return m_Cost; }
		}

		/// <summary>
		/// Subtotal plus Taxes plus EcoFee, and the base for Deposit and ProgressPayment.
		/// </summary>
		public decimal Total
		{
			set { m_Total = value; OnPropertyChanged("Total"); }
			get { return m_Total; }
		}

		public string Software
		{
			set { m_Software = value; OnPropertyChanged("Software"); }
			get { return m_Software; }
		}

		/// <summary>
		/// Chooses between CAD and USD costs and prices, and filters promotions. Cost lookups by
		/// string accept only "USD" and "CAD".
		/// </summary>
		public string CurrencyCode
		{
			set { m_CurrencyCode = value; OnPropertyChanged("CurrencyCode"); }
			get { return m_CurrencyCode; }
		}

		/// <summary>
		/// Profit over Subtotal rounded to four places by CalcMarginTo4, and 0 when Subtotal is 0.
		/// </summary>
		public double Margin
		{
			set { m_Margin = value; OnPropertyChanged("Margin"); }
			get { return m_Margin; }
		}

		/// <summary>
		/// Subtotal minus Cost.
		/// </summary>
		public decimal Profit
		{
			set { m_Profit = value; OnPropertyChanged("Profit"); }
			get { return m_Profit; }
		}

		public string ShipName
		{
			set { m_ShipName = value; OnPropertyChanged("ShipName"); }
			get { return m_ShipName; }
		}

		public string ShipSuite
		{
			set { m_ShipSuite = value; OnPropertyChanged("ShipSuite"); }
			get { return m_ShipSuite; }
		}

		public string ShipAddress
		{
			set { m_ShipAddress = value; OnPropertyChanged("ShipAddress"); }
			get { return m_ShipAddress; }
		}

		public string ShipCity
		{
			set { m_ShipCity = value; OnPropertyChanged("ShipCity"); }
			get { return m_ShipCity; }
		}

		/// <summary>
		/// Selects which provincial eco fee rates LoadEcoFees loads, so changing it changes line
		/// fees at the next recalculation.
		/// </summary>
		public string ShipProvince
		{
			set { m_ShipProvince = value; OnPropertyChanged("ShipProvince"); }
			get { return m_ShipProvince; }
		}

		/// <summary>
		/// Decides whether the ship-to province is abbreviated and the postal code formatted when
		/// the ship-to address is used for billing.
		/// </summary>
		public string ShipCountry
		{
			set { m_ShipCountry = value; OnPropertyChanged("ShipCountry"); }
			get { return m_ShipCountry; }
		}

		public string ShipPostal
		{
			set { m_ShipPostal = value; OnPropertyChanged("ShipPostal"); }
			get { return m_ShipPostal; }
		}

		public string ShipPhone
		{
			set { m_ShipPhone = value; OnPropertyChanged("ShipPhone"); }
			get { return m_ShipPhone; }
		}

		public string ShipEmail
		{
			set { m_ShipEmail = value; OnPropertyChanged("ShipEmail"); }
			get { return m_ShipEmail; }
		}

		public string ShipContact
		{
			set { m_ShipContact = value; OnPropertyChanged("ShipContact"); }
			get { return m_ShipContact; }
		}

		public DateTime? CreateTime
		{
			set { m_CreateTime = value; OnPropertyChanged("CreateTime"); }
			get { return m_CreateTime; }
		}

		public string QuotationDesc
		{
			set { m_QuotationDesc = value; OnPropertyChanged("QuotationDesc"); }
			get { return m_QuotationDesc; }
		}

		public string Contact
		{
			set { m_Contact = value; OnPropertyChanged("Contact"); }
			get { return m_Contact; }
		}

		public string ContactEmail
		{
			set { m_ContactEmail = value; OnPropertyChanged("ContactEmail"); }
			get { return m_ContactEmail; }
		}

		public string HWWarranty
		{
			set { m_HWWarranty = value; OnPropertyChanged("HWWarranty"); }
			get { return m_HWWarranty; }
		}

		public string SWWarranty
		{
			set { m_SWWarranty = value; OnPropertyChanged("SWWarranty"); }
			get { return m_SWWarranty; }
		}

		public string OrderType
		{
			set { m_OrderType = value; OnPropertyChanged("OrderType"); }
			get { return m_OrderType; }
		}

		public DateTime? HWInstallDate
		{
			set { m_HWInstallDate = value; OnPropertyChanged("HWInstallDate"); }
			get { return m_HWInstallDate; }
		}

		public DateTime? SWInstallDate
		{
			set { m_SWInstallDate = value; OnPropertyChanged("SWInstallDate"); }
			get { return m_SWInstallDate; }
		}

		public string InstallType
		{
			set { m_InstallType = value; OnPropertyChanged("InstallType"); }
			get { return m_InstallType; }
		}

		public string Installer
		{
			set { m_Installer = value; OnPropertyChanged("Installer"); }
			get { return m_Installer; }
		}

		public int HardwareWaranty
		{
			set { m_HardwareWaranty = value; OnPropertyChanged("HardwareWaranty"); }
			get { return m_HardwareWaranty; }
		}

		/// <summary>
		/// Used as a fraction of Total, so 0.3 on a Total of 1130 gives a Deposit of 339.
		/// </summary>
		public double DepositPercentage
		{
			set { m_DepositPercentage = value; OnPropertyChanged("DepositPercentage"); }
			get { return m_DepositPercentage; }
		}

		/// <summary>
		/// Total times DepositPercentage, money-rounded by LoadHeader.
		/// </summary>
		public decimal Deposit
		{
			set { m_Deposit = value; OnPropertyChanged("Deposit"); }
			get { return m_Deposit; }
		}

		public string TemplateName
		{
			set { m_TemplateName = value; OnPropertyChanged("TemplateName"); }
			get { return m_TemplateName; }
		}

		public string CreditApproval
		{
			set { m_CreditApproval = value; OnPropertyChanged("CreditApproval"); }
			get { return m_CreditApproval; }
		}

		public string SupervisorApproval
		{
			set { m_SupervisorApproval = value; OnPropertyChanged("SupervisorApproval"); }
			get { return m_SupervisorApproval; }
		}

		public bool HasRevision
		{
			set { m_HasRevision = value; OnPropertyChanged("HasRevision"); }
			get { return m_HasRevision; }
		}

		/// <summary>
		/// Limits which taxes LoadTaxes keeps for any line. It is set from the customer or from the
		/// store.
		/// </summary>
		public int TaxCodeID
		{
			set { m_TaxCodeID = value; OnPropertyChanged("TaxCodeID"); }
			get { return m_TaxCodeID; }
		}

		public DateTime? SupervisorApprovalDate
		{
			set { m_SupervisorApprovalDate = value; OnPropertyChanged("SupervisorApprovalDate"); }
			get { return m_SupervisorApprovalDate; }
		}

		public DateTime? CreditApprovalDate
		{
			set { m_CreditApprovalDate = value; OnPropertyChanged("CreditApprovalDate"); }
			get { return m_CreditApprovalDate; }
		}

		public bool IsNewCustomer
		{
			set { m_IsNewCustomer = value; OnPropertyChanged("IsNewCustomer"); }
			get { return m_IsNewCustomer; }
		}

		public string PaymentNotes
		{
			set { m_PaymentNotes = value; OnPropertyChanged("PaymentNotes"); }
			get { return m_PaymentNotes; }
		}

		public string SiteID
		{
			set { m_SiteID = value; OnPropertyChanged("SiteID"); }
			get { return m_SiteID; }
		}

		public DateTime? SaaSSubscriptionStartDate
		{
			set { m_SaaSSubscriptionStartDate = value; OnPropertyChanged("SaaSSubscriptionStartDate"); }
			get { return m_SaaSSubscriptionStartDate; }
		}

		public DateTime? SaaSSubscriptionEndDate
		{
			set { m_SaaSSubscriptionEndDate = value; OnPropertyChanged("SaaSSubscriptionEndDate"); }
			get { return m_SaaSSubscriptionEndDate; }
		}

		/// <summary>
		/// Tells SetBillToInfo to build the bill-to from the ship-to fields instead of a customer
		/// record.
		/// </summary>
		public bool UseStoreAsBillTo
		{
			set { m_UseStoreAsBillTo = value; OnPropertyChanged("UseStoreAsBillTo"); }
			get { return m_UseStoreAsBillTo; }
		}


		public string NetsuiteID
		{
			set { m_NetsuiteID = value; OnPropertyChanged("NetsuiteID"); }
			get { return m_NetsuiteID; }
		}

		public double SmsPercentage
		{
			set { m_SmsPercentage = value; OnPropertyChanged("SmsPercentage"); }
			get { return m_SmsPercentage; }
		}

		public bool HasSmsToggle
		{
			set { m_HasSmsToggle = value; OnPropertyChanged("HasSmsToggle"); }
			get { return m_HasSmsToggle; }
		}

		public DateTime? SmsSubscriptionStartDate
		{
			set { m_SmsSubscriptionStartDate = value; OnPropertyChanged("SmsSubscriptionStartDate"); }
			get { return m_SmsSubscriptionStartDate; }
		}

		public decimal SmsMonthly
		{
			set { m_SmsMonthly = value; OnPropertyChanged("SmsMonthly"); }
			get { return m_SmsMonthly; }
		}

		public decimal SmsAnnually
		{
			set { m_SmsAnnually = value; OnPropertyChanged("SmsAnnually"); }
			get { return m_SmsAnnually; }
		}

		public decimal SmsMonths
		{
			set { m_SmsMonths = value; OnPropertyChanged("SmsMonths"); }
			get { return m_SmsMonths; }
		}

		public decimal SmsTotal
		{
			set { m_SmsTotal = value; OnPropertyChanged("SmsTotal"); }
			get { return m_SmsTotal; }
		}

		public decimal SmsTaxes
		{
			set { m_SmsTaxes = value; OnPropertyChanged("SmsTaxes"); }
			get { return m_SmsTaxes; }
		}

		public DateTime? RecentTime
		{
			set { m_RecentTime = value; OnPropertyChanged("RecentTime"); }
			get { return m_RecentTime; }
		}

		public string DepositComment
		{
			set { m_DepositComment = value; OnPropertyChanged("DepositComment"); }
			get { return m_DepositComment; }
		}

		/// <summary>
		/// Total times ProgressPaymentPercentage, money-rounded by LoadHeader.
		/// </summary>
		public decimal ProgressPayment
		{
			set { m_ProgressPayment = value; OnPropertyChanged("ProgressPayment"); }
			get { return m_ProgressPayment; }
		}

		/// <summary>
		/// Used as a fraction of Total, in the same way as DepositPercentage.
		/// </summary>
		public double ProgressPaymentPercentage
		{
			set { m_ProgressPaymentPercentage = value; OnPropertyChanged("ProgressPaymentPercentage"); }
			get { return m_ProgressPaymentPercentage; }
		}

		/// <summary>
		/// Every string property starts as an empty string rather than null, so string comparisons
		/// and concatenation on a new header work without null checks.
		/// </summary>
		public eTx()
		{
			Status = string.Empty;			
			PONumber = string.Empty;
			QuotationNotes = string.Empty;
			SetupNotes = string.Empty;
			TrainingNotes = string.Empty;
			CustomerIssue = string.Empty;
			Software = string.Empty;
			CurrencyCode = string.Empty;
			ShipName = string.Empty;
			ShipSuite = string.Empty;
			ShipAddress = string.Empty;
			ShipCity = string.Empty;
			ShipProvince = string.Empty;
			ShipCountry = string.Empty;
			ShipPostal = string.Empty;
			ShipPhone = string.Empty;
			ShipEmail = string.Empty;
			ShipContact = string.Empty;
			QuotationDesc = string.Empty;
			Contact = string.Empty;
			ContactEmail = string.Empty;
			HWWarranty = string.Empty;
			SWWarranty = string.Empty;
			OrderType = string.Empty;
			InstallType = string.Empty;
			Installer = string.Empty;
			TemplateName = string.Empty;
			CreditApproval = string.Empty;
			SupervisorApproval = string.Empty;
			PaymentNotes = string.Empty;
			SiteID = string.Empty;
			NetsuiteID = string.Empty;
			DepositComment = string.Empty;
		}
	}

	/// <summary>
	/// A bundle of lines inside a section. Its money fields are reset and summed from the matching
	/// lines by BackCalculateBundles on every CalculateTotal.
	/// </summary>
	public class eTxBundle : INotifyPropertyChanged
	{
		private int m_TxID;
		private int m_TxBundleID;
		private int m_BundleID;
		private int m_SectionID;
		private string m_BundleName;
		private int m_SortOrder;
		private decimal m_SubTotalBeforeDiscount;
		private decimal m_Discount;
		private decimal m_SubTotal;
		private decimal m_EcoFees;
		private decimal m_Taxes;
		private decimal m_Cost;
		private decimal m_Total;
		private bool m_HidePrice;

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[PrimaryKey]
		public int TxID
		{
			set { m_TxID = value; OnPropertyChanged("TxID"); }
			get { return m_TxID; }
		}

		/// <summary>
		/// Unique within a transaction, because AddBundle assigns one past the highest existing
		/// value.
		/// </summary>
		[PrimaryKey]
		public int TxBundleID
		{
			set { m_TxBundleID = value; OnPropertyChanged("TxBundleID"); }
			get { return m_TxBundleID; }
		}

		public int BundleID
		{
			set { m_BundleID = value; OnPropertyChanged("BundleID"); }
			get { return m_BundleID; }
		}

		/// <summary>
		/// Holds the TxSectionID of the owning section. DeleteSection removes bundles by this
		/// value, and ChangeBundleOrder rewrites it.
		/// </summary>
		public int SectionID
		{
			set { m_SectionID = value; OnPropertyChanged("SectionID"); }
			get { return m_SectionID; }
		}

		public string BundleName
		{
			set { m_BundleName = value; OnPropertyChanged("BundleName"); }
			get { return m_BundleName; }
		}

		/// <summary>
		/// Starts one past the highest order in its section and is renumbered from 1 by
		/// ChangeBundleOrder.
		/// </summary>
		public int SortOrder
		{
			set { m_SortOrder = value; OnPropertyChanged("SortOrder"); }
			get { return m_SortOrder; }
		}

		/// <summary>
		/// Line Amount plus Discount summed over the bundle's lines.
		/// </summary>
		public decimal SubTotalBeforeDiscount
		{
			set { m_SubTotalBeforeDiscount = value; OnPropertyChanged("SubTotalBeforeDiscount"); }
			get { return m_SubTotalBeforeDiscount; }
		}

		public decimal Discount
		{
			set { m_Discount = value; OnPropertyChanged("Discount"); }
			get { return m_Discount; }
		}

		/// <summary>
		/// Line Amount less both portions summed over the bundle's lines.
		/// </summary>
		public decimal SubTotal
		{
			set { m_SubTotal = value; OnPropertyChanged("SubTotal"); }
			get { return m_SubTotal; }
		}

		public decimal EcoFees
		{
			set { m_EcoFees = value; OnPropertyChanged("EcoFees"); }
			get { return m_EcoFees; }
		}

		/// <summary>
		/// Line taxes plus eco fee taxes for the bundle's lines.
		/// </summary>
		public decimal Taxes
		{
			set { m_Taxes = value; OnPropertyChanged("Taxes"); }
			get { return m_Taxes; }
		}

		public decimal Cost
		{
			set { m_Cost = value; OnPropertyChanged("Cost"); }
			get { return m_Cost; }
		}

		/// <summary>
		/// SubTotal plus Taxes. EcoFees is not added in.
		/// </summary>
		public decimal Total
		{
			set { m_Total = value; OnPropertyChanged("Total"); }
			get { return m_Total; }
		}

		public bool HidePrice
		{
			set { m_HidePrice = value; OnPropertyChanged("HidePrice"); }
			get { return m_HidePrice; }
		}

		/// <summary>
		/// Only BundleName needs a non-null default, since it is the only string property.
		/// </summary>
		public eTxBundle()
		{
			BundleName = string.Empty;
		}
	}

	/// <summary>
	/// A single line item. Its money fields are derived from the unit fields and Qty by
	/// CalculateDetailTotal, and child tax and fee rows refer to it by LineNumber.
	/// </summary>
	public class eTxDetail : INotifyPropertyChanged
	{
		private int m_TxID;
		private int m_LineNumber;
		private int m_TxBundleID;
		private int m_TxSectionID;
		private int m_UserID;
		private int m_UserID2;
		private DateTime? m_OrderTime;
		private int m_ItemID;
		private string m_ItemName;
		private string m_ItemShortName;
		private int m_TaxCodeID;
		private int m_EcoFeeID;
		private decimal m_UnitPriceAfterDiscount;
		private decimal m_UnitPrice;
		private decimal m_UnitCost;
		private decimal m_OriginalUnitCost;
		private int m_Qty;
		private decimal m_Amount;
		private decimal m_Cost;
		private decimal m_RevisionDiscountPortion;
		private decimal m_SectionDiscountPortion;
		private decimal m_Discount;
		private decimal m_UnitDiscount;
		private int m_Revision;
		private bool m_CostApproved;
		private double m_Margin;
		private decimal m_Profit;
		private int m_SortOrder;
		private bool m_HidePrice;
		private bool m_HideDetail;
		private bool m_IsVariableCost;
		private bool m_IsCostChanged;
		private string m_PurchaseCode;
		private decimal m_OriginalCost;
		private int m_ItemPromotionID;
		private string m_CostMode;

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[PrimaryKey]
		public int TxID
		{
			set { m_TxID = value; OnPropertyChanged("TxID"); }
			get { return m_TxID; }
		}

		/// <summary>
		/// Assigned as one past the highest line number when a line is added. Tax and eco fee rows
		/// refer to the line by this number alone within the transaction.
		/// </summary>
		[PrimaryKey]
		public int LineNumber
		{
			set { m_LineNumber = value; OnPropertyChanged("LineNumber"); }
			get { return m_LineNumber; }
		}

		/// <summary>
		/// Zero for lines outside any bundle, such as lines made by ChangeItemInRevision.
		/// </summary>
		public int TxBundleID
		{
			set { m_TxBundleID = value; OnPropertyChanged("TxBundleID"); }
			get { return m_TxBundleID; }
		}

		/// <summary>
		/// Zero for lines outside any section. A section discount reaches a line only through this
		/// id.
		/// </summary>
		public int TxSectionID
		{
			set { m_TxSectionID = value; OnPropertyChanged("TxSectionID"); }
			get { return m_TxSectionID; }
		}

		public int UserID
		{
			set { m_UserID = value; OnPropertyChanged("UserID"); }
			get { return m_UserID; }
		}

		public int UserID2
		{
			set { m_UserID2 = value; OnPropertyChanged("UserID2"); }
			get { return m_UserID2; }
		}

		public DateTime? OrderTime
		{
			set { m_OrderTime = value; OnPropertyChanged("OrderTime"); }
			get { return m_OrderTime; }
		}

		public int ItemID
		{
			set { m_ItemID = value; OnPropertyChanged("ItemID"); }
			get { return m_ItemID; }
		}

		public string ItemName
		{
			set { m_ItemName = value; OnPropertyChanged("ItemName"); }
			get { return m_ItemName; }
		}

		public string ItemShortName
		{
			set { m_ItemShortName = value; OnPropertyChanged("ItemShortName"); }
			get { return m_ItemShortName; }
		}

		public int TaxCodeID
		{
			set { m_TaxCodeID = value; OnPropertyChanged("TaxCodeID"); }
			get { return m_TaxCodeID; }
		}

		public int EcoFeeID
		{
			set { m_EcoFeeID = value; OnPropertyChanged("EcoFeeID"); }
			get { return m_EcoFeeID; }
		}

		/// <summary>
		/// UnitPrice minus UnitDiscount after both are money-rounded.
		/// </summary>
		public decimal UnitPriceAfterDiscount
		{
			set { m_UnitPriceAfterDiscount = value; OnPropertyChanged("UnitPriceAfterDiscount"); }
			get { return m_UnitPriceAfterDiscount; }
		}

		public decimal UnitPrice
		{
			set { m_UnitPrice = value; OnPropertyChanged("UnitPrice"); }
			get { return m_UnitPrice; }
		}

		/// <summary>
		/// The cost in effect: the currency cost, a promotion cost, a PE cost or a variable cost.
		/// It is money-rounded before Cost is derived.
		/// </summary>
		public decimal UnitCost
		{
			set { m_UnitCost = value; OnPropertyChanged("UnitCost"); }
			get { return m_UnitCost; }
		}

		/// <summary>
		/// The item's currency cost when the line was built. A later UnitCost that differs from it
		/// marks the line as cost-changed when it is added.
		/// </summary>
		public decimal OriginalUnitCost
		{
			set { m_OriginalUnitCost = value; OnPropertyChanged("OriginalUnitCost"); }
			get { return m_OriginalUnitCost; }
		}

		/// <summary>
		/// Can be negative. A -1 line from ChangeItemInRevision gives negative totals that the
		/// discount spreading skips.
		/// </summary>
		public int Qty
		{
			set { m_Qty = value; OnPropertyChanged("Qty"); }
			get { return m_Qty; }
		}

		/// <summary>
		/// UnitPriceAfterDiscount times Qty. It weights the discount split and is the base for line
		/// tax.
		/// </summary>
		public decimal Amount
		{
			set { m_Amount = value; OnPropertyChanged("Amount"); }
			get { return m_Amount; }
		}

		public decimal Cost
		{
			set { m_Cost = value; OnPropertyChanged("Cost"); }
			get { return m_Cost; }
		}

		/// <summary>
		/// This line's share of its revision's discount, to the cent. Across one revision's
		/// eligible lines the shares add up exactly to the discount.
		/// </summary>
		public decimal RevisionDiscountPortion
		{
			set { m_RevisionDiscountPortion = value; OnPropertyChanged("RevisionDiscountPortion"); }
			get { return m_RevisionDiscountPortion; }
		}

		/// <summary>
		/// This line's share of its section's discount. Only revision-0 lines receive one.
		/// </summary>
		public decimal SectionDiscountPortion
		{
			set { m_SectionDiscountPortion = value; OnPropertyChanged("SectionDiscountPortion"); }
			get { return m_SectionDiscountPortion; }
		}

		/// <summary>
		/// UnitDiscount times Qty.
		/// </summary>
		public decimal Discount
		{
			set { m_Discount = value; OnPropertyChanged("Discount"); }
			get { return m_Discount; }
		}

		public decimal UnitDiscount
		{
			set { m_UnitDiscount = value; OnPropertyChanged("UnitDiscount"); }
			get { return m_UnitDiscount; }
		}

		/// <summary>
		/// Zero marks a line of the original quotation. GetOriginalQuotation removes every line
		/// where this is nonzero.
		/// </summary>
		public int Revision
		{
			set { m_Revision = value; OnPropertyChanged("Revision"); }
			get { return m_Revision; }
		}

		public bool CostApproved
		{
			set { m_CostApproved = value; OnPropertyChanged("CostApproved"); }
			get { return m_CostApproved; }
		}

		/// <summary>
		/// The per-unit ratio (price minus cost minus discount) over price, or 0 when that net or
		/// the price is not positive.
		/// </summary>
		public double Margin
		{
			set { m_Margin = value; OnPropertyChanged("Margin"); }
			get { return m_Margin; }
		}

		/// <summary>
		/// Amount less Cost and less both discount portions.
		/// </summary>
		public decimal Profit
		{
			set { m_Profit = value; OnPropertyChanged("Profit"); }
			get { return m_Profit; }
		}

		/// <summary>
		/// Starts equal to LineNumber and is renumbered from 1 by ChangeItemOrder.
		/// </summary>
		public int SortOrder
		{
			set { m_SortOrder = value; OnPropertyChanged("SortOrder"); }
			get { return m_SortOrder; }
		}

		public bool HidePrice
		{
			set { m_HidePrice = value; OnPropertyChanged("HidePrice"); }
			get { return m_HidePrice; }
		}

		public bool HideDetail
		{
			set { m_HideDetail = value; OnPropertyChanged("HideDetail"); }
			get { return m_HideDetail; }
		}

		/// <summary>
		/// Copied from the item. Variable-cost lines skip promotion lookup and are never repriced
		/// by UpdateCostInTxDetailFromItem.
		/// </summary>
		public bool IsVariableCost
		{
			set { m_IsVariableCost = value; OnPropertyChanged("IsVariableCost"); }
			get { return m_IsVariableCost; }
		}

		/// <summary>
		/// Set when the unit cost moved away from the item cost on creation, or when a cost update
		/// changed UnitCost.
		/// </summary>
		public bool IsCostChanged
		{
			set { m_IsCostChanged = value; OnPropertyChanged("IsCostChanged"); }
			get { return m_IsCostChanged; }
		}

		public string PurchaseCode
		{
			set { m_PurchaseCode = value; OnPropertyChanged("PurchaseCode"); }
			get { return m_PurchaseCode; }
		}

		/// <summary>
		/// OriginalUnitCost times Qty, without the rounding applied to UnitCost.
		/// </summary>
		public decimal OriginalCost
		{
			set { m_OriginalCost = value; OnPropertyChanged("OriginalCost"); }
			get { return m_OriginalCost; }
		}

		/// <summary>
		/// Zero when no promotion applies. UpdateCostInTxDetailFromItem compares it with the active
		/// promotion to decide whether the line is up to date.
		/// </summary>
		public int ItemPromotionID
		{
			set { m_ItemPromotionID = value; OnPropertyChanged("ItemPromotionID"); }
			get { return m_ItemPromotionID; }
		}

		/// <summary>
		/// Holds the name of a CostMode member (Normal, Promotion, VariableCost or PE), compared as
		/// a string throughout Transaction.
		/// </summary>
		public string CostMode
		{
			set { m_CostMode = value; OnPropertyChanged("CostMode"); }
			get { return m_CostMode; }
		}

		/// <summary>
		/// CostMode starts empty, which matches none of the named modes. The item-building path
		/// always assigns a mode.
		/// </summary>
		public eTxDetail()
		{
			ItemName = string.Empty;
			ItemShortName = string.Empty;
			PurchaseCode = string.Empty;
			CostMode = string.Empty;
		}
	}

	/// <summary>
	/// An eco fee charge for one line. These rows are rebuilt from the lines on every
	/// CalculateTotal, with Amount set to the provincial fee times the line quantity.
	/// </summary>
	public class eTxDetailEcoFee : INotifyPropertyChanged
	{
		private int m_TxID;
		private int m_LineNumber;
		private int m_EcoFeeID;
		private decimal m_Amount;
		private int m_TaxCodeID;
		private string m_EcoFeeName;
		private string m_EcoFeeFrenchName;

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[PrimaryKey]
		public int TxID
		{
			set { m_TxID = value; OnPropertyChanged("TxID"); }
			get { return m_TxID; }
		}

		[PrimaryKey]
		public int LineNumber
		{
			set { m_LineNumber = value; OnPropertyChanged("LineNumber"); }
			get { return m_LineNumber; }
		}

		/// <summary>
		/// Part of the key together with LineNumber, so one line can carry more than one fee row.
		/// </summary>
		[PrimaryKey]
		public int EcoFeeID
		{
			set { m_EcoFeeID = value; OnPropertyChanged("EcoFeeID"); }
			get { return m_EcoFeeID; }
		}

		public decimal Amount
		{
			set { m_Amount = value; OnPropertyChanged("Amount"); }
			get { return m_Amount; }
		}

		/// <summary>
		/// Copied from the line when the row is built, so the fee is taxed under the same code as
		/// its line.
		/// </summary>
		public int TaxCodeID
		{
			set { m_TaxCodeID = value; OnPropertyChanged("TaxCodeID"); }
			get { return m_TaxCodeID; }
		}

		public string EcoFeeName
		{
			set { m_EcoFeeName = value; OnPropertyChanged("EcoFeeName"); }
			get { return m_EcoFeeName; }
		}

		public string EcoFeeFrenchName
		{
			set { m_EcoFeeFrenchName = value; OnPropertyChanged("EcoFeeFrenchName"); }
			get { return m_EcoFeeFrenchName; }
		}

		/// <summary>
		/// Both name strings start empty so a fee row built without a name still holds non-null
		/// text.
		/// </summary>
		public eTxDetailEcoFee()
		{
			EcoFeeName = string.Empty;
			EcoFeeFrenchName = string.Empty;
		}
	}
}
