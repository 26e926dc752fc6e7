/*
 * Holds the full record of one work order in flat properties: store and address text, primary and
 * alternate contacts, status, reference numbers, paired timestamps, billing amounts and IDs, SLA
 * and remark links, and several flags. Every setter stores its value and then calls
 * OnPropertyChanged with the property's name, so the event fires once per assignment even when the
 * value is unchanged. The class computes nothing, because no property reads another. Related
 * values, such as the money totals or each time and its Local twin, stay consistent only if the
 * caller keeps them so. The constructor sets every string property to an empty string and leaves
 * ints and decimals at 0, bools false and nullable times null.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eWorkOrder
		: INotifyPropertyChanged
	{
		/// <summary>
		/// Each field backs one property. Code inside the class that writes a field directly skips
		/// the PropertyChanged notification the setter would raise.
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
		private string m_Status;
		private int m_TerritoryID;
		private string m_TimeZone;
		private string m_PrimaryReferenceNumber;
		private string m_SecondaryReferenceNumber;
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
		private int m_InvoiceID;
		private int m_BillingUserID;
		private int m_BillingBatchID;
		private int m_ProblemID;
		private int m_Severity;
		private int m_TaxCodeID;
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
		private string m_SlaFlag;
		private int m_FirstRemarkID;
		private int m_LastRemarkID;
		private string m_ProblemDescription;
		private int m_SlaID;
		private int m_SlaZoneID;
		private DateTime? m_PrevEta;
		private DateTime? m_PrevEtaLocal;

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Every setter calls this after writing its field, so a handler that reads the property
		/// back gets the new value. When nothing is subscribed, the call returns without raising
		/// anything.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// WorkOrderID carries the PrimaryKey attribute and is 0 on a new object until it is
		/// assigned.
		/// </summary>
		[PrimaryKey]
		public int WorkOrderID
		{
			get
			{
				return m_WorkOrderID;
			}
			set
			{
				m_WorkOrderID = value;
				OnPropertyChanged("WorkOrderID");
			}
		}

		/// <summary>
		/// StoreID and StoreName are stored separately, so updating one does not refresh the other.
		/// </summary>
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

		/// <summary>
		/// Suite, Address, City, Province, Country and Postal are separate properties. Replacing a
		/// whole address raises six PropertyChanged events, one per field, in the order the caller
		/// sets them.
		/// </summary>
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

		/// <summary>
		/// The primary contact and the alternate contact each have a name, phone and email
		/// property. None of them is validated or required, and all start as empty strings.
		/// </summary>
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

		/// <summary>
		/// Free text with no allowed values enforced here. Changing it does not set the closed,
		/// billed or canceled times.
		/// </summary>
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

		/// <summary>
		/// A plain string; nothing in this class uses it to turn a time into its Local twin.
		/// </summary>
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
		/// Each event time comes as a pair, such as CreatedTime and CreatedTimeLocal, backed by two
		/// independent fields. Setting one leaves the other as it was. Each assignment raises its
		/// own event, so updating both halves of a pair notifies twice.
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

		/// <summary>
		/// Setting Eta does not move the old value into PrevEta. To keep the previous value, copy
		/// Eta into PrevEta, and EtaLocal into PrevEtaLocal, before assigning the new one.
		/// </summary>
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

		/// <summary>
		/// InvoiceID, BillingUserID and BillingBatchID are plain ints that stay 0 until they are
		/// set. Nothing here ties them to BilledTime.
		/// </summary>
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

		/// <summary>
		/// Severity and InitialSeverity are independent. If both are set to 3 and Severity is later
		/// set to 1, InitialSeverity still reads 3.
		/// </summary>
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
		/// Subtotal, Taxes and Total are stored, not derived. On a new object, setting Subtotal to
		/// 100.00 and Taxes to 13.00 leaves Total at 0 until it is set to 113.00 as well. The
		/// decimal type holds these cent values exactly, and no rounding is done here.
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

		/// <summary>
		/// The Line times pair up like the other event times. LineCompleteTechnicianID is a
		/// separate int and is not set when LineCompleteTime is.
		/// </summary>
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

		/// <summary>
		/// Holds another work order's ID as a plain int. It is 0 on a new object, and nothing
		/// checks that it differs from WorkOrderID.
		/// </summary>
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

		/// <summary>
		/// Runnable and the two PassTo flags start false and are set independently of each other
		/// and of Status.
		/// </summary>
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

		/// <summary>
		/// A string rather than a bool, and it starts empty. SlaID and SlaZoneID below are separate
		/// ints that start at 0.
		/// </summary>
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

		/// <summary>
		/// FirstRemarkID and LastRemarkID are stored independently and are both 0 on a new object.
		/// Nothing here orders one against the other.
		/// </summary>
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
		/// PrevEta and PrevEtaLocal are null on a new object and change only when assigned
		/// directly.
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

		/// <summary>
		/// Sets all 26 string properties through their setters, raising 26 change notifications. No
		/// subscriber can be attached yet, so these reach only a subclass override of
		/// OnPropertyChanged, if there is one. A string property added without a matching line here
		/// starts out null.
		/// </summary>
		public eWorkOrder()
		{
			this.StoreName = string.Empty;
			this.Suite = string.Empty;
			this.Address = string.Empty;
			this.City = string.Empty;
			this.Province = string.Empty;
			this.Country = string.Empty;
			this.Postal = string.Empty;
			this.Phone = string.Empty;
			this.Contact = string.Empty;
			this.ContactPhone = string.Empty;
			this.ContactEmail = string.Empty;
			this.AltContact = string.Empty;
			this.AltContactPhone = string.Empty;
			this.AltContactEmail = string.Empty;
			this.Fax = string.Empty;
			this.Email = string.Empty;
			this.Status = string.Empty;
			this.TimeZone = string.Empty;
			this.PrimaryReferenceNumber = string.Empty;
			this.SecondaryReferenceNumber = string.Empty;
			this.PaymentMethod = string.Empty;
			this.CreditCardToken = string.Empty;
			this.ProductIssue = string.Empty;
			this.WorkOrderType = string.Empty;
			this.SlaFlag = string.Empty;
			this.ProblemDescription = string.Empty;
		}
	}
}
