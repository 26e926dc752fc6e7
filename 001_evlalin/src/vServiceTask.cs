/*
 * Holds one service task record as a flat set of settable properties, each backed by a private
 * field, and reports every assignment through INotifyPropertyChanged so that bound views or other
 * listeners can react. Each setter first stores the value and then calls OnPropertyChanged with
 * the property's name as a string literal, so a listener that reads the property inside its
 * handler sees the new value. No setter checks or transforms its input, and none compares the new
 * value with the old one, so assigning the same value twice raises two notifications. The class
 * keeps no state beyond these fields and needs no particular order of assignment.
 */
using System;
using Microsoft.WindowsAzure.Storage.Table;
using System.ComponentModel;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace evlalin {
    public class vServiceTask : INotifyPropertyChanged {
		/// <summary>
		/// Stays null until a listener subscribes, so assignments made before that, such as those
		/// in an object initializer, store their values but notify nobody.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises PropertyChanged synchronously on the caller's thread, so every handler runs
		/// before the setter that called it returns; it is virtual so a subclass can intercept or
		/// extend the notification.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName) {
			// Without this guard, an object with no subscribers would throw NullReferenceException
			// on every property assignment.
			if (PropertyChanged != null) {
				// If a handler throws, the exception surfaces from the property setter after the
				// backing field has already taken the new value.
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		string m_AccountNumber;
		public string AccountNumber {
			get { return m_AccountNumber;  }
			set {
				m_AccountNumber = value;
				// The literal must match the property name exactly, because listeners such as data
				// bindings compare it against the property they watch; renaming the property
				// without changing this string leaves those listeners silently out of date.
				OnPropertyChanged("AccountNumber");
			}
		}
		
		string m_SiteID;
		public string SiteID {
			get { return m_SiteID;  }
			set {
				m_SiteID = value;
				OnPropertyChanged("SiteID");
			}
		}
		
		/// <summary>
		/// Integer identifiers like this one read 0 until assigned, so a zero cannot tell an unset
		/// ID apart from a real ID of 0.
		/// </summary>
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
		
		string m_WOStatus;
		public string WOStatus {
			get { return m_WOStatus;  }
			set {
				m_WOStatus = value;
				OnPropertyChanged("WOStatus");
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
		
		int m_WorkOrderID;
		public int WorkOrderID {
			get { return m_WorkOrderID;  }
			set {
				m_WorkOrderID = value;
				OnPropertyChanged("WorkOrderID");
			}
		}
		
		int m_LineNumber;
		public int LineNumber {
			get { return m_LineNumber;  }
			set {
				m_LineNumber = value;
				OnPropertyChanged("LineNumber");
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
		
		string m_ProgressStatus;
		public string ProgressStatus {
			get { return m_ProgressStatus;  }
			set {
				m_ProgressStatus = value;
				OnPropertyChanged("ProgressStatus");
			}
		}
		
		int m_TechnicianID;
		public int TechnicianID {
			get { return m_TechnicianID;  }
			set {
				m_TechnicianID = value;
				OnPropertyChanged("TechnicianID");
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
		
		int m_ItemID;
		public int ItemID {
			get { return m_ItemID;  }
			set {
				m_ItemID = value;
				OnPropertyChanged("ItemID");
			}
		}
		
		int m_ServiceTypeID;
		public int ServiceTypeID {
			get { return m_ServiceTypeID;  }
			set {
				m_ServiceTypeID = value;
				OnPropertyChanged("ServiceTypeID");
			}
		}
		
		/// <summary>
		/// Reads false until assigned, so an unset flag and an explicit false look the same to
		/// callers.
		/// </summary>
		bool m_ManualServiceType;
		public bool ManualServiceType {
			get { return m_ManualServiceType;  }
			set {
				m_ManualServiceType = value;
				OnPropertyChanged("ManualServiceType");
			}
		}
		
		/// <summary>
		/// Nullable, so a time that was never set reads null rather than DateTime.MinValue, and
		/// callers must check HasValue before using it.
		/// </summary>
		DateTime? m_CreatedTime;
		public DateTime? CreatedTime {
			get { return m_CreatedTime;  }
			set {
				m_CreatedTime = value;
				OnPropertyChanged("CreatedTime");
			}
		}
		
		/// <summary>
		/// Stored separately from CreatedTime: setting one never updates the other, so a caller
		/// that fills both must keep them consistent itself. The same holds for every Time and
		/// TimeLocal pair below.
		/// </summary>
		DateTime? m_CreatedTimeLocal;
		public DateTime? CreatedTimeLocal {
			get { return m_CreatedTimeLocal;  }
			set {
				m_CreatedTimeLocal = value;
				OnPropertyChanged("CreatedTimeLocal");
			}
		}
		
		int m_SoftwareID;
		public int SoftwareID {
			get { return m_SoftwareID;  }
			set {
				m_SoftwareID = value;
				OnPropertyChanged("SoftwareID");
			}
		}
		
		string m_BillableReason;
		public string BillableReason {
			get { return m_BillableReason;  }
			set {
				m_BillableReason = value;
				OnPropertyChanged("BillableReason");
			}
		}
		
		string m_ScopeApplicability;
		public string ScopeApplicability {
			get { return m_ScopeApplicability;  }
			set {
				m_ScopeApplicability = value;
				OnPropertyChanged("ScopeApplicability");
			}
		}
		
		int m_SCMajorID;
		public int SCMajorID {
			get { return m_SCMajorID;  }
			set {
				m_SCMajorID = value;
				OnPropertyChanged("SCMajorID");
			}
		}
		
		int m_SCMinorID;
		public int SCMinorID {
			get { return m_SCMinorID;  }
			set {
				m_SCMinorID = value;
				OnPropertyChanged("SCMinorID");
			}
		}
		
		int m_BarrierCodeID;
		public int BarrierCodeID {
			get { return m_BarrierCodeID;  }
			set {
				m_BarrierCodeID = value;
				OnPropertyChanged("BarrierCodeID");
			}
		}
		
		DateTime? m_DispatchTime;
		public DateTime? DispatchTime {
			get { return m_DispatchTime;  }
			set {
				m_DispatchTime = value;
				OnPropertyChanged("DispatchTime");
			}
		}
		
		DateTime? m_DispatchTimeLocal;
		public DateTime? DispatchTimeLocal {
			get { return m_DispatchTimeLocal;  }
			set {
				m_DispatchTimeLocal = value;
				OnPropertyChanged("DispatchTimeLocal");
			}
		}
		
		DateTime? m_ArrivalTime;
		public DateTime? ArrivalTime {
			get { return m_ArrivalTime;  }
			set {
				m_ArrivalTime = value;
				OnPropertyChanged("ArrivalTime");
			}
		}
		
		DateTime? m_ArrivalTimeLocal;
		public DateTime? ArrivalTimeLocal {
			get { return m_ArrivalTimeLocal;  }
			set {
				m_ArrivalTimeLocal = value;
				OnPropertyChanged("ArrivalTimeLocal");
			}
		}
		
		DateTime? m_CompleteTime;
		public DateTime? CompleteTime {
			get { return m_CompleteTime;  }
			set {
				m_CompleteTime = value;
				OnPropertyChanged("CompleteTime");
			}
		}
		
		DateTime? m_CompleteTimeLocal;
		public DateTime? CompleteTimeLocal {
			get { return m_CompleteTimeLocal;  }
			set {
				m_CompleteTimeLocal = value;
				OnPropertyChanged("CompleteTimeLocal");
			}
		}
		
		/// <summary>
		/// A double rather than a decimal, so fractional values may carry binary rounding; for
		/// example 0.1 plus 0.2 gives 0.30000000000000004.
		/// </summary>
		double m_ReturnTravel;
		public double ReturnTravel {
			get { return m_ReturnTravel;  }
			set {
				m_ReturnTravel = value;
				OnPropertyChanged("ReturnTravel");
			}
		}
		
		int m_ClosingRemarkID;
		public int ClosingRemarkID {
			get { return m_ClosingRemarkID;  }
			set {
				m_ClosingRemarkID = value;
				OnPropertyChanged("ClosingRemarkID");
			}
		}
		
		int m_ContractID;
		public int ContractID {
			get { return m_ContractID;  }
			set {
				m_ContractID = value;
				OnPropertyChanged("ContractID");
			}
		}
		
		int m_ContractItemID;
		public int ContractItemID {
			get { return m_ContractItemID;  }
			set {
				m_ContractItemID = value;
				OnPropertyChanged("ContractItemID");
			}
		}
		
		string m_HardwareOrSoftware;
		public string HardwareOrSoftware {
			get { return m_HardwareOrSoftware;  }
			set {
				m_HardwareOrSoftware = value;
				OnPropertyChanged("HardwareOrSoftware");
			}
		}
		
		bool m_TechRequestedOwnership;
		public bool TechRequestedOwnership {
			get { return m_TechRequestedOwnership;  }
			set {
				m_TechRequestedOwnership = value;
				OnPropertyChanged("TechRequestedOwnership");
			}
		}
		
		int m_DelayedAssignmentID;
		public int DelayedAssignmentID {
			get { return m_DelayedAssignmentID;  }
			set {
				m_DelayedAssignmentID = value;
				OnPropertyChanged("DelayedAssignmentID");
			}
		}
		
		int m_ServiceTaskID;
		public int ServiceTaskID {
			get { return m_ServiceTaskID;  }
			set {
				m_ServiceTaskID = value;
				OnPropertyChanged("ServiceTaskID");
			}
		}
		
		string m_ServiceTaskMemo;
		public string ServiceTaskMemo {
			get { return m_ServiceTaskMemo;  }
			set {
				m_ServiceTaskMemo = value;
				OnPropertyChanged("ServiceTaskMemo");
			}
		}
		
		string m_ServiceTaskName;
		public string ServiceTaskName {
			get { return m_ServiceTaskName;  }
			set {
				m_ServiceTaskName = value;
				OnPropertyChanged("ServiceTaskName");
			}
		}
		
		string m_UserName;
		public string UserName {
			get { return m_UserName;  }
			set {
				m_UserName = value;
				OnPropertyChanged("UserName");
			}
		}
		
		/// <summary>
		/// Nothing in this class links this name to SoftwareID; the two are filled independently,
		/// so any agreement between them is up to the code that sets them.
		/// </summary>
		string m_SoftwareName;
		public string SoftwareName {
			get { return m_SoftwareName;  }
			set {
				m_SoftwareName = value;
				OnPropertyChanged("SoftwareName");
			}
		}
	}
}
