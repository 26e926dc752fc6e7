/*
 * Holds one work order record, combining store and contact details, lifecycle times, billing
 * amounts, technician and remark references and service-level fields, as notifying properties.
 * Each setter stores its value in a private field and then raises PropertyChanged with the
 * property's name, so a handler that reads the property sees the new value. No property is
 * computed from another: totals, paired local times and previous estimates are all plain stored
 * values that change only when a caller assigns them. Setters do no validation and no equality
 * check, so every assignment notifies even when the value is unchanged. Unassigned numbers read 0,
 * flags read false, and strings and nullable times read null.
 */
using System;
using Microsoft.WindowsAzure.Storage.Table;
using System.ComponentModel;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace evlalin {
    public class vSlaWorkOrder : INotifyPropertyChanged {
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Called by every setter after the field is written; virtual so a subclass can add
		/// behaviour to each notification.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName) {
			// Skips the raise when there are no subscribers, which keeps plain construction and
			// object initializers from throwing.
			if (PropertyChanged != null) {
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Reads 0 until assigned; nothing here rejects 0 or negative values.
		/// </summary>
		int m_WorkOrderID;
		public int WorkOrderID {
			get { return m_WorkOrderID;  }
			set {
				m_WorkOrderID = value;
				OnPropertyChanged("WorkOrderID");
			}
		}
		
		int m_StoreID;
		public int StoreID {
			get { return m_StoreID;  }
			set {
				m_StoreID = value;
				OnPropertyChanged("StoreID");
			}
		}
		
		string m_StoreName;
		public string StoreName {
			get { return m_StoreName;  }
			set {
				m_StoreName = value;
				OnPropertyChanged("StoreName");
			}
		}
		
		/// <summary>
		/// Like the other address strings, this stays null until set; nothing joins the address
		/// parts, so formatting a full address is left to the caller.
		/// </summary>
		string m_Suite;
		public string Suite {
			get { return m_Suite;  }
			set {
				m_Suite = value;
				OnPropertyChanged("Suite");
			}
		}
		
		string m_Address;
		public string Address {
			get { return m_Address;  }
			set {
				m_Address = value;
				OnPropertyChanged("Address");
			}
		}
		
		string m_City;
		public string City {
			get { return m_City;  }
			set {
				m_City = value;
				OnPropertyChanged("City");
			}
		}
		
		string m_Province;
		public string Province {
			get { return m_Province;  }
			set {
				m_Province = value;
				OnPropertyChanged("Province");
			}
		}
		
		string m_Country;
		public string Country {
			get { return m_Country;  }
			set {
				m_Country = value;
				OnPropertyChanged("Country");
			}
		}
		
		string m_Postal;
		public string Postal {
			get { return m_Postal;  }
			set {
				m_Postal = value;
				OnPropertyChanged("Postal");
			}
		}
		
		string m_Phone;
		public string Phone {
			get { return m_Phone;  }
			set {
				m_Phone = value;
				OnPropertyChanged("Phone");
			}
		}
		
		string m_Contact;
		public string Contact {
			get { return m_Contact;  }
			set {
				m_Contact = value;
				OnPropertyChanged("Contact");
			}
		}
		
		string m_ContactPhone;
		public string ContactPhone {
			get { return m_ContactPhone;  }
			set {
				m_ContactPhone = value;
				OnPropertyChanged("ContactPhone");
			}
		}
		
		string m_ContactEmail;
		public string ContactEmail {
			get { return m_ContactEmail;  }
			set {
				m_ContactEmail = value;
				OnPropertyChanged("ContactEmail");
			}
		}
		
		string m_AltContact;
		public string AltContact {
			get { return m_AltContact;  }
			set {
				m_AltContact = value;
				OnPropertyChanged("AltContact");
			}
		}
		
		string m_AltContactPhone;
		public string AltContactPhone {
			get { return m_AltContactPhone;  }
			set {
				m_AltContactPhone = value;
				OnPropertyChanged("AltContactPhone");
			}
		}
		
		string m_AltContactEmail;
		public string AltContactEmail {
			get { return m_AltContactEmail;  }
			set {
				m_AltContactEmail = value;
				OnPropertyChanged("AltContactEmail");
			}
		}
		
		string m_Fax;
		public string Fax {
			get { return m_Fax;  }
			set {
				m_Fax = value;
				OnPropertyChanged("Fax");
			}
		}
		
		string m_Email;
		public string Email {
			get { return m_Email;  }
			set {
				m_Email = value;
				OnPropertyChanged("Email");
			}
		}
		
		string m_Status;
		public string Status {
			get { return m_Status;  }
			set {
				m_Status = value;
				OnPropertyChanged("Status");
			}
		}
		
		int m_TerritoryID;
		public int TerritoryID {
			get { return m_TerritoryID;  }
			set {
				m_TerritoryID = value;
				OnPropertyChanged("TerritoryID");
			}
		}
		
		/// <summary>
		/// Kept as free text; nothing in this class uses it to convert between any time and its
		/// Local counterpart.
		/// </summary>
		string m_TimeZone;
		public string TimeZone {
			get { return m_TimeZone;  }
			set {
				m_TimeZone = value;
				OnPropertyChanged("TimeZone");
			}
		}
		
		string m_PrimaryReferenceNumber;
		public string PrimaryReferenceNumber {
			get { return m_PrimaryReferenceNumber;  }
			set {
				m_PrimaryReferenceNumber = value;
				OnPropertyChanged("PrimaryReferenceNumber");
			}
		}
		
		string m_SecondaryReferenceNumber;
		public string SecondaryReferenceNumber {
			get { return m_SecondaryReferenceNumber;  }
			set {
				m_SecondaryReferenceNumber = value;
				OnPropertyChanged("SecondaryReferenceNumber");
			}
		}
		
		DateTime? m_CreatedTime;
		public DateTime? CreatedTime {
			get { return m_CreatedTime;  }
			set {
				m_CreatedTime = value;
				OnPropertyChanged("CreatedTime");
			}
		}
		
		/// <summary>
		/// Independent of CreatedTime: setting CreatedTime leaves this value as it was, so both
		/// must be assigned to keep them in step, as with every Time and TimeLocal pair here.
		/// </summary>
		DateTime? m_CreatedTimeLocal;
		public DateTime? CreatedTimeLocal {
			get { return m_CreatedTimeLocal;  }
			set {
				m_CreatedTimeLocal = value;
				OnPropertyChanged("CreatedTimeLocal");
			}
		}
		
		DateTime? m_ClosedTime;
		public DateTime? ClosedTime {
			get { return m_ClosedTime;  }
			set {
				m_ClosedTime = value;
				OnPropertyChanged("ClosedTime");
			}
		}
		
		DateTime? m_ClosedTimeLocal;
		public DateTime? ClosedTimeLocal {
			get { return m_ClosedTimeLocal;  }
			set {
				m_ClosedTimeLocal = value;
				OnPropertyChanged("ClosedTimeLocal");
			}
		}
		
		/// <summary>
		/// Null until assigned; no setter here sets or clears it alongside ClosedTime or
		/// CanceledTime, so any order among these lifecycle times is up to the caller.
		/// </summary>
		DateTime? m_BilledTime;
		public DateTime? BilledTime {
			get { return m_BilledTime;  }
			set {
				m_BilledTime = value;
				OnPropertyChanged("BilledTime");
			}
		}
		
		DateTime? m_BilledTimeLocal;
		public DateTime? BilledTimeLocal {
			get { return m_BilledTimeLocal;  }
			set {
				m_BilledTimeLocal = value;
				OnPropertyChanged("BilledTimeLocal");
			}
		}
		
		DateTime? m_CanceledTime;
		public DateTime? CanceledTime {
			get { return m_CanceledTime;  }
			set {
				m_CanceledTime = value;
				OnPropertyChanged("CanceledTime");
			}
		}
		
		DateTime? m_CanceledTimeLocal;
		public DateTime? CanceledTimeLocal {
			get { return m_CanceledTimeLocal;  }
			set {
				m_CanceledTimeLocal = value;
				OnPropertyChanged("CanceledTimeLocal");
			}
		}
		
		int m_CreatingUserID;
		public int CreatingUserID {
			get { return m_CreatingUserID;  }
			set {
				m_CreatingUserID = value;
				OnPropertyChanged("CreatingUserID");
			}
		}
		
		/// <summary>
		/// Assigning a new estimate does not copy the old one into PrevEta; a caller that wants the
		/// history kept must set PrevEta before overwriting this.
		/// </summary>
		DateTime? m_Eta;
		public DateTime? Eta {
			get { return m_Eta;  }
			set {
				m_Eta = value;
				OnPropertyChanged("Eta");
			}
		}
		
		DateTime? m_EtaLocal;
		public DateTime? EtaLocal {
			get { return m_EtaLocal;  }
			set {
				m_EtaLocal = value;
				OnPropertyChanged("EtaLocal");
			}
		}
		
		DateTime? m_ResolveTime;
		public DateTime? ResolveTime {
			get { return m_ResolveTime;  }
			set {
				m_ResolveTime = value;
				OnPropertyChanged("ResolveTime");
			}
		}
		
		DateTime? m_ResolveTimeLocal;
		public DateTime? ResolveTimeLocal {
			get { return m_ResolveTimeLocal;  }
			set {
				m_ResolveTimeLocal = value;
				OnPropertyChanged("ResolveTimeLocal");
			}
		}
		
		int m_InvoiceID;
		public int InvoiceID {
			get { return m_InvoiceID;  }
			set {
				m_InvoiceID = value;
				OnPropertyChanged("InvoiceID");
			}
		}
		
		int m_BillingUserID;
		public int BillingUserID {
			get { return m_BillingUserID;  }
			set {
				m_BillingUserID = value;
				OnPropertyChanged("BillingUserID");
			}
		}
		
		int m_BillingBatchID;
		public int BillingBatchID {
			get { return m_BillingBatchID;  }
			set {
				m_BillingBatchID = value;
				OnPropertyChanged("BillingBatchID");
			}
		}
		
		int m_ProblemID;
		public int ProblemID {
			get { return m_ProblemID;  }
			set {
				m_ProblemID = value;
				OnPropertyChanged("ProblemID");
			}
		}
		
		/// <summary>
		/// Independent of InitialSeverity; changing this value leaves InitialSeverity untouched.
		/// </summary>
		int m_Severity;
		public int Severity {
			get { return m_Severity;  }
			set {
				m_Severity = value;
				OnPropertyChanged("Severity");
			}
		}
		
		int m_TaxCodeID;
		public int TaxCodeID {
			get { return m_TaxCodeID;  }
			set {
				m_TaxCodeID = value;
				OnPropertyChanged("TaxCodeID");
			}
		}
		
		/// <summary>
		/// Decimal keeps money amounts exact in base ten, so 0.10 plus 0.20 gives exactly 0.30.
		/// </summary>
		decimal m_Subtotal;
		public decimal Subtotal {
			get { return m_Subtotal;  }
			set {
				m_Subtotal = value;
				OnPropertyChanged("Subtotal");
			}
		}
		
		decimal m_Taxes;
		public decimal Taxes {
			get { return m_Taxes;  }
			set {
				m_Taxes = value;
				OnPropertyChanged("Taxes");
			}
		}
		
		/// <summary>
		/// Stored, not derived: after setting Subtotal to 100 and Taxes to 13, Total still holds
		/// whatever was last assigned to it, and only an explicit assignment of 113 makes it agree.
		/// </summary>
		decimal m_Total;
		public decimal Total {
			get { return m_Total;  }
			set {
				m_Total = value;
				OnPropertyChanged("Total");
			}
		}
		
		string m_PaymentMethod;
		public string PaymentMethod {
			get { return m_PaymentMethod;  }
			set {
				m_PaymentMethod = value;
				OnPropertyChanged("PaymentMethod");
			}
		}
		
		/// <summary>
		/// The Line times sit beside the order-level times and are set independently of them; no
		/// setter copies one into the other.
		/// </summary>
		DateTime? m_LineDispatchTime;
		public DateTime? LineDispatchTime {
			get { return m_LineDispatchTime;  }
			set {
				m_LineDispatchTime = value;
				OnPropertyChanged("LineDispatchTime");
			}
		}
		
		DateTime? m_LineDispatchTimeLocal;
		public DateTime? LineDispatchTimeLocal {
			get { return m_LineDispatchTimeLocal;  }
			set {
				m_LineDispatchTimeLocal = value;
				OnPropertyChanged("LineDispatchTimeLocal");
			}
		}
		
		DateTime? m_LineArrivalTime;
		public DateTime? LineArrivalTime {
			get { return m_LineArrivalTime;  }
			set {
				m_LineArrivalTime = value;
				OnPropertyChanged("LineArrivalTime");
			}
		}
		
		DateTime? m_LineArrivalTimeLocal;
		public DateTime? LineArrivalTimeLocal {
			get { return m_LineArrivalTimeLocal;  }
			set {
				m_LineArrivalTimeLocal = value;
				OnPropertyChanged("LineArrivalTimeLocal");
			}
		}
		
		DateTime? m_LineCompleteTime;
		public DateTime? LineCompleteTime {
			get { return m_LineCompleteTime;  }
			set {
				m_LineCompleteTime = value;
				OnPropertyChanged("LineCompleteTime");
			}
		}
		
		DateTime? m_LineCompleteTimeLocal;
		public DateTime? LineCompleteTimeLocal {
			get { return m_LineCompleteTimeLocal;  }
			set {
				m_LineCompleteTimeLocal = value;
				OnPropertyChanged("LineCompleteTimeLocal");
			}
		}
		
		int m_LineCompleteTechnicianID;
		public int LineCompleteTechnicianID {
			get { return m_LineCompleteTechnicianID;  }
			set {
				m_LineCompleteTechnicianID = value;
				OnPropertyChanged("LineCompleteTechnicianID");
			}
		}
		
		int m_JobID;
		public int JobID {
			get { return m_JobID;  }
			set {
				m_JobID = value;
				OnPropertyChanged("JobID");
			}
		}
		
		/// <summary>
		/// Reads 0 when the order continues no earlier one, which is indistinguishable here from an
		/// ID of 0.
		/// </summary>
		int m_ContinuedFromWorkOrderID;
		public int ContinuedFromWorkOrderID {
			get { return m_ContinuedFromWorkOrderID;  }
			set {
				m_ContinuedFromWorkOrderID = value;
				OnPropertyChanged("ContinuedFromWorkOrderID");
			}
		}
		
		int m_InitialSeverity;
		public int InitialSeverity {
			get { return m_InitialSeverity;  }
			set {
				m_InitialSeverity = value;
				OnPropertyChanged("InitialSeverity");
			}
		}
		
		/// <summary>
		/// Booleans read false until assigned, so an unset flag and an explicit false cannot be
		/// told apart.
		/// </summary>
		bool m_Runnable;
		public bool Runnable {
			get { return m_Runnable;  }
			set {
				m_Runnable = value;
				OnPropertyChanged("Runnable");
			}
		}
		
		bool m_PassToHardware;
		public bool PassToHardware {
			get { return m_PassToHardware;  }
			set {
				m_PassToHardware = value;
				OnPropertyChanged("PassToHardware");
			}
		}
		
		bool m_PassToFortinet;
		public bool PassToFortinet {
			get { return m_PassToFortinet;  }
			set {
				m_PassToFortinet = value;
				OnPropertyChanged("PassToFortinet");
			}
		}
		
		string m_CreditCardToken;
		public string CreditCardToken {
			get { return m_CreditCardToken;  }
			set {
				m_CreditCardToken = value;
				OnPropertyChanged("CreditCardToken");
			}
		}
		
		string m_ProductIssue;
		public string ProductIssue {
			get { return m_ProductIssue;  }
			set {
				m_ProductIssue = value;
				OnPropertyChanged("ProductIssue");
			}
		}
		
		string m_WorkOrderType;
		public string WorkOrderType {
			get { return m_WorkOrderType;  }
			set {
				m_WorkOrderType = value;
				OnPropertyChanged("WorkOrderType");
			}
		}
		
		string m_SlaFlag;
		public string SlaFlag {
			get { return m_SlaFlag;  }
			set {
				m_SlaFlag = value;
				OnPropertyChanged("SlaFlag");
			}
		}
		
		/// <summary>
		/// Only IDs are held; the remark text itself is not loaded or kept by this class.
		/// </summary>
		int m_FirstRemarkID;
		public int FirstRemarkID {
			get { return m_FirstRemarkID;  }
			set {
				m_FirstRemarkID = value;
				OnPropertyChanged("FirstRemarkID");
			}
		}
		
		int m_LastRemarkID;
		public int LastRemarkID {
			get { return m_LastRemarkID;  }
			set {
				m_LastRemarkID = value;
				OnPropertyChanged("LastRemarkID");
			}
		}
		
		string m_ProblemDescription;
		public string ProblemDescription {
			get { return m_ProblemDescription;  }
			set {
				m_ProblemDescription = value;
				OnPropertyChanged("ProblemDescription");
			}
		}
		
		/// <summary>
		/// Stored as a plain integer; nothing in this class looks up or checks the matching
		/// vSlaSoftware or SLA record.
		/// </summary>
		int m_SlaID;
		public int SlaID {
			get { return m_SlaID;  }
			set {
				m_SlaID = value;
				OnPropertyChanged("SlaID");
			}
		}
		
		int m_SlaZoneID;
		public int SlaZoneID {
			get { return m_SlaZoneID;  }
			set {
				m_SlaZoneID = value;
				OnPropertyChanged("SlaZoneID");
			}
		}
		
		/// <summary>
		/// Written only by direct assignment; nothing here fills it from Eta when the estimate
		/// changes.
		/// </summary>
		DateTime? m_PrevEta;
		public DateTime? PrevEta {
			get { return m_PrevEta;  }
			set {
				m_PrevEta = value;
				OnPropertyChanged("PrevEta");
			}
		}
		
		DateTime? m_PrevEtaLocal;
		public DateTime? PrevEtaLocal {
			get { return m_PrevEtaLocal;  }
			set {
				m_PrevEtaLocal = value;
				OnPropertyChanged("PrevEtaLocal");
			}
		}
		
		string m_BizName;
		public string BizName {
			get { return m_BizName;  }
			set {
				m_BizName = value;
				OnPropertyChanged("BizName");
			}
		}
		
		string m_BizType;
		public string BizType {
			get { return m_BizType;  }
			set {
				m_BizType = value;
				OnPropertyChanged("BizType");
			}
		}
		
		/// <summary>
		/// Independent of ChargeAccountNumber; the two may differ, and no setter copies one into
		/// the other.
		/// </summary>
		string m_AccountNumber;
		public string AccountNumber {
			get { return m_AccountNumber;  }
			set {
				m_AccountNumber = value;
				OnPropertyChanged("AccountNumber");
			}
		}
		
		string m_ChargeAccountNumber;
		public string ChargeAccountNumber {
			get { return m_ChargeAccountNumber;  }
			set {
				m_ChargeAccountNumber = value;
				OnPropertyChanged("ChargeAccountNumber");
			}
		}
		
		/// <summary>
		/// Held as a string, unlike the integer StoreID, and not kept in step with it.
		/// </summary>
		string m_SiteID;
		public string SiteID {
			get { return m_SiteID;  }
			set {
				m_SiteID = value;
				OnPropertyChanged("SiteID");
			}
		}
		
		int m_CustomerID;
		public int CustomerID {
			get { return m_CustomerID;  }
			set {
				m_CustomerID = value;
				OnPropertyChanged("CustomerID");
			}
		}
		
		int m_BusinessHourID;
		public int BusinessHourID {
			get { return m_BusinessHourID;  }
			set {
				m_BusinessHourID = value;
				OnPropertyChanged("BusinessHourID");
			}
		}
		
		string m_Description;
		public string Description {
			get { return m_Description;  }
			set {
				m_Description = value;
				OnPropertyChanged("Description");
			}
		}
		
		/// <summary>
		/// Holds a display name only; nothing in this class ties it to LineCompleteTechnicianID.
		/// </summary>
		string m_TechnicianUserName;
		public string TechnicianUserName {
			get { return m_TechnicianUserName;  }
			set {
				m_TechnicianUserName = value;
				OnPropertyChanged("TechnicianUserName");
			}
		}
	}
}
