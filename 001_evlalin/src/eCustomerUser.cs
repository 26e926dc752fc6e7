/*
 * Holds a customer-side login account inside a user group: name, email, password and salt strings,
 * a verification code with an optional expiry, an attempt counter, optional lockout and last-login
 * times and an Active flag. Every setter stores the value and raises PropertyChanged with the
 * property's name. The constructor empties the five strings; the ints start at zero, the three
 * nullable times at null and Active at false, so a new user is inactive until set.
 */
using System;
using System.ComponentModel;

namespace evlalin 
{
	public class eCustomerUser : INotifyPropertyChanged
    {
	
		private int m_CustomerUserGroupID;
		/// <summary>
		/// Tagged PrimaryKey along with CustomerUserID, so the group id is part of the user's key
		/// rather than a plain reference.
		/// </summary>
		[PrimaryKey()]
		public int CustomerUserGroupID
		{
			 get { return m_CustomerUserGroupID; }
			 set
			 {
					 m_CustomerUserGroupID = value;
					 OnPropertyChanged("CustomerUserGroupID");
			 }
		}
	
		private int m_CustomerUserID;
		[PrimaryKey()]
		public int CustomerUserID
		{
			 get { return m_CustomerUserID; }
			 set
			 {
					 m_CustomerUserID = value;
					 OnPropertyChanged("CustomerUserID");
			 }
		}
	
		private string m_UserName;
		public string UserName
		{
			 get { return m_UserName; }
			 set
			 {
					 m_UserName = value;
					 OnPropertyChanged("UserName");
			 }
		}
	
		private string m_Email;
		public string Email
		{
			 get { return m_Email; }
			 set
			 {
					 m_Email = value;
					 OnPropertyChanged("Email");
			 }
		}
	
		private string m_Password;
		public string Password
		{
			 get { return m_Password; }
			 set
			 {
					 m_Password = value;
					 OnPropertyChanged("Password");
			 }
		}
	
		/// <summary>
		/// Kept beside Password as its own string; nothing in this class combines or checks the
		/// two.
		/// </summary>
		private string m_Salt;
		public string Salt
		{
			 get { return m_Salt; }
			 set
			 {
					 m_Salt = value;
					 OnPropertyChanged("Salt");
			 }
		}
	
		private string m_VerificationCode;
		public string VerificationCode
		{
			 get { return m_VerificationCode; }
			 set
			 {
					 m_VerificationCode = value;
					 OnPropertyChanged("VerificationCode");
			 }
		}
	
		private DateTime? m_VerificationExpiry;
		public DateTime? VerificationExpiry
		{
			 get { return m_VerificationExpiry; }
			 set
			 {
					 m_VerificationExpiry = value;
					 OnPropertyChanged("VerificationExpiry");
			 }
		}
	
		/// <summary>
		/// A plain counter with no bounds here; it starts at zero and changes only when a caller
		/// assigns it.
		/// </summary>
		private int m_Attempts;
		public int Attempts
		{
			 get { return m_Attempts; }
			 set
			 {
					 m_Attempts = value;
					 OnPropertyChanged("Attempts");
			 }
		}
	
		/// <summary>
		/// Null means no lockout time is recorded; comparing it with the current time is left to
		/// callers.
		/// </summary>
		private DateTime? m_LockoutExpiry;
		public DateTime? LockoutExpiry
		{
			 get { return m_LockoutExpiry; }
			 set
			 {
					 m_LockoutExpiry = value;
					 OnPropertyChanged("LockoutExpiry");
			 }
		}
	
		private DateTime? m_LastLoggedIn;
		public DateTime? LastLoggedIn
		{
			 get { return m_LastLoggedIn; }
			 set
			 {
					 m_LastLoggedIn = value;
					 OnPropertyChanged("LastLoggedIn");
			 }
		}
	
		private bool m_Active;
		public bool Active
		{
			 get { return m_Active; }
			 set
			 {
					 m_Active = value;
					 OnPropertyChanged("Active");
			 }
		}
	
	
		public eCustomerUser()
		{
			 UserName = String.Empty;
			 Email = String.Empty;
			 Password = String.Empty;
			 Salt = String.Empty;
			 VerificationCode = String.Empty;
		}
	
		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			 if (PropertyChanged != null)
			 {
					 PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			 }
		}
	}
}
