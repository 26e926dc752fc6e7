/*
 * Holds one line of a work order as bindable properties: its order number and line number, status,
 * technician, service classification, contract links, and dispatch, arrival and completion times.
 * Each setter stores its value in a backing field and then raises PropertyChanged with the
 * property's own name, so bound views refresh on every assignment, even a repeat of the current
 * value. No value is derived or validated. The owning order is linked only by the WorkOrderID
 * number, not by any object reference.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class vFtfWorkOrderLine : INotifyPropertyChanged
	{
		/// <summary>
		/// WorkOrderID is a plain int, so a line with no order assigned reads 0; nothing checks
		/// that the number refers to an existing order.
		/// </summary>
		private int m_WorkOrderID;

		/// <summary>
		/// LineNumber is stored as given, with no check for uniqueness, sign or sequence.
		/// </summary>
		private int m_LineNumber;

		private string m_Status;

		/// <summary>
		/// ProgressStatus is kept separately from Status, and setting one leaves the other
		/// unchanged.
		/// </summary>
		private string m_ProgressStatus;

		private int m_TechnicianID;

		private int m_CreatingUserID;

		private int m_ItemID;

		private int m_ServiceTypeID;

		/// <summary>
		/// ManualServiceType is an independent flag; assigning ServiceTypeID does not set or clear
		/// it.
		/// </summary>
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
		/// Each time is stored as a plain and a Local value that are set independently. Neither is
		/// converted from the other, and nothing checks that dispatch comes before arrival and
		/// completion.
		/// </summary>
		private DateTime? m_DispatchTime;

		private DateTime? m_DispatchTimeLocal;

		private DateTime? m_ArrivalTime;

		private DateTime? m_ArrivalTimeLocal;

		private DateTime? m_CompleteTime;

		private DateTime? m_CompleteTimeLocal;

		/// <summary>
		/// ReturnTravel is a double, unlike the decimal money fields on the order, so fractional
		/// values can carry binary rounding; for example, 0.1 + 0.2 is not exactly 0.3.
		/// </summary>
		private double m_ReturnTravel;

		private int m_ClosingRemarkID;

		private int m_ContractID;

		private int m_ContractItemID;

		private string m_HardwareOrSoftware;

		/// <summary>
		/// The bool fields start false and only change when assigned.
		/// </summary>
		private bool m_TechRequestedOwnership;

		private int m_DelayedAssignmentID;

		private int m_ServiceTaskID;

		private string m_ServiceTaskMemo;

		/// <summary>
		/// SoftwareName is stored beside SoftwareID with no link between them, so changing one
		/// leaves the other as it was.
		/// </summary>
		private string m_SoftwareName;

		private string m_TechnicianType;

		public int WorkOrderID
		{
			get
			{
				return m_WorkOrderID;
			}
			// The field is set before the event fires, so a handler reading WorkOrderID sees the
			// new number.
			set
			{
				m_WorkOrderID = value;
				// The literal must equal the property name, because listeners match on it.
				OnPropertyChanged("WorkOrderID");
			}
		}

		public int LineNumber
		{
			get
			{
				return m_LineNumber;
			}
			set
			{
				m_LineNumber = value;
				OnPropertyChanged("LineNumber");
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

		public string ProgressStatus
		{
			get
			{
				return m_ProgressStatus;
			}
			set
			{
				m_ProgressStatus = value;
				OnPropertyChanged("ProgressStatus");
			}
		}

		public int TechnicianID
		{
			get
			{
				return m_TechnicianID;
			}
			set
			{
				m_TechnicianID = value;
				OnPropertyChanged("TechnicianID");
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

		public int ItemID
		{
			get
			{
				return m_ItemID;
			}
			set
			{
				m_ItemID = value;
				OnPropertyChanged("ItemID");
			}
		}

		public int ServiceTypeID
		{
			get
			{
				return m_ServiceTypeID;
			}
			set
			{
				m_ServiceTypeID = value;
				OnPropertyChanged("ServiceTypeID");
			}
		}

		public bool ManualServiceType
		{
			get
			{
				return m_ManualServiceType;
			}
			set
			{
				m_ManualServiceType = value;
				OnPropertyChanged("ManualServiceType");
			}
		}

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

		public int SoftwareID
		{
			get
			{
				return m_SoftwareID;
			}
			set
			{
				m_SoftwareID = value;
				OnPropertyChanged("SoftwareID");
			}
		}

		public string BillableReason
		{
			get
			{
				return m_BillableReason;
			}
			set
			{
				m_BillableReason = value;
				OnPropertyChanged("BillableReason");
			}
		}

		public string ScopeApplicability
		{
			get
			{
				return m_ScopeApplicability;
			}
			set
			{
				m_ScopeApplicability = value;
				OnPropertyChanged("ScopeApplicability");
			}
		}

		public int SCMajorID
		{
			get
			{
				return m_SCMajorID;
			}
			set
			{
				m_SCMajorID = value;
				OnPropertyChanged("SCMajorID");
			}
		}

		public int SCMinorID
		{
			get
			{
				return m_SCMinorID;
			}
			set
			{
				m_SCMinorID = value;
				OnPropertyChanged("SCMinorID");
			}
		}

		public int BarrierCodeID
		{
			get
			{
				return m_BarrierCodeID;
			}
			set
			{
				m_BarrierCodeID = value;
				OnPropertyChanged("BarrierCodeID");
			}
		}

		public DateTime? DispatchTime
		{
			get
			{
				return m_DispatchTime;
			}
			set
			{
				m_DispatchTime = value;
				OnPropertyChanged("DispatchTime");
			}
		}

		public DateTime? DispatchTimeLocal
		{
			get
			{
				return m_DispatchTimeLocal;
			}
			set
			{
				m_DispatchTimeLocal = value;
				OnPropertyChanged("DispatchTimeLocal");
			}
		}

		public DateTime? ArrivalTime
		{
			get
			{
				return m_ArrivalTime;
			}
			set
			{
				m_ArrivalTime = value;
				OnPropertyChanged("ArrivalTime");
			}
		}

		public DateTime? ArrivalTimeLocal
		{
			get
			{
				return m_ArrivalTimeLocal;
			}
			set
			{
				m_ArrivalTimeLocal = value;
				OnPropertyChanged("ArrivalTimeLocal");
			}
		}

		public DateTime? CompleteTime
		{
			get
			{
				return m_CompleteTime;
			}
			set
			{
				m_CompleteTime = value;
				OnPropertyChanged("CompleteTime");
			}
		}

		public DateTime? CompleteTimeLocal
		{
			get
			{
				return m_CompleteTimeLocal;
			}
			set
			{
				m_CompleteTimeLocal = value;
				OnPropertyChanged("CompleteTimeLocal");
			}
		}

		public double ReturnTravel
		{
			get
			{
				return m_ReturnTravel;
			}
			set
			{
				m_ReturnTravel = value;
				OnPropertyChanged("ReturnTravel");
			}
		}

		public int ClosingRemarkID
		{
			get
			{
				return m_ClosingRemarkID;
			}
			set
			{
				m_ClosingRemarkID = value;
				OnPropertyChanged("ClosingRemarkID");
			}
		}

		public int ContractID
		{
			get
			{
				return m_ContractID;
			}
			set
			{
				m_ContractID = value;
				OnPropertyChanged("ContractID");
			}
		}

		public int ContractItemID
		{
			get
			{
				return m_ContractItemID;
			}
			set
			{
				m_ContractItemID = value;
				OnPropertyChanged("ContractItemID");
			}
		}

		public string HardwareOrSoftware
		{
			get
			{
				return m_HardwareOrSoftware;
			}
			set
			{
				m_HardwareOrSoftware = value;
				OnPropertyChanged("HardwareOrSoftware");
			}
		}

		public bool TechRequestedOwnership
		{
			get
			{
				return m_TechRequestedOwnership;
			}
			set
			{
				m_TechRequestedOwnership = value;
				OnPropertyChanged("TechRequestedOwnership");
			}
		}

		public int DelayedAssignmentID
		{
			get
			{
				return m_DelayedAssignmentID;
			}
			set
			{
				m_DelayedAssignmentID = value;
				OnPropertyChanged("DelayedAssignmentID");
			}
		}

		public int ServiceTaskID
		{
			get
			{
				return m_ServiceTaskID;
			}
			set
			{
				m_ServiceTaskID = value;
				OnPropertyChanged("ServiceTaskID");
			}
		}

		public string ServiceTaskMemo
		{
			get
			{
				return m_ServiceTaskMemo;
			}
			set
			{
				m_ServiceTaskMemo = value;
				OnPropertyChanged("ServiceTaskMemo");
			}
		}

		public string SoftwareName
		{
			get
			{
				return m_SoftwareName;
			}
			set
			{
				m_SoftwareName = value;
				OnPropertyChanged("SoftwareName");
			}
		}

		public string TechnicianType
		{
			get
			{
				return m_TechnicianType;
			}
			set
			{
				m_TechnicianType = value;
				OnPropertyChanged("TechnicianType");
			}
		}

		/// <summary>
		/// With no handler attached, setters still store values and no event is raised.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged only when a handler is attached. Because every setter calls this
		/// method, an override that skips the base call stops all notifications.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
