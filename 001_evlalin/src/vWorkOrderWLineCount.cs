/*
 * Holds one flat record of a work order with its store address, contacts, lifecycle timestamps,
 * billing amounts, line timing, SLA and account fields, and a line count, and announces every
 * change through INotifyPropertyChanged. Each public property is a get/set pair over one private
 * field. Each setter first stores the value and then calls OnPropertyChanged with the property's
 * own name, so a listener can re-read just that property. No property validates, converts or
 * derives its value from another, so callers may set properties in any order and the object holds
 * exactly what it was given.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// A plain mutable record with no constructor logic, so a new instance starts with every field
    /// at its language default until a caller assigns it. Because it implements
    /// INotifyPropertyChanged, any code holding an instance can subscribe to PropertyChanged and
    /// learn which property was written, one notification per setter call.
    /// </summary>
    public class vWorkOrderWLineCount : INotifyPropertyChanged
    {
        #region "Data Properties"
        /// <summary>
        /// The int ID fields default to 0, so an unassigned WorkOrderID, StoreID or other ID reads
        /// as 0 rather than failing. Nothing here tells a never-set ID apart from one explicitly
        /// set to 0.
        /// </summary>
        int m_WorkOrderID;
        int m_StoreID;
        /// <summary>
        /// String fields default to null, not the empty string, so a fresh instance returns null
        /// from StoreName, Address, Phone and the rest until assigned. Code reading these values
        /// must handle null.
        /// </summary>
        string m_StoreName;
        string m_Suite;
        string m_Address;
        string m_City;
        string m_Province;
        string m_Country;
        string m_Postal;
        string m_Phone;
        string m_Contact;
        string m_ContactPhone;
        string m_ContactEmail;
        string m_AltContact;
        string m_AltContactPhone;
        string m_AltContactEmail;
        string m_Fax;
        string m_Email;
        string m_Status;
        int m_TerritoryID;
        string m_TimeZone;
        string m_PrimaryReferenceNumber;
        string m_SecondaryReferenceNumber;
        /// <summary>
        /// Timestamps are nullable, so null can mean "not happened yet". For example, ClosedTime
        /// stays null on an open order, as long as whatever fills the object leaves it unassigned.
        /// Each UTC-style field and its Local twin are separate fields with no link between them.
        /// </summary>
        DateTime? m_CreatedTime;
        DateTime? m_CreatedTimeLocal;
        DateTime? m_ClosedTime;
        DateTime? m_ClosedTimeLocal;
        DateTime? m_BilledTime;
        DateTime? m_BilledTimeLocal;
        DateTime? m_CanceledTime;
        DateTime? m_CanceledTimeLocal;
        int m_CreatingUserID;
        DateTime? m_Eta;
        DateTime? m_EtaLocal;
        DateTime? m_ResolveTime;
        DateTime? m_ResolveTimeLocal;
        int m_InvoiceID;
        int m_BillingUserID;
        int m_BillingBatchID;
        int m_ProblemID;
        int m_Severity;
        int m_TaxCodeID;
        /// <summary>
        /// Subtotal, Taxes and Total are three independent decimals. Setting Subtotal to 100 and
        /// Taxes to 13 leaves Total at 0 until it is assigned 113 separately, because no property
        /// here adds them.
        /// </summary>
        decimal m_Subtotal;
        decimal m_Taxes;
        decimal m_Total;
        string m_PaymentMethod;
        DateTime? m_LineDispatchTime;
        DateTime? m_LineDispatchTimeLocal;
        DateTime? m_LineArrivalTime;
        DateTime? m_LineArrivalTimeLocal;
        DateTime? m_LineCompleteTime;
        DateTime? m_LineCompleteTimeLocal;
        int m_LineCompleteTechnicianID;
        int m_JobID;
        int m_ContinuedFromWorkOrderID;
        int m_InitialSeverity;
        /// <summary>
        /// The boolean flags default to false, so an instance whose flags are never set reports
        /// them as false, not as unknown.
        /// </summary>
        bool m_Runnable;
        bool m_PassToHardware;
        bool m_PassToFortinet;
        string m_CreditCardToken;
        string m_ProductIssue;
        string m_WorkOrderType;
        string m_SlaFlag;
        int m_FirstRemarkID;
        int m_LastRemarkID;
        string m_ProblemDescription;
        int m_SlaID;
        int m_SlaZoneID;
        DateTime? m_PrevEta;
        DateTime? m_PrevEtaLocal;
        string m_TerritoryCode;
        string m_TerritoryName;
        string m_BillingUserName;
        string m_CreatingUserName;
        string m_BizName;
        string m_BizType;
        string m_AccountNumber;
        string m_ChargeAccountNumber;
        string m_SiteID;
        int m_CustomerID;
        /// <summary>
        /// NumOfLines holds a count that is only ever assigned from outside. The class keeps no
        /// collection of lines, so the number is not checked against anything.
        /// </summary>
        int m_NumOfLines;
        #endregion
        #region "Data Access"
        /// <summary>
        /// Holds the subscribed handlers. With no subscribers it stays null, and setters then just
        /// store their value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The single funnel every setter goes through. Because it is protected virtual, a subclass
        /// can override it to intercept, filter or add to notifications for all properties at once.
        /// An override that does not call this base method stops the event from firing.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Skips raising when no handler is attached. Invoking a null delegate would throw a
            // NullReferenceException from every setter on an unobserved instance.
            if (PropertyChanged != null)
            {
                // The event arguments carry only the property name, never the old or new value, so
                // a handler must read the property back to see what changed.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Each setter raises PropertyChanged on every assignment, even when the new value equals
        /// the old one. Assigning WorkOrderID = 5 twice produces two notifications.
        /// </summary>
        public int WorkOrderID
        {
            get { return m_WorkOrderID; }
            set
            {
                // The field is written before the notification, so a handler that reads
                // WorkOrderID sees the new value. If a handler throws, the exception reaches the
                // caller of the setter, but the new value has already been stored.
                m_WorkOrderID = value;
                // The name is a string literal that must match the property name exactly. A
                // listener filtering on "WorkOrderID" stops getting updates if the property is
                // renamed without changing this text.
                OnPropertyChanged("WorkOrderID");
            }
        }
        public int StoreID
        {
            get { return m_StoreID; }
            set
            {
                m_StoreID = value;
                OnPropertyChanged("StoreID");
            }
        }
        /// <summary>
        /// StoreName, like the other string properties, accepts null or any text without trimming
        /// or length checks. The notification fires the same way for null as for real text.
        /// </summary>
        public string StoreName
        {
            get { return m_StoreName; }
            set
            {
                m_StoreName = value;
                OnPropertyChanged("StoreName");
            }
        }
        public string Suite
        {
            get { return m_Suite; }
            set
            {
                m_Suite = value;
                OnPropertyChanged("Suite");
            }
        }
        public string Address
        {
            get { return m_Address; }
            set
            {
                m_Address = value;
                OnPropertyChanged("Address");
            }
        }
        public string City
        {
            get { return m_City; }
            set
            {
                m_City = value;
                OnPropertyChanged("City");
            }
        }
        public string Province
        {
            get { return m_Province; }
            set
            {
                m_Province = value;
                OnPropertyChanged("Province");
            }
        }
        public string Country
        {
            get { return m_Country; }
            set
            {
                m_Country = value;
                OnPropertyChanged("Country");
            }
        }
        public string Postal
        {
            get { return m_Postal; }
            set
            {
                m_Postal = value;
                OnPropertyChanged("Postal");
            }
        }
        public string Phone
        {
            get { return m_Phone; }
            set
            {
                m_Phone = value;
                OnPropertyChanged("Phone");
            }
        }
        public string Contact
        {
            get { return m_Contact; }
            set
            {
                m_Contact = value;
                OnPropertyChanged("Contact");
            }
        }
        public string ContactPhone
        {
            get { return m_ContactPhone; }
            set
            {
                m_ContactPhone = value;
                OnPropertyChanged("ContactPhone");
            }
        }
        public string ContactEmail
        {
            get { return m_ContactEmail; }
            set
            {
                m_ContactEmail = value;
                OnPropertyChanged("ContactEmail");
            }
        }
        public string AltContact
        {
            get { return m_AltContact; }
            set
            {
                m_AltContact = value;
                OnPropertyChanged("AltContact");
            }
        }
        public string AltContactPhone
        {
            get { return m_AltContactPhone; }
            set
            {
                m_AltContactPhone = value;
                OnPropertyChanged("AltContactPhone");
            }
        }
        public string AltContactEmail
        {
            get { return m_AltContactEmail; }
            set
            {
                m_AltContactEmail = value;
                OnPropertyChanged("AltContactEmail");
            }
        }
        public string Fax
        {
            get { return m_Fax; }
            set
            {
                m_Fax = value;
                OnPropertyChanged("Fax");
            }
        }
        public string Email
        {
            get { return m_Email; }
            set
            {
                m_Email = value;
                OnPropertyChanged("Email");
            }
        }
        /// <summary>
        /// Status is a free-form string. No set of allowed values is enforced here, so any text
        /// assigned is kept and announced.
        /// </summary>
        public string Status
        {
            get { return m_Status; }
            set
            {
                m_Status = value;
                OnPropertyChanged("Status");
            }
        }
        public int TerritoryID
        {
            get { return m_TerritoryID; }
            set
            {
                m_TerritoryID = value;
                OnPropertyChanged("TerritoryID");
            }
        }
        /// <summary>
        /// TimeZone is stored as text only. None of the Local timestamp properties read it, so
        /// changing TimeZone does not shift any stored time.
        /// </summary>
        public string TimeZone
        {
            get { return m_TimeZone; }
            set
            {
                m_TimeZone = value;
                OnPropertyChanged("TimeZone");
            }
        }
        public string PrimaryReferenceNumber
        {
            get { return m_PrimaryReferenceNumber; }
            set
            {
                m_PrimaryReferenceNumber = value;
                OnPropertyChanged("PrimaryReferenceNumber");
            }
        }
        public string SecondaryReferenceNumber
        {
            get { return m_SecondaryReferenceNumber; }
            set
            {
                m_SecondaryReferenceNumber = value;
                OnPropertyChanged("SecondaryReferenceNumber");
            }
        }
        /// <summary>
        /// CreatedTime and CreatedTimeLocal are set and announced independently. Setting one fires
        /// only its own name, so a listener showing both must expect two separate notifications
        /// when both are updated.
        /// </summary>
        public DateTime? CreatedTime
        {
            get { return m_CreatedTime; }
            set
            {
                m_CreatedTime = value;
                OnPropertyChanged("CreatedTime");
            }
        }
        public DateTime? CreatedTimeLocal
        {
            get { return m_CreatedTimeLocal; }
            set
            {
                m_CreatedTimeLocal = value;
                OnPropertyChanged("CreatedTimeLocal");
            }
        }
        /// <summary>
        /// The closed, billed and canceled timestamp pairs follow the same pattern. Nothing stops
        /// more than one of them, or none, from being non-null at the same time.
        /// </summary>
        public DateTime? ClosedTime
        {
            get { return m_ClosedTime; }
            set
            {
                m_ClosedTime = value;
                OnPropertyChanged("ClosedTime");
            }
        }
        public DateTime? ClosedTimeLocal
        {
            get { return m_ClosedTimeLocal; }
            set
            {
                m_ClosedTimeLocal = value;
                OnPropertyChanged("ClosedTimeLocal");
            }
        }
        public DateTime? BilledTime
        {
            get { return m_BilledTime; }
            set
            {
                m_BilledTime = value;
                OnPropertyChanged("BilledTime");
            }
        }
        public DateTime? BilledTimeLocal
        {
            get { return m_BilledTimeLocal; }
            set
            {
                m_BilledTimeLocal = value;
                OnPropertyChanged("BilledTimeLocal");
            }
        }
        public DateTime? CanceledTime
        {
            get { return m_CanceledTime; }
            set
            {
                m_CanceledTime = value;
                OnPropertyChanged("CanceledTime");
            }
        }
        public DateTime? CanceledTimeLocal
        {
            get { return m_CanceledTimeLocal; }
            set
            {
                m_CanceledTimeLocal = value;
                OnPropertyChanged("CanceledTimeLocal");
            }
        }
        public int CreatingUserID
        {
            get { return m_CreatingUserID; }
            set
            {
                m_CreatingUserID = value;
                OnPropertyChanged("CreatingUserID");
            }
        }
        public DateTime? Eta
        {
            get { return m_Eta; }
            set
            {
                m_Eta = value;
                OnPropertyChanged("Eta");
            }
        }
        public DateTime? EtaLocal
        {
            get { return m_EtaLocal; }
            set
            {
                m_EtaLocal = value;
                OnPropertyChanged("EtaLocal");
            }
        }
        public DateTime? ResolveTime
        {
            get { return m_ResolveTime; }
            set
            {
                m_ResolveTime = value;
                OnPropertyChanged("ResolveTime");
            }
        }
        public DateTime? ResolveTimeLocal
        {
            get { return m_ResolveTimeLocal; }
            set
            {
                m_ResolveTimeLocal = value;
                OnPropertyChanged("ResolveTimeLocal");
            }
        }
        /// <summary>
        /// InvoiceID, BillingUserID and BillingBatchID are kept as plain numbers. The class neither
        /// loads nor checks the records they refer to.
        /// </summary>
        public int InvoiceID
        {
            get { return m_InvoiceID; }
            set
            {
                m_InvoiceID = value;
                OnPropertyChanged("InvoiceID");
            }
        }
        public int BillingUserID
        {
            get { return m_BillingUserID; }
            set
            {
                m_BillingUserID = value;
                OnPropertyChanged("BillingUserID");
            }
        }
        public int BillingBatchID
        {
            get { return m_BillingBatchID; }
            set
            {
                m_BillingBatchID = value;
                OnPropertyChanged("BillingBatchID");
            }
        }
        public int ProblemID
        {
            get { return m_ProblemID; }
            set
            {
                m_ProblemID = value;
                OnPropertyChanged("ProblemID");
            }
        }
        /// <summary>
        /// Severity and InitialSeverity (further down) are separate fields. Changing Severity
        /// leaves InitialSeverity as it was, so the two can differ.
        /// </summary>
        public int Severity
        {
            get { return m_Severity; }
            set
            {
                m_Severity = value;
                OnPropertyChanged("Severity");
            }
        }
        public int TaxCodeID
        {
            get { return m_TaxCodeID; }
            set
            {
                m_TaxCodeID = value;
                OnPropertyChanged("TaxCodeID");
            }
        }
        /// <summary>
        /// Any decimal is accepted, including negative and zero values. There is no rounding, so
        /// the stored scale is whatever the caller supplied.
        /// </summary>
        public decimal Subtotal
        {
            get { return m_Subtotal; }
            set
            {
                m_Subtotal = value;
                OnPropertyChanged("Subtotal");
            }
        }
        public decimal Taxes
        {
            get { return m_Taxes; }
            set
            {
                m_Taxes = value;
                OnPropertyChanged("Taxes");
            }
        }
        /// <summary>
        /// Total is never computed from Subtotal and Taxes. It only changes when this setter is
        /// called, so all three must be kept in step by the code that fills the object.
        /// </summary>
        public decimal Total
        {
            get { return m_Total; }
            set
            {
                m_Total = value;
                OnPropertyChanged("Total");
            }
        }
        public string PaymentMethod
        {
            get { return m_PaymentMethod; }
            set
            {
                m_PaymentMethod = value;
                OnPropertyChanged("PaymentMethod");
            }
        }
        /// <summary>
        /// Line dispatch, arrival and completion times are stored as given. No ordering between
        /// them is enforced, so an arrival earlier than the dispatch would be accepted unchanged.
        /// </summary>
        public DateTime? LineDispatchTime
        {
            get { return m_LineDispatchTime; }
            set
            {
                m_LineDispatchTime = value;
                OnPropertyChanged("LineDispatchTime");
            }
        }
        public DateTime? LineDispatchTimeLocal
        {
            get { return m_LineDispatchTimeLocal; }
            set
            {
                m_LineDispatchTimeLocal = value;
                OnPropertyChanged("LineDispatchTimeLocal");
            }
        }
        public DateTime? LineArrivalTime
        {
            get { return m_LineArrivalTime; }
            set
            {
                m_LineArrivalTime = value;
                OnPropertyChanged("LineArrivalTime");
            }
        }
        public DateTime? LineArrivalTimeLocal
        {
            get { return m_LineArrivalTimeLocal; }
            set
            {
                m_LineArrivalTimeLocal = value;
                OnPropertyChanged("LineArrivalTimeLocal");
            }
        }
        public DateTime? LineCompleteTime
        {
            get { return m_LineCompleteTime; }
            set
            {
                m_LineCompleteTime = value;
                OnPropertyChanged("LineCompleteTime");
            }
        }
        public DateTime? LineCompleteTimeLocal
        {
            get { return m_LineCompleteTimeLocal; }
            set
            {
                m_LineCompleteTimeLocal = value;
                OnPropertyChanged("LineCompleteTimeLocal");
            }
        }
        public int LineCompleteTechnicianID
        {
            get { return m_LineCompleteTechnicianID; }
            set
            {
                m_LineCompleteTechnicianID = value;
                OnPropertyChanged("LineCompleteTechnicianID");
            }
        }
        public int JobID
        {
            get { return m_JobID; }
            set
            {
                m_JobID = value;
                OnPropertyChanged("JobID");
            }
        }
        /// <summary>
        /// ContinuedFromWorkOrderID is a bare int that defaults to 0. The class does not check that
        /// it differs from WorkOrderID.
        /// </summary>
        public int ContinuedFromWorkOrderID
        {
            get { return m_ContinuedFromWorkOrderID; }
            set
            {
                m_ContinuedFromWorkOrderID = value;
                OnPropertyChanged("ContinuedFromWorkOrderID");
            }
        }
        public int InitialSeverity
        {
            get { return m_InitialSeverity; }
            set
            {
                m_InitialSeverity = value;
                OnPropertyChanged("InitialSeverity");
            }
        }
        /// <summary>
        /// Runnable and the two PassTo flags below each fire their own notification, so toggling
        /// several flags one after another raises one event per flag.
        /// </summary>
        public bool Runnable
        {
            get { return m_Runnable; }
            set
            {
                m_Runnable = value;
                OnPropertyChanged("Runnable");
            }
        }
        public bool PassToHardware
        {
            get { return m_PassToHardware; }
            set
            {
                m_PassToHardware = value;
                OnPropertyChanged("PassToHardware");
            }
        }
        public bool PassToFortinet
        {
            get { return m_PassToFortinet; }
            set
            {
                m_PassToFortinet = value;
                OnPropertyChanged("PassToFortinet");
            }
        }
        /// <summary>
        /// The token text is stored and returned exactly as assigned. Only the name
        /// "CreditCardToken" goes out in the change event, since the event arguments never include
        /// values.
        /// </summary>
        public string CreditCardToken
        {
            get { return m_CreditCardToken; }
            set
            {
                m_CreditCardToken = value;
                OnPropertyChanged("CreditCardToken");
            }
        }
        public string ProductIssue
        {
            get { return m_ProductIssue; }
            set
            {
                m_ProductIssue = value;
                OnPropertyChanged("ProductIssue");
            }
        }
        public string WorkOrderType
        {
            get { return m_WorkOrderType; }
            set
            {
                m_WorkOrderType = value;
                OnPropertyChanged("WorkOrderType");
            }
        }
        public string SlaFlag
        {
            get { return m_SlaFlag; }
            set
            {
                m_SlaFlag = value;
                OnPropertyChanged("SlaFlag");
            }
        }
        /// <summary>
        /// FirstRemarkID and LastRemarkID are independent ints. Nothing here requires FirstRemarkID
        /// to be less than or equal to LastRemarkID, or either to be non-zero.
        /// </summary>
        public int FirstRemarkID
        {
            get { return m_FirstRemarkID; }
            set
            {
                m_FirstRemarkID = value;
                OnPropertyChanged("FirstRemarkID");
            }
        }
        public int LastRemarkID
        {
            get { return m_LastRemarkID; }
            set
            {
                m_LastRemarkID = value;
                OnPropertyChanged("LastRemarkID");
            }
        }
        public string ProblemDescription
        {
            get { return m_ProblemDescription; }
            set
            {
                m_ProblemDescription = value;
                OnPropertyChanged("ProblemDescription");
            }
        }
        public int SlaID
        {
            get { return m_SlaID; }
            set
            {
                m_SlaID = value;
                OnPropertyChanged("SlaID");
            }
        }
        public int SlaZoneID
        {
            get { return m_SlaZoneID; }
            set
            {
                m_SlaZoneID = value;
                OnPropertyChanged("SlaZoneID");
            }
        }
        /// <summary>
        /// PrevEta and PrevEtaLocal are separate from Eta and EtaLocal. Assigning a new Eta does
        /// not copy the old value into PrevEta, so the caller must do that before overwriting Eta
        /// if it is wanted.
        /// </summary>
        public DateTime? PrevEta
        {
            get { return m_PrevEta; }
            set
            {
                m_PrevEta = value;
                OnPropertyChanged("PrevEta");
            }
        }
        public DateTime? PrevEtaLocal
        {
            get { return m_PrevEtaLocal; }
            set
            {
                m_PrevEtaLocal = value;
                OnPropertyChanged("PrevEtaLocal");
            }
        }
        /// <summary>
        /// TerritoryCode and TerritoryName sit beside TerritoryID with no link. Changing
        /// TerritoryID leaves the code and name untouched, so a caller must update all three
        /// together to keep them consistent.
        /// </summary>
        public string TerritoryCode
        {
            get { return m_TerritoryCode; }
            set
            {
                m_TerritoryCode = value;
                OnPropertyChanged("TerritoryCode");
            }
        }
        public string TerritoryName
        {
            get { return m_TerritoryName; }
            set
            {
                m_TerritoryName = value;
                OnPropertyChanged("TerritoryName");
            }
        }
        /// <summary>
        /// BillingUserName and CreatingUserName are stored apart from BillingUserID and
        /// CreatingUserID. Each pair can drift if only one side is assigned.
        /// </summary>
        public string BillingUserName
        {
            get { return m_BillingUserName; }
            set
            {
                m_BillingUserName = value;
                OnPropertyChanged("BillingUserName");
            }
        }
        public string CreatingUserName
        {
            get { return m_CreatingUserName; }
            set
            {
                m_CreatingUserName = value;
                OnPropertyChanged("CreatingUserName");
            }
        }
        public string BizName
        {
            get { return m_BizName; }
            set
            {
                m_BizName = value;
                OnPropertyChanged("BizName");
            }
        }
        public string BizType
        {
            get { return m_BizType; }
            set
            {
                m_BizType = value;
                OnPropertyChanged("BizType");
            }
        }
        public string AccountNumber
        {
            get { return m_AccountNumber; }
            set
            {
                m_AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }
        public string ChargeAccountNumber
        {
            get { return m_ChargeAccountNumber; }
            set
            {
                m_ChargeAccountNumber = value;
                OnPropertyChanged("ChargeAccountNumber");
            }
        }
        /// <summary>
        /// SiteID is a string, unlike the int ID properties, so its default is null rather than 0.
        /// </summary>
        public string SiteID
        {
            get { return m_SiteID; }
            set
            {
                m_SiteID = value;
                OnPropertyChanged("SiteID");
            }
        }
        public int CustomerID
        {
            get { return m_CustomerID; }
            set
            {
                m_CustomerID = value;
                OnPropertyChanged("CustomerID");
            }
        }
        /// <summary>
        /// NumOfLines is the only count in the record. Since it is assigned like any other
        /// property, it reflects whatever the filling code last set and is not recalculated here.
        /// </summary>
        public int NumOfLines
        {
            get { return m_NumOfLines; }
            set
            {
                m_NumOfLines = value;
                // This is the last property. Adding a new one means writing a field, a getter and
                // a setter that calls OnPropertyChanged with the exact new name, or listeners will
                // not hear about changes to it.
                OnPropertyChanged("NumOfLines");
            }
        }
        #endregion
    }
}
