/*
 * Records an assignment for a user ID, keyed by that ID plus a GUID string, with an optional time,
 * the assigning user's ID and a work order ID; each setter notifies listeners.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	#region eTechnicianAssignment Class
	
	public class eTechnicianAssignment : INotifyPropertyChanged
	{
		/// <summary>
		/// Only GUID is defaulted, to empty; the ints start at 0 and Time at null.
		/// </summary>
		public eTechnicianAssignment()
		{
			GUID = string.Empty;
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
		
		private string m_GUID;
		[PrimaryKey]
		public string GUID
		{
			get
			{
				return m_GUID;
			}
			set
			{
				m_GUID = value;
				OnPropertyChanged("GUID");
			}
		}
		
		/// <summary>
		/// Nullable, unlike Time on eTechnicianPosition, so an assignment can be stored without a
		/// time.
		/// </summary>
		private DateTime? m_Time;
		public DateTime? Time
		{
			get
			{
				return m_Time;
			}
			set
			{
				m_Time = value;
				OnPropertyChanged("Time");
			}
		}
		
		private int m_AssigningUserID;
		public int AssigningUserID
		{
			get
			{
				return m_AssigningUserID;
			}
			set
			{
				m_AssigningUserID = value;
				OnPropertyChanged("AssigningUserID");
			}
		}
		
		private int m_WorkOrderID;
		public int WorkOrderID
		{
			get
			{
				return m_WorkOrderID;
			}
			set
			{
				m_WorkOrderID = value;
				OnPropertyChanged("WorkOrderID");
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
