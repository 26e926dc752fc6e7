/*
 * Holds a flat record of values (integer and string identifiers, status and descriptive strings,
 * flags, nullable times, a double and location and contact text) as properties that raise
 * PropertyChanged whenever one is assigned, so anything bound to the object can refresh. Each
 * property is backed by its own private field. Its setter stores the value first and then calls
 * OnPropertyChanged with the property's name as a string literal, which raises the event only when
 * a handler is attached. No setter validates input, compares the old and new value, or touches any
 * other property. So related values, such as an ID and its matching code, name or description, or
 * a time and its Local-suffixed counterpart, change only when the caller sets each one.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// There is no constructor and every property has the same field-plus-notifying-setter shape. A
    /// new instance therefore starts with ints at 0, bools false, the double at 0, and strings and
    /// nullable times null, until a caller assigns them.
    /// </summary>
    public class vWorkOrderLine : INotifyPropertyChanged
    {
        private int m_WorkOrderID;
        /// <summary>
        /// Raised synchronously from OnPropertyChanged after a setter has already stored its value.
        /// If a handler throws, the new value stays in the field and the exception comes out of the
        /// setter call.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected and virtual, so a subclass can override it to filter, log or add
        /// notifications. Every setter in the class routes through it with a literal name that must
        /// match its property's name exactly, or name-keyed bindings will not react.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event field is null, so this check skips raising instead of
            // throwing a NullReferenceException.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// An int, so an unassigned record reads 0 here and in the other int ID properties. Nothing
        /// in the class tells 0 apart from a real identifier.
        /// </summary>
        public int WorkOrderID
        {
            get { return m_WorkOrderID; }
            // Assigning before notifying means a handler that reads WorkOrderID sees the new
            // value. Setting the same value again still raises the event because nothing compares
            // old and new. Every setter below follows this pattern.
            set { m_WorkOrderID = value; OnPropertyChanged("WorkOrderID"); }
        }

        /// <summary>
        /// Stored apart from WorkOrderID. No pairing of the two is enforced here, and zero or
        /// negative values are accepted as given.
        /// </summary>
        private int m_LineNumber;
        public int LineNumber
        {
            get { return m_LineNumber; }
            set { m_LineNumber = value; OnPropertyChanged("LineNumber"); }
        }

        private string m_Status;
        /// <summary>
        /// Free text with no list of allowed values. Status, ProgressStatus and WOStatus are three
        /// separate fields, and setting one never changes the others.
        /// </summary>
        public string Status
        {
            get { return m_Status; }
            set { m_Status = value; OnPropertyChanged("Status"); }
        }

        private string m_ProgressStatus;
        public string ProgressStatus
        {
            get { return m_ProgressStatus; }
            set { m_ProgressStatus = value; OnPropertyChanged("ProgressStatus"); }
        }

        /// <summary>
        /// Only the number is kept here. TechnicianUserName and TechnicianCellPhone are separate
        /// fields that stay unchanged when this ID is reassigned, so the caller keeps them
        /// consistent.
        /// </summary>
        private int m_TechnicianID;
        public int TechnicianID
        {
            get { return m_TechnicianID; }
            set { m_TechnicianID = value; OnPropertyChanged("TechnicianID"); }
        }

        private int m_CreatingUserID;
        public int CreatingUserID
        {
            get { return m_CreatingUserID; }
            set { m_CreatingUserID = value; OnPropertyChanged("CreatingUserID"); }
        }

        private int m_ItemID;
        public int ItemID
        {
            get { return m_ItemID; }
            set { m_ItemID = value; OnPropertyChanged("ItemID"); }
        }

        /// <summary>
        /// ServiceTypeID and ManualServiceType are independent. Assigning one does not set or clear
        /// the other.
        /// </summary>
        private int m_ServiceTypeID;
        public int ServiceTypeID
        {
            get { return m_ServiceTypeID; }
            set { m_ServiceTypeID = value; OnPropertyChanged("ServiceTypeID"); }
        }

        private bool m_ManualServiceType;
        public bool ManualServiceType
        {
            get { return m_ManualServiceType; }
            set { m_ManualServiceType = value; OnPropertyChanged("ManualServiceType"); }
        }

        /// <summary>
        /// Nullable, so it stays null until assigned. CreatedTime and CreatedTimeLocal are separate
        /// fields with no conversion between them, so setting one leaves the other as it was. The
        /// same holds for each Time/TimeLocal pair further down.
        /// </summary>
        private DateTime? m_CreatedTime;
        public DateTime? CreatedTime
        {
            get { return m_CreatedTime; }
            set { m_CreatedTime = value; OnPropertyChanged("CreatedTime"); }
        }

        /// <summary>
        /// Stores whatever DateTime the caller supplies, including its Kind. The class neither
        /// reads nor adjusts Kind.
        /// </summary>
        private DateTime? m_CreatedTimeLocal;
        public DateTime? CreatedTimeLocal
        {
            get { return m_CreatedTimeLocal; }
            set { m_CreatedTimeLocal = value; OnPropertyChanged("CreatedTimeLocal"); }
        }

        /// <summary>
        /// SoftwareID, SoftwareName, ItemID and ItemName are stored independently. Nothing here
        /// looks up a name from an ID.
        /// </summary>
        private int m_SoftwareID;
        public int SoftwareID
        {
            get { return m_SoftwareID; }
            set { m_SoftwareID = value; OnPropertyChanged("SoftwareID"); }
        }

        private string m_BillableReason;
        public string BillableReason
        {
            get { return m_BillableReason; }
            set { m_BillableReason = value; OnPropertyChanged("BillableReason"); }
        }

        private string m_ScopeApplicability;
        public string ScopeApplicability
        {
            get { return m_ScopeApplicability; }
            set { m_ScopeApplicability = value; OnPropertyChanged("ScopeApplicability"); }
        }

        /// <summary>
        /// The ID, SCMajorCode and SCMajorDescription for this value are three separate properties,
        /// and changing the ID does not refresh or clear the other two. SCMinor and the BarrierCode
        /// trio behave the same way.
        /// </summary>
        private int m_SCMajorID;
        public int SCMajorID
        {
            get { return m_SCMajorID; }
            set { m_SCMajorID = value; OnPropertyChanged("SCMajorID"); }
        }

        private int m_SCMinorID;
        public int SCMinorID
        {
            get { return m_SCMinorID; }
            set { m_SCMinorID = value; OnPropertyChanged("SCMinorID"); }
        }

        private int m_BarrierCodeID;
        public int BarrierCodeID
        {
            get { return m_BarrierCodeID; }
            set { m_BarrierCodeID = value; OnPropertyChanged("BarrierCodeID"); }
        }

        /// <summary>
        /// Nothing here orders DispatchTime, ArrivalTime, CompleteTime and ResolveTime against each
        /// other or against CreatedTime. Any combination, including a later step earlier than an
        /// earlier one, is stored as given.
        /// </summary>
        private DateTime? m_DispatchTime;
        public DateTime? DispatchTime
        {
            get { return m_DispatchTime; }
            set { m_DispatchTime = value; OnPropertyChanged("DispatchTime"); }
        }

        private DateTime? m_DispatchTimeLocal;
        public DateTime? DispatchTimeLocal
        {
            get { return m_DispatchTimeLocal; }
            set { m_DispatchTimeLocal = value; OnPropertyChanged("DispatchTimeLocal"); }
        }

        private DateTime? m_ArrivalTime;
        public DateTime? ArrivalTime
        {
            get { return m_ArrivalTime; }
            set { m_ArrivalTime = value; OnPropertyChanged("ArrivalTime"); }
        }

        private DateTime? m_ArrivalTimeLocal;
        public DateTime? ArrivalTimeLocal
        {
            get { return m_ArrivalTimeLocal; }
            set { m_ArrivalTimeLocal = value; OnPropertyChanged("ArrivalTimeLocal"); }
        }

        private DateTime? m_CompleteTime;
        public DateTime? CompleteTime
        {
            get { return m_CompleteTime; }
            set { m_CompleteTime = value; OnPropertyChanged("CompleteTime"); }
        }

        private DateTime? m_CompleteTimeLocal;
        public DateTime? CompleteTimeLocal
        {
            get { return m_CompleteTimeLocal; }
            set { m_CompleteTimeLocal = value; OnPropertyChanged("CompleteTimeLocal"); }
        }

        /// <summary>
        /// A double with no unit or range applied. Negative, NaN or infinite values are stored as
        /// given, and because the setter always raises the event, assigning NaN twice notifies
        /// twice.
        /// </summary>
        private double m_ReturnTravel;
        public double ReturnTravel
        {
            get { return m_ReturnTravel; }
            set { m_ReturnTravel = value; OnPropertyChanged("ReturnTravel"); }
        }

        /// <summary>
        /// Like the other int references here, it is only a number. The class holds no remark text
        /// or lookup for it.
        /// </summary>
        private int m_ClosingRemarkID;
        public int ClosingRemarkID
        {
            get { return m_ClosingRemarkID; }
            set { m_ClosingRemarkID = value; OnPropertyChanged("ClosingRemarkID"); }
        }

        /// <summary>
        /// ContractID and ContractItemID are kept in separate fields with no check that one belongs
        /// to the other.
        /// </summary>
        private int m_ContractID;
        public int ContractID
        {
            get { return m_ContractID; }
            set { m_ContractID = value; OnPropertyChanged("ContractID"); }
        }

        private int m_ContractItemID;
        public int ContractItemID
        {
            get { return m_ContractItemID; }
            set { m_ContractItemID = value; OnPropertyChanged("ContractItemID"); }
        }

        /// <summary>
        /// A string rather than a bool or enum, so any text, including empty or null, is accepted.
        /// Nothing ties its value to ItemID or SoftwareID.
        /// </summary>
        private string m_HardwareOrSoftware;
        public string HardwareOrSoftware
        {
            get { return m_HardwareOrSoftware; }
            set { m_HardwareOrSoftware = value; OnPropertyChanged("HardwareOrSoftware"); }
        }

        /// <summary>
        /// Defaults to false. The class computes nothing from it and does not link it to
        /// TechnicianID.
        /// </summary>
        private bool m_TechRequestedOwnership;
        public bool TechRequestedOwnership
        {
            get { return m_TechRequestedOwnership; }
            set { m_TechRequestedOwnership = value; OnPropertyChanged("TechRequestedOwnership"); }
        }

        private int m_DelayedAssignmentID;
        public int DelayedAssignmentID
        {
            get { return m_DelayedAssignmentID; }
            set { m_DelayedAssignmentID = value; OnPropertyChanged("DelayedAssignmentID"); }
        }

        private int m_ServiceTaskID;
        public int ServiceTaskID
        {
            get { return m_ServiceTaskID; }
            set { m_ServiceTaskID = value; OnPropertyChanged("ServiceTaskID"); }
        }

        private string m_ServiceTaskMemo;
        public string ServiceTaskMemo
        {
            get { return m_ServiceTaskMemo; }
            set { m_ServiceTaskMemo = value; OnPropertyChanged("ServiceTaskMemo"); }
        }

        private string m_TechnicianUserName;
        public string TechnicianUserName
        {
            get { return m_TechnicianUserName; }
            set { m_TechnicianUserName = value; OnPropertyChanged("TechnicianUserName"); }
        }

        private string m_TechnicianCellPhone;
        public string TechnicianCellPhone
        {
            get { return m_TechnicianCellPhone; }
            set { m_TechnicianCellPhone = value; OnPropertyChanged("TechnicianCellPhone"); }
        }

        /// <summary>
        /// Carried beside CreatingUserID but never derived from it. Reassigning the ID leaves this
        /// name as it was.
        /// </summary>
        private string m_CreatingUserName;
        public string CreatingUserName
        {
            get { return m_CreatingUserName; }
            set { m_CreatingUserName = value; OnPropertyChanged("CreatingUserName"); }
        }

        private string m_SCMinorDescription;
        public string SCMinorDescription
        {
            get { return m_SCMinorDescription; }
            set { m_SCMinorDescription = value; OnPropertyChanged("SCMinorDescription"); }
        }

        private string m_SCMajorDescription;
        public string SCMajorDescription
        {
            get { return m_SCMajorDescription; }
            set { m_SCMajorDescription = value; OnPropertyChanged("SCMajorDescription"); }
        }

        private string m_BarrierDescription;
        public string BarrierDescription
        {
            get { return m_BarrierDescription; }
            set { m_BarrierDescription = value; OnPropertyChanged("BarrierDescription"); }
        }

        /// <summary>
        /// The store name, address parts and phone that follow are plain strings stored beside this
        /// ID. Each one changes only through its own setter.
        /// </summary>
        private int m_StoreID;
        public int StoreID
        {
            get { return m_StoreID; }
            set { m_StoreID = value; OnPropertyChanged("StoreID"); }
        }

        private string m_StoreName;
        public string StoreName
        {
            get { return m_StoreName; }
            set { m_StoreName = value; OnPropertyChanged("StoreName"); }
        }

        private string m_Address;
        public string Address
        {
            get { return m_Address; }
            set { m_Address = value; OnPropertyChanged("Address"); }
        }

        private string m_City;
        public string City
        {
            get { return m_City; }
            set { m_City = value; OnPropertyChanged("City"); }
        }

        private string m_Province;
        public string Province
        {
            get { return m_Province; }
            set { m_Province = value; OnPropertyChanged("Province"); }
        }

        private string m_Country;
        public string Country
        {
            get { return m_Country; }
            set { m_Country = value; OnPropertyChanged("Country"); }
        }

        private string m_Postal;
        public string Postal
        {
            get { return m_Postal; }
            set { m_Postal = value; OnPropertyChanged("Postal"); }
        }

        private string m_Phone;
        public string Phone
        {
            get { return m_Phone; }
            set { m_Phone = value; OnPropertyChanged("Phone"); }
        }

        /// <summary>
        /// Separate from Status on this object. The notification name is "WOStatus" with capital O,
        /// which differs from the "WoStatus" used by vWorkorderLineActionInfo, so name-keyed
        /// listeners must use each class's own casing.
        /// </summary>
        private string m_WOStatus;
        public string WOStatus
        {
            get { return m_WOStatus; }
            set { m_WOStatus = value; OnPropertyChanged("WOStatus"); }
        }

        /// <summary>
        /// AccountNumber and ChargeAccountNumber are distinct fields. Neither defaults to or copies
        /// the other.
        /// </summary>
        private string m_AccountNumber;
        public string AccountNumber
        {
            get { return m_AccountNumber; }
            set { m_AccountNumber = value; OnPropertyChanged("AccountNumber"); }
        }

        private string m_BizName;
        public string BizName
        {
            get { return m_BizName; }
            set { m_BizName = value; OnPropertyChanged("BizName"); }
        }

        /// <summary>
        /// SlaZoneID and SlaID are independent ints with no consistency check between them.
        /// </summary>
        private int m_SlaZoneID;
        public int SlaZoneID
        {
            get { return m_SlaZoneID; }
            set { m_SlaZoneID = value; OnPropertyChanged("SlaZoneID"); }
        }

        private int m_SlaID;
        public int SlaID
        {
            get { return m_SlaID; }
            set { m_SlaID = value; OnPropertyChanged("SlaID"); }
        }

        /// <summary>
        /// Unlike the other ...ID properties this one is a string. It defaults to null rather than
        /// 0 and can hold non-numeric text.
        /// </summary>
        private string m_SiteID;
        public string SiteID
        {
            get { return m_SiteID; }
            set { m_SiteID = value; OnPropertyChanged("SiteID"); }
        }

        private int m_CustomerID;
        public int CustomerID
        {
            get { return m_CustomerID; }
            set { m_CustomerID = value; OnPropertyChanged("CustomerID"); }
        }

        private string m_SCMinorCode;
        public string SCMinorCode
        {
            get { return m_SCMinorCode; }
            set { m_SCMinorCode = value; OnPropertyChanged("SCMinorCode"); }
        }

        private string m_SCMajorCode;
        public string SCMajorCode
        {
            get { return m_SCMajorCode; }
            set { m_SCMajorCode = value; OnPropertyChanged("SCMajorCode"); }
        }

        private string m_BarrierCode;
        public string BarrierCode
        {
            get { return m_BarrierCode; }
            set { m_BarrierCode = value; OnPropertyChanged("BarrierCode"); }
        }

        private string m_ItemName;
        public string ItemName
        {
            get { return m_ItemName; }
            set { m_ItemName = value; OnPropertyChanged("ItemName"); }
        }

        private string m_SoftwareName;
        public string SoftwareName
        {
            get { return m_SoftwareName; }
            set { m_SoftwareName = value; OnPropertyChanged("SoftwareName"); }
        }

        private string m_ProblemDescription;
        public string ProblemDescription
        {
            get { return m_ProblemDescription; }
            set { m_ProblemDescription = value; OnPropertyChanged("ProblemDescription"); }
        }

        /// <summary>
        /// Kept in its own field, so assigning Severity later never overwrites it. Both are
        /// unrestricted ints, so any value, including 0 or a negative, is accepted.
        /// </summary>
        private int m_InitialSeverity;
        public int InitialSeverity
        {
            get { return m_InitialSeverity; }
            set { m_InitialSeverity = value; OnPropertyChanged("InitialSeverity"); }
        }

        private int m_Severity;
        public int Severity
        {
            get { return m_Severity; }
            set { m_Severity = value; OnPropertyChanged("Severity"); }
        }

        private string m_Suite;
        public string Suite
        {
            get { return m_Suite; }
            set { m_Suite = value; OnPropertyChanged("Suite"); }
        }

        private string m_Contact;
        public string Contact
        {
            get { return m_Contact; }
            set { m_Contact = value; OnPropertyChanged("Contact"); }
        }

        private int m_ProblemID;
        public int ProblemID
        {
            get { return m_ProblemID; }
            set { m_ProblemID = value; OnPropertyChanged("ProblemID"); }
        }

        /// <summary>
        /// Nullable like the other times, so null means never assigned. Eta and EtaLocal are not
        /// compared with DispatchTime or ArrivalTime.
        /// </summary>
        private DateTime? m_Eta;
        public DateTime? Eta
        {
            get { return m_Eta; }
            set { m_Eta = value; OnPropertyChanged("Eta"); }
        }

        private DateTime? m_EtaLocal;
        public DateTime? EtaLocal
        {
            get { return m_EtaLocal; }
            set { m_EtaLocal = value; OnPropertyChanged("EtaLocal"); }
        }

        private DateTime? m_ResolveTime;
        public DateTime? ResolveTime
        {
            get { return m_ResolveTime; }
            set { m_ResolveTime = value; OnPropertyChanged("ResolveTime"); }
        }

        private DateTime? m_ResolveTimeLocal;
        public DateTime? ResolveTimeLocal
        {
            get { return m_ResolveTimeLocal; }
            set { m_ResolveTimeLocal = value; OnPropertyChanged("ResolveTimeLocal"); }
        }

        /// <summary>
        /// Defaults to false, and nothing in the class sets or reads it apart from its own
        /// accessors.
        /// </summary>
        private bool m_Runnable;
        public bool Runnable
        {
            get { return m_Runnable; }
            set { m_Runnable = value; OnPropertyChanged("Runnable"); }
        }

        private string m_ChargeAccountNumber;
        public string ChargeAccountNumber
        {
            get { return m_ChargeAccountNumber; }
            set { m_ChargeAccountNumber = value; OnPropertyChanged("ChargeAccountNumber"); }
        }

        /// <summary>
        /// A separate field from CreatedTime. The two are never copied into each other, so each
        /// must be assigned on its own.
        /// </summary>
        private DateTime? m_WOCreatedTime;
        public DateTime? WOCreatedTime
        {
            get { return m_WOCreatedTime; }
            set { m_WOCreatedTime = value; OnPropertyChanged("WOCreatedTime"); }
        }

        private DateTime? m_WOCreatedTimeLocal;
        public DateTime? WOCreatedTimeLocal
        {
            get { return m_WOCreatedTimeLocal; }
            set { m_WOCreatedTimeLocal = value; OnPropertyChanged("WOCreatedTimeLocal"); }
        }

        /// <summary>
        /// PrimaryReferenceNumber and SecondaryReferenceNumber are free-form strings that may be
        /// null. No format or uniqueness is checked, and neither falls back to the other.
        /// </summary>
        private string m_PrimaryReferenceNumber;
        public string PrimaryReferenceNumber
        {
            get { return m_PrimaryReferenceNumber; }
            set { m_PrimaryReferenceNumber = value; OnPropertyChanged("PrimaryReferenceNumber"); }
        }

        private string m_SecondaryReferenceNumber;
        public string SecondaryReferenceNumber
        {
            get { return m_SecondaryReferenceNumber; }
            set { m_SecondaryReferenceNumber = value; OnPropertyChanged("SecondaryReferenceNumber"); }
        }
    }
}
