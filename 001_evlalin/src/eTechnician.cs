/*
 * Holds per-user technician settings: status and type strings, third-party, multiple-dispatch and
 * location-reporting flags, a group ID and two warehouse IDs. Each setter stores its value and
 * raises PropertyChanged with the property's name, and UserID is the only property marked
 * PrimaryKey.
 */
using System.ComponentModel;

namespace evlalin
{
	#region eTechnician Class
	
	public class eTechnician : INotifyPropertyChanged
	{
		/// <summary>
		/// Only Status and TechnicianType get empty-string defaults; the flags start false and the
		/// ID properties at 0.
		/// </summary>
		public eTechnician()
		{
			Status = string.Empty;
			TechnicianType = string.Empty;
		}
		
		private int m_UserID;
		[PrimaryKey]
		public int UserID
		{
			get
			{
				return m_UserID;
			}
			set
			{
				m_UserID = value;
				OnPropertyChanged("UserID");
			}
		}
		
		private string m_Status;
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
		
		private string m_TechnicianType;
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
		
		private bool m_IsThirdParty;
		public bool IsThirdParty
		{
			get
			{
				return m_IsThirdParty;
			}
			set
			{
				m_IsThirdParty = value;
				OnPropertyChanged("IsThirdParty");
			}
		}
		
		private bool m_AllowMultipleDispatch;
		public bool AllowMultipleDispatch
		{
			get
			{
				return m_AllowMultipleDispatch;
			}
			set
			{
				m_AllowMultipleDispatch = value;
				OnPropertyChanged("AllowMultipleDispatch");
			}
		}
		
		/// <summary>
		/// A plain int, so 0 is both the default and an unset value; nothing here distinguishes the
		/// two.
		/// </summary>
		private int m_SCTypeGroupID;
		public int SCTypeGroupID
		{
			get
			{
				return m_SCTypeGroupID;
			}
			set
			{
				m_SCTypeGroupID = value;
				OnPropertyChanged("SCTypeGroupID");
			}
		}
		
		/// <summary>
		/// PrimaryWarehouseID and RepairWarehouseID are independent; nothing here requires them to
		/// differ or checks them against eTechWarehouse entries.
		/// </summary>
		private int m_PrimaryWarehouseID;
		public int PrimaryWarehouseID
		{
			get
			{
				return m_PrimaryWarehouseID;
			}
			set
			{
				m_PrimaryWarehouseID = value;
				OnPropertyChanged("PrimaryWarehouseID");
			}
		}
		
		private int m_RepairWarehouseID;
		public int RepairWarehouseID
		{
			get
			{
				return m_RepairWarehouseID;
			}
			set
			{
				m_RepairWarehouseID = value;
				OnPropertyChanged("RepairWarehouseID");
			}
		}
		
		/// <summary>
		/// Stored and reported like the other flags; nothing in this class acts on it.
		/// </summary>
		private bool m_ReportLocation;
		public bool ReportLocation
		{
			get
			{
				return m_ReportLocation;
			}
			set
			{
				m_ReportLocation = value;
				OnPropertyChanged("ReportLocation");
			}
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != (null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
	}
	
	#endregion
}
