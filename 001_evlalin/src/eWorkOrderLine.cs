/*
 * Models one line of a work order, keyed by WorkOrderID and LineNumber, the two PrimaryKey
 * properties, and carrying its status, assignment, service classification, contract link and
 * timing data. Each setter writes its backing field and then raises PropertyChanged with the
 * property's name, with no equality check, so assigning the same value again still notifies
 * listeners. Most timestamps come in pairs, one plain and one with a Local suffix. The two in each
 * pair are stored independently and the class never converts between them, so each must be set on
 * its own. No property is derived from another, and nothing is validated.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;

namespace evlalin
{
	public class eWorkOrderLine : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		private int m_WorkOrderID;
		[PrimaryKey]
		public int WorkOrderID
		{
			get { return this.m_WorkOrderID; }
			set
			{
				this.m_WorkOrderID = value;
				OnPropertyChanged("WorkOrderID");
			}
		}

		private int m_LineNumber;
		[PrimaryKey]
		public int LineNumber
		{
			get { return this.m_LineNumber; }
			set
			{
				this.m_LineNumber = value;
				OnPropertyChanged("LineNumber");
			}
		}

		/// <summary>
		/// Status and ProgressStatus are separate free strings; changing one does not touch the
		/// other, and no set of allowed values is enforced here.
		/// </summary>
		private string m_Status;
		public string Status
		{
			get { return this.m_Status; }
			set
			{
				this.m_Status = value;
				OnPropertyChanged("Status");
			}
		}

		private string m_ProgressStatus;
		public string ProgressStatus
		{
			get { return this.m_ProgressStatus; }
			set
			{
				this.m_ProgressStatus = value;
				OnPropertyChanged("ProgressStatus");
			}
		}

		/// <summary>
		/// TechnicianID and CreatingUserID start at 0 on a new line; the class gives 0 no special
		/// meaning.
		/// </summary>
		private int m_TechnicianID;
		public int TechnicianID
		{
			get { return this.m_TechnicianID; }
			set
			{
				this.m_TechnicianID = value;
				OnPropertyChanged("TechnicianID");
			}
		}

		private int m_CreatingUserID;
		public int CreatingUserID
		{
			get { return this.m_CreatingUserID; }
			set
			{
				this.m_CreatingUserID = value;
				OnPropertyChanged("CreatingUserID");
			}
		}

		private int m_ItemID;
		public int ItemID
		{
			get { return this.m_ItemID; }
			set
			{
				this.m_ItemID = value;
				OnPropertyChanged("ItemID");
			}
		}

		private int m_ServiceTypeID;
		public int ServiceTypeID
		{
			get { return this.m_ServiceTypeID; }
			set
			{
				this.m_ServiceTypeID = value;
				OnPropertyChanged("ServiceTypeID");
			}
		}

		/// <summary>
		/// ManualServiceType is a plain flag stored beside ServiceTypeID; setting ServiceTypeID
		/// does not change it.
		/// </summary>
		private bool m_ManualServiceType;
		public bool ManualServiceType
		{
			get { return this.m_ManualServiceType; }
			set
			{
				this.m_ManualServiceType = value;
				OnPropertyChanged("ManualServiceType");
			}
		}

		private DateTime? m_CreatedTime;
		public DateTime? CreatedTime
		{
			get { return this.m_CreatedTime; }
			set
			{
				this.m_CreatedTime = value;
				OnPropertyChanged("CreatedTime");
			}
		}

		/// <summary>
		/// Assigning CreatedTime does not update CreatedTimeLocal: after setting CreatedTime alone,
		/// CreatedTimeLocal is still null and only one PropertyChanged event, for CreatedTime, is
		/// raised.
		/// </summary>
		private DateTime? m_CreatedTimeLocal;
		public DateTime? CreatedTimeLocal
		{
			get { return this.m_CreatedTimeLocal; }
			set
			{
				this.m_CreatedTimeLocal = value;
				OnPropertyChanged("CreatedTimeLocal");
			}
		}

		private int m_SoftwareID;
		public int SoftwareID
		{
			get { return this.m_SoftwareID; }
			set
			{
				this.m_SoftwareID = value;
				OnPropertyChanged("SoftwareID");
			}
		}

		private string m_BillableReason;
		public string BillableReason
		{
			get { return this.m_BillableReason; }
			set
			{
				this.m_BillableReason = value;
				OnPropertyChanged("BillableReason");
			}
		}

		private string m_ScopeApplicability;
		public string ScopeApplicability
		{
			get { return this.m_ScopeApplicability; }
			set
			{
				this.m_ScopeApplicability = value;
				OnPropertyChanged("ScopeApplicability");
			}
		}

		/// <summary>
		/// SCMajorID and SCMinorID are kept as two independent ints; nothing here checks any
		/// relation between them.
		/// </summary>
		private int m_SCMajorID;
		public int SCMajorID
		{
			get { return this.m_SCMajorID; }
			set
			{
				this.m_SCMajorID = value;
				OnPropertyChanged("SCMajorID");
			}
		}

		private int m_SCMinorID;
		public int SCMinorID
		{
			get { return this.m_SCMinorID; }
			set
			{
				this.m_SCMinorID = value;
				OnPropertyChanged("SCMinorID");
			}
		}

		private int m_BarrierCodeID;
		public int BarrierCodeID
		{
			get { return this.m_BarrierCodeID; }
			set
			{
				this.m_BarrierCodeID = value;
				OnPropertyChanged("BarrierCodeID");
			}
		}

		/// <summary>
		/// DispatchTime, ArrivalTime and CompleteTime, with their Local twins, are all nullable and
		/// unordered here: the class accepts an ArrivalTime earlier than DispatchTime.
		/// </summary>
		private DateTime? m_DispatchTime;
		public DateTime? DispatchTime
		{
			get { return this.m_DispatchTime; }
			set
			{
				this.m_DispatchTime = value;
				OnPropertyChanged("DispatchTime");
			}
		}

		private DateTime? m_DispatchTimeLocal;
		public DateTime? DispatchTimeLocal
		{
			get { return this.m_DispatchTimeLocal; }
			set
			{
				this.m_DispatchTimeLocal = value;
				OnPropertyChanged("DispatchTimeLocal");
			}
		}

		private DateTime? m_ArrivalTime;
		public DateTime? ArrivalTime
		{
			get { return this.m_ArrivalTime; }
			set
			{
				this.m_ArrivalTime = value;
				OnPropertyChanged("ArrivalTime");
			}
		}

		private DateTime? m_ArrivalTimeLocal;
		public DateTime? ArrivalTimeLocal
		{
			get { return this.m_ArrivalTimeLocal; }
			set
			{
				this.m_ArrivalTimeLocal = value;
				OnPropertyChanged("ArrivalTimeLocal");
			}
		}

		private DateTime? m_CompleteTime;
		public DateTime? CompleteTime
		{
			get { return this.m_CompleteTime; }
			set
			{
				this.m_CompleteTime = value;
				OnPropertyChanged("CompleteTime");
			}
		}

		private DateTime? m_CompleteTimeLocal;
		public DateTime? CompleteTimeLocal
		{
			get { return this.m_CompleteTimeLocal; }
			set
			{
				this.m_CompleteTimeLocal = value;
				OnPropertyChanged("CompleteTimeLocal");
			}
		}

		/// <summary>
		/// ReturnTravel is a double with no unit or range check, so negative values are stored as
		/// given.
		/// </summary>
		private double m_ReturnTravel;
		public double ReturnTravel
		{
			get { return this.m_ReturnTravel; }
			set
			{
				this.m_ReturnTravel = value;
				OnPropertyChanged("ReturnTravel");
			}
		}

		private int m_ClosingRemarkID;
		public int ClosingRemarkID
		{
			get { return this.m_ClosingRemarkID; }
			set
			{
				this.m_ClosingRemarkID = value;
				OnPropertyChanged("ClosingRemarkID");
			}
		}

		/// <summary>
		/// ContractID and ContractItemID are separate ints; the class does not check that the item
		/// ID goes with the contract ID.
		/// </summary>
		private int m_ContractID;
		public int ContractID
		{
			get { return this.m_ContractID; }
			set
			{
				this.m_ContractID = value;
				OnPropertyChanged("ContractID");
			}
		}

		private int m_ContractItemID;
		public int ContractItemID
		{
			get { return this.m_ContractItemID; }
			set
			{
				this.m_ContractItemID = value;
				OnPropertyChanged("ContractItemID");
			}
		}

		private string m_HardwareOrSoftware;
		public string HardwareOrSoftware
		{
			get { return this.m_HardwareOrSoftware; }
			set
			{
				this.m_HardwareOrSoftware = value;
				OnPropertyChanged("HardwareOrSoftware");
			}
		}

		private bool m_TechRequestedOwnership;
		public bool TechRequestedOwnership
		{
			get { return this.m_TechRequestedOwnership; }
			set
			{
				this.m_TechRequestedOwnership = value;
				OnPropertyChanged("TechRequestedOwnership");
			}
		}

		/// <summary>
		/// DelayedAssignmentID shares its name with the key of eWorkOrderDelayedAssignment, but
		/// this class only stores the number and never looks it up.
		/// </summary>
		private int m_DelayedAssignmentID;
		public int DelayedAssignmentID
		{
			get { return this.m_DelayedAssignmentID; }
			set
			{
				this.m_DelayedAssignmentID = value;
				OnPropertyChanged("DelayedAssignmentID");
			}
		}

		private int m_ServiceTaskID;
		public int ServiceTaskID
		{
			get { return this.m_ServiceTaskID; }
			set
			{
				this.m_ServiceTaskID = value;
				OnPropertyChanged("ServiceTaskID");
			}
		}

		/// <summary>
		/// ServiceTaskMemo is free text kept beside ServiceTaskID; it starts empty rather than
		/// null.
		/// </summary>
		private string m_ServiceTaskMemo;
		public string ServiceTaskMemo
		{
			get { return this.m_ServiceTaskMemo; }
			set
			{
				this.m_ServiceTaskMemo = value;
				OnPropertyChanged("ServiceTaskMemo");
			}
		}

		/// <summary>
		/// Defaults all six string properties to empty, each through its setter; no handler can be
		/// attached yet, so OnPropertyChanged finds PropertyChanged null and raises nothing.
		/// </summary>
		public eWorkOrderLine()
		{
			this.Status = string.Empty;
			this.ProgressStatus = string.Empty;
			this.BillableReason = string.Empty;
			this.ScopeApplicability = string.Empty;
			this.HardwareOrSoftware = string.Empty;
			this.ServiceTaskMemo = string.Empty;
		}
	}
}
