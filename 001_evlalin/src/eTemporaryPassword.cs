/*
 * Holds a temporary password record for a user ID: hash and salt strings, optional issue and
 * expiry times and an attempt count, each raising PropertyChanged when set.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	#region eTemporaryPassword Class
	
	public class eTemporaryPassword : INotifyPropertyChanged
	{
		/// <summary>
		/// Hash and salt start empty; the times start null and Attempts at 0.
		/// </summary>
		public eTemporaryPassword()
		{
			PasswordHash = string.Empty;
			PasswordSalt = string.Empty;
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
		
		private string m_PasswordHash;
		public string PasswordHash
		{
			get
			{
				return m_PasswordHash;
			}
			set
			{
				m_PasswordHash = value;
				OnPropertyChanged("PasswordHash");
			}
		}
		
		private string m_PasswordSalt;
		public string PasswordSalt
		{
			get
			{
				return m_PasswordSalt;
			}
			set
			{
				m_PasswordSalt = value;
				OnPropertyChanged("PasswordSalt");
			}
		}
		
		private DateTime? m_IssueTime;
		public DateTime? IssueTime
		{
			get
			{
				return m_IssueTime;
			}
			set
			{
				m_IssueTime = value;
				OnPropertyChanged("IssueTime");
			}
		}
		
		/// <summary>
		/// Expiry is only stored here; nothing in this class compares it with IssueTime or with the
		/// current time.
		/// </summary>
		private DateTime? m_ExpiryTime;
		public DateTime? ExpiryTime
		{
			get
			{
				return m_ExpiryTime;
			}
			set
			{
				m_ExpiryTime = value;
				OnPropertyChanged("ExpiryTime");
			}
		}
		
		/// <summary>
		/// A plain counter with no limit or increment logic here; callers set the whole value each
		/// time.
		/// </summary>
		private int m_Attempts;
		public int Attempts
		{
			get
			{
				return m_Attempts;
			}
			set
			{
				m_Attempts = value;
				OnPropertyChanged("Attempts");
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
