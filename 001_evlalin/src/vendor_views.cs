/*
 * Holds contract data as four flat, mutable record classes whose properties a listener can watch
 * through INotifyPropertyChanged. Each class keeps one private backing field per property. Every
 * setter writes its field and then raises PropertyChanged with that property's name, so a
 * subscriber already reads the new value from inside its handler. No class computes, validates or
 * cross-checks any value: totals, discounts, dates and ids are stored exactly as assigned. The
 * four classes share no base type and no state; each declares its own event and its own copy of
 * the raise method, so a change to that pattern must be made in all of them.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;

namespace evlalin
{
/// <summary>
/// One contract line flattened into one object: its product, pricing, warranty and contract dates,
/// and the store and customer values copied onto it. When first constructed, its int and decimal
/// properties read 0, its bools read false, and its strings and dates read null. They keep those
/// values until a setter runs.
/// </summary>
public class vContractItem : INotifyPropertyChanged
{
	/// <summary>
	/// Backing fields are read and written only through the matching properties. Writing a field
	/// directly inside the class would skip the change notification, so bound listeners would keep
	/// showing the old value.
	/// </summary>
	private int m_ContractID;
	private int m_RevisionNumber;
	private int m_ContractItemID;
	private int m_SectionNumber;
	private string m_Description;
	private int m_ItemID;
	private int m_ProductTypeID;
	private int m_Quantity;
	/// <summary>
	/// These dates are nullable, so an absent date stays null instead of appearing as
	/// DateTime.MinValue. Readers need HasValue or a null check before using them.
	/// </summary>
	private DateTime? m_WarrantyStartDate;
	private DateTime? m_WarrantyEndDate;
	private DateTime? m_ContractStartDate;
	private DateTime? m_ContractEndDate;
	private int m_TaxCodeID;
	/// <summary>
	/// These money fields are independent of one another. Nothing here derives Price from
	/// PriceBeforeDiscount and Discount, or ProratedDiscount from Discount, so whoever fills the
	/// object must keep them consistent.
	/// </summary>
	private decimal m_Discount;
	private decimal m_ProratedDiscount;
	private decimal m_PricePerAnnum;
	private decimal m_PriceBeforeDiscount;
	private bool m_ManualPrice;
	private decimal m_Price;
	private string m_HardwareOrSoftware;
	private DateTime? m_ProductTypeRetrievalTime;
	private string m_ProductTypeCode;
	private string m_ProductTypeName;
	private string m_ProductTypeHardwareOrSoftware;
	private string m_ItemName;
	private string m_ItemShortName;
	private string m_PartNumber;
	private string m_ContractType;
	private string m_ContractStatus;
	private int m_StoreID;
	private int m_SoftwareCoverageID;
	private int m_HardwareCoverageID;
	private string m_Province;
	private string m_Country;
	private int m_ServiceTypeID;
	private bool m_ApplicableToWorkOrders;
	private string m_StoreName;
	private string m_StoreCity;
	private string m_StoreAddress;
	private int m_CustomerID;
	private string m_AccountNumber;
	private string m_BizName;

	

	/// <summary>
	/// Stays null until the first handler subscribes. Properties set in an object initializer,
	/// before anyone has subscribed, therefore raise nothing.
	/// </summary>
	public event PropertyChangedEventHandler PropertyChanged;
	//OnPropertyChanged method raises the event if anything is register to anonymous delagate  
	protected virtual void OnPropertyChanged(string propertyName)
	{
		
		// Invoking a null delegate throws NullReferenceException. With no subscribers the call is
		// skipped and the setter only stores the value.
		if (PropertyChanged != null)
		{
			// A new PropertyChangedEventArgs is created for each raise, and the sender is this
			// instance, so one handler attached to several items can tell them apart.
			PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	/// <summary>
	/// Every property in this file follows this pattern: the setter assigns the field first and
	/// then notifies, with no equality test. Assigning the same value twice, for example ContractID
	/// = 5 and then 5 again, raises PropertyChanged twice.
	/// </summary>
	public int ContractID
	{
		get { return m_ContractID; }
		set {
			m_ContractID = value;
			// The string literal must match the property name exactly. Listeners and bindings
			// compare by name, so renaming the property without changing this string would leave
			// them silent.
			OnPropertyChanged("ContractID");
			
		}
	}

	public int RevisionNumber
	{
		get { return m_RevisionNumber; }
		set {
			m_RevisionNumber = value;
			OnPropertyChanged("RevisionNumber");
			
		}
	}

	public int ContractItemID
	{
		get { return m_ContractItemID; }
		set {
			m_ContractItemID = value;
			OnPropertyChanged("ContractItemID");
			
		}
	}

	public int SectionNumber
	{
		get { return m_SectionNumber; }
		set {
			m_SectionNumber = value;
			OnPropertyChanged("SectionNumber");
			
		}
	}

	public string Description
	{
		get { return m_Description; }
		set {
			m_Description = value;
			OnPropertyChanged("Description");
			
		}
	}

	public int ItemID
	{
		get { return m_ItemID; }
		set {
			m_ItemID = value;
			OnPropertyChanged("ItemID");
			
		}
	}

	public int ProductTypeID
	{
		get { return m_ProductTypeID; }
		set {
			m_ProductTypeID = value;
			OnPropertyChanged("ProductTypeID");
			
		}
	}

	/// <summary>
	/// Accepts any int, including 0 and negative values; no range check runs before the field is
	/// written.
	/// </summary>
	public int Quantity
	{
		get { return m_Quantity; }
		set {
			m_Quantity = value;
			OnPropertyChanged("Quantity");
			
		}
	}

	/// <summary>
	/// Start and end dates are set separately and never compared, so an end date earlier than its
	/// start date is stored without complaint.
	/// </summary>
	public DateTime? WarrantyStartDate
	{
		get { return m_WarrantyStartDate; }
		set {
			m_WarrantyStartDate = value;
			OnPropertyChanged("WarrantyStartDate");
			
		}
	}

	public DateTime? WarrantyEndDate
	{
		get { return m_WarrantyEndDate; }
		set {
			m_WarrantyEndDate = value;
			OnPropertyChanged("WarrantyEndDate");
			
		}
	}

	public DateTime? ContractStartDate
	{
		get { return m_ContractStartDate; }
		set {
			m_ContractStartDate = value;
			OnPropertyChanged("ContractStartDate");
			
		}
	}

	public DateTime? ContractEndDate
	{
		get { return m_ContractEndDate; }
		set {
			m_ContractEndDate = value;
			OnPropertyChanged("ContractEndDate");
			
		}
	}

	public int TaxCodeID
	{
		get { return m_TaxCodeID; }
		set {
			m_TaxCodeID = value;
			OnPropertyChanged("TaxCodeID");
			
		}
	}

	/// <summary>
	/// Setting Discount leaves Price and PriceBeforeDiscount unchanged. For example, with
	/// PriceBeforeDiscount 1000 and Discount 100, Price still holds whatever was last assigned to
	/// it, not 900.
	/// </summary>
	public decimal Discount
	{
		get { return m_Discount; }
		set {
			m_Discount = value;
			OnPropertyChanged("Discount");
			
		}
	}

	public decimal ProratedDiscount
	{
		get { return m_ProratedDiscount; }
		set {
			m_ProratedDiscount = value;
			OnPropertyChanged("ProratedDiscount");
			
		}
	}

	public decimal PricePerAnnum
	{
		get { return m_PricePerAnnum; }
		set {
			m_PricePerAnnum = value;
			OnPropertyChanged("PricePerAnnum");
			
		}
	}

	public decimal PriceBeforeDiscount
	{
		get { return m_PriceBeforeDiscount; }
		set {
			m_PriceBeforeDiscount = value;
			OnPropertyChanged("PriceBeforeDiscount");
			
		}
	}

	/// <summary>
	/// Only a stored flag. The Price setter does not consult it, so Price can be assigned whether
	/// ManualPrice is true or false.
	/// </summary>
	public bool ManualPrice
	{
		get { return m_ManualPrice; }
		set {
			m_ManualPrice = value;
			OnPropertyChanged("ManualPrice");
			
		}
	}

	public decimal Price
	{
		get { return m_Price; }
		set {
			m_Price = value;
			OnPropertyChanged("Price");
			
		}
	}

	/// <summary>
	/// Free text; no allowed set of values is enforced here. Comparisons against it depend on exact
	/// spelling and case, and must allow for null.
	/// </summary>
	public string HardwareOrSoftware
	{
		get { return m_HardwareOrSoftware; }
		set {
			m_HardwareOrSoftware = value;
			OnPropertyChanged("HardwareOrSoftware");
			
		}
	}

	public DateTime? ProductTypeRetrievalTime
	{
		get { return m_ProductTypeRetrievalTime; }
		set {
			m_ProductTypeRetrievalTime = value;
			OnPropertyChanged("ProductTypeRetrievalTime");
			
		}
	}

	public string ProductTypeCode
	{
		get { return m_ProductTypeCode; }
		set {
			m_ProductTypeCode = value;
			OnPropertyChanged("ProductTypeCode");
			
		}
	}

	public string ProductTypeName
	{
		get { return m_ProductTypeName; }
		set {
			m_ProductTypeName = value;
			OnPropertyChanged("ProductTypeName");
			
		}
	}

	/// <summary>
	/// Kept in its own field, apart from HardwareOrSoftware. Changing one raises only its own
	/// notification and leaves the other as it was.
	/// </summary>
	public string ProductTypeHardwareOrSoftware
	{
		get { return m_ProductTypeHardwareOrSoftware; }
		set {
			m_ProductTypeHardwareOrSoftware = value;
			OnPropertyChanged("ProductTypeHardwareOrSoftware");
			
		}
	}

	public string ItemName
	{
		get { return m_ItemName; }
		set {
			m_ItemName = value;
			OnPropertyChanged("ItemName");
			
		}
	}

	public string ItemShortName
	{
		get { return m_ItemShortName; }
		set {
			m_ItemShortName = value;
			OnPropertyChanged("ItemShortName");
			
		}
	}

	public string PartNumber
	{
		get { return m_PartNumber; }
		set {
			m_PartNumber = value;
			OnPropertyChanged("PartNumber");
			
		}
	}

	public string ContractType
	{
		get { return m_ContractType; }
		set {
			m_ContractType = value;
			OnPropertyChanged("ContractType");
			
		}
	}

	public string ContractStatus
	{
		get { return m_ContractStatus; }
		set {
			m_ContractStatus = value;
			OnPropertyChanged("ContractStatus");
			
		}
	}

	public int StoreID
	{
		get { return m_StoreID; }
		set {
			m_StoreID = value;
			OnPropertyChanged("StoreID");
			
		}
	}

	/// <summary>
	/// Plain ints whose unassigned default is 0, so code reading them cannot tell "not set" from a
	/// real id of 0.
	/// </summary>
	public int SoftwareCoverageID
	{
		get { return m_SoftwareCoverageID; }
		set {
			m_SoftwareCoverageID = value;
			OnPropertyChanged("SoftwareCoverageID");
			
		}
	}

	public int HardwareCoverageID
	{
		get { return m_HardwareCoverageID; }
		set {
			m_HardwareCoverageID = value;
			OnPropertyChanged("HardwareCoverageID");
			
		}
	}

	public string Province
	{
		get { return m_Province; }
		set {
			m_Province = value;
			OnPropertyChanged("Province");
			
		}
	}

	public string Country
	{
		get { return m_Country; }
		set {
			m_Country = value;
			OnPropertyChanged("Country");
			
		}
	}

	public int ServiceTypeID
	{
		get { return m_ServiceTypeID; }
		set {
			m_ServiceTypeID = value;
			OnPropertyChanged("ServiceTypeID");
			
		}
	}

	/// <summary>
	/// A stored flag only; nothing in this class reads it or acts on it.
	/// </summary>
	public bool ApplicableToWorkOrders
	{
		get { return m_ApplicableToWorkOrders; }
		set {
			m_ApplicableToWorkOrders = value;
			OnPropertyChanged("ApplicableToWorkOrders");
			
		}
	}

	public string StoreName
	{
		get { return m_StoreName; }
		set {
			m_StoreName = value;
			OnPropertyChanged("StoreName");
			
		}
	}

	public string StoreCity
	{
		get { return m_StoreCity; }
		set {
			m_StoreCity = value;
			OnPropertyChanged("StoreCity");
			
		}
	}

	public string StoreAddress
	{
		get { return m_StoreAddress; }
		set {
			m_StoreAddress = value;
			OnPropertyChanged("StoreAddress");
			
		}
	}

	public int CustomerID
	{
		get { return m_CustomerID; }
		set {
			m_CustomerID = value;
			OnPropertyChanged("CustomerID");
			
		}
	}

	public string AccountNumber
	{
		get { return m_AccountNumber; }
		set {
			m_AccountNumber = value;
			OnPropertyChanged("AccountNumber");
			
		}
	}

	public string BizName
	{
		get { return m_BizName; }
		set {
			m_BizName = value;
			OnPropertyChanged("BizName");
			
		}
	}

}


/// <summary>
/// Another flat contract line record. It carries MetaSectionNumber, MetaSectionMetaTag and
/// MetaSectionName in place of SectionNumber, and separate SW and HW date sets in place of the
/// single set on vContractItem. It has no pricing, tax or store address fields. It shares only the
/// repeated property pattern with vContractItem, and no code here converts one into the other.
/// </summary>
public class vContractMetaItem : INotifyPropertyChanged
{
	private int m_ContractID;
	private int m_RevisionNumber;
	private int m_ContractItemID;
	/// <summary>
	/// Like every int field here, it reads 0 until assigned.
	/// </summary>
	private int m_MetaSectionNumber;
	private string m_Description;
	private int m_ItemID;
	private int m_ProductTypeID;
	private int m_Quantity;
	private string m_HardwareOrSoftware;
	private DateTime? m_ProductTypeRetrievalTime;
	private string m_ProductTypeCode;
	private string m_ProductTypeName;
	private string m_ProductTypeHardwareOrSoftware;
	private string m_ItemName;
	private string m_ItemShortName;
	private string m_PartNumber;
	private string m_ContractType;
	private string m_ContractStatus;
	private int m_StoreID;
	private string m_MetaSectionMetaTag;
	private string m_MetaSectionName;
	/// <summary>
	/// The eight SW and HW dates form two independent groups. Each date is nullable, null until
	/// set, and never checked against the others.
	/// </summary>
	private DateTime? m_SWWarrantyStartDate;
	private DateTime? m_SWWarrantyEndDate;
	private DateTime? m_SWContractStartDate;
	private DateTime? m_SWContractEndDate;
	private DateTime? m_HWWarrantyStartDate;
	private DateTime? m_HWWarrantyEndDate;
	private DateTime? m_HWContractStartDate;
	private DateTime? m_HWContractEndDate;
	private bool m_ApplicableToWorkOrders;

	

	/// <summary>
	/// This class has its own event and raise method, separate from those in the other classes. All
	/// setters route through OnPropertyChanged, so overriding it in a subclass intercepts every
	/// notification this class raises.
	/// </summary>
	public event PropertyChangedEventHandler PropertyChanged;
	//OnPropertyChanged method raises the event if anything is register to anonymous delagate  
	protected virtual void OnPropertyChanged(string propertyName)
	{
		
		// Skips the raise when no handler is attached, which avoids a NullReferenceException on an
		// unsubscribed instance.
		if (PropertyChanged != null)
		{
			PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	public int ContractID
	{
		get { return m_ContractID; }
		set {
			m_ContractID = value;
			OnPropertyChanged("ContractID");
			
		}
	}

	public int RevisionNumber
	{
		get { return m_RevisionNumber; }
		set {
			m_RevisionNumber = value;
			OnPropertyChanged("RevisionNumber");
			
		}
	}

	public int ContractItemID
	{
		get { return m_ContractItemID; }
		set {
			m_ContractItemID = value;
			OnPropertyChanged("ContractItemID");
			
		}
	}

	/// <summary>
	/// Assigning it raises "MetaSectionNumber". A listener expecting the "SectionNumber" name used
	/// by vContractItem gets nothing from this class.
	/// </summary>
	public int MetaSectionNumber
	{
		get { return m_MetaSectionNumber; }
		set {
			m_MetaSectionNumber = value;
			OnPropertyChanged("MetaSectionNumber");
			
		}
	}

	public string Description
	{
		get { return m_Description; }
		set {
			m_Description = value;
			OnPropertyChanged("Description");
			
		}
	}

	public int ItemID
	{
		get { return m_ItemID; }
		set {
			m_ItemID = value;
			OnPropertyChanged("ItemID");
			
		}
	}

	public int ProductTypeID
	{
		get { return m_ProductTypeID; }
		set {
			m_ProductTypeID = value;
			OnPropertyChanged("ProductTypeID");
			
		}
	}

	public int Quantity
	{
		get { return m_Quantity; }
		set {
			m_Quantity = value;
			OnPropertyChanged("Quantity");
			
		}
	}

	public string HardwareOrSoftware
	{
		get { return m_HardwareOrSoftware; }
		set {
			m_HardwareOrSoftware = value;
			OnPropertyChanged("HardwareOrSoftware");
			
		}
	}

	public DateTime? ProductTypeRetrievalTime
	{
		get { return m_ProductTypeRetrievalTime; }
		set {
			m_ProductTypeRetrievalTime = value;
			OnPropertyChanged("ProductTypeRetrievalTime");
			
		}
	}

	public string ProductTypeCode
	{
		get { return m_ProductTypeCode; }
		set {
			m_ProductTypeCode = value;
			OnPropertyChanged("ProductTypeCode");
			
		}
	}

	public string ProductTypeName
	{
		get { return m_ProductTypeName; }
		set {
			m_ProductTypeName = value;
			OnPropertyChanged("ProductTypeName");
			
		}
	}

	public string ProductTypeHardwareOrSoftware
	{
		get { return m_ProductTypeHardwareOrSoftware; }
		set {
			m_ProductTypeHardwareOrSoftware = value;
			OnPropertyChanged("ProductTypeHardwareOrSoftware");
			
		}
	}

	public string ItemName
	{
		get { return m_ItemName; }
		set {
			m_ItemName = value;
			OnPropertyChanged("ItemName");
			
		}
	}

	public string ItemShortName
	{
		get { return m_ItemShortName; }
		set {
			m_ItemShortName = value;
			OnPropertyChanged("ItemShortName");
			
		}
	}

	public string PartNumber
	{
		get { return m_PartNumber; }
		set {
			m_PartNumber = value;
			OnPropertyChanged("PartNumber");
			
		}
	}

	public string ContractType
	{
		get { return m_ContractType; }
		set {
			m_ContractType = value;
			OnPropertyChanged("ContractType");
			
		}
	}

	public string ContractStatus
	{
		get { return m_ContractStatus; }
		set {
			m_ContractStatus = value;
			OnPropertyChanged("ContractStatus");
			
		}
	}

	public int StoreID
	{
		get { return m_StoreID; }
		set {
			m_StoreID = value;
			OnPropertyChanged("StoreID");
			
		}
	}

	public string MetaSectionMetaTag
	{
		get { return m_MetaSectionMetaTag; }
		set {
			m_MetaSectionMetaTag = value;
			OnPropertyChanged("MetaSectionMetaTag");
			
		}
	}

	public string MetaSectionName
	{
		get { return m_MetaSectionName; }
		set {
			m_MetaSectionName = value;
			OnPropertyChanged("MetaSectionName");
			
		}
	}

	/// <summary>
	/// Each SW or HW date notifies under its own name only. A view showing a date range must listen
	/// for both the start and the end names to stay current.
	/// </summary>
	public DateTime? SWWarrantyStartDate
	{
		get { return m_SWWarrantyStartDate; }
		set {
			m_SWWarrantyStartDate = value;
			OnPropertyChanged("SWWarrantyStartDate");
			
		}
	}

	public DateTime? SWWarrantyEndDate
	{
		get { return m_SWWarrantyEndDate; }
		set {
			m_SWWarrantyEndDate = value;
			OnPropertyChanged("SWWarrantyEndDate");
			
		}
	}

	public DateTime? SWContractStartDate
	{
		get { return m_SWContractStartDate; }
		set {
			m_SWContractStartDate = value;
			OnPropertyChanged("SWContractStartDate");
			
		}
	}

	public DateTime? SWContractEndDate
	{
		get { return m_SWContractEndDate; }
		set {
			m_SWContractEndDate = value;
			OnPropertyChanged("SWContractEndDate");
			
		}
	}

	public DateTime? HWWarrantyStartDate
	{
		get { return m_HWWarrantyStartDate; }
		set {
			m_HWWarrantyStartDate = value;
			OnPropertyChanged("HWWarrantyStartDate");
			
		}
	}

	public DateTime? HWWarrantyEndDate
	{
		get { return m_HWWarrantyEndDate; }
		set {
			m_HWWarrantyEndDate = value;
			OnPropertyChanged("HWWarrantyEndDate");
			
		}
	}

	public DateTime? HWContractStartDate
	{
		get { return m_HWContractStartDate; }
		set {
			m_HWContractStartDate = value;
			OnPropertyChanged("HWContractStartDate");
			
		}
	}

	public DateTime? HWContractEndDate
	{
		get { return m_HWContractEndDate; }
		set {
			m_HWContractEndDate = value;
			OnPropertyChanged("HWContractEndDate");
			
		}
	}

	public bool ApplicableToWorkOrders
	{
		get { return m_ApplicableToWorkOrders; }
		set {
			m_ApplicableToWorkOrders = value;
			OnPropertyChanged("ApplicableToWorkOrders");
			
		}
	}

}


/// <summary>
/// One revision of a whole contract: who created it and when, coverage and pricing choices, SW and
/// HW date sets, tax and discount totals, status, renewal links, and the store's address. Its
/// totals are stored values, not sums over a list of items; this object holds no reference to the
/// line records above.
/// </summary>
public class vContractRevision : INotifyPropertyChanged
{
	private int m_ContractID;
	private int m_RevisionNumber;
	private string m_ContractType;
	private int m_CreatingUserID;
	private DateTime? m_CreatedTime;
	private int m_SoftwareCoverageID;
	private int m_HardwareCoverageID;
	private int m_ServiceTypeID;
	private int m_PrincipalSoftwareID;
	private string m_PaymentMethod;
	private string m_BillingSchedule;
	private int m_ContractPricingSchemeID;
	private DateTime? m_SWWarrantyStartDate;
	private DateTime? m_SWWarrantyEndDate;
	private DateTime? m_SWContractStartDate;
	private DateTime? m_SWContractEndDate;
	private DateTime? m_HWWarrantyStartDate;
	private DateTime? m_HWWarrantyEndDate;
	private DateTime? m_HWContractStartDate;
	private DateTime? m_HWContractEndDate;
	private int m_TaxCodeID;
	/// <summary>
	/// Five money figures held side by side; none is derived from another here.
	/// </summary>
	private decimal m_Taxes;
	private decimal m_Discount;
	private decimal m_TotalDiscount;
	private decimal m_TotalBeforeDiscount;
	private decimal m_TotalBeforeTax;
	private decimal m_Total;
	private string m_Status;
	private bool m_AutoRenew;
	private string m_CreatingUserName;
	private string m_StoreName;
	private string m_AccountNumber;
	private int m_StoreID;
	private string m_BizName;
	private string m_SiteID;
	private string m_Address;
	private string m_Province;
	private string m_Country;
	private string m_Postal;
	private string m_Suite;
	private string m_City;
	/// <summary>
	/// Separate from m_RevisionNumber, and the two are never compared or synchronised. An object
	/// can hold RevisionNumber 2 while CurrentRevisionNumber is 3.
	/// </summary>
	private int m_CurrentRevisionNumber;
	private DateTime? m_ContractRenewedTime;
	private int m_DuplicatedFromContractID;
	private int m_RenewedOnContractID;
	private string m_TimeZone;
	private string m_ChargeAccountNumber;

	

	/// <summary>
	/// Same null-guarded raise as in the other classes. Handlers run synchronously on the thread
	/// that runs the setter, before the setter returns.
	/// </summary>
	public event PropertyChangedEventHandler PropertyChanged;
	//OnPropertyChanged method raises the event if anything is register to anonymous delagate  
	protected virtual void OnPropertyChanged(string propertyName)
	{
		
		if (PropertyChanged != null)
		{
			PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	public int ContractID
	{
		get { return m_ContractID; }
		set {
			m_ContractID = value;
			OnPropertyChanged("ContractID");
			
		}
	}

	/// <summary>
	/// Together with ContractID it names one revision. Changing either raises only its own
	/// notification, so a listener keyed on the pair must watch both names.
	/// </summary>
	public int RevisionNumber
	{
		get { return m_RevisionNumber; }
		set {
			m_RevisionNumber = value;
			OnPropertyChanged("RevisionNumber");
			
		}
	}

	public string ContractType
	{
		get { return m_ContractType; }
		set {
			m_ContractType = value;
			OnPropertyChanged("ContractType");
			
		}
	}

	public int CreatingUserID
	{
		get { return m_CreatingUserID; }
		set {
			m_CreatingUserID = value;
			OnPropertyChanged("CreatingUserID");
			
		}
	}

	public DateTime? CreatedTime
	{
		get { return m_CreatedTime; }
		set {
			m_CreatedTime = value;
			OnPropertyChanged("CreatedTime");
			
		}
	}

	public int SoftwareCoverageID
	{
		get { return m_SoftwareCoverageID; }
		set {
			m_SoftwareCoverageID = value;
			OnPropertyChanged("SoftwareCoverageID");
			
		}
	}

	public int HardwareCoverageID
	{
		get { return m_HardwareCoverageID; }
		set {
			m_HardwareCoverageID = value;
			OnPropertyChanged("HardwareCoverageID");
			
		}
	}

	public int ServiceTypeID
	{
		get { return m_ServiceTypeID; }
		set {
			m_ServiceTypeID = value;
			OnPropertyChanged("ServiceTypeID");
			
		}
	}

	public int PrincipalSoftwareID
	{
		get { return m_PrincipalSoftwareID; }
		set {
			m_PrincipalSoftwareID = value;
			OnPropertyChanged("PrincipalSoftwareID");
			
		}
	}

	public string PaymentMethod
	{
		get { return m_PaymentMethod; }
		set {
			m_PaymentMethod = value;
			OnPropertyChanged("PaymentMethod");
			
		}
	}

	public string BillingSchedule
	{
		get { return m_BillingSchedule; }
		set {
			m_BillingSchedule = value;
			OnPropertyChanged("BillingSchedule");
			
		}
	}

	/// <summary>
	/// An int id defaulting to 0; it is not resolved or checked against any pricing data here.
	/// </summary>
	public int ContractPricingSchemeID
	{
		get { return m_ContractPricingSchemeID; }
		set {
			m_ContractPricingSchemeID = value;
			OnPropertyChanged("ContractPricingSchemeID");
			
		}
	}

	public DateTime? SWWarrantyStartDate
	{
		get { return m_SWWarrantyStartDate; }
		set {
			m_SWWarrantyStartDate = value;
			OnPropertyChanged("SWWarrantyStartDate");
			
		}
	}

	public DateTime? SWWarrantyEndDate
	{
		get { return m_SWWarrantyEndDate; }
		set {
			m_SWWarrantyEndDate = value;
			OnPropertyChanged("SWWarrantyEndDate");
			
		}
	}

	public DateTime? SWContractStartDate
	{
		get { return m_SWContractStartDate; }
		set {
			m_SWContractStartDate = value;
			OnPropertyChanged("SWContractStartDate");
			
		}
	}

	public DateTime? SWContractEndDate
	{
		get { return m_SWContractEndDate; }
		set {
			m_SWContractEndDate = value;
			OnPropertyChanged("SWContractEndDate");
			
		}
	}

	public DateTime? HWWarrantyStartDate
	{
		get { return m_HWWarrantyStartDate; }
		set {
			m_HWWarrantyStartDate = value;
			OnPropertyChanged("HWWarrantyStartDate");
			
		}
	}

	public DateTime? HWWarrantyEndDate
	{
		get { return m_HWWarrantyEndDate; }
		set {
			m_HWWarrantyEndDate = value;
			OnPropertyChanged("HWWarrantyEndDate");
			
		}
	}

	public DateTime? HWContractStartDate
	{
		get { return m_HWContractStartDate; }
		set {
			m_HWContractStartDate = value;
			OnPropertyChanged("HWContractStartDate");
			
		}
	}

	public DateTime? HWContractEndDate
	{
		get { return m_HWContractEndDate; }
		set {
			m_HWContractEndDate = value;
			OnPropertyChanged("HWContractEndDate");
			
		}
	}

	public int TaxCodeID
	{
		get { return m_TaxCodeID; }
		set {
			m_TaxCodeID = value;
			OnPropertyChanged("TaxCodeID");
			
		}
	}

	/// <summary>
	/// Taxes, TotalBeforeTax and Total are not tied together. Setting TotalBeforeTax to 100 and
	/// Taxes to 13 leaves Total at its prior value, not 113, until Total itself is assigned.
	/// </summary>
	public decimal Taxes
	{
		get { return m_Taxes; }
		set {
			m_Taxes = value;
			OnPropertyChanged("Taxes");
			
		}
	}

	public decimal Discount
	{
		get { return m_Discount; }
		set {
			m_Discount = value;
			OnPropertyChanged("Discount");
			
		}
	}

	public decimal TotalDiscount
	{
		get { return m_TotalDiscount; }
		set {
			m_TotalDiscount = value;
			OnPropertyChanged("TotalDiscount");
			
		}
	}

	public decimal TotalBeforeDiscount
	{
		get { return m_TotalBeforeDiscount; }
		set {
			m_TotalBeforeDiscount = value;
			OnPropertyChanged("TotalBeforeDiscount");
			
		}
	}

	public decimal TotalBeforeTax
	{
		get { return m_TotalBeforeTax; }
		set {
			m_TotalBeforeTax = value;
			OnPropertyChanged("TotalBeforeTax");
			
		}
	}

	public decimal Total
	{
		get { return m_Total; }
		set {
			m_Total = value;
			OnPropertyChanged("Total");
			
		}
	}

	/// <summary>
	/// Free text, null until set. Nothing here keeps it in step with the ContractStatus strings on
	/// the line and payment records.
	/// </summary>
	public string Status
	{
		get { return m_Status; }
		set {
			m_Status = value;
			OnPropertyChanged("Status");
			
		}
	}

	/// <summary>
	/// A stored flag only; nothing in this class acts on it or on ContractRenewedTime.
	/// </summary>
	public bool AutoRenew
	{
		get { return m_AutoRenew; }
		set {
			m_AutoRenew = value;
			OnPropertyChanged("AutoRenew");
			
		}
	}

	public string CreatingUserName
	{
		get { return m_CreatingUserName; }
		set {
			m_CreatingUserName = value;
			OnPropertyChanged("CreatingUserName");
			
		}
	}

	public string StoreName
	{
		get { return m_StoreName; }
		set {
			m_StoreName = value;
			OnPropertyChanged("StoreName");
			
		}
	}

	public string AccountNumber
	{
		get { return m_AccountNumber; }
		set {
			m_AccountNumber = value;
			OnPropertyChanged("AccountNumber");
			
		}
	}

	public int StoreID
	{
		get { return m_StoreID; }
		set {
			m_StoreID = value;
			OnPropertyChanged("StoreID");
			
		}
	}

	public string BizName
	{
		get { return m_BizName; }
		set {
			m_BizName = value;
			OnPropertyChanged("BizName");
			
		}
	}

	/// <summary>
	/// A string, unlike the int ids elsewhere, so it can be null or empty and is compared as text.
	/// </summary>
	public string SiteID
	{
		get { return m_SiteID; }
		set {
			m_SiteID = value;
			OnPropertyChanged("SiteID");
			
		}
	}

	public string Address
	{
		get { return m_Address; }
		set {
			m_Address = value;
			OnPropertyChanged("Address");
			
		}
	}

	public string Province
	{
		get { return m_Province; }
		set {
			m_Province = value;
			OnPropertyChanged("Province");
			
		}
	}

	public string Country
	{
		get { return m_Country; }
		set {
			m_Country = value;
			OnPropertyChanged("Country");
			
		}
	}

	public string Postal
	{
		get { return m_Postal; }
		set {
			m_Postal = value;
			OnPropertyChanged("Postal");
			
		}
	}

	public string Suite
	{
		get { return m_Suite; }
		set {
			m_Suite = value;
			OnPropertyChanged("Suite");
			
		}
	}

	public string City
	{
		get { return m_City; }
		set {
			m_City = value;
			OnPropertyChanged("City");
			
		}
	}

	public int CurrentRevisionNumber
	{
		get { return m_CurrentRevisionNumber; }
		set {
			m_CurrentRevisionNumber = value;
			OnPropertyChanged("CurrentRevisionNumber");
			
		}
	}

	public DateTime? ContractRenewedTime
	{
		get { return m_ContractRenewedTime; }
		set {
			m_ContractRenewedTime = value;
			OnPropertyChanged("ContractRenewedTime");
			
		}
	}

	/// <summary>
	/// Links to other contracts are plain ints defaulting to 0. No check is made that the
	/// referenced contract exists or differs from ContractID.
	/// </summary>
	public int DuplicatedFromContractID
	{
		get { return m_DuplicatedFromContractID; }
		set {
			m_DuplicatedFromContractID = value;
			OnPropertyChanged("DuplicatedFromContractID");
			
		}
	}

	public int RenewedOnContractID
	{
		get { return m_RenewedOnContractID; }
		set {
			m_RenewedOnContractID = value;
			OnPropertyChanged("RenewedOnContractID");
			
		}
	}

	/// <summary>
	/// Held as text only; nothing here uses it to convert CreatedTime or any other date.
	/// </summary>
	public string TimeZone
	{
		get { return m_TimeZone; }
		set {
			m_TimeZone = value;
			OnPropertyChanged("TimeZone");
			
		}
	}

	public string ChargeAccountNumber
	{
		get { return m_ChargeAccountNumber; }
		set {
			m_ChargeAccountNumber = value;
			OnPropertyChanged("ChargeAccountNumber");
			
		}
	}

}


/// <summary>
/// One scheduled payment, carrying ContractID, RevisionNumber and ScheduledPaymentNumber, its
/// amount and dates, and the contract status, store and customer copied onto it. Like the other
/// classes, it only stores and notifies.
/// </summary>
public class vContractScheduledPayment : INotifyPropertyChanged
{
	private int m_ContractID;
	private int m_RevisionNumber;
	private int m_ScheduledPaymentNumber;
	private DateTime? m_ScheduledDate;
	private decimal m_Amount;
	/// <summary>
	/// m_DueTime and m_DueTimeLocal are two separately stored values. The class performs no
	/// time-zone conversion between them, so updating one leaves the other as it was.
	/// </summary>
	private DateTime? m_DueTime;
	private DateTime? m_DueTimeLocal;
	private string m_ContractStatus;
	private int m_StoreID;
	private int m_CustomerID;

	

	/// <summary>
	/// A separate event per instance; handlers attached to a revision object do not hear changes
	/// made to its payment objects.
	/// </summary>
	public event PropertyChangedEventHandler PropertyChanged;
	//OnPropertyChanged method raises the event if anything is register to anonymous delagate  
	protected virtual void OnPropertyChanged(string propertyName)
	{
		
		if (PropertyChanged != null)
		{
			PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
	}

	public int ContractID
	{
		get { return m_ContractID; }
		set {
			m_ContractID = value;
			OnPropertyChanged("ContractID");
			
		}
	}

	public int RevisionNumber
	{
		get { return m_RevisionNumber; }
		set {
			m_RevisionNumber = value;
			OnPropertyChanged("RevisionNumber");
			
		}
	}

	/// <summary>
	/// Any int is accepted; the class does not check that numbers are unique or consecutive within
	/// a revision.
	/// </summary>
	public int ScheduledPaymentNumber
	{
		get { return m_ScheduledPaymentNumber; }
		set {
			m_ScheduledPaymentNumber = value;
			OnPropertyChanged("ScheduledPaymentNumber");
			
		}
	}

	public DateTime? ScheduledDate
	{
		get { return m_ScheduledDate; }
		set {
			m_ScheduledDate = value;
			OnPropertyChanged("ScheduledDate");
			
		}
	}

	/// <summary>
	/// Accepts zero and negative amounts, and applies no rounding to currency precision, so a value
	/// such as 12.345m is kept exactly.
	/// </summary>
	public decimal Amount
	{
		get { return m_Amount; }
		set {
			m_Amount = value;
			OnPropertyChanged("Amount");
			
		}
	}

	public DateTime? DueTime
	{
		get { return m_DueTime; }
		set {
			m_DueTime = value;
			OnPropertyChanged("DueTime");
			
		}
	}

	public DateTime? DueTimeLocal
	{
		get { return m_DueTimeLocal; }
		set {
			m_DueTimeLocal = value;
			OnPropertyChanged("DueTimeLocal");
			
		}
	}

	/// <summary>
	/// A copied value with its own notification. Changing a revision's Status does not update this
	/// property, or the reverse.
	/// </summary>
	public string ContractStatus
	{
		get { return m_ContractStatus; }
		set {
			m_ContractStatus = value;
			OnPropertyChanged("ContractStatus");
			
		}
	}

	public int StoreID
	{
		get { return m_StoreID; }
		set {
			m_StoreID = value;
			OnPropertyChanged("StoreID");
			
		}
	}

	/// <summary>
	/// An int defaulting to 0; setting it raises "CustomerID" even when the new value equals the
	/// old one.
	/// </summary>
	public int CustomerID
	{
		get { return m_CustomerID; }
		set {
			m_CustomerID = value;
			OnPropertyChanged("CustomerID");
			
		}
	}

}


}
