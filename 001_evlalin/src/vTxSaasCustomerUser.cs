/*
 * Stores one flat record of transaction amounts, shipping details, approvals, subscription and SMS
 * figures, and customer and user contact values, and notifies listeners whenever any of them is
 * assigned. Each value lives in a private backing field and is exposed through a public property.
 * Each setter writes its field and then calls OnPropertyChanged with its own property name, which
 * raises PropertyChanged to any subscribers. The class computes nothing: totals, fees, margins and
 * sums hold exactly what callers assign, so keeping them consistent with one another is the
 * caller's job.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.Odbc; 

namespace evlalin
{
	/// <summary>
	/// No constructor is declared, so a new instance has every int and decimal at 0, every bool
	/// false, and every string and DateTime? null until a setter runs; a freshly created object
	/// still looks like a record with zero totals.
	/// </summary>
	public class vTxSaasCustomerUser : INotifyPropertyChanged
	{

		#region builder
		/// <summary>
		/// Backing fields have no initializers and are read and written only by the matching
		/// property below; writing a field directly skips the change notification.
		/// </summary>
		private int m_TxID;
		private int m_CustomerID;
		private int m_StoreID;
		private int m_BranchID;
		private int m_SalesPersonID;
		private string m_Status;
		/// <summary>
		/// Dates are nullable, so "no date" is null rather than a sentinel such as
		/// DateTime.MinValue, unlike the int and bool fields, where an absent value cannot be told
		/// apart from 0 or false.
		/// </summary>
		private DateTime? m_ValidTo;
		private bool m_IsQuote;
		private string m_PONumber;
		private string m_QuotationNotes;
		private string m_SetupNotes;
		private string m_TrainingNotes;
		private string m_CustomerIssue;
		/// <summary>
		/// Money fields are decimal and none is derived from another here; for example, assigning
		/// Subtotal 100 and Taxes 13 leaves Total at whatever it last held, 0 on a new instance.
		/// </summary>
		private decimal m_SubtotalBeforeDiscount;
		private decimal m_Subtotal;
		private decimal m_TransactionDiscount;
		private decimal m_Discount;
		private decimal m_Taxes;
		/// <summary>
		/// AdminFeeRatio and AdminFee are separate stored values; changing the ratio does not
		/// recompute the fee.
		/// </summary>
		private decimal m_AdminFeeRatio;
		private decimal m_AdminFee;
		private decimal m_EcoFee;
		private decimal m_Cost;
		private decimal m_Total;
		private string m_Software;
		private string m_CurrencyCode;
		/// <summary>
		/// Margin is double while Profit and the other amounts are decimal, so arithmetic mixing
		/// them needs an explicit cast in C#.
		/// </summary>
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
		/// <summary>
		/// HardwareWaranty is an int kept apart from the string HWWarranty; setting one leaves the
		/// other unchanged.
		/// </summary>
		private int m_HardwareWaranty;
		/// <summary>
		/// DepositPercentage is double and Deposit decimal, and neither is worked out from the
		/// other or from Total.
		/// </summary>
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
		/// <summary>
		/// SmsMonths is decimal, so it can hold a fractional month count; SmsTotal is not
		/// recomputed from SmsMonthly, SmsAnnually or SmsMonths.
		/// </summary>
		private decimal m_SmsMonths;
		private decimal m_SmsTotal;
		private decimal m_SmsTaxes;
		private DateTime? m_RecentTime;
		private string m_DepositComment;
		private decimal m_ProgressPayment;
		private double m_ProgressPaymentPercentage;
		private string m_BizName;
		private string m_Phone;
		private string m_UserName;
		/// <summary>
		/// SumOfSubTotals and SumOfTotals are plain stored numbers; this class adds up nothing to
		/// produce them.
		/// </summary>
		private decimal m_SumOfSubTotals;
		private decimal m_SumOfTotals;
		#endregion

		#region events
		/// <summary>
		/// Null while nobody has subscribed; subscribers attach with += and are called in the order
		/// they were added.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Called by every setter after the field is written, so handlers reading the property see
		/// the new value; a subclass can override it to add behaviour for every property at once.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Without this check, setting a property on an object with no subscribers would invoke
			// a null delegate and throw NullReferenceException; with it the setter just stores the
			// value.
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion

		#region public properties
		/// <summary>
		/// Setters do no equality test, so assigning the same value twice raises PropertyChanged
		/// twice; handlers run synchronously on the caller's thread, and an exception they throw
		/// comes out of the setter after the field is already updated.
		/// </summary>
		public int TxID { get { return m_TxID; } set { m_TxID = value; OnPropertyChanged("TxID"); } }
		public int CustomerID { get { return m_CustomerID; } set { m_CustomerID = value; OnPropertyChanged("CustomerID"); } }
		public int StoreID { get { return m_StoreID; } set { m_StoreID = value; OnPropertyChanged("StoreID"); } }
		public int BranchID { get { return m_BranchID; } set { m_BranchID = value; OnPropertyChanged("BranchID"); } }
		public int SalesPersonID { get { return m_SalesPersonID; } set { m_SalesPersonID = value; OnPropertyChanged("SalesPersonID"); } }
		/// <summary>
		/// String properties accept null and empty values unchecked.
		/// </summary>
		public string Status { get { return m_Status; } set { m_Status = value; OnPropertyChanged("Status"); } }
		public DateTime? ValidTo { get { return m_ValidTo; } set { m_ValidTo = value; OnPropertyChanged("ValidTo"); } }
		public bool IsQuote { get { return m_IsQuote; } set { m_IsQuote = value; OnPropertyChanged("IsQuote"); } }
		public string PONumber { get { return m_PONumber; } set { m_PONumber = value; OnPropertyChanged("PONumber"); } }
		public string QuotationNotes { get { return m_QuotationNotes; } set { m_QuotationNotes = value; OnPropertyChanged("QuotationNotes"); } }
		public string SetupNotes { get { return m_SetupNotes; } set { m_SetupNotes = value; OnPropertyChanged("SetupNotes"); } }
		public string TrainingNotes { get { return m_TrainingNotes; } set { m_TrainingNotes = value; OnPropertyChanged("TrainingNotes"); } }
		public string CustomerIssue { get { return m_CustomerIssue; } set { m_CustomerIssue = value; OnPropertyChanged("CustomerIssue"); } }
		/// <summary>
		/// SubtotalBeforeDiscount, Subtotal, TransactionDiscount and Discount are independent;
		/// setting a discount does not lower Subtotal.
		/// </summary>
		public decimal SubtotalBeforeDiscount { get { return m_SubtotalBeforeDiscount; } set { m_SubtotalBeforeDiscount = value; OnPropertyChanged("SubtotalBeforeDiscount"); } }
		public decimal Subtotal { get { return m_Subtotal; } set { m_Subtotal = value; OnPropertyChanged("Subtotal"); } }
		public decimal TransactionDiscount { get { return m_TransactionDiscount; } set { m_TransactionDiscount = value; OnPropertyChanged("TransactionDiscount"); } }
		public decimal Discount { get { return m_Discount; } set { m_Discount = value; OnPropertyChanged("Discount"); } }
		public decimal Taxes { get { return m_Taxes; } set { m_Taxes = value; OnPropertyChanged("Taxes"); } }
		public decimal AdminFeeRatio { get { return m_AdminFeeRatio; } set { m_AdminFeeRatio = value; OnPropertyChanged("AdminFeeRatio"); } }
		public decimal AdminFee { get { return m_AdminFee; } set { m_AdminFee = value; OnPropertyChanged("AdminFee"); } }
		public decimal EcoFee { get { return m_EcoFee; } set { m_EcoFee = value; OnPropertyChanged("EcoFee"); } }
		public decimal Cost { get { return m_Cost; } set { m_Cost = value; OnPropertyChanged("Cost"); } }
		/// <summary>
		/// Total is stored as assigned and is not checked against Subtotal, Taxes or the fees.
		/// </summary>
		public decimal Total { get { return m_Total; } set { m_Total = value; OnPropertyChanged("Total"); } }
		public string Software { get { return m_Software; } set { m_Software = value; OnPropertyChanged("Software"); } }
		public string CurrencyCode { get { return m_CurrencyCode; } set { m_CurrencyCode = value; OnPropertyChanged("CurrencyCode"); } }
		public double Margin { get { return m_Margin; } set { m_Margin = value; OnPropertyChanged("Margin"); } }
		public decimal Profit { get { return m_Profit; } set { m_Profit = value; OnPropertyChanged("Profit"); } }
		public string ShipName { get { return m_ShipName; } set { m_ShipName = value; OnPropertyChanged("ShipName"); } }
		public string ShipSuite { get { return m_ShipSuite; } set { m_ShipSuite = value; OnPropertyChanged("ShipSuite"); } }
		public string ShipAddress { get { return m_ShipAddress; } set { m_ShipAddress = value; OnPropertyChanged("ShipAddress"); } }
		public string ShipCity { get { return m_ShipCity; } set { m_ShipCity = value; OnPropertyChanged("ShipCity"); } }
		public string ShipProvince { get { return m_ShipProvince; } set { m_ShipProvince = value; OnPropertyChanged("ShipProvince"); } }
		public string ShipCountry { get { return m_ShipCountry; } set { m_ShipCountry = value; OnPropertyChanged("ShipCountry"); } }
		public string ShipPostal { get { return m_ShipPostal; } set { m_ShipPostal = value; OnPropertyChanged("ShipPostal"); } }
		public string ShipPhone { get { return m_ShipPhone; } set { m_ShipPhone = value; OnPropertyChanged("ShipPhone"); } }
		public string ShipEmail { get { return m_ShipEmail; } set { m_ShipEmail = value; OnPropertyChanged("ShipEmail"); } }
		public string ShipContact { get { return m_ShipContact; } set { m_ShipContact = value; OnPropertyChanged("ShipContact"); } }
		/// <summary>
		/// CreateTime and RecentTime are separate nullable values; neither is stamped
		/// automatically.
		/// </summary>
		public DateTime? CreateTime { get { return m_CreateTime; } set { m_CreateTime = value; OnPropertyChanged("CreateTime"); } }
		public string QuotationDesc { get { return m_QuotationDesc; } set { m_QuotationDesc = value; OnPropertyChanged("QuotationDesc"); } }
		public string Contact { get { return m_Contact; } set { m_Contact = value; OnPropertyChanged("Contact"); } }
		public string ContactEmail { get { return m_ContactEmail; } set { m_ContactEmail = value; OnPropertyChanged("ContactEmail"); } }
		public string HWWarranty { get { return m_HWWarranty; } set { m_HWWarranty = value; OnPropertyChanged("HWWarranty"); } }
		public string SWWarranty { get { return m_SWWarranty; } set { m_SWWarranty = value; OnPropertyChanged("SWWarranty"); } }
		public string OrderType { get { return m_OrderType; } set { m_OrderType = value; OnPropertyChanged("OrderType"); } }
		public DateTime? HWInstallDate { get { return m_HWInstallDate; } set { m_HWInstallDate = value; OnPropertyChanged("HWInstallDate"); } }
		public DateTime? SWInstallDate { get { return m_SWInstallDate; } set { m_SWInstallDate = value; OnPropertyChanged("SWInstallDate"); } }
		public string InstallType { get { return m_InstallType; } set { m_InstallType = value; OnPropertyChanged("InstallType"); } }
		public string Installer { get { return m_Installer; } set { m_Installer = value; OnPropertyChanged("Installer"); } }
		/// <summary>
		/// The notification name is the string literal "HardwareWaranty", spelled as the property
		/// is; renaming the property without changing the literal would send listeners a name that
		/// no longer matches.
		/// </summary>
		public int HardwareWaranty { get { return m_HardwareWaranty; } set { m_HardwareWaranty = value; OnPropertyChanged("HardwareWaranty"); } }
		public double DepositPercentage { get { return m_DepositPercentage; } set { m_DepositPercentage = value; OnPropertyChanged("DepositPercentage"); } }
		public decimal Deposit { get { return m_Deposit; } set { m_Deposit = value; OnPropertyChanged("Deposit"); } }
		public string TemplateName { get { return m_TemplateName; } set { m_TemplateName = value; OnPropertyChanged("TemplateName"); } }
		public string CreditApproval { get { return m_CreditApproval; } set { m_CreditApproval = value; OnPropertyChanged("CreditApproval"); } }
		public string SupervisorApproval { get { return m_SupervisorApproval; } set { m_SupervisorApproval = value; OnPropertyChanged("SupervisorApproval"); } }
		public bool HasRevision { get { return m_HasRevision; } set { m_HasRevision = value; OnPropertyChanged("HasRevision"); } }
		public int TaxCodeID { get { return m_TaxCodeID; } set { m_TaxCodeID = value; OnPropertyChanged("TaxCodeID"); } }
		public DateTime? SupervisorApprovalDate { get { return m_SupervisorApprovalDate; } set { m_SupervisorApprovalDate = value; OnPropertyChanged("SupervisorApprovalDate"); } }
		public DateTime? CreditApprovalDate { get { return m_CreditApprovalDate; } set { m_CreditApprovalDate = value; OnPropertyChanged("CreditApprovalDate"); } }
		public bool IsNewCustomer { get { return m_IsNewCustomer; } set { m_IsNewCustomer = value; OnPropertyChanged("IsNewCustomer"); } }
		public string PaymentNotes { get { return m_PaymentNotes; } set { m_PaymentNotes = value; OnPropertyChanged("PaymentNotes"); } }
		public string SiteID { get { return m_SiteID; } set { m_SiteID = value; OnPropertyChanged("SiteID"); } }
		/// <summary>
		/// The SaaS start and end dates are stored independently; nothing here checks that the end
		/// follows the start.
		/// </summary>
		public DateTime? SaaSSubscriptionStartDate { get { return m_SaaSSubscriptionStartDate; } set { m_SaaSSubscriptionStartDate = value; OnPropertyChanged("SaaSSubscriptionStartDate"); } }
		public DateTime? SaaSSubscriptionEndDate { get { return m_SaaSSubscriptionEndDate; } set { m_SaaSSubscriptionEndDate = value; OnPropertyChanged("SaaSSubscriptionEndDate"); } }
		public bool UseStoreAsBillTo { get { return m_UseStoreAsBillTo; } set { m_UseStoreAsBillTo = value; OnPropertyChanged("UseStoreAsBillTo"); } }
		public string NetsuiteID { get { return m_NetsuiteID; } set { m_NetsuiteID = value; OnPropertyChanged("NetsuiteID"); } }
		public double SmsPercentage { get { return m_SmsPercentage; } set { m_SmsPercentage = value; OnPropertyChanged("SmsPercentage"); } }
		/// <summary>
		/// HasSmsToggle does not gate the SMS amount properties; they keep their values whether it
		/// is true or false.
		/// </summary>
		public bool HasSmsToggle { get { return m_HasSmsToggle; } set { m_HasSmsToggle = value; OnPropertyChanged("HasSmsToggle"); } }
		public DateTime? SmsSubscriptionStartDate { get { return m_SmsSubscriptionStartDate; } set { m_SmsSubscriptionStartDate = value; OnPropertyChanged("SmsSubscriptionStartDate"); } }
		public decimal SmsMonthly { get { return m_SmsMonthly; } set { m_SmsMonthly = value; OnPropertyChanged("SmsMonthly"); } }
		public decimal SmsAnnually { get { return m_SmsAnnually; } set { m_SmsAnnually = value; OnPropertyChanged("SmsAnnually"); } }
		public decimal SmsMonths { get { return m_SmsMonths; } set { m_SmsMonths = value; OnPropertyChanged("SmsMonths"); } }
		public decimal SmsTotal { get { return m_SmsTotal; } set { m_SmsTotal = value; OnPropertyChanged("SmsTotal"); } }
		public decimal SmsTaxes { get { return m_SmsTaxes; } set { m_SmsTaxes = value; OnPropertyChanged("SmsTaxes"); } }
		public DateTime? RecentTime { get { return m_RecentTime; } set { m_RecentTime = value; OnPropertyChanged("RecentTime"); } }
		public string DepositComment { get { return m_DepositComment; } set { m_DepositComment = value; OnPropertyChanged("DepositComment"); } }
		public decimal ProgressPayment { get { return m_ProgressPayment; } set { m_ProgressPayment = value; OnPropertyChanged("ProgressPayment"); } }
		public double ProgressPaymentPercentage { get { return m_ProgressPaymentPercentage; } set { m_ProgressPaymentPercentage = value; OnPropertyChanged("ProgressPaymentPercentage"); } }
		public string BizName { get { return m_BizName; } set { m_BizName = value; OnPropertyChanged("BizName"); } }
		public string Phone { get { return m_Phone; } set { m_Phone = value; OnPropertyChanged("Phone"); } }
		public string UserName { get { return m_UserName; } set { m_UserName = value; OnPropertyChanged("UserName"); } }
		/// <summary>
		/// Raises "SumOfSubTotals" only; SumOfTotals gets no notification when this one changes.
		/// </summary>
		public decimal SumOfSubTotals { get { return m_SumOfSubTotals; } set { m_SumOfSubTotals = value; OnPropertyChanged("SumOfSubTotals"); } }
		public decimal SumOfTotals { get { return m_SumOfTotals; } set { m_SumOfTotals = value; OnPropertyChanged("SumOfTotals"); } }
		#endregion

	}
}
