/*
 * Holds one flat record of a work order line, carrying the store's address and contacts, the
 * order's and line's statuses, references, people, items, service codes and a timeline of dates,
 * and reports every change to listeners. Each property is backed by a private m_ field and uses
 * the same pattern: the setter stores the value and then calls OnPropertyChanged with the
 * property's own name. The type makes no calls of its own and adds no logic beyond that
 * notification, so any conversion, validation or cross-field consistency has to happen in whatever
 * code fills the object.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// Implements INotifyPropertyChanged so a bound view refreshes when any field is reassigned.
    /// The type has no constructor and no validation, so a fresh instance has ints at 0, bools at
    /// false, and strings and nullable dates at null until the caller sets them.
    /// </summary>
    public class vWorkTaskDetail : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Left null by the runtime until a handler subscribes, which is why OnPropertyChanged
        /// checks it before raising.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter below funnels through here with a literal property name. Because the method
        /// is protected and virtual, a subclass can hook every change in one place, and it must
        /// call this base version to keep the event firing.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
           // With no subscribers the event field is null, so raising it without this check would
           // throw a NullReferenceException on the first property assignment.
           if (PropertyChanged != null)
               PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        #region Properties

        /// <summary>
        /// An int, so an unset store reads as 0 rather than null, and callers cannot tell 0 apart
        /// from "never assigned".
        /// </summary>
        private int m_StoreID;
        public int StoreID
        {
            get { return this.m_StoreID; }
            // Every assignment raises PropertyChanged, even if the new value equals the old one,
            // because the setter does not compare before notifying; listeners may therefore see
            // repeated notifications for an unchanged value.
            set {
                // The field is written before the event is raised, so a handler that reads StoreID
                // inside the callback already sees the new value.
                this.m_StoreID = value;
                // The string must match the property name exactly, since binding listeners match
                // on it; renaming the property without changing this literal silently stops
                // updates for it.
                OnPropertyChanged("StoreID");
            }
        }
        /// <summary>
        /// Strings are stored as given: null, empty and whitespace are all accepted and no trimming
        /// or length check is done.
        /// </summary>
        private string m_StoreName;
        public string StoreName
        {
            get { return this.m_StoreName; }
            set {
                this.m_StoreName = value;
                OnPropertyChanged("StoreName");
            }
        }
        private string m_Suite;
        public string Suite
        {
            get { return this.m_Suite; }
            set {
                this.m_Suite = value;
                OnPropertyChanged("Suite");
            }
        }
        private string m_Address;
        public string Address
        {
            get { return this.m_Address; }
            set {
                this.m_Address = value;
                OnPropertyChanged("Address");
            }
        }
        private string m_City;
        public string City
        {
            get { return this.m_City; }
            set {
                this.m_City = value;
                OnPropertyChanged("City");
            }
        }
        private string m_Province;
        public string Province
        {
            get { return this.m_Province; }
            set {
                this.m_Province = value;
                OnPropertyChanged("Province");
            }
        }
        private string m_Country;
        public string Country
        {
            get { return this.m_Country; }
            set {
                this.m_Country = value;
                OnPropertyChanged("Country");
            }
        }
        private string m_Postal;
        public string Postal
        {
            get { return this.m_Postal; }
            set {
                this.m_Postal = value;
                OnPropertyChanged("Postal");
            }
        }
        private string m_Phone;
        public string Phone
        {
            get { return this.m_Phone; }
            set {
                this.m_Phone = value;
                OnPropertyChanged("Phone");
            }
        }
        private string m_ContactPhone;
        public string ContactPhone
        {
            get { return this.m_ContactPhone; }
            set {
                this.m_ContactPhone = value;
                OnPropertyChanged("ContactPhone");
            }
        }
        private string m_Contact;
        public string Contact
        {
            get { return this.m_Contact; }
            set {
                this.m_Contact = value;
                OnPropertyChanged("Contact");
            }
        }
        private string m_AltContactPhone;
        public string AltContactPhone
        {
            get { return this.m_AltContactPhone; }
            set {
                this.m_AltContactPhone = value;
                OnPropertyChanged("AltContactPhone");
            }
        }
        private string m_AltContact;
        public string AltContact
        {
            get { return this.m_AltContact; }
            set {
                this.m_AltContact = value;
                OnPropertyChanged("AltContact");
            }
        }
        /// <summary>
        /// WOStatus and Status (further down) are independent fields; setting one never touches the
        /// other, so the caller keeps them in step.
        /// </summary>
        private string m_WOStatus;
        public string WOStatus
        {
            get { return this.m_WOStatus; }
            set {
                this.m_WOStatus = value;
                OnPropertyChanged("WOStatus");
            }
        }
        /// <summary>
        /// Kept only as text; nothing in this type uses it to convert between the plain and the
        /// Local date fields.
        /// </summary>
        private string m_TimeZone;
        public string TimeZone
        {
            get { return this.m_TimeZone; }
            set {
                this.m_TimeZone = value;
                OnPropertyChanged("TimeZone");
            }
        }
        private string m_ProblemDescription;
        public string ProblemDescription
        {
            get { return this.m_ProblemDescription; }
            set {
                this.m_ProblemDescription = value;
                OnPropertyChanged("ProblemDescription");
            }
        }
        /// <summary>
        /// No range is enforced, so any int including negatives is stored and announced as is.
        /// </summary>
        private int m_Severity;
        public int Severity
        {
            get { return this.m_Severity; }
            set {
                this.m_Severity = value;
                OnPropertyChanged("Severity");
            }
        }
        /// <summary>
        /// Nullable, so null stands for "no value yet"; binding code has to handle null instead of
        /// a default DateTime.
        /// </summary>
        private DateTime? m_Eta;
        public DateTime? Eta
        {
            get { return this.m_Eta; }
            set {
                this.m_Eta = value;
                OnPropertyChanged("Eta");
            }
        }
        /// <summary>
        /// EtaLocal is a separate field from Eta with no link between them: assigning one does not
        /// recompute the other, so a caller that updates only one leaves the pair out of step.
        /// </summary>
        private DateTime? m_EtaLocal;
        public DateTime? EtaLocal
        {
            get { return this.m_EtaLocal; }
            set {
                this.m_EtaLocal = value;
                OnPropertyChanged("EtaLocal");
            }
        }
        private DateTime? m_ResolveTime;
        public DateTime? ResolveTime
        {
            get { return this.m_ResolveTime; }
            set {
                this.m_ResolveTime = value;
                OnPropertyChanged("ResolveTime");
            }
        }
        private DateTime? m_ResolveTimeLocal;
        public DateTime? ResolveTimeLocal
        {
            get { return this.m_ResolveTimeLocal; }
            set {
                this.m_ResolveTimeLocal = value;
                OnPropertyChanged("ResolveTimeLocal");
            }
        }
        private string m_PrimaryReferenceNumber;
        public string PrimaryReferenceNumber
        {
            get { return this.m_PrimaryReferenceNumber; }
            set {
                this.m_PrimaryReferenceNumber = value;
                OnPropertyChanged("PrimaryReferenceNumber");
            }
        }
        private string m_SecondaryReferenceNumber;
        public string SecondaryReferenceNumber
        {
            get { return this.m_SecondaryReferenceNumber; }
            set {
                this.m_SecondaryReferenceNumber = value;
                OnPropertyChanged("SecondaryReferenceNumber");
            }
        }
        /// <summary>
        /// Unlike the other identifiers here, SiteID is a string, so comparisons on it are textual
        /// and a value like "007" differs from "7".
        /// </summary>
        private string m_SiteID;
        public string SiteID
        {
            get { return this.m_SiteID; }
            set {
                this.m_SiteID = value;
                OnPropertyChanged("SiteID");
            }
        }
        private int m_CustomerID;
        public int CustomerID
        {
            get { return this.m_CustomerID; }
            set {
                this.m_CustomerID = value;
                OnPropertyChanged("CustomerID");
            }
        }
        private string m_AccountNumber;
        public string AccountNumber
        {
            get { return this.m_AccountNumber; }
            set {
                this.m_AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }
        /// <summary>
        /// Stored as a plain int like the other IDs, with 0 as the default; the type does not check
        /// that it and LineNumber form a valid pair.
        /// </summary>
        private int m_WorkOrderID;
        public int WorkOrderID
        {
            get { return this.m_WorkOrderID; }
            set {
                this.m_WorkOrderID = value;
                OnPropertyChanged("WorkOrderID");
            }
        }
        private int m_LineNumber;
        public int LineNumber
        {
            get { return this.m_LineNumber; }
            set {
                this.m_LineNumber = value;
                OnPropertyChanged("LineNumber");
            }
        }
        private string m_Status;
        public string Status
        {
            get { return this.m_Status; }
            set {
                this.m_Status = value;
                OnPropertyChanged("Status");
            }
        }
        private string m_ProgressStatus;
        public string ProgressStatus
        {
            get { return this.m_ProgressStatus; }
            set {
                this.m_ProgressStatus = value;
                OnPropertyChanged("ProgressStatus");
            }
        }
        /// <summary>
        /// TechnicianID and TechnicianUserName are stored separately; changing the ID does not
        /// refresh the name, and each raises its own notification.
        /// </summary>
        private int m_TechnicianID;
        public int TechnicianID
        {
            get { return this.m_TechnicianID; }
            set {
                this.m_TechnicianID = value;
                OnPropertyChanged("TechnicianID");
            }
        }
        private int m_CreatingUserID;
        public int CreatingUserID
        {
            get { return this.m_CreatingUserID; }
            set {
                this.m_CreatingUserID = value;
                OnPropertyChanged("CreatingUserID");
            }
        }
        private int m_ItemID;
        public int ItemID
        {
            get { return this.m_ItemID; }
            set {
                this.m_ItemID = value;
                OnPropertyChanged("ItemID");
            }
        }
        private int m_ServiceTypeID;
        public int ServiceTypeID
        {
            get { return this.m_ServiceTypeID; }
            set {
                this.m_ServiceTypeID = value;
                OnPropertyChanged("ServiceTypeID");
            }
        }
        /// <summary>
        /// A bool that starts false, so an instance that never had this set reads as a non-manual
        /// service type.
        /// </summary>
        private bool m_ManualServiceType;
        public bool ManualServiceType
        {
            get { return this.m_ManualServiceType; }
            set {
                this.m_ManualServiceType = value;
                OnPropertyChanged("ManualServiceType");
            }
        }
        private DateTime? m_CreatedTime;
        public DateTime? CreatedTime
        {
            get { return this.m_CreatedTime; }
            set {
                this.m_CreatedTime = value;
                OnPropertyChanged("CreatedTime");
            }
        }
        private DateTime? m_CreatedTimeLocal;
        public DateTime? CreatedTimeLocal
        {
            get { return this.m_CreatedTimeLocal; }
            set {
                this.m_CreatedTimeLocal = value;
                OnPropertyChanged("CreatedTimeLocal");
            }
        }
        private int m_SoftwareID;
        public int SoftwareID
        {
            get { return this.m_SoftwareID; }
            set {
                this.m_SoftwareID = value;
                OnPropertyChanged("SoftwareID");
            }
        }
        private string m_BillableReason;
        public string BillableReason
        {
            get { return this.m_BillableReason; }
            set {
                this.m_BillableReason = value;
                OnPropertyChanged("BillableReason");
            }
        }
        private string m_ScopeApplicability;
        public string ScopeApplicability
        {
            get { return this.m_ScopeApplicability; }
            set {
                this.m_ScopeApplicability = value;
                OnPropertyChanged("ScopeApplicability");
            }
        }
        /// <summary>
        /// SCMajorID and SCMinorID sit alongside SCMajorDescription and SCMinorDescription, set
        /// independently; this type does not check that a minor belongs to its major.
        /// </summary>
        private int m_SCMajorID;
        public int SCMajorID
        {
            get { return this.m_SCMajorID; }
            set {
                this.m_SCMajorID = value;
                OnPropertyChanged("SCMajorID");
            }
        }
        private int m_SCMinorID;
        public int SCMinorID
        {
            get { return this.m_SCMinorID; }
            set {
                this.m_SCMinorID = value;
                OnPropertyChanged("SCMinorID");
            }
        }
        private int m_BarrierCodeID;
        public int BarrierCodeID
        {
            get { return this.m_BarrierCodeID; }
            set {
                this.m_BarrierCodeID = value;
                OnPropertyChanged("BarrierCodeID");
            }
        }
        /// <summary>
        /// The timeline fields come in plain and Local pairs (Dispatch, Arrival, Complete), each
        /// nullable and set on its own, with no ordering check such as dispatch coming before
        /// arrival.
        /// </summary>
        private DateTime? m_DispatchTime;
        public DateTime? DispatchTime
        {
            get { return this.m_DispatchTime; }
            set {
                this.m_DispatchTime = value;
                OnPropertyChanged("DispatchTime");
            }
        }
        private DateTime? m_DispatchTimeLocal;
        public DateTime? DispatchTimeLocal
        {
            get { return this.m_DispatchTimeLocal; }
            set {
                this.m_DispatchTimeLocal = value;
                OnPropertyChanged("DispatchTimeLocal");
            }
        }
        private DateTime? m_ArrivalTime;
        public DateTime? ArrivalTime
        {
            get { return this.m_ArrivalTime; }
            set {
                this.m_ArrivalTime = value;
                OnPropertyChanged("ArrivalTime");
            }
        }
        private DateTime? m_ArrivalTimeLocal;
        public DateTime? ArrivalTimeLocal
        {
            get { return this.m_ArrivalTimeLocal; }
            set {
                this.m_ArrivalTimeLocal = value;
                OnPropertyChanged("ArrivalTimeLocal");
            }
        }
        private DateTime? m_CompleteTime;
        public DateTime? CompleteTime
        {
            get { return this.m_CompleteTime; }
            set {
                this.m_CompleteTime = value;
                OnPropertyChanged("CompleteTime");
            }
        }
        private DateTime? m_CompleteTimeLocal;
        public DateTime? CompleteTimeLocal
        {
            get { return this.m_CompleteTimeLocal; }
            set {
                this.m_CompleteTimeLocal = value;
                OnPropertyChanged("CompleteTimeLocal");
            }
        }
        /// <summary>
        /// A double, so fractional values are kept; the unit is not fixed by this type and no
        /// rounding is applied.
        /// </summary>
        private double m_ReturnTravel;
        public double ReturnTravel
        {
            get { return this.m_ReturnTravel; }
            set {
                this.m_ReturnTravel = value;
                OnPropertyChanged("ReturnTravel");
            }
        }
        private int m_ClosingRemarkID;
        public int ClosingRemarkID
        {
            get { return this.m_ClosingRemarkID; }
            set {
                this.m_ClosingRemarkID = value;
                OnPropertyChanged("ClosingRemarkID");
            }
        }
        private int m_ContractID;
        public int ContractID
        {
            get { return this.m_ContractID; }
            set {
                this.m_ContractID = value;
                OnPropertyChanged("ContractID");
            }
        }
        private int m_ContractItemID;
        public int ContractItemID
        {
            get { return this.m_ContractItemID; }
            set {
                this.m_ContractItemID = value;
                OnPropertyChanged("ContractItemID");
            }
        }
        private string m_HardwareOrSoftware;
        public string HardwareOrSoftware
        {
            get { return this.m_HardwareOrSoftware; }
            set {
                this.m_HardwareOrSoftware = value;
                OnPropertyChanged("HardwareOrSoftware");
            }
        }
        /// <summary>
        /// Defaults to false; it raises PropertyChanged like every other setter.
        /// </summary>
        private bool m_TechRequestedOwnership;
        public bool TechRequestedOwnership
        {
            get { return this.m_TechRequestedOwnership; }
            set {
                this.m_TechRequestedOwnership = value;
                OnPropertyChanged("TechRequestedOwnership");
            }
        }
        private int m_DelayedAssignmentID;
        public int DelayedAssignmentID
        {
            get { return this.m_DelayedAssignmentID; }
            set {
                this.m_DelayedAssignmentID = value;
                OnPropertyChanged("DelayedAssignmentID");
            }
        }
        private int m_ServiceTaskID;
        public int ServiceTaskID
        {
            get { return this.m_ServiceTaskID; }
            set {
                this.m_ServiceTaskID = value;
                OnPropertyChanged("ServiceTaskID");
            }
        }
        private string m_ServiceTaskMemo;
        public string ServiceTaskMemo
        {
            get { return this.m_ServiceTaskMemo; }
            set {
                this.m_ServiceTaskMemo = value;
                OnPropertyChanged("ServiceTaskMemo");
            }
        }
        /// <summary>
        /// This and the following name and description strings repeat lookup text next to the
        /// matching ID fields, so a view can show them without a second query; they are not derived
        /// from the IDs here.
        /// </summary>
        private string m_TechnicianUserName;
        public string TechnicianUserName
        {
            get { return this.m_TechnicianUserName; }
            set {
                this.m_TechnicianUserName = value;
                OnPropertyChanged("TechnicianUserName");
            }
        }
        private string m_CreatingUserName;
        public string CreatingUserName
        {
            get { return this.m_CreatingUserName; }
            set {
                this.m_CreatingUserName = value;
                OnPropertyChanged("CreatingUserName");
            }
        }
        private string m_ItemName;
        public string ItemName
        {
            get { return this.m_ItemName; }
            set {
                this.m_ItemName = value;
                OnPropertyChanged("ItemName");
            }
        }
        private string m_SoftwareName;
        public string SoftwareName
        {
            get { return this.m_SoftwareName; }
            set {
                this.m_SoftwareName = value;
                OnPropertyChanged("SoftwareName");
            }
        }
        private string m_SCMajorDescription;
        public string SCMajorDescription
        {
            get { return this.m_SCMajorDescription; }
            set {
                this.m_SCMajorDescription = value;
                OnPropertyChanged("SCMajorDescription");
            }
        }
        private string m_SCMinorDescription;
        public string SCMinorDescription
        {
            get { return this.m_SCMinorDescription; }
            set {
                this.m_SCMinorDescription = value;
                OnPropertyChanged("SCMinorDescription");
            }
        }
        /// <summary>
        /// BarrierDescription pairs with BarrierCodeID; like the other pairs, the two are set and
        /// notified separately.
        /// </summary>
        private string m_BarrierDescription;
        public string BarrierDescription
        {
            get { return this.m_BarrierDescription; }
            set {
                this.m_BarrierDescription = value;
                OnPropertyChanged("BarrierDescription");
            }
        }
        #endregion        
    }
}
