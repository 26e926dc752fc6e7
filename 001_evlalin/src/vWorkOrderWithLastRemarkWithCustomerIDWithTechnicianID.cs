/*
 * Holds one flat record of work order data as a bindable object: store and contact details,
 * lifecycle timestamps in plain and Local pairs, billing amounts, SLA and severity values, the
 * fields of a single remark, and customer, technician and software IDs. Each public property is
 * backed by one private field. Each setter stores the value and then calls OnPropertyChanged with
 * the property's own name, which raises PropertyChanged only when something is subscribed. No
 * property reads or writes another, so related values stay consistent only if whoever fills the
 * object supplies them together.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// Has no constructor and no validation, so a new instance starts with every member at its CLR
    /// default. Populating it through an object initializer runs each setter in turn, but nothing
    /// has subscribed yet at that point, so those notifications reach no one.
    /// </summary>
    public class vWorkOrderWithLastRemarkWithCustomerIDWithTechnicianID : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields start at their defaults: 0 for int and decimal, false for bool, null for
        /// string and DateTime?. An ID that was never assigned reads as 0, and nothing in the class
        /// tells it apart from a stored 0.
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
        private int m_RemarkUserID;
        private string m_RemarkUserName;
        private DateTime? m_RemarkTime;
        private DateTime? m_RemarkTimeLocal;
        private string m_RemarkContent;
        private string m_RemarkType;
        private bool m_ManagerReviewRequested;
        private string m_RemarkFileName;
        private int m_RemarkCloseLineNumber;
        private int m_CustomerID;
        private string m_LineStatus;
        private int m_TechnicianID;
        private int m_SoftwareID;

        /// <summary>
        /// Handlers receive this instance as sender and the changed property's name in
        /// PropertyChangedEventArgs.PropertyName. They run synchronously on whatever thread calls
        /// the setter, before the setter returns.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The single place every setter goes through to notify listeners. Because it is protected
        /// virtual, a subclass can override it to filter, log or re-route notifications for all
        /// properties at once without touching any setter.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event field is null, and the check turns the call into a
            // no-op instead of a NullReferenceException. A fresh PropertyChangedEventArgs is
            // created for each raise.
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public int WorkOrderID
        {
            get { return m_WorkOrderID; }
            // Every setter in the class follows this same two-step shape. There is no equality
            // check, so assigning the value the property already holds still raises
            // PropertyChanged and any bound view refreshes again.
            set
            {
                m_WorkOrderID = value;
                // Runs after the field is written, so a handler that reads WorkOrderID back sees
                // the new value. The string must match the property name exactly. If the property
                // is renamed and this literal is not, listeners get a name that matches nothing
                // and the change goes unnoticed, with no error at compile time or run time.
                this.OnPropertyChanged("WorkOrderID");
            }
        }

        public int StoreID
        {
            get { return m_StoreID; }
            set
            {
                m_StoreID = value;
                this.OnPropertyChanged("StoreID");
            }
        }

        /// <summary>
        /// The string properties accept null and empty values alike, because no setter checks or
        /// trims its input. A binding that displays them must cope with null.
        /// </summary>
        public string StoreName
        {
            get { return m_StoreName; }
            set
            {
                m_StoreName = value;
                this.OnPropertyChanged("StoreName");
            }
        }

        public string Suite
        {
            get { return m_Suite; }
            set
            {
                m_Suite = value;
                this.OnPropertyChanged("Suite");
            }
        }

        public string Address
        {
            get { return m_Address; }
            set
            {
                m_Address = value;
                this.OnPropertyChanged("Address");
            }
        }

        public string City
        {
            get { return m_City; }
            set
            {
                m_City = value;
                this.OnPropertyChanged("City");
            }
        }

        public string Province
        {
            get { return m_Province; }
            set
            {
                m_Province = value;
                this.OnPropertyChanged("Province");
            }
        }

        public string Country
        {
            get { return m_Country; }
            set
            {
                m_Country = value;
                this.OnPropertyChanged("Country");
            }
        }

        public string Postal
        {
            get { return m_Postal; }
            set
            {
                m_Postal = value;
                this.OnPropertyChanged("Postal");
            }
        }

        public string Phone
        {
            get { return m_Phone; }
            set
            {
                m_Phone = value;
                this.OnPropertyChanged("Phone");
            }
        }

        public string Contact
        {
            get { return m_Contact; }
            set
            {
                m_Contact = value;
                this.OnPropertyChanged("Contact");
            }
        }

        public string ContactPhone
        {
            get { return m_ContactPhone; }
            set
            {
                m_ContactPhone = value;
                this.OnPropertyChanged("ContactPhone");
            }
        }

        public string ContactEmail
        {
            get { return m_ContactEmail; }
            set
            {
                m_ContactEmail = value;
                this.OnPropertyChanged("ContactEmail");
            }
        }

        public string AltContact
        {
            get { return m_AltContact; }
            set
            {
                m_AltContact = value;
                this.OnPropertyChanged("AltContact");
            }
        }

        public string AltContactPhone
        {
            get { return m_AltContactPhone; }
            set
            {
                m_AltContactPhone = value;
                this.OnPropertyChanged("AltContactPhone");
            }
        }

        public string AltContactEmail
        {
            get { return m_AltContactEmail; }
            set
            {
                m_AltContactEmail = value;
                this.OnPropertyChanged("AltContactEmail");
            }
        }

        public string Fax
        {
            get { return m_Fax; }
            set
            {
                m_Fax = value;
                this.OnPropertyChanged("Fax");
            }
        }

        public string Email
        {
            get { return m_Email; }
            set
            {
                m_Email = value;
                this.OnPropertyChanged("Email");
            }
        }

        /// <summary>
        /// Status is free text here; the class does not restrict it to a set of values, and it has
        /// no link to LineStatus further down.
        /// </summary>
        public string Status
        {
            get { return m_Status; }
            set
            {
                m_Status = value;
                this.OnPropertyChanged("Status");
            }
        }

        public int TerritoryID
        {
            get { return m_TerritoryID; }
            set
            {
                m_TerritoryID = value;
                this.OnPropertyChanged("TerritoryID");
            }
        }

        /// <summary>
        /// TimeZone is only stored. Nothing in this class uses it to derive any of the Local
        /// timestamps from their plain counterparts.
        /// </summary>
        public string TimeZone
        {
            get { return m_TimeZone; }
            set
            {
                m_TimeZone = value;
                this.OnPropertyChanged("TimeZone");
            }
        }

        public string PrimaryReferenceNumber
        {
            get { return m_PrimaryReferenceNumber; }
            set
            {
                m_PrimaryReferenceNumber = value;
                this.OnPropertyChanged("PrimaryReferenceNumber");
            }
        }

        public string SecondaryReferenceNumber
        {
            get { return m_SecondaryReferenceNumber; }
            set
            {
                m_SecondaryReferenceNumber = value;
                this.OnPropertyChanged("SecondaryReferenceNumber");
            }
        }

        /// <summary>
        /// Each timestamp pair, such as CreatedTime and CreatedTimeLocal, is two separate nullable
        /// fields. Setting one leaves the other unchanged and raises only its own notification, so
        /// the pair can disagree or one side can be null unless both are assigned.
        /// </summary>
        public DateTime? CreatedTime
        {
            get { return m_CreatedTime; }
            set
            {
                m_CreatedTime = value;
                this.OnPropertyChanged("CreatedTime");
            }
        }

        public DateTime? CreatedTimeLocal
        {
            get { return m_CreatedTimeLocal; }
            set
            {
                m_CreatedTimeLocal = value;
                this.OnPropertyChanged("CreatedTimeLocal");
            }
        }

        public DateTime? ClosedTime
        {
            get { return m_ClosedTime; }
            set
            {
                m_ClosedTime = value;
                this.OnPropertyChanged("ClosedTime");
            }
        }

        public DateTime? ClosedTimeLocal
        {
            get { return m_ClosedTimeLocal; }
            set
            {
                m_ClosedTimeLocal = value;
                this.OnPropertyChanged("ClosedTimeLocal");
            }
        }

        public DateTime? BilledTime
        {
            get { return m_BilledTime; }
            set
            {
                m_BilledTime = value;
                this.OnPropertyChanged("BilledTime");
            }
        }

        public DateTime? BilledTimeLocal
        {
            get { return m_BilledTimeLocal; }
            set
            {
                m_BilledTimeLocal = value;
                this.OnPropertyChanged("BilledTimeLocal");
            }
        }

        /// <summary>
        /// The Created, Closed, Billed and Canceled times are not ordered or checked against each
        /// other. For example, CanceledTime can hold a value while ClosedTime is null, or hold an
        /// earlier time than CreatedTime.
        /// </summary>
        public DateTime? CanceledTime
        {
            get { return m_CanceledTime; }
            set
            {
                m_CanceledTime = value;
                this.OnPropertyChanged("CanceledTime");
            }
        }

        public DateTime? CanceledTimeLocal
        {
            get { return m_CanceledTimeLocal; }
            set
            {
                m_CanceledTimeLocal = value;
                this.OnPropertyChanged("CanceledTimeLocal");
            }
        }

        public int CreatingUserID
        {
            get { return m_CreatingUserID; }
            set
            {
                m_CreatingUserID = value;
                this.OnPropertyChanged("CreatingUserID");
            }
        }

        /// <summary>
        /// Eta and PrevEta further down are independent. Assigning a new Eta does not copy the old
        /// one into PrevEta; the caller must set PrevEta itself if it wants to keep the earlier
        /// value.
        /// </summary>
        public DateTime? Eta
        {
            get { return m_Eta; }
            set
            {
                m_Eta = value;
                this.OnPropertyChanged("Eta");
            }
        }

        public DateTime? EtaLocal
        {
            get { return m_EtaLocal; }
            set
            {
                m_EtaLocal = value;
                this.OnPropertyChanged("EtaLocal");
            }
        }

        public DateTime? ResolveTime
        {
            get { return m_ResolveTime; }
            set
            {
                m_ResolveTime = value;
                this.OnPropertyChanged("ResolveTime");
            }
        }

        public DateTime? ResolveTimeLocal
        {
            get { return m_ResolveTimeLocal; }
            set
            {
                m_ResolveTimeLocal = value;
                this.OnPropertyChanged("ResolveTimeLocal");
            }
        }

        /// <summary>
        /// InvoiceID, BillingUserID and BillingBatchID are plain ints with no nullable form. An
        /// unbilled record can only show them as 0 or whatever value the loader assigns.
        /// </summary>
        public int InvoiceID
        {
            get { return m_InvoiceID; }
            set
            {
                m_InvoiceID = value;
                this.OnPropertyChanged("InvoiceID");
            }
        }

        public int BillingUserID
        {
            get { return m_BillingUserID; }
            set
            {
                m_BillingUserID = value;
                this.OnPropertyChanged("BillingUserID");
            }
        }

        public int BillingBatchID
        {
            get { return m_BillingBatchID; }
            set
            {
                m_BillingBatchID = value;
                this.OnPropertyChanged("BillingBatchID");
            }
        }

        public int ProblemID
        {
            get { return m_ProblemID; }
            set
            {
                m_ProblemID = value;
                this.OnPropertyChanged("ProblemID");
            }
        }

        /// <summary>
        /// Severity and InitialSeverity are stored separately, and changing Severity does not touch
        /// InitialSeverity. Neither setter enforces a range, so negative or very large values are
        /// kept as given.
        /// </summary>
        public int Severity
        {
            get { return m_Severity; }
            set
            {
                m_Severity = value;
                this.OnPropertyChanged("Severity");
            }
        }

        public int TaxCodeID
        {
            get { return m_TaxCodeID; }
            set
            {
                m_TaxCodeID = value;
                this.OnPropertyChanged("TaxCodeID");
            }
        }

        /// <summary>
        /// Subtotal, Taxes and Total are each set on their own. Total is not computed from the
        /// other two. With Subtotal 100.00 and Taxes 13.00, Total stays at whatever was last
        /// assigned, for example 0 on a fresh instance, until someone sets it to 113.00.
        /// </summary>
        public decimal Subtotal
        {
            get { return m_Subtotal; }
            set
            {
                m_Subtotal = value;
                this.OnPropertyChanged("Subtotal");
            }
        }

        public decimal Taxes
        {
            get { return m_Taxes; }
            set
            {
                m_Taxes = value;
                this.OnPropertyChanged("Taxes");
            }
        }

        /// <summary>
        /// Changing Subtotal or Taxes raises only that property's notification. A view showing
        /// Total is not told to refresh unless Total itself is assigned.
        /// </summary>
        public decimal Total
        {
            get { return m_Total; }
            set
            {
                m_Total = value;
                this.OnPropertyChanged("Total");
            }
        }

        public string PaymentMethod
        {
            get { return m_PaymentMethod; }
            set
            {
                m_PaymentMethod = value;
                this.OnPropertyChanged("PaymentMethod");
            }
        }

        /// <summary>
        /// The Line timestamps follow the same plain and Local pairing as the work order times
        /// above. Each stays null until assigned, so a consumer can test for null to see whether
        /// the loader supplied a value.
        /// </summary>
        public DateTime? LineDispatchTime
        {
            get { return m_LineDispatchTime; }
            set
            {
                m_LineDispatchTime = value;
                this.OnPropertyChanged("LineDispatchTime");
            }
        }

        public DateTime? LineDispatchTimeLocal
        {
            get { return m_LineDispatchTimeLocal; }
            set
            {
                m_LineDispatchTimeLocal = value;
                this.OnPropertyChanged("LineDispatchTimeLocal");
            }
        }

        public DateTime? LineArrivalTime
        {
            get { return m_LineArrivalTime; }
            set
            {
                m_LineArrivalTime = value;
                this.OnPropertyChanged("LineArrivalTime");
            }
        }

        public DateTime? LineArrivalTimeLocal
        {
            get { return m_LineArrivalTimeLocal; }
            set
            {
                m_LineArrivalTimeLocal = value;
                this.OnPropertyChanged("LineArrivalTimeLocal");
            }
        }

        public DateTime? LineCompleteTime
        {
            get { return m_LineCompleteTime; }
            set
            {
                m_LineCompleteTime = value;
                this.OnPropertyChanged("LineCompleteTime");
            }
        }

        public DateTime? LineCompleteTimeLocal
        {
            get { return m_LineCompleteTimeLocal; }
            set
            {
                m_LineCompleteTimeLocal = value;
                this.OnPropertyChanged("LineCompleteTimeLocal");
            }
        }

        /// <summary>
        /// LineCompleteTechnicianID and TechnicianID near the end of the class are separate fields.
        /// The class does not require them to match.
        /// </summary>
        public int LineCompleteTechnicianID
        {
            get { return m_LineCompleteTechnicianID; }
            set
            {
                m_LineCompleteTechnicianID = value;
                this.OnPropertyChanged("LineCompleteTechnicianID");
            }
        }

        public int JobID
        {
            get { return m_JobID; }
            set
            {
                m_JobID = value;
                this.OnPropertyChanged("JobID");
            }
        }

        /// <summary>
        /// ContinuedFromWorkOrderID is a plain int. Its default of 0 is the same value a record
        /// gets when the loader never sets it.
        /// </summary>
        public int ContinuedFromWorkOrderID
        {
            get { return m_ContinuedFromWorkOrderID; }
            set
            {
                m_ContinuedFromWorkOrderID = value;
                this.OnPropertyChanged("ContinuedFromWorkOrderID");
            }
        }

        public int InitialSeverity
        {
            get { return m_InitialSeverity; }
            set
            {
                m_InitialSeverity = value;
                this.OnPropertyChanged("InitialSeverity");
            }
        }

        /// <summary>
        /// The bool flags default to false. A record whose loader never sets them cannot be told
        /// apart from one set explicitly to false.
        /// </summary>
        public bool Runnable
        {
            get { return m_Runnable; }
            set
            {
                m_Runnable = value;
                this.OnPropertyChanged("Runnable");
            }
        }

        /// <summary>
        /// The two PassTo flags are independent of each other; both can be true at once, because no
        /// setter clears the other.
        /// </summary>
        public bool PassToHardware
        {
            get { return m_PassToHardware; }
            set
            {
                m_PassToHardware = value;
                this.OnPropertyChanged("PassToHardware");
            }
        }

        public bool PassToFortinet
        {
            get { return m_PassToFortinet; }
            set
            {
                m_PassToFortinet = value;
                this.OnPropertyChanged("PassToFortinet");
            }
        }

        /// <summary>
        /// CreditCardToken is handled exactly like every other string property: stored as given,
        /// and its change announced by name to any subscriber.
        /// </summary>
        public string CreditCardToken
        {
            get { return m_CreditCardToken; }
            set
            {
                m_CreditCardToken = value;
                this.OnPropertyChanged("CreditCardToken");
            }
        }

        public string ProductIssue
        {
            get { return m_ProductIssue; }
            set
            {
                m_ProductIssue = value;
                this.OnPropertyChanged("ProductIssue");
            }
        }

        public string WorkOrderType
        {
            get { return m_WorkOrderType; }
            set
            {
                m_WorkOrderType = value;
                this.OnPropertyChanged("WorkOrderType");
            }
        }

        public string SlaFlag
        {
            get { return m_SlaFlag; }
            set
            {
                m_SlaFlag = value;
                this.OnPropertyChanged("SlaFlag");
            }
        }

        /// <summary>
        /// FirstRemarkID and LastRemarkID are only numbers. This class does not load or check the
        /// remark they refer to, and the two may be equal or 0.
        /// </summary>
        public int FirstRemarkID
        {
            get { return m_FirstRemarkID; }
            set
            {
                m_FirstRemarkID = value;
                this.OnPropertyChanged("FirstRemarkID");
            }
        }

        /// <summary>
        /// The Remark properties below describe a single remark, but their link to LastRemarkID
        /// rests entirely on how the object is filled. Changing LastRemarkID does not clear or
        /// reload RemarkContent, RemarkTime or the other Remark fields.
        /// </summary>
        public int LastRemarkID
        {
            get { return m_LastRemarkID; }
            set
            {
                m_LastRemarkID = value;
                this.OnPropertyChanged("LastRemarkID");
            }
        }

        public string ProblemDescription
        {
            get { return m_ProblemDescription; }
            set
            {
                m_ProblemDescription = value;
                this.OnPropertyChanged("ProblemDescription");
            }
        }

        public int SlaID
        {
            get { return m_SlaID; }
            set
            {
                m_SlaID = value;
                this.OnPropertyChanged("SlaID");
            }
        }

        public int SlaZoneID
        {
            get { return m_SlaZoneID; }
            set
            {
                m_SlaZoneID = value;
                this.OnPropertyChanged("SlaZoneID");
            }
        }

        public DateTime? PrevEta
        {
            get { return m_PrevEta; }
            set
            {
                m_PrevEta = value;
                this.OnPropertyChanged("PrevEta");
            }
        }

        public DateTime? PrevEtaLocal
        {
            get { return m_PrevEtaLocal; }
            set
            {
                m_PrevEtaLocal = value;
                this.OnPropertyChanged("PrevEtaLocal");
            }
        }

        /// <summary>
        /// RemarkUserID and RemarkUserName are set independently, so a name can remain from an
        /// earlier assignment after the ID changes.
        /// </summary>
        public int RemarkUserID
        {
            get { return m_RemarkUserID; }
            set
            {
                m_RemarkUserID = value;
                this.OnPropertyChanged("RemarkUserID");
            }
        }

        public string RemarkUserName
        {
            get { return m_RemarkUserName; }
            set
            {
                m_RemarkUserName = value;
                this.OnPropertyChanged("RemarkUserName");
            }
        }

        /// <summary>
        /// RemarkTime and RemarkTimeLocal follow the same rule as the other pairs: each nullable,
        /// each set and announced separately.
        /// </summary>
        public DateTime? RemarkTime
        {
            get { return m_RemarkTime; }
            set
            {
                m_RemarkTime = value;
                this.OnPropertyChanged("RemarkTime");
            }
        }

        public DateTime? RemarkTimeLocal
        {
            get { return m_RemarkTimeLocal; }
            set
            {
                m_RemarkTimeLocal = value;
                this.OnPropertyChanged("RemarkTimeLocal");
            }
        }

        public string RemarkContent
        {
            get { return m_RemarkContent; }
            set
            {
                m_RemarkContent = value;
                this.OnPropertyChanged("RemarkContent");
            }
        }

        public string RemarkType
        {
            get { return m_RemarkType; }
            set
            {
                m_RemarkType = value;
                this.OnPropertyChanged("RemarkType");
            }
        }

        /// <summary>
        /// ManagerReviewRequested starts false and changes only when assigned; nothing in the class
        /// sets it as a side effect of RemarkType or RemarkContent.
        /// </summary>
        public bool ManagerReviewRequested
        {
            get { return m_ManagerReviewRequested; }
            set
            {
                m_ManagerReviewRequested = value;
                this.OnPropertyChanged("ManagerReviewRequested");
            }
        }

        public string RemarkFileName
        {
            get { return m_RemarkFileName; }
            set
            {
                m_RemarkFileName = value;
                this.OnPropertyChanged("RemarkFileName");
            }
        }

        /// <summary>
        /// RemarkCloseLineNumber accepts any int, including 0 and negatives, because the setter
        /// does no range check.
        /// </summary>
        public int RemarkCloseLineNumber
        {
            get { return m_RemarkCloseLineNumber; }
            set
            {
                m_RemarkCloseLineNumber = value;
                this.OnPropertyChanged("RemarkCloseLineNumber");
            }
        }

        /// <summary>
        /// CustomerID is stored with the other values; no other property is derived from or checked
        /// against it.
        /// </summary>
        public int CustomerID
        {
            get { return m_CustomerID; }
            set
            {
                m_CustomerID = value;
                this.OnPropertyChanged("CustomerID");
            }
        }

        /// <summary>
        /// LineStatus is free text, and setting it does not change Status or any of the Line
        /// timestamps.
        /// </summary>
        public string LineStatus
        {
            get { return m_LineStatus; }
            set
            {
                m_LineStatus = value;
                this.OnPropertyChanged("LineStatus");
            }
        }

        /// <summary>
        /// TechnicianID defaults to 0 when never assigned, and the class does not compare it with
        /// LineCompleteTechnicianID.
        /// </summary>
        public int TechnicianID
        {
            get { return m_TechnicianID; }
            set
            {
                m_TechnicianID = value;
                this.OnPropertyChanged("TechnicianID");
            }
        }

        /// <summary>
        /// SoftwareID is the last property and follows the same store-then-notify shape as all the
        /// others. A new property added here needs its own backing field and a matching name string
        /// to notify correctly.
        /// </summary>
        public int SoftwareID
        {
            get { return m_SoftwareID; }
            set
            {
                m_SoftwareID = value;
                this.OnPropertyChanged("SoftwareID");
            }
        }
    }
}
