/*
 * Holds one row of job and work order data: the store and its address, the work order, the job
 * line, the technician, service codes, timestamps, contract references, severity and reference
 * numbers. The row is a plain set of properties that announce their changes. Every property wraps
 * one private field. Its setter assigns the value and then passes the property's name to
 * OnPropertyChanged, which raises PropertyChanged for any subscribed listener. Nothing links the
 * properties: setting one never changes, checks or notifies for another, so related values such as
 * the paired UTC and local times must each be assigned on their own.
 */
using System;

namespace evlalin
{
    public class vJobStatus : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// event that we can connect to if we want to be notified when something changes
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        // creates the event invocator
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // PropertyChanged is null until a handler is attached. Without this check, assigning
            // any property on a fresh, unbound instance would throw a null reference exception.
            if (this.PropertyChanged != null)
            {
                // Only the property name is passed in the event arguments. A listener must read
                // the property back to get its new value.
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

		/// <summary>
		/// No constructor is defined. Each ID, LineNumber and Severity starts at 0,
		/// ManualServiceType and TechRequestedOwnership start false, and the strings start null, so
		/// a 0 ID cannot be told apart from one that was never set.
		/// </summary>
		private int m_StoreID;
		private string m_StoreName;
		private string m_Suite;
		private string m_Address;
		private string m_City;
		private string m_Province;
		private string m_WOStatus;
		/// <summary>
		/// Nullable time fields start as null, so a step that has not happened yet, such as a
		/// missing arrival, can be held without a placeholder date.
		/// </summary>
		private DateTime? m_WOCreatedTimeLocal;
		private string m_ProblemDescription;
		private string m_AccountNumber;
		private string m_SiteID;
		private int m_JobID;
		private string m_JobName;
		private int m_WorkOrderID;
		private int m_LineNumber;
		/// <summary>
		/// Status, WOStatus and ProgressStatus are three separate strings with no allowed set of
		/// values. Any text, including null, is accepted.
		/// </summary>
		private string m_Status;
		private string m_ProgressStatus;
		private int m_TechnicianID;
		private int m_CreatingUserID;
		private int m_ItemID;
		private int m_ServiceTypeID;
		private bool m_ManualServiceType;
		private DateTime? m_CreatedTime;
		private DateTime? m_CreatedTimeLocal;
		private int m_SoftwareID;
		private string m_BillableReason;
		private string m_ScopeApplicability;
		private int m_SCMajorID;
		private int m_SCMinorID;
		private int m_BarrierCodeID;
		/// <summary>
		/// Each time is stored twice, as a plain field and as a Local field. The two are
		/// independent: assigning DispatchTime leaves DispatchTimeLocal unchanged, and nothing
		/// converts one into the other.
		/// </summary>
		private DateTime? m_DispatchTime;
		private DateTime? m_DispatchTimeLocal;
		private DateTime? m_ArrivalTime;
		private DateTime? m_ArrivalTimeLocal;
		private DateTime? m_CompleteTime;
		private DateTime? m_CompleteTimeLocal;
		/// <summary>
		/// ReturnTravel is a double, unlike the decimal money fields in the item record. It holds
		/// binary floating point values, so sums of it can show small rounding differences.
		/// </summary>
		private double m_ReturnTravel;
		private int m_ClosingRemarkID;
		private int m_ContractID;
		private int m_ContractItemID;
		private string m_HardwareOrSoftware;
		private bool m_TechRequestedOwnership;
		private int m_DelayedAssignmentID;
		private int m_ServiceTaskID;
		private string m_ServiceTaskMemo;
		private string m_UserName;
		/// <summary>
		/// Severity and InitialSeverity are separate fields. Changing Severity does not touch
		/// InitialSeverity, so the starting value is kept unless it is assigned directly.
		/// </summary>
		private int m_Severity;
		private int m_InitialSeverity;
		private string m_PrimaryReferenceNumber;
		private string m_SecondaryReferenceNumber;

		public int StoreID
		{
			get { return m_StoreID; }
            // The new value is assigned before the notification is raised, so handlers see StoreID
            // already updated. The setter does not compare values, so assigning the same value
            // again still raises an event.
            set
            {
                m_StoreID = value;
                // The string passed here must stay equal to the property name. Listeners that
                // match by name would otherwise miss the change.
                OnPropertyChanged("StoreID");
            }
		}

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

		public string WOStatus
		{
			get { return m_WOStatus; }
            set
            {
                m_WOStatus = value;
                OnPropertyChanged("WOStatus");
            }
		}

		public DateTime? WOCreatedTimeLocal
		{
			get { return m_WOCreatedTimeLocal; }
            set
            {
                m_WOCreatedTimeLocal = value;
                OnPropertyChanged("WOCreatedTimeLocal");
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

		public string AccountNumber
		{
			get { return m_AccountNumber; }
            set
            {
                m_AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
		}

		public string SiteID
		{
			get { return m_SiteID; }
            set
            {
                m_SiteID = value;
                OnPropertyChanged("SiteID");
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

		public string JobName
		{
			get { return m_JobName; }
            set
            {
                m_JobName = value;
                OnPropertyChanged("JobName");
            }
		}

		public int WorkOrderID
		{
			get { return m_WorkOrderID; }
            set
            {
                m_WorkOrderID = value;
                OnPropertyChanged("WorkOrderID");
            }
		}

		public int LineNumber
		{
			get { return m_LineNumber; }
            set
            {
                m_LineNumber = value;
                OnPropertyChanged("LineNumber");
            }
		}

		/// <summary>
		/// Assigning Status raises a notification named "Status" only. Listeners watching WOStatus
		/// or ProgressStatus are not told.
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

		public string ProgressStatus
		{
			get { return m_ProgressStatus; }
            set
            {
                m_ProgressStatus = value;
                OnPropertyChanged("ProgressStatus");
            }
		}

		public int TechnicianID
		{
			get { return m_TechnicianID; }
            set
            {
                m_TechnicianID = value;
                OnPropertyChanged("TechnicianID");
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

		public int ItemID
		{
			get { return m_ItemID; }
            set
            {
                m_ItemID = value;
                OnPropertyChanged("ItemID");
            }
		}

		public int ServiceTypeID
		{
			get { return m_ServiceTypeID; }
            set
            {
                m_ServiceTypeID = value;
                OnPropertyChanged("ServiceTypeID");
            }
		}

		public bool ManualServiceType
		{
			get { return m_ManualServiceType; }
            set
            {
                m_ManualServiceType = value;
                OnPropertyChanged("ManualServiceType");
            }
		}

		/// <summary>
		/// CreatedTime and CreatedTimeLocal follow the same pattern as the other time pairs: each
		/// has its own setter and its own notification.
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

		public int SoftwareID
		{
			get { return m_SoftwareID; }
            set
            {
                m_SoftwareID = value;
                OnPropertyChanged("SoftwareID");
            }
		}

		public string BillableReason
		{
			get { return m_BillableReason; }
            set
            {
                m_BillableReason = value;
                OnPropertyChanged("BillableReason");
            }
		}

		public string ScopeApplicability
		{
			get { return m_ScopeApplicability; }
            set
            {
                m_ScopeApplicability = value;
                OnPropertyChanged("ScopeApplicability");
            }
		}

		/// <summary>
		/// SCMajorID and SCMinorID are stored separately. No check ties the minor value to the
		/// major one.
		/// </summary>
		public int SCMajorID
		{
			get { return m_SCMajorID; }
            set
            {
                m_SCMajorID = value;
                OnPropertyChanged("SCMajorID");
            }
		}

		public int SCMinorID
		{
			get { return m_SCMinorID; }
            set
            {
                m_SCMinorID = value;
                OnPropertyChanged("SCMinorID");
            }
		}

		public int BarrierCodeID
		{
			get { return m_BarrierCodeID; }
            set
            {
                m_BarrierCodeID = value;
                OnPropertyChanged("BarrierCodeID");
            }
		}

		public DateTime? DispatchTime
		{
			get { return m_DispatchTime; }
            set
            {
                m_DispatchTime = value;
                OnPropertyChanged("DispatchTime");
            }
		}

		public DateTime? DispatchTimeLocal
		{
			get { return m_DispatchTimeLocal; }
            set
            {
                m_DispatchTimeLocal = value;
                OnPropertyChanged("DispatchTimeLocal");
            }
		}

		public DateTime? ArrivalTime
		{
			get { return m_ArrivalTime; }
            set
            {
                m_ArrivalTime = value;
                OnPropertyChanged("ArrivalTime");
            }
		}

		public DateTime? ArrivalTimeLocal
		{
			get { return m_ArrivalTimeLocal; }
            set
            {
                m_ArrivalTimeLocal = value;
                OnPropertyChanged("ArrivalTimeLocal");
            }
		}

		public DateTime? CompleteTime
		{
			get { return m_CompleteTime; }
            set
            {
                m_CompleteTime = value;
                OnPropertyChanged("CompleteTime");
            }
		}

		public DateTime? CompleteTimeLocal
		{
			get { return m_CompleteTimeLocal; }
            set
            {
                m_CompleteTimeLocal = value;
                OnPropertyChanged("CompleteTimeLocal");
            }
		}

		/// <summary>
		/// The setter accepts any double, including negative values and NaN, because no range check
		/// is made here.
		/// </summary>
		public double ReturnTravel
		{
			get { return m_ReturnTravel; }
            set
            {
                m_ReturnTravel = value;
                OnPropertyChanged("ReturnTravel");
            }
		}

		public int ClosingRemarkID
		{
			get { return m_ClosingRemarkID; }
            set
            {
                m_ClosingRemarkID = value;
                OnPropertyChanged("ClosingRemarkID");
            }
		}

		public int ContractID
		{
			get { return m_ContractID; }
            set
            {
                m_ContractID = value;
                OnPropertyChanged("ContractID");
            }
		}

		public int ContractItemID
		{
			get { return m_ContractItemID; }
            set
            {
                m_ContractItemID = value;
                OnPropertyChanged("ContractItemID");
            }
		}

		public string HardwareOrSoftware
		{
			get { return m_HardwareOrSoftware; }
            set
            {
                m_HardwareOrSoftware = value;
                OnPropertyChanged("HardwareOrSoftware");
            }
		}

		/// <summary>
		/// This bool starts false. It becomes true only when a caller assigns it.
		/// </summary>
		public bool TechRequestedOwnership
		{
			get { return m_TechRequestedOwnership; }
            set
            {
                m_TechRequestedOwnership = value;
                OnPropertyChanged("TechRequestedOwnership");
            }
		}

		public int DelayedAssignmentID
		{
			get { return m_DelayedAssignmentID; }
            set
            {
                m_DelayedAssignmentID = value;
                OnPropertyChanged("DelayedAssignmentID");
            }
		}

		public int ServiceTaskID
		{
			get { return m_ServiceTaskID; }
            set
            {
                m_ServiceTaskID = value;
                OnPropertyChanged("ServiceTaskID");
            }
		}

		public string ServiceTaskMemo
		{
			get { return m_ServiceTaskMemo; }
            set
            {
                m_ServiceTaskMemo = value;
                OnPropertyChanged("ServiceTaskMemo");
            }
		}

		public string UserName
		{
			get { return m_UserName; }
            set
            {
                m_UserName = value;
                OnPropertyChanged("UserName");
            }
		}

		/// <summary>
		/// Severity takes any int. No range is enforced, so 0, negative and very large values are
		/// all stored as given.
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

		public int InitialSeverity
		{
			get { return m_InitialSeverity; }
            set
            {
                m_InitialSeverity = value;
                OnPropertyChanged("InitialSeverity");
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

		/// <summary>
		/// The two reference numbers are separate strings. Either one can be null or empty
		/// independently of the other.
		/// </summary>
		public string SecondaryReferenceNumber
		{
			get { return m_SecondaryReferenceNumber; }
            set
            {
                m_SecondaryReferenceNumber = value;
                OnPropertyChanged("SecondaryReferenceNumber");
            }
		}


	}
}
