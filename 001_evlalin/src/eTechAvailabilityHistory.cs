/*
 * Records an availability status string for a user ID, keyed by a string GUID alone and stamped
 * with an optional Updated time; each setter notifies through PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eTechAvailabilityHistory : INotifyPropertyChanged
	{
		/// <summary>
		/// Only the two strings get defaults; UserID starts at 0 and Updated at null until they are
		/// assigned.
		/// </summary>
		public eTechAvailabilityHistory()
		{
			GUID = string.Empty;
			TechAvailabilityStatus = string.Empty;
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
		
		private int m_UserID;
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
		
		private string m_TechAvailabilityStatus;
		public string TechAvailabilityStatus
		{
			get
			{
				return m_TechAvailabilityStatus;
			}
			set
			{
				m_TechAvailabilityStatus = value;
				OnPropertyChanged("TechAvailabilityStatus");
			}
		}
		
		/// <summary>
		/// Nullable, so a record can exist with no update time; readers must handle null rather
		/// than expect a default date.
		/// </summary>
		private DateTime? m_Updated;
		public DateTime? Updated
		{
			get
			{
				return m_Updated;
			}
			set
			{
				m_Updated = value;
				OnPropertyChanged("Updated");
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
}
