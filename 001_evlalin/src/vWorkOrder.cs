/*
 * Holds one work order as a flat set of values: store and contact details, lifecycle timestamps,
 * billing amounts and assorted identifiers. It has no behaviour beyond storing those values. Each
 * property setter writes its backing field and then calls OnPropertyChanged with the property's
 * own name, so a PropertyChanged subscriber sees the new value when it is notified. Nothing is
 * validated, converted or derived, so callers must keep related values in step themselves, such as
 * the amounts or a time and its Local twin. The empty constructor leaves every field at its
 * language default.
 */
using System;
using System.ComponentModel;
using System.Data.Common;

/* BEGIN Using Clauses For Custom And Other Types */
using evlalin;
/* END Using Clauses For Custom And Other Types */

namespace evlalin
{
	/// <summary>
	/// The class implements INotifyPropertyChanged, so instances can back data-bound views. No
	/// setter compares the old value with the new one, so assigning the same value twice raises two
	/// notifications.
	/// </summary>
	public class vWorkOrder : INotifyPropertyChanged
	{
		/* BEGIN Member Variables */
		private int m_WorkOrderID;
		/// <summary>
		/// Integer identifiers default to 0 until set. A 0 read back therefore looks the same
		/// whether the ID was never assigned or was assigned 0.
		/// </summary>
		private int m_StoreID;
		/// <summary>
		/// String fields start as null, not as an empty string, so code that concatenates or
		/// compares them must allow for null.
		/// </summary>
		private string m_StoreName;
		private string m_Suite;
		private string m_Address;
		private string m_City;
		private string m_Province;
		/// <summary>
		/// The address parts are separate strings that are neither parsed nor formatted here, so a
		/// Postal value comes back exactly as it was given.
		/// </summary>
		private string m_Country;
		private string m_Postal;
		private string m_Phone;
		/// <summary>
		/// Contact and AltContact each have their own phone and email fields. Filling the alternate
		/// set does not copy or clear the primary one.
		/// </summary>
		private string m_Contact;
		private string m_ContactPhone;
		private string m_ContactEmail;
		private string m_AltContact;
		private string m_AltContactPhone;
		private string m_AltContactEmail;
		private string m_Fax;
		private string m_Email;
		/// <summary>
		/// Status is free text with no allowed set of values and no order of transitions enforced,
		/// so it can be set to anything at any time.
		/// </summary>
		private string m_Status;
		/// <summary>
		/// TerritoryID is stored alongside TerritoryCode and TerritoryName further down, and
		/// nothing here keeps the three consistent.
		/// </summary>
		private int m_TerritoryID;
		/// <summary>
		/// TimeZone is kept as plain text, and this class never uses it to convert between any of
		/// the time pairs below.
		/// </summary>
		private string m_TimeZone;
		private string m_PrimaryReferenceNumber;
		private string m_SecondaryReferenceNumber;
		/// <summary>
		/// Each nullable timestamp is null until assigned, so null means no value was supplied
		/// rather than some default date. For example, a new order reads CreatedTime as null, not
		/// DateTime.MinValue.
		/// </summary>
		private DateTime? m_CreatedTime;
		private DateTime? m_CreatedTimeLocal;
		private DateTime? m_ClosedTime;
		private DateTime? m_ClosedTimeLocal;
		private DateTime? m_BilledTime;
		private DateTime? m_BilledTimeLocal;
		private DateTime? m_CanceledTime;
		private DateTime? m_CanceledTimeLocal;
		private int m_CreatingUserID;
		private DateTime? m_Eta;
		private DateTime? m_EtaLocal;
		private DateTime? m_ResolveTime;
		private DateTime? m_ResolveTimeLocal;
		/// <summary>
		/// InvoiceID, BillingUserID and BillingBatchID default to 0 and are not checked against
		/// BilledTime. An order can therefore carry a billed time alongside an invoice ID of 0.
		/// </summary>
		private int m_InvoiceID;
		private int m_BillingUserID;
		private int m_BillingBatchID;
		private int m_ProblemID;
		/// <summary>
		/// Severity and InitialSeverity are separate ints with no range defined here.
		/// </summary>
		private int m_Severity;
		private int m_TaxCodeID;
		/// <summary>
		/// Subtotal, Taxes and Total are three independent decimals. For example, setting Subtotal
		/// to 100 and Taxes to 13 leaves Total at whatever it held before (0 on a new object) until
		/// Total is set itself.
		/// </summary>
		private decimal m_Subtotal;
		private decimal m_Taxes;
		private decimal m_Total;
		private string m_PaymentMethod;
		private DateTime? m_LineDispatchTime;
		private DateTime? m_LineDispatchTimeLocal;
		private DateTime? m_LineArrivalTime;
		private DateTime? m_LineArrivalTimeLocal;
		private DateTime? m_LineCompleteTime;
		private DateTime? m_LineCompleteTimeLocal;
		/// <summary>
		/// LineCompleteTechnicianID and LineCompleteTime are linked only by name, and neither
		/// setter touches the other.
		/// </summary>
		private int m_LineCompleteTechnicianID;
		private int m_JobID;
		private int m_ContinuedFromWorkOrderID;
		private int m_InitialSeverity;
		private bool m_Runnable;
		private bool m_PassToHardware;
		private bool m_PassToFortinet;
		private string m_CreditCardToken;
		private string m_ProductIssue;
		private string m_WorkOrderType;
		/// <summary>
		/// SlaFlag is a string rather than a bool, so its values are whatever callers store.
		/// </summary>
		private string m_SlaFlag;
		private int m_FirstRemarkID;
		private int m_LastRemarkID;
		private string m_ProblemDescription;
		private int m_SlaID;
		private int m_SlaZoneID;
		/// <summary>
		/// PrevEta and PrevEtaLocal are held apart from Eta and EtaLocal, and changing Eta does not
		/// copy the old value into them.
		/// </summary>
		private DateTime? m_PrevEta;
		private DateTime? m_PrevEtaLocal;
		private string m_TerritoryCode;
		private string m_TerritoryName;
		/// <summary>
		/// BillingUserName and CreatingUserName sit beside BillingUserID and CreatingUserID but are
		/// set on their own. Changing an ID leaves its name as it was.
		/// </summary>
		private string m_BillingUserName;
		private string m_CreatingUserName;
		private string m_BizName;
		private string m_BizType;
		private string m_AccountNumber;
		private string m_ChargeAccountNumber;
		/// <summary>
		/// SiteID is a string, unlike the other ...ID members, which are int.
		/// </summary>
		private string m_SiteID;
		private int m_CustomerID;
		/* END Member Variables */

		/* BEGIN Property Change Handler */
		public event PropertyChangedEventHandler PropertyChanged = null;
		/// <summary>
		/// Raises PropertyChanged for the given name. CallerMemberName would fill propertyName with
		/// the calling member's name if the argument were left out. Every setter here passes its
		/// name as a literal, though, so that literal is what subscribers receive, and renaming a
		/// property means updating its string too. Because the method is protected virtual, a
		/// subclass can override how notifications are sent.
		/// </summary>
		protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
		{
			// With no subscribers the event field is null, and invoking it would throw a
			// NullReferenceException. This check turns a change with no listeners into a no-op.
			if ((PropertyChanged != null))
			{
				// The sender is this instance, and the args carry only the property name, not the
				// old or new value. Handlers read the current value back from the property.
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		/* END Property Change Handler */

		/* BEGIN Properties */
		public int WorkOrderID
		{
			get
			{
				return this.m_WorkOrderID;
			}
			set
			{
				// The field is written before the notification below it, so a handler that reads
				// WorkOrderID back gets the new value. Swapping the two lines would hand
				// subscribers the stale value.
				this.m_WorkOrderID = value;
				// The string must match the property name exactly, because listeners match on it.
				// Every setter below follows the same pattern.
				this.OnPropertyChanged("WorkOrderID");
			}
		}

		public int StoreID
		{
			get
			{
				return this.m_StoreID;
			}
			set
			{
				this.m_StoreID = value;
				this.OnPropertyChanged("StoreID");
			}
		}

		public string StoreName
		{
			get
			{
				return this.m_StoreName;
			}
			set
			{
				this.m_StoreName = value;
				this.OnPropertyChanged("StoreName");
			}
		}

		public string Suite
		{
			get
			{
				return this.m_Suite;
			}
			set
			{
				this.m_Suite = value;
				this.OnPropertyChanged("Suite");
			}
		}

		public string Address
		{
			get
			{
				return this.m_Address;
			}
			set
			{
				this.m_Address = value;
				this.OnPropertyChanged("Address");
			}
		}

		public string City
		{
			get
			{
				return this.m_City;
			}
			set
			{
				this.m_City = value;
				this.OnPropertyChanged("City");
			}
		}

		public string Province
		{
			get
			{
				return this.m_Province;
			}
			set
			{
				this.m_Province = value;
				this.OnPropertyChanged("Province");
			}
		}

		public string Country
		{
			get
			{
				return this.m_Country;
			}
			set
			{
				this.m_Country = value;
				this.OnPropertyChanged("Country");
			}
		}

		public string Postal
		{
			get
			{
				return this.m_Postal;
			}
			set
			{
				this.m_Postal = value;
				this.OnPropertyChanged("Postal");
			}
		}

		public string Phone
		{
			get
			{
				return this.m_Phone;
			}
			set
			{
				this.m_Phone = value;
				this.OnPropertyChanged("Phone");
			}
		}

		public string Contact
		{
			get
			{
				return this.m_Contact;
			}
			set
			{
				this.m_Contact = value;
				this.OnPropertyChanged("Contact");
			}
		}

		public string ContactPhone
		{
			get
			{
				return this.m_ContactPhone;
			}
			set
			{
				this.m_ContactPhone = value;
				this.OnPropertyChanged("ContactPhone");
			}
		}

		public string ContactEmail
		{
			get
			{
				return this.m_ContactEmail;
			}
			set
			{
				this.m_ContactEmail = value;
				this.OnPropertyChanged("ContactEmail");
			}
		}

		public string AltContact
		{
			get
			{
				return this.m_AltContact;
			}
			set
			{
				this.m_AltContact = value;
				this.OnPropertyChanged("AltContact");
			}
		}

		public string AltContactPhone
		{
			get
			{
				return this.m_AltContactPhone;
			}
			set
			{
				this.m_AltContactPhone = value;
				this.OnPropertyChanged("AltContactPhone");
			}
		}

		public string AltContactEmail
		{
			get
			{
				return this.m_AltContactEmail;
			}
			set
			{
				this.m_AltContactEmail = value;
				this.OnPropertyChanged("AltContactEmail");
			}
		}

		public string Fax
		{
			get
			{
				return this.m_Fax;
			}
			set
			{
				this.m_Fax = value;
				this.OnPropertyChanged("Fax");
			}
		}

		public string Email
		{
			get
			{
				return this.m_Email;
			}
			set
			{
				this.m_Email = value;
				this.OnPropertyChanged("Email");
			}
		}

		public string Status
		{
			get
			{
				return this.m_Status;
			}
			set
			{
				this.m_Status = value;
				this.OnPropertyChanged("Status");
			}
		}

		public int TerritoryID
		{
			get
			{
				return this.m_TerritoryID;
			}
			set
			{
				this.m_TerritoryID = value;
				this.OnPropertyChanged("TerritoryID");
			}
		}

		public string TimeZone
		{
			get
			{
				return this.m_TimeZone;
			}
			set
			{
				this.m_TimeZone = value;
				this.OnPropertyChanged("TimeZone");
			}
		}

		public string PrimaryReferenceNumber
		{
			get
			{
				return this.m_PrimaryReferenceNumber;
			}
			set
			{
				this.m_PrimaryReferenceNumber = value;
				this.OnPropertyChanged("PrimaryReferenceNumber");
			}
		}

		public string SecondaryReferenceNumber
		{
			get
			{
				return this.m_SecondaryReferenceNumber;
			}
			set
			{
				this.m_SecondaryReferenceNumber = value;
				this.OnPropertyChanged("SecondaryReferenceNumber");
			}
		}

		public DateTime? CreatedTime
		{
			get
			{
				return this.m_CreatedTime;
			}
			set
			{
				// Null is a legal value here: assigning it clears the time and still raises
				// CreatedTime.
				this.m_CreatedTime = value;
				this.OnPropertyChanged("CreatedTime");
			}
		}

		public DateTime? CreatedTimeLocal
		{
			get
			{
				return this.m_CreatedTimeLocal;
			}
			set
			{
				// Writes only the Local field, so CreatedTime keeps its own value.
				this.m_CreatedTimeLocal = value;
				this.OnPropertyChanged("CreatedTimeLocal");
			}
		}

		public DateTime? ClosedTime
		{
			get
			{
				return this.m_ClosedTime;
			}
			set
			{
				this.m_ClosedTime = value;
				this.OnPropertyChanged("ClosedTime");
			}
		}

		public DateTime? ClosedTimeLocal
		{
			get
			{
				return this.m_ClosedTimeLocal;
			}
			set
			{
				this.m_ClosedTimeLocal = value;
				this.OnPropertyChanged("ClosedTimeLocal");
			}
		}

		public DateTime? BilledTime
		{
			get
			{
				return this.m_BilledTime;
			}
			set
			{
				this.m_BilledTime = value;
				this.OnPropertyChanged("BilledTime");
			}
		}

		public DateTime? BilledTimeLocal
		{
			get
			{
				return this.m_BilledTimeLocal;
			}
			set
			{
				this.m_BilledTimeLocal = value;
				this.OnPropertyChanged("BilledTimeLocal");
			}
		}

		public DateTime? CanceledTime
		{
			get
			{
				return this.m_CanceledTime;
			}
			set
			{
				this.m_CanceledTime = value;
				this.OnPropertyChanged("CanceledTime");
			}
		}

		public DateTime? CanceledTimeLocal
		{
			get
			{
				return this.m_CanceledTimeLocal;
			}
			set
			{
				this.m_CanceledTimeLocal = value;
				this.OnPropertyChanged("CanceledTimeLocal");
			}
		}

		public int CreatingUserID
		{
			get
			{
				return this.m_CreatingUserID;
			}
			set
			{
				this.m_CreatingUserID = value;
				this.OnPropertyChanged("CreatingUserID");
			}
		}

		public DateTime? Eta
		{
			get
			{
				return this.m_Eta;
			}
			set
			{
				// Any time is accepted, including one before CreatedTime, because no ordering
				// between the lifecycle times is checked.
				this.m_Eta = value;
				this.OnPropertyChanged("Eta");
			}
		}

		public DateTime? EtaLocal
		{
			get
			{
				return this.m_EtaLocal;
			}
			set
			{
				this.m_EtaLocal = value;
				this.OnPropertyChanged("EtaLocal");
			}
		}

		public DateTime? ResolveTime
		{
			get
			{
				return this.m_ResolveTime;
			}
			set
			{
				this.m_ResolveTime = value;
				this.OnPropertyChanged("ResolveTime");
			}
		}

		public DateTime? ResolveTimeLocal
		{
			get
			{
				return this.m_ResolveTimeLocal;
			}
			set
			{
				this.m_ResolveTimeLocal = value;
				this.OnPropertyChanged("ResolveTimeLocal");
			}
		}

		public int InvoiceID
		{
			get
			{
				return this.m_InvoiceID;
			}
			set
			{
				this.m_InvoiceID = value;
				this.OnPropertyChanged("InvoiceID");
			}
		}

		public int BillingUserID
		{
			get
			{
				return this.m_BillingUserID;
			}
			set
			{
				this.m_BillingUserID = value;
				this.OnPropertyChanged("BillingUserID");
			}
		}

		public int BillingBatchID
		{
			get
			{
				return this.m_BillingBatchID;
			}
			set
			{
				this.m_BillingBatchID = value;
				this.OnPropertyChanged("BillingBatchID");
			}
		}

		public int ProblemID
		{
			get
			{
				return this.m_ProblemID;
			}
			set
			{
				this.m_ProblemID = value;
				this.OnPropertyChanged("ProblemID");
			}
		}

		public int Severity
		{
			get
			{
				return this.m_Severity;
			}
			set
			{
				this.m_Severity = value;
				this.OnPropertyChanged("Severity");
			}
		}

		public int TaxCodeID
		{
			get
			{
				return this.m_TaxCodeID;
			}
			set
			{
				this.m_TaxCodeID = value;
				this.OnPropertyChanged("TaxCodeID");
			}
		}

		public decimal Subtotal
		{
			get
			{
				return this.m_Subtotal;
			}
			set
			{
				// Any decimal, negative included, is stored unchanged, and Total is not
				// recomputed.
				this.m_Subtotal = value;
				this.OnPropertyChanged("Subtotal");
			}
		}

		public decimal Taxes
		{
			get
			{
				return this.m_Taxes;
			}
			set
			{
				this.m_Taxes = value;
				this.OnPropertyChanged("Taxes");
			}
		}

		public decimal Total
		{
			// Returns the stored Total only. It is never computed from Subtotal and Taxes, so a
			// caller that wants the sum must set it.
			get
			{
				return this.m_Total;
			}
			set
			{
				this.m_Total = value;
				this.OnPropertyChanged("Total");
			}
		}

		public string PaymentMethod
		{
			get
			{
				return this.m_PaymentMethod;
			}
			set
			{
				this.m_PaymentMethod = value;
				this.OnPropertyChanged("PaymentMethod");
			}
		}

		public DateTime? LineDispatchTime
		{
			get
			{
				return this.m_LineDispatchTime;
			}
			set
			{
				this.m_LineDispatchTime = value;
				this.OnPropertyChanged("LineDispatchTime");
			}
		}

		public DateTime? LineDispatchTimeLocal
		{
			get
			{
				return this.m_LineDispatchTimeLocal;
			}
			set
			{
				this.m_LineDispatchTimeLocal = value;
				this.OnPropertyChanged("LineDispatchTimeLocal");
			}
		}

		public DateTime? LineArrivalTime
		{
			get
			{
				return this.m_LineArrivalTime;
			}
			set
			{
				this.m_LineArrivalTime = value;
				this.OnPropertyChanged("LineArrivalTime");
			}
		}

		public DateTime? LineArrivalTimeLocal
		{
			get
			{
				return this.m_LineArrivalTimeLocal;
			}
			set
			{
				this.m_LineArrivalTimeLocal = value;
				this.OnPropertyChanged("LineArrivalTimeLocal");
			}
		}

		public DateTime? LineCompleteTime
		{
			get
			{
				return this.m_LineCompleteTime;
			}
			set
			{
				this.m_LineCompleteTime = value;
				this.OnPropertyChanged("LineCompleteTime");
			}
		}

		public DateTime? LineCompleteTimeLocal
		{
			get
			{
				return this.m_LineCompleteTimeLocal;
			}
			set
			{
				this.m_LineCompleteTimeLocal = value;
				this.OnPropertyChanged("LineCompleteTimeLocal");
			}
		}

		public int LineCompleteTechnicianID
		{
			get
			{
				return this.m_LineCompleteTechnicianID;
			}
			set
			{
				this.m_LineCompleteTechnicianID = value;
				this.OnPropertyChanged("LineCompleteTechnicianID");
			}
		}

		public int JobID
		{
			get
			{
				return this.m_JobID;
			}
			set
			{
				this.m_JobID = value;
				this.OnPropertyChanged("JobID");
			}
		}

		public int ContinuedFromWorkOrderID
		{
			get
			{
				return this.m_ContinuedFromWorkOrderID;
			}
			set
			{
				// Holds another work order's ID as a plain int, which is 0 on a new object. No
				// lookup of that order is made.
				this.m_ContinuedFromWorkOrderID = value;
				this.OnPropertyChanged("ContinuedFromWorkOrderID");
			}
		}

		public int InitialSeverity
		{
			get
			{
				return this.m_InitialSeverity;
			}
			set
			{
				// Writing InitialSeverity leaves Severity unchanged, and the reverse holds as
				// well.
				this.m_InitialSeverity = value;
				this.OnPropertyChanged("InitialSeverity");
			}
		}

		public bool Runnable
		{
			get
			{
				return this.m_Runnable;
			}
			set
			{
				this.m_Runnable = value;
				this.OnPropertyChanged("Runnable");
			}
		}

		public bool PassToHardware
		{
			get
			{
				return this.m_PassToHardware;
			}
			set
			{
				this.m_PassToHardware = value;
				this.OnPropertyChanged("PassToHardware");
			}
		}

		public bool PassToFortinet
		{
			get
			{
				return this.m_PassToFortinet;
			}
			set
			{
				this.m_PassToFortinet = value;
				this.OnPropertyChanged("PassToFortinet");
			}
		}

		public string CreditCardToken
		{
			get
			{
				return this.m_CreditCardToken;
			}
			set
			{
				this.m_CreditCardToken = value;
				this.OnPropertyChanged("CreditCardToken");
			}
		}

		public string ProductIssue
		{
			get
			{
				return this.m_ProductIssue;
			}
			set
			{
				this.m_ProductIssue = value;
				this.OnPropertyChanged("ProductIssue");
			}
		}

		public string WorkOrderType
		{
			get
			{
				return this.m_WorkOrderType;
			}
			set
			{
				this.m_WorkOrderType = value;
				this.OnPropertyChanged("WorkOrderType");
			}
		}

		public string SlaFlag
		{
			get
			{
				return this.m_SlaFlag;
			}
			set
			{
				this.m_SlaFlag = value;
				this.OnPropertyChanged("SlaFlag");
			}
		}

		public int FirstRemarkID
		{
			get
			{
				return this.m_FirstRemarkID;
			}
			set
			{
				// FirstRemarkID and LastRemarkID are set independently, and no check keeps the
				// first at or below the last.
				this.m_FirstRemarkID = value;
				this.OnPropertyChanged("FirstRemarkID");
			}
		}

		public int LastRemarkID
		{
			get
			{
				return this.m_LastRemarkID;
			}
			set
			{
				this.m_LastRemarkID = value;
				this.OnPropertyChanged("LastRemarkID");
			}
		}

		public string ProblemDescription
		{
			get
			{
				return this.m_ProblemDescription;
			}
			set
			{
				this.m_ProblemDescription = value;
				this.OnPropertyChanged("ProblemDescription");
			}
		}

		public int SlaID
		{
			get
			{
				return this.m_SlaID;
			}
			set
			{
				this.m_SlaID = value;
				this.OnPropertyChanged("SlaID");
			}
		}

		public int SlaZoneID
		{
			get
			{
				return this.m_SlaZoneID;
			}
			set
			{
				this.m_SlaZoneID = value;
				this.OnPropertyChanged("SlaZoneID");
			}
		}

		public DateTime? PrevEta
		{
			get
			{
				return this.m_PrevEta;
			}
			set
			{
				// Setting PrevEta does not move anything out of Eta. Code that tracks a previous
				// ETA must copy it in itself.
				this.m_PrevEta = value;
				this.OnPropertyChanged("PrevEta");
			}
		}

		public DateTime? PrevEtaLocal
		{
			get
			{
				return this.m_PrevEtaLocal;
			}
			set
			{
				this.m_PrevEtaLocal = value;
				this.OnPropertyChanged("PrevEtaLocal");
			}
		}

		public string TerritoryCode
		{
			get
			{
				return this.m_TerritoryCode;
			}
			set
			{
				this.m_TerritoryCode = value;
				this.OnPropertyChanged("TerritoryCode");
			}
		}

		public string TerritoryName
		{
			get
			{
				return this.m_TerritoryName;
			}
			set
			{
				this.m_TerritoryName = value;
				this.OnPropertyChanged("TerritoryName");
			}
		}

		public string BillingUserName
		{
			get
			{
				return this.m_BillingUserName;
			}
			set
			{
				this.m_BillingUserName = value;
				this.OnPropertyChanged("BillingUserName");
			}
		}

		public string CreatingUserName
		{
			get
			{
				return this.m_CreatingUserName;
			}
			set
			{
				this.m_CreatingUserName = value;
				this.OnPropertyChanged("CreatingUserName");
			}
		}

		public string BizName
		{
			get
			{
				return this.m_BizName;
			}
			set
			{
				this.m_BizName = value;
				this.OnPropertyChanged("BizName");
			}
		}

		public string BizType
		{
			get
			{
				return this.m_BizType;
			}
			set
			{
				this.m_BizType = value;
				this.OnPropertyChanged("BizType");
			}
		}

		public string AccountNumber
		{
			get
			{
				return this.m_AccountNumber;
			}
			set
			{
				this.m_AccountNumber = value;
				this.OnPropertyChanged("AccountNumber");
			}
		}

		public string ChargeAccountNumber
		{
			get
			{
				return this.m_ChargeAccountNumber;
			}
			set
			{
				this.m_ChargeAccountNumber = value;
				this.OnPropertyChanged("ChargeAccountNumber");
			}
		}

		public string SiteID
		{
			get
			{
				return this.m_SiteID;
			}
			set
			{
				this.m_SiteID = value;
				this.OnPropertyChanged("SiteID");
			}
		}

		public int CustomerID
		{
			get
			{
				return this.m_CustomerID;
			}
			set
			{
				// As in every setter, the field changes before PropertyChanged fires, so inside a
				// handler CustomerID already reads back the new value.
				this.m_CustomerID = value;
				this.OnPropertyChanged("CustomerID");
			}
		}

		/* END Properties */

		/* BEGIN Object Constructor */
		public vWorkOrder()
		{
		}
		/* END Object Constructor */
	} // end of vWorkOrder

} // end of evlalin
