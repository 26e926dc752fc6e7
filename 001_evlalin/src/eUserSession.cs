/*
 * Carries a user ID, a session token and an optional expiry time, and raises PropertyChanged after
 * each setter stores its value. A new instance has UserID 0, an empty token and a null expiry.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eUserSession
		: INotifyPropertyChanged
	{
		private int m_UserID;
		private string m_SessionToken;
		private DateTime? m_SessionExpiry;

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Both UserID and SessionToken carry the PrimaryKey attribute.
		/// </summary>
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

		[PrimaryKey]
		public string SessionToken
		{
			get
			{
				return m_SessionToken;
			}
			set
			{
				m_SessionToken = value;
				OnPropertyChanged("SessionToken");
			}
		}

		/// <summary>
		/// A null SessionExpiry means no expiry has been set. Nothing here compares it with the
		/// current time.
		/// </summary>
		public DateTime? SessionExpiry
		{
			get
			{
				return m_SessionExpiry;
			}
			set
			{
				m_SessionExpiry = value;
				OnPropertyChanged("SessionExpiry");
			}
		}

		public eUserSession()
		{
			this.SessionToken = string.Empty;
		}
	}
}
