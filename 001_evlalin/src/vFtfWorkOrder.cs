/*
 * Holds one work order as a flat set of bindable properties: the store and its address and
 * contacts, status, timestamps, billing amounts, per-line progress times, service-level fields and
 * account data. Each property keeps its value in a private backing field. Each setter first stores
 * the value and then calls OnPropertyChanged with the property's own name, so subscribers such as
 * bound views learn of every assignment. Nothing is computed, validated or cross-checked, values
 * may be assigned in any order, and reading a property never has side effects.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	/// <summary>
	/// There is no declared constructor, so a new instance starts with every int and decimal at 0,
	/// every bool false, and every string and DateTime? null until a caller assigns it.
	/// </summary>
	public class vFtfWorkOrder : INotifyPropertyChanged
	{
		/// <summary>
		/// The identifier fields are plain ints, so an unassigned reference reads as 0 and cannot
		/// be told apart from a stored 0.
		/// </summary>
		private int m_WorkOrderID;

		private int m_StoreID;

		private string m_StoreName;

		private string m_Suite;

		private string m_Address;

		private string m_City;

		private string m_Province;

		private string m_Country;

		private string m_Postal;

		private string m_Phone;

		private string m_Contact;

		private string m_ContactPhone;

		private string m_ContactEmail;

		private string m_AltContact;

		private string m_AltContactPhone;

		private string m_AltContactEmail;

		private string m_Fax;

		private string m_Email;

		/// <summary>
		/// Status is free text; the class accepts any string, including null or empty, and attaches
		/// no meaning to it.
		/// </summary>
		private string m_Status;

		private int m_TerritoryID;

		/// <summary>
		/// TimeZone is only stored; it is never applied to any of the timestamp pairs below.
		/// </summary>
		private string m_TimeZone;

		private string m_PrimaryReferenceNumber;

		private string m_SecondaryReferenceNumber;

		/// <summary>
		/// A null DateTime? means no time has been assigned. An order that has not been closed,
		/// billed or canceled can keep null in those fields.
		/// </summary>
		private DateTime? m_CreatedTime;

		/// <summary>
		/// Each timestamp is held twice, as a plain value and a Local value. The two are
		/// independent and neither is converted from the other, so setting CreatedTime leaves
		/// CreatedTimeLocal unchanged and a caller must assign both.
		/// </summary>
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

		private int m_InvoiceID;

		private int m_BillingUserID;

		private int m_BillingBatchID;

		private int m_ProblemID;

		/// <summary>
		/// Severity is separate from InitialSeverity, so changing one never touches the other; no
		/// range is enforced on either.
		/// </summary>
		private int m_Severity;

		private int m_TaxCodeID;

		/// <summary>
		/// Subtotal, Taxes and Total are three independent decimals. Assigning Subtotal 100.00 and
		/// Taxes 13.00 does not make Total 113.00; Total stays at whatever was last assigned, 0 on
		/// a new instance.
		/// </summary>
		private decimal m_Subtotal;

		private decimal m_Taxes;

		private decimal m_Total;

		private string m_PaymentMethod;

		/// <summary>
		/// The Line* timestamp pairs sit beside the order-level ones and are set separately.
		/// Nothing links them to a line object or checks that dispatch precedes arrival and
		/// completion.
		/// </summary>
		private DateTime? m_LineDispatchTime;

		private DateTime? m_LineDispatchTimeLocal;

		private DateTime? m_LineArrivalTime;

		private DateTime? m_LineArrivalTimeLocal;

		private DateTime? m_LineCompleteTime;

		private DateTime? m_LineCompleteTimeLocal;

		private int m_LineCompleteTechnicianID;

		private int m_JobID;

		private int m_ContinuedFromWorkOrderID;

		private int m_InitialSeverity;

		/// <summary>
		/// The bool flags start false and carry no logic here; they only change when a caller
		/// assigns them.
		/// </summary>
		private bool m_Runnable;

		private bool m_PassToHardware;

		private bool m_PassToFortinet;

		private string m_CreditCardToken;

		private string m_ProductIssue;

		private string m_WorkOrderType;

		private string m_SlaFlag;

		/// <summary>
		/// FirstRemarkID and LastRemarkID are plain ints with no ordering check, so LastRemarkID
		/// may be below FirstRemarkID or 0.
		/// </summary>
		private int m_FirstRemarkID;

		private int m_LastRemarkID;

		private string m_ProblemDescription;

		private int m_SlaID;

		private int m_SlaZoneID;

		/// <summary>
		/// PrevEta and PrevEtaLocal are not updated when Eta changes. To keep the previous ETA, a
		/// caller must copy it here before assigning the new one.
		/// </summary>
		private DateTime? m_PrevEta;

		private DateTime? m_PrevEtaLocal;

		private string m_BizName;

		private string m_BizType;

		private string m_AccountNumber;

		private string m_ChargeAccountNumber;

		/// <summary>
		/// SiteID is a string, unlike the int identifiers, so its unset state is null rather than
		/// 0.
		/// </summary>
		private string m_SiteID;

		private int m_CustomerID;

		private string m_TechnicianUserName;

		private int m_BranchID;

		/// <summary>
		/// The field is assigned before the notification is raised, so a handler that reads
		/// WorkOrderID inside the event sees the new value. The event fires on every assignment,
		/// including one that repeats the current value.
		/// </summary>
		public int WorkOrderID
		{
			get
			{
				return m_WorkOrderID;
			}
			set
			{
				m_WorkOrderID = value;
				// The literal must match the property name exactly, because listeners match on
				// this string. Renaming the property without changing the literal leaves listeners
				// for the new name without notifications.
				OnPropertyChanged("WorkOrderID");
			}
		}

		public int StoreID
		{
			get
			{
				return m_StoreID;
			}
			set
			{
				m_StoreID = value;
				OnPropertyChanged("StoreID");
			}
		}

		public string StoreName
		{
			get
			{
				return m_StoreName;
			}
			set
			{
				m_StoreName = value;
				OnPropertyChanged("StoreName");
			}
		}

		public string Suite
		{
			get
			{
				return m_Suite;
			}
			set
			{
				m_Suite = value;
				OnPropertyChanged("Suite");
			}
		}

		public string Address
		{
			get
			{
				return m_Address;
			}
			set
			{
				m_Address = value;
				OnPropertyChanged("Address");
			}
		}

		public string City
		{
			get
			{
				return m_City;
			}
			set
			{
				m_City = value;
				OnPropertyChanged("City");
			}
		}

		public string Province
		{
			get
			{
				return m_Province;
			}
			set
			{
				m_Province = value;
				OnPropertyChanged("Province");
			}
		}

		public string Country
		{
			get
			{
				return m_Country;
			}
			set
			{
				m_Country = value;
				OnPropertyChanged("Country");
			}
		}

		public string Postal
		{
			get
			{
				return m_Postal;
			}
			set
			{
				m_Postal = value;
				OnPropertyChanged("Postal");
			}
		}

		public string Phone
		{
			get
			{
				return m_Phone;
			}
			set
			{
				m_Phone = value;
				OnPropertyChanged("Phone");
			}
		}

		public string Contact
		{
			get
			{
				return m_Contact;
			}
			set
			{
				m_Contact = value;
				OnPropertyChanged("Contact");
			}
		}

		public string ContactPhone
		{
			get
			{
				return m_ContactPhone;
			}
			set
			{
				m_ContactPhone = value;
				OnPropertyChanged("ContactPhone");
			}
		}

		public string ContactEmail
		{
			get
			{
				return m_ContactEmail;
			}
			set
			{
				m_ContactEmail = value;
				OnPropertyChanged("ContactEmail");
			}
		}

		public string AltContact
		{
			get
			{
				return m_AltContact;
			}
			set
			{
				m_AltContact = value;
				OnPropertyChanged("AltContact");
			}
		}

		public string AltContactPhone
		{
			get
			{
				return m_AltContactPhone;
			}
			set
			{
				m_AltContactPhone = value;
				OnPropertyChanged("AltContactPhone");
			}
		}

		public string AltContactEmail
		{
			get
			{
				return m_AltContactEmail;
			}
			set
			{
				m_AltContactEmail = value;
				OnPropertyChanged("AltContactEmail");
			}
		}

		public string Fax
		{
			get
			{
				return m_Fax;
			}
			set
			{
				m_Fax = value;
				OnPropertyChanged("Fax");
			}
		}

		public string Email
		{
			get
			{
				return m_Email;
			}
			set
			{
				m_Email = value;
				OnPropertyChanged("Email");
			}
		}

		public string Status
		{
			get
			{
				return m_Status;
			}
			set
			{
				m_Status = value;
				OnPropertyChanged("Status");
			}
		}

		public int TerritoryID
		{
			get
			{
				return m_TerritoryID;
			}
			set
			{
				m_TerritoryID = value;
				OnPropertyChanged("TerritoryID");
			}
		}

		public string TimeZone
		{
			get
			{
				return m_TimeZone;
			}
			set
			{
				m_TimeZone = value;
				OnPropertyChanged("TimeZone");
			}
		}

		public string PrimaryReferenceNumber
		{
			get
			{
				return m_PrimaryReferenceNumber;
			}
			set
			{
				m_PrimaryReferenceNumber = value;
				OnPropertyChanged("PrimaryReferenceNumber");
			}
		}

		public string SecondaryReferenceNumber
		{
			get
			{
				return m_SecondaryReferenceNumber;
			}
			set
			{
				m_SecondaryReferenceNumber = value;
				OnPropertyChanged("SecondaryReferenceNumber");
			}
		}

		/// <summary>
		/// Assigning null also raises the event, so a listener sees a cleared time the same way as
		/// a new one.
		/// </summary>
		public DateTime? CreatedTime
		{
			get
			{
				return m_CreatedTime;
			}
			set
			{
				m_CreatedTime = value;
				OnPropertyChanged("CreatedTime");
			}
		}

		public DateTime? CreatedTimeLocal
		{
			get
			{
				return m_CreatedTimeLocal;
			}
			set
			{
				m_CreatedTimeLocal = value;
				OnPropertyChanged("CreatedTimeLocal");
			}
		}

		public DateTime? ClosedTime
		{
			get
			{
				return m_ClosedTime;
			}
			set
			{
				m_ClosedTime = value;
				OnPropertyChanged("ClosedTime");
			}
		}

		public DateTime? ClosedTimeLocal
		{
			get
			{
				return m_ClosedTimeLocal;
			}
			set
			{
				m_ClosedTimeLocal = value;
				OnPropertyChanged("ClosedTimeLocal");
			}
		}

		public DateTime? BilledTime
		{
			get
			{
				return m_BilledTime;
			}
			set
			{
				m_BilledTime = value;
				OnPropertyChanged("BilledTime");
			}
		}

		public DateTime? BilledTimeLocal
		{
			get
			{
				return m_BilledTimeLocal;
			}
			set
			{
				m_BilledTimeLocal = value;
				OnPropertyChanged("BilledTimeLocal");
			}
		}

		public DateTime? CanceledTime
		{
			get
			{
				return m_CanceledTime;
			}
			set
			{
				m_CanceledTime = value;
				OnPropertyChanged("CanceledTime");
			}
		}

		public DateTime? CanceledTimeLocal
		{
			get
			{
				return m_CanceledTimeLocal;
			}
			set
			{
				m_CanceledTimeLocal = value;
				OnPropertyChanged("CanceledTimeLocal");
			}
		}

		public int CreatingUserID
		{
			get
			{
				return m_CreatingUserID;
			}
			set
			{
				m_CreatingUserID = value;
				OnPropertyChanged("CreatingUserID");
			}
		}

		public DateTime? Eta
		{
			get
			{
				return m_Eta;
			}
			set
			{
				m_Eta = value;
				OnPropertyChanged("Eta");
			}
		}

		public DateTime? EtaLocal
		{
			get
			{
				return m_EtaLocal;
			}
			set
			{
				m_EtaLocal = value;
				OnPropertyChanged("EtaLocal");
			}
		}

		public DateTime? ResolveTime
		{
			get
			{
				return m_ResolveTime;
			}
			set
			{
				m_ResolveTime = value;
				OnPropertyChanged("ResolveTime");
			}
		}

		public DateTime? ResolveTimeLocal
		{
			get
			{
				return m_ResolveTimeLocal;
			}
			set
			{
				m_ResolveTimeLocal = value;
				OnPropertyChanged("ResolveTimeLocal");
			}
		}

		public int InvoiceID
		{
			get
			{
				return m_InvoiceID;
			}
			set
			{
				m_InvoiceID = value;
				OnPropertyChanged("InvoiceID");
			}
		}

		public int BillingUserID
		{
			get
			{
				return m_BillingUserID;
			}
			set
			{
				m_BillingUserID = value;
				OnPropertyChanged("BillingUserID");
			}
		}

		public int BillingBatchID
		{
			get
			{
				return m_BillingBatchID;
			}
			set
			{
				m_BillingBatchID = value;
				OnPropertyChanged("BillingBatchID");
			}
		}

		public int ProblemID
		{
			get
			{
				return m_ProblemID;
			}
			set
			{
				m_ProblemID = value;
				OnPropertyChanged("ProblemID");
			}
		}

		public int Severity
		{
			get
			{
				return m_Severity;
			}
			set
			{
				m_Severity = value;
				OnPropertyChanged("Severity");
			}
		}

		public int TaxCodeID
		{
			get
			{
				return m_TaxCodeID;
			}
			set
			{
				m_TaxCodeID = value;
				OnPropertyChanged("TaxCodeID");
			}
		}

		/// <summary>
		/// Setting Subtotal raises only "Subtotal"; no notification for Total follows, because
		/// Total is not derived from it.
		/// </summary>
		public decimal Subtotal
		{
			get
			{
				return m_Subtotal;
			}
			set
			{
				m_Subtotal = value;
				OnPropertyChanged("Subtotal");
			}
		}

		public decimal Taxes
		{
			get
			{
				return m_Taxes;
			}
			set
			{
				m_Taxes = value;
				OnPropertyChanged("Taxes");
			}
		}

		public decimal Total
		{
			get
			{
				return m_Total;
			}
			set
			{
				// Total only changes through this setter, so it moves independently of Subtotal
				// and Taxes.
				m_Total = value;
				OnPropertyChanged("Total");
			}
		}

		public string PaymentMethod
		{
			get
			{
				return m_PaymentMethod;
			}
			set
			{
				m_PaymentMethod = value;
				OnPropertyChanged("PaymentMethod");
			}
		}

		public DateTime? LineDispatchTime
		{
			get
			{
				return m_LineDispatchTime;
			}
			set
			{
				m_LineDispatchTime = value;
				OnPropertyChanged("LineDispatchTime");
			}
		}

		public DateTime? LineDispatchTimeLocal
		{
			get
			{
				return m_LineDispatchTimeLocal;
			}
			set
			{
				m_LineDispatchTimeLocal = value;
				OnPropertyChanged("LineDispatchTimeLocal");
			}
		}

		public DateTime? LineArrivalTime
		{
			get
			{
				return m_LineArrivalTime;
			}
			set
			{
				m_LineArrivalTime = value;
				OnPropertyChanged("LineArrivalTime");
			}
		}

		public DateTime? LineArrivalTimeLocal
		{
			get
			{
				return m_LineArrivalTimeLocal;
			}
			set
			{
				m_LineArrivalTimeLocal = value;
				OnPropertyChanged("LineArrivalTimeLocal");
			}
		}

		public DateTime? LineCompleteTime
		{
			get
			{
				return m_LineCompleteTime;
			}
			set
			{
				m_LineCompleteTime = value;
				OnPropertyChanged("LineCompleteTime");
			}
		}

		public DateTime? LineCompleteTimeLocal
		{
			get
			{
				return m_LineCompleteTimeLocal;
			}
			set
			{
				m_LineCompleteTimeLocal = value;
				OnPropertyChanged("LineCompleteTimeLocal");
			}
		}

		public int LineCompleteTechnicianID
		{
			get
			{
				return m_LineCompleteTechnicianID;
			}
			set
			{
				m_LineCompleteTechnicianID = value;
				OnPropertyChanged("LineCompleteTechnicianID");
			}
		}

		public int JobID
		{
			get
			{
				return m_JobID;
			}
			set
			{
				m_JobID = value;
				OnPropertyChanged("JobID");
			}
		}

		public int ContinuedFromWorkOrderID
		{
			get
			{
				return m_ContinuedFromWorkOrderID;
			}
			set
			{
				m_ContinuedFromWorkOrderID = value;
				OnPropertyChanged("ContinuedFromWorkOrderID");
			}
		}

		public int InitialSeverity
		{
			get
			{
				return m_InitialSeverity;
			}
			set
			{
				m_InitialSeverity = value;
				OnPropertyChanged("InitialSeverity");
			}
		}

		public bool Runnable
		{
			get
			{
				return m_Runnable;
			}
			set
			{
				m_Runnable = value;
				OnPropertyChanged("Runnable");
			}
		}

		public bool PassToHardware
		{
			get
			{
				return m_PassToHardware;
			}
			set
			{
				m_PassToHardware = value;
				OnPropertyChanged("PassToHardware");
			}
		}

		public bool PassToFortinet
		{
			get
			{
				return m_PassToFortinet;
			}
			set
			{
				m_PassToFortinet = value;
				OnPropertyChanged("PassToFortinet");
			}
		}

		public string CreditCardToken
		{
			get
			{
				return m_CreditCardToken;
			}
			set
			{
				m_CreditCardToken = value;
				OnPropertyChanged("CreditCardToken");
			}
		}

		public string ProductIssue
		{
			get
			{
				return m_ProductIssue;
			}
			set
			{
				m_ProductIssue = value;
				OnPropertyChanged("ProductIssue");
			}
		}

		public string WorkOrderType
		{
			get
			{
				return m_WorkOrderType;
			}
			set
			{
				m_WorkOrderType = value;
				OnPropertyChanged("WorkOrderType");
			}
		}

		public string SlaFlag
		{
			get
			{
				return m_SlaFlag;
			}
			set
			{
				m_SlaFlag = value;
				OnPropertyChanged("SlaFlag");
			}
		}

		public int FirstRemarkID
		{
			get
			{
				return m_FirstRemarkID;
			}
			set
			{
				m_FirstRemarkID = value;
				OnPropertyChanged("FirstRemarkID");
			}
		}

		public int LastRemarkID
		{
			get
			{
				return m_LastRemarkID;
			}
			set
			{
				m_LastRemarkID = value;
				OnPropertyChanged("LastRemarkID");
			}
		}

		public string ProblemDescription
		{
			get
			{
				return m_ProblemDescription;
			}
			set
			{
				m_ProblemDescription = value;
				OnPropertyChanged("ProblemDescription");
			}
		}

		public int SlaID
		{
			get
			{
				return m_SlaID;
			}
			set
			{
				m_SlaID = value;
				OnPropertyChanged("SlaID");
			}
		}

		public int SlaZoneID
		{
			get
			{
				return m_SlaZoneID;
			}
			set
			{
				m_SlaZoneID = value;
				OnPropertyChanged("SlaZoneID");
			}
		}

		/// <summary>
		/// Setting PrevEta raises its own notification but has no effect on Eta, and setting Eta
		/// does not change PrevEta.
		/// </summary>
		public DateTime? PrevEta
		{
			get
			{
				return m_PrevEta;
			}
			set
			{
				m_PrevEta = value;
				OnPropertyChanged("PrevEta");
			}
		}

		public DateTime? PrevEtaLocal
		{
			get
			{
				return m_PrevEtaLocal;
			}
			set
			{
				m_PrevEtaLocal = value;
				OnPropertyChanged("PrevEtaLocal");
			}
		}

		public string BizName
		{
			get
			{
				return m_BizName;
			}
			set
			{
				m_BizName = value;
				OnPropertyChanged("BizName");
			}
		}

		public string BizType
		{
			get
			{
				return m_BizType;
			}
			set
			{
				m_BizType = value;
				OnPropertyChanged("BizType");
			}
		}

		public string AccountNumber
		{
			get
			{
				return m_AccountNumber;
			}
			set
			{
				m_AccountNumber = value;
				OnPropertyChanged("AccountNumber");
			}
		}

		public string ChargeAccountNumber
		{
			get
			{
				return m_ChargeAccountNumber;
			}
			set
			{
				m_ChargeAccountNumber = value;
				OnPropertyChanged("ChargeAccountNumber");
			}
		}

		public string SiteID
		{
			get
			{
				return m_SiteID;
			}
			set
			{
				m_SiteID = value;
				OnPropertyChanged("SiteID");
			}
		}

		public int CustomerID
		{
			get
			{
				return m_CustomerID;
			}
			set
			{
				m_CustomerID = value;
				OnPropertyChanged("CustomerID");
			}
		}

		public string TechnicianUserName
		{
			get
			{
				return m_TechnicianUserName;
			}
			set
			{
				m_TechnicianUserName = value;
				OnPropertyChanged("TechnicianUserName");
			}
		}

		public int BranchID
		{
			get
			{
				return m_BranchID;
			}
			set
			{
				m_BranchID = value;
				OnPropertyChanged("BranchID");
			}
		}

		/// <summary>
		/// Handlers attach here. While none is attached, setters still store their values and
		/// OnPropertyChanged does nothing.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged with this instance as sender and the given name. Every setter
		/// routes through this method, so a subclass override that skips the base call silences all
		/// notifications.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Without this check, invoking the delegate while no handler is attached would throw
			// NullReferenceException on the first assignment to an unsubscribed object.
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
