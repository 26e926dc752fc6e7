/*
 * Holds one user account record: an ID, user name, email, password and salt strings, a
 * verification code with its expiry, an attempt count, a lockout expiry, a last-login time, an
 * active flag and a role string. Each setter stores its value and raises PropertyChanged with its
 * property's name. No setter checks or transforms its value, so Password and Salt hold exactly
 * what the caller assigns.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eInfinityUser: INotifyPropertyChanged
	{
		private int m_InfinityUserID; 
		private string m_UserName; 
		private string m_Email; 
		private string m_Password; 
		private string m_Salt; 
		private string m_VerificationCode; 
		private DateTime? m_VerificationExpiry; 
		/// <summary>
		/// A plain int with no ceiling. This class never increments or resets it on its own.
		/// </summary>
		private int m_Attempts; 
		/// <summary>
		/// The expiry and last-login times are nullable and start null, and this class never
		/// compares them with the current time.
		/// </summary>
		private DateTime? m_LockoutExpiry; 
		private DateTime? m_LastLoggedIn; 
		/// <summary>
		/// Starts false, so a new instance reads as inactive until a caller sets it.
		/// </summary>
		private bool m_Active; 
		private string m_Role; 

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[PrimaryKey()]
		public int InfinityUserID
		{
			get
			{
				return m_InfinityUserID;
			}
			set
			{
				m_InfinityUserID = value;
				OnPropertyChanged("InfinityUserID");
			}
		}
		public string UserName
		{
			get
			{
				return m_UserName;
			}
			set
			{
				m_UserName = value;
				OnPropertyChanged("UserName");
			}
		}
		public string Email
		{
			get
			{
				return m_Email;
			}
			set
			{
				m_Email = value;
				OnPropertyChanged("Email");
			}
		}
		public string Password
		{
			get
			{
				return m_Password;
			}
			set
			{
				m_Password = value;
				OnPropertyChanged("Password");
			}
		}
		public string Salt
		{
			get
			{
				return m_Salt;
			}
			set
			{
				m_Salt = value;
				OnPropertyChanged("Salt");
			}
		}
		public string VerificationCode
		{
			get
			{
				return m_VerificationCode;
			}
			set
			{
				m_VerificationCode = value;
				OnPropertyChanged("VerificationCode");
			}
		}
		public DateTime? VerificationExpiry
		{
			get
			{
				return m_VerificationExpiry;
			}
			set
			{
				m_VerificationExpiry = value;
				OnPropertyChanged("VerificationExpiry");
			}
		}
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
		public DateTime? LockoutExpiry
		{
			get
			{
				return m_LockoutExpiry;
			}
			set
			{
				m_LockoutExpiry = value;
				OnPropertyChanged("LockoutExpiry");
			}
		}
		public DateTime? LastLoggedIn
		{
			get
			{
				return m_LastLoggedIn;
			}
			set
			{
				m_LastLoggedIn = value;
				OnPropertyChanged("LastLoggedIn");
			}
		}
		public bool Active
		{
			get
			{
				return m_Active;
			}
			set
			{
				m_Active = value;
				OnPropertyChanged("Active");
			}
		}
		public string Role
		{
			get
			{
				return m_Role;
			}
			set
			{
				m_Role = value;
				OnPropertyChanged("Role");
			}
		}

		/// <summary>
		/// All six strings start empty rather than null. Attempts starts at 0 and Active starts
		/// false.
		/// </summary>
		public eInfinityUser()
		{
			UserName = String.Empty;
			Email = String.Empty;
			Password = String.Empty;
			Salt = String.Empty;
			VerificationCode = String.Empty;
			Role = String.Empty;
		}
	}
}
