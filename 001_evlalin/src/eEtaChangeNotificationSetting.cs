/*
 * Holds one setting row: an ID, an account number, a site list string and two integer minute
 * counts. PropertyChanged is raised with the property's name from each setter after the value is
 * stored.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eEtaChangeNotificationSetting: INotifyPropertyChanged
	{
		private int m_EtaChangeNotificationSettingID; 
		private string m_AccountNumber; 
		private string m_SiteIDs; 
		private int m_TimeBeforeEscalationMin; 
		private int m_RepeatPagingTimeMin; 

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[PrimaryKey()]
		public int EtaChangeNotificationSettingID
		{
			get
			{
				return m_EtaChangeNotificationSettingID;
			}
			set
			{
				m_EtaChangeNotificationSettingID = value;
				OnPropertyChanged("EtaChangeNotificationSettingID");
			}
		}
		public string AccountNumber
		{
			get
			{
				return m_AccountNumber;
			}
			set
			{
				m_AccountNumber = value;
				OnPropertyChanged("AccountNumber");
			}
		}
		/// <summary>
		/// Kept as a single string; this class neither splits nor checks it, so any text, including
		/// an empty one, is stored as given.
		/// </summary>
		public string SiteIDs
		{
			get
			{
				return m_SiteIDs;
			}
			set
			{
				m_SiteIDs = value;
				OnPropertyChanged("SiteIDs");
			}
		}
		/// <summary>
		/// Stored as a plain int with no range check, so 0 or a negative count is accepted exactly
		/// as given.
		/// </summary>
		public int TimeBeforeEscalationMin
		{
			get
			{
				return m_TimeBeforeEscalationMin;
			}
			set
			{
				m_TimeBeforeEscalationMin = value;
				OnPropertyChanged("TimeBeforeEscalationMin");
			}
		}
		/// <summary>
		/// Like TimeBeforeEscalationMin, this defaults to 0 on a new instance and has no range
		/// check.
		/// </summary>
		public int RepeatPagingTimeMin
		{
			get
			{
				return m_RepeatPagingTimeMin;
			}
			set
			{
				m_RepeatPagingTimeMin = value;
				OnPropertyChanged("RepeatPagingTimeMin");
			}
		}

		public eEtaChangeNotificationSetting()
		{
			AccountNumber = String.Empty;
			SiteIDs = String.Empty;
		}
	}
}
