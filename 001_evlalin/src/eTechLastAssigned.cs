/*
 * Keeps, per user ID, an optional last-assigned time and a status string with its own optional
 * update time; every setter stores its value, then raises PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	#region eTechLastAssigned Class
	
	public class eTechLastAssigned : INotifyPropertyChanged
	{
		/// <summary>
		/// Only TechStatus is given an empty default; both DateTime? fields stay null until set.
		/// </summary>
		public eTechLastAssigned()
		{
			TechStatus = string.Empty;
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
		
		private DateTime? m_LastAssigned;
		public DateTime? LastAssigned
		{
			get
			{
				return m_LastAssigned;
			}
			set
			{
				m_LastAssigned = value;
				OnPropertyChanged("LastAssigned");
			}
		}
		
		private string m_TechStatus;
		public string TechStatus
		{
			get
			{
				return m_TechStatus;
			}
			set
			{
				m_TechStatus = value;
				OnPropertyChanged("TechStatus");
			}
		}
		
		/// <summary>
		/// Set independently of TechStatus; assigning a new status does not touch this stamp, so
		/// callers must update both if they want them to agree.
		/// </summary>
		private DateTime? m_TechStatusUpdated;
		public DateTime? TechStatusUpdated
		{
			get
			{
				return m_TechStatusUpdated;
			}
			set
			{
				m_TechStatusUpdated = value;
				OnPropertyChanged("TechStatusUpdated");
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
