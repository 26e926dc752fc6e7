/*
 * Holds the fields of one login record as properties. Each setter stores the value and then raises
 * PropertyChanged with the property's name, so a listener sees each change right after it lands. A
 * new instance has its three string properties set to empty strings, UserID at 0 and the three
 * nullable times at null.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eUserLogin
		: INotifyPropertyChanged
	{
		private string m_UserLoginUID;
		private int m_UserID;
		private DateTime? m_Time;
		private string m_ClientDescriptor;
		private string m_IPAddress;
		private DateTime? m_SessionExpiry;
		private DateTime? m_LogoutTime;

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Does nothing when no handler is subscribed. Because it is protected virtual, a subclass
		/// can override it to observe every property change.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// UserLoginUID carries the PrimaryKey attribute. It is a plain string with no format
		/// check.
		/// </summary>
		[PrimaryKey]
		public string UserLoginUID
		{
			get
			{
				return m_UserLoginUID;
			}
			set
			{
				m_UserLoginUID = value;
				OnPropertyChanged("UserLoginUID");
			}
		}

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

		public string ClientDescriptor
		{
			get
			{
				return m_ClientDescriptor;
			}
			set
			{
				m_ClientDescriptor = value;
				OnPropertyChanged("ClientDescriptor");
			}
		}

		public string IPAddress
		{
			get
			{
				return m_IPAddress;
			}
			set
			{
				m_IPAddress = value;
				OnPropertyChanged("IPAddress");
			}
		}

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

		public DateTime? LogoutTime
		{
			get
			{
				return m_LogoutTime;
			}
			set
			{
				m_LogoutTime = value;
				OnPropertyChanged("LogoutTime");
			}
		}

		/// <summary>
		/// Assigns through the setters, so OnPropertyChanged runs three times. No handler can be
		/// attached yet, so only a subclass override of OnPropertyChanged would react.
		/// </summary>
		public eUserLogin()
		{
			this.UserLoginUID = string.Empty;
			this.ClientDescriptor = string.Empty;
			this.IPAddress = string.Empty;
		}
	}
}
