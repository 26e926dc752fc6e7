/*
 * Stores the values of one work-order line behind public properties and tells subscribers whenever
 * a property is assigned. Each setter first writes its backing field and then raises
 * PropertyChanged with the property's own name, so a handler that reads the property sees the new
 * value. No setter compares the old and new values, so assigning the same value again still raises
 * the event. Nothing validates ranges or ties fields together: ints start at zero, the double at
 * 0.0, and strings and nullable times at null until set.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class vWorkOrderLineInfo : INotifyPropertyChanged
	{
		private int m_WorkOrderID;
		private int m_LineNumber;
		private string m_Status;
		private string m_ProgressStatus;
		private int m_TechnicianID;
		private int m_ItemID;
		private int m_ServiceTypeID;
		private string m_BillableReason;
		/// <summary>
		/// The three nullable times start as null, which separates a time never set from any real
		/// DateTime. Each is set on its own, so nothing here keeps dispatch, arrival and completion
		/// in order or requires one before another.
		/// </summary>
		private DateTime? m_DispatchTimeLocal;
		private DateTime? m_ArrivalTimeLocal;
		private DateTime? m_CompleteTimeLocal;
		/// <summary>
		/// ReturnTravel is a double while Travel and OnSite below are ints; no conversion or
		/// rounding happens between them in this class.
		/// </summary>
		private double m_ReturnTravel;
		private int m_ContractID;
		private int m_ContractItemID;
		private string m_HardwareOrSoftware;
		private string m_ScopeApplicability;
		private string m_TechnicianUserName;
		private string m_ItemName;
		private string m_ServiceTypeName;
		private int m_Travel;
		private int m_OnSite;

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Virtual so a subclass can act on every change in one place. It invokes the event only
		/// when at least one handler is attached, so with no subscribers a setter just stores the
		/// field.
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
				// The literal has to match the property name exactly; a listener that looks
				// properties up by name would miss the change if the property were renamed and
				// this string were not.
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

		public string BillableReason
		{
			get { return m_BillableReason; }
			set
			{
				m_BillableReason = value;
				OnPropertyChanged("BillableReason");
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

		public DateTime? ArrivalTimeLocal
		{
			get { return m_ArrivalTimeLocal; }
			set
			{
				m_ArrivalTimeLocal = value;
				OnPropertyChanged("ArrivalTimeLocal");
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

		/// <summary>
		/// ContractID and ContractItemID are separate ints, and nothing checks that the item
		/// belongs to the contract.
		/// </summary>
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

		public string ScopeApplicability
		{
			get { return m_ScopeApplicability; }
			set
			{
				m_ScopeApplicability = value;
				OnPropertyChanged("ScopeApplicability");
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

		public string ItemName
		{
			get { return m_ItemName; }
			set
			{
				m_ItemName = value;
				OnPropertyChanged("ItemName");
			}
		}

		public string ServiceTypeName
		{
			get { return m_ServiceTypeName; }
			set
			{
				m_ServiceTypeName = value;
				OnPropertyChanged("ServiceTypeName");
			}
		}

		public int Travel
		{
			get { return m_Travel; }
			set
			{
				m_Travel = value;
				OnPropertyChanged("Travel");
			}
		}

		public int OnSite
		{
			get { return m_OnSite; }
			set
			{
				m_OnSite = value;
				OnPropertyChanged("OnSite");
			}
		}

	}
}
