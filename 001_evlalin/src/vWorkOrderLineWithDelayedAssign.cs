/*
 * Holds a wide set of work-order line values: line and order status, technician and creating user,
 * store address, service codes, barrier, problem, SLA, contract, target and delayed-assignment
 * fields. Each value sits in a backing field behind a property whose setter stores it and then
 * raises PropertyChanged with that property's name. The class has no constructor logic and no
 * derived values, so whoever fills it decides whether related fields agree. Because setters never
 * compare with the old value, filling every property raises one event per assignment, in the order
 * the caller assigns them.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class vWorkOrderLineWithDelayedAssign : INotifyPropertyChanged
	{
		/// <summary>
		/// These fields have no access modifier, so they are private by C# default. Unset ints read
		/// 0, bools false, and strings and DateTime? values null.
		/// </summary>
		int m_WorkOrderID;
		int m_LineNumber;
		string m_Status;
		string m_ProgressStatus;
		int m_TechnicianID;
		int m_CreatingUserID;
		int m_ItemID;
		int m_ServiceTypeID;
		/// <summary>
		/// ManualServiceType defaults to false, and setting ServiceTypeID does not change it.
		/// </summary>
		bool m_ManualServiceType;
		/// <summary>
		/// Each time is stored twice, plain and Local, as separate fields. No conversion or offset
		/// is applied between them, so one of a pair can be null while the other holds a value.
		/// </summary>
		DateTime? m_CreatedTime;
		DateTime? m_CreatedTimeLocal;
		int m_SoftwareID;
		string m_BillableReason;
		string m_ScopeApplicability;
		/// <summary>
		/// SCMajorID, SCMajorCode and SCMajorDescription (and the SCMinor trio) are three separate
		/// fields each; changing the ID does not update or clear the code or the description.
		/// </summary>
		int m_SCMajorID;
		int m_SCMinorID;
		int m_BarrierCodeID;
		DateTime? m_DispatchTime;
		DateTime? m_DispatchTimeLocal;
		DateTime? m_ArrivalTime;
		DateTime? m_ArrivalTimeLocal;
		DateTime? m_CompleteTime;
		DateTime? m_CompleteTimeLocal;
		/// <summary>
		/// ReturnTravel is the only double in the class; every other numeric field is an int.
		/// </summary>
		double m_ReturnTravel;
		int m_ClosingRemarkID;
		int m_ContractID;
		int m_ContractItemID;
		string m_HardwareOrSoftware;
		bool m_TechRequestedOwnership;
		/// <summary>
		/// DelayedAssignmentID and DelayAssignmentTime, declared last, are independent: a nonzero
		/// ID with a null time, or a time with ID 0, is accepted as is.
		/// </summary>
		int m_DelayedAssignmentID;
		int m_ServiceTaskID;
		string m_ServiceTaskMemo;
		string m_TechnicianUserName;
		string m_TechnicianCellPhone;
		string m_CreatingUserName;
		string m_SCMajorDescription;
		string m_SCMinorDescription;
		string m_BarrierDescription;
		int m_StoreID;
		string m_StoreName;
		string m_Address;
		string m_City;
		string m_Province;
		string m_Country;
		string m_Postal;
		string m_Phone;
		/// <summary>
		/// WOStatus is a third status string beside Status and ProgressStatus; no setter reads or
		/// updates another.
		/// </summary>
		string m_WOStatus;
		string m_AccountNumber;
		string m_BizName;
		int m_SlaZoneID;
		int m_SlaID;
		/// <summary>
		/// SiteID is a string while StoreID is an int; both are stored as given, with no parsing.
		/// </summary>
		string m_SiteID;
		int m_CustomerID;
		string m_SCMinorCode;
		string m_SCMajorCode;
		string m_BarrierCode;
		string m_ItemName;
		string m_SoftwareName;
		string m_ProblemDescription;
		/// <summary>
		/// InitialSeverity and Severity are plain ints with no range check, and setting Severity
		/// leaves InitialSeverity as it was.
		/// </summary>
		int m_InitialSeverity;
		int m_Severity;
		string m_Suite;
		string m_Contact;
		int m_ProblemID;
		DateTime? m_Eta;
		DateTime? m_EtaLocal;
		DateTime? m_ResolveTime;
		DateTime? m_ResolveTimeLocal;
		/// <summary>
		/// Runnable is stored, not computed from other fields, so it reads false until something
		/// assigns it.
		/// </summary>
		bool m_Runnable;
		string m_ChargeAccountNumber;
		/// <summary>
		/// TargetType and TargetID pair up only by naming; nothing requires a TargetID when
		/// TargetType is set, or the reverse.
		/// </summary>
		string m_TargetType;
		int m_TargetID;
		DateTime? m_DelayAssignmentTime;

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Invokes handlers only when at least one is subscribed; it is virtual so a subclass can
		/// see every assignment in one place.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		public int WorkOrderID
		{
			get { return m_WorkOrderID; }
			set
			{
				m_WorkOrderID = value;
				// Raised after the field store, so a handler that reads WorkOrderID gets the new
				// value. The literal must match the property name for listeners that look
				// properties up by name.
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

		public DateTime? CreatedTime
		{
			get { return m_CreatedTime; }
			set
			{
				m_CreatedTime = value;
				// CreatedTime and CreatedTimeLocal each raise their own event, so setting both
				// gives two notifications in the order they are assigned.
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
				// BarrierCodeID is stored apart from BarrierCode and BarrierDescription further
				// down; a caller that changes the barrier has to set all three to keep them
				// consistent.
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

		public bool TechRequestedOwnership
		{
			get { return m_TechRequestedOwnership; }
			set
			{
				m_TechRequestedOwnership = value;
				// TechRequestedOwnership is a stored flag only; setting it does not alter
				// TechnicianID or TechnicianUserName.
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

		public string TechnicianUserName
		{
			get { return m_TechnicianUserName; }
			set
			{
				m_TechnicianUserName = value;
				OnPropertyChanged("TechnicianUserName");
			}
		}

		public string TechnicianCellPhone
		{
			get { return m_TechnicianCellPhone; }
			set
			{
				m_TechnicianCellPhone = value;
				OnPropertyChanged("TechnicianCellPhone");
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

		public string SCMajorDescription
		{
			get { return m_SCMajorDescription; }
			set
			{
				m_SCMajorDescription = value;
				OnPropertyChanged("SCMajorDescription");
			}
		}

		public string SCMinorDescription
		{
			get { return m_SCMinorDescription; }
			set
			{
				m_SCMinorDescription = value;
				OnPropertyChanged("SCMinorDescription");
			}
		}

		public string BarrierDescription
		{
			get { return m_BarrierDescription; }
			set
			{
				m_BarrierDescription = value;
				OnPropertyChanged("BarrierDescription");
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

		public string StoreName
		{
			get { return m_StoreName; }
			set
			{
				m_StoreName = value;
				OnPropertyChanged("StoreName");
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

		public string WOStatus
		{
			get { return m_WOStatus; }
			set
			{
				m_WOStatus = value;
				OnPropertyChanged("WOStatus");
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

		public string BizName
		{
			get { return m_BizName; }
			set
			{
				m_BizName = value;
				OnPropertyChanged("BizName");
			}
		}

		public int SlaZoneID
		{
			get { return m_SlaZoneID; }
			set
			{
				m_SlaZoneID = value;
				// SlaZoneID and SlaID default to 0, and a 0 read here cannot be told apart from a
				// 0 that was explicitly assigned.
				OnPropertyChanged("SlaZoneID");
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

		public string SCMinorCode
		{
			get { return m_SCMinorCode; }
			set
			{
				m_SCMinorCode = value;
				OnPropertyChanged("SCMinorCode");
			}
		}

		public string SCMajorCode
		{
			get { return m_SCMajorCode; }
			set
			{
				m_SCMajorCode = value;
				OnPropertyChanged("SCMajorCode");
			}
		}

		public string BarrierCode
		{
			get { return m_BarrierCode; }
			set
			{
				m_BarrierCode = value;
				OnPropertyChanged("BarrierCode");
			}
		}

		public string ItemName
		{
			get { return m_ItemName; }
			set
			{
				m_ItemName = value;
				OnPropertyChanged("ItemName");
			}
		}

		public string SoftwareName
		{
			get { return m_SoftwareName; }
			set
			{
				m_SoftwareName = value;
				OnPropertyChanged("SoftwareName");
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

		public int InitialSeverity
		{
			get { return m_InitialSeverity; }
			set
			{
				m_InitialSeverity = value;
				OnPropertyChanged("InitialSeverity");
			}
		}

		public int Severity
		{
			get { return m_Severity; }
			set
			{
				m_Severity = value;
				OnPropertyChanged("Severity");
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

		public string Contact
		{
			get { return m_Contact; }
			set
			{
				m_Contact = value;
				OnPropertyChanged("Contact");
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

		public DateTime? Eta
		{
			get { return m_Eta; }
			set
			{
				m_Eta = value;
				// Eta and EtaLocal follow the same rule as the other time pairs: each is null
				// until set, with no conversion between them.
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

		public bool Runnable
		{
			get { return m_Runnable; }
			set
			{
				m_Runnable = value;
				// Assigning false over false still raises Runnable, since no setter checks for
				// equality.
				OnPropertyChanged("Runnable");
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

		public string TargetType
		{
			get { return m_TargetType; }
			set
			{
				m_TargetType = value;
				OnPropertyChanged("TargetType");
			}
		}

		public int TargetID
		{
			get { return m_TargetID; }
			set
			{
				m_TargetID = value;
				OnPropertyChanged("TargetID");
			}
		}

		public DateTime? DelayAssignmentTime
		{
			get { return m_DelayAssignmentTime; }
			set
			{
				m_DelayAssignmentTime = value;
				// Because this time is nullable, it can stay null while DelayedAssignmentID holds
				// a value.
				OnPropertyChanged("DelayAssignmentTime");
			}
		}

	}
}
