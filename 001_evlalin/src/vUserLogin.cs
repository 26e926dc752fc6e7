/*
 * Holds one login record: an identifier string, a user id, login, expiry and logout times, client
 * and address text, and the user's name and email. Every setter stores the value and then raises
 * PropertyChanged with the property's name.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.Odbc; 

namespace evlalin
{
	public class vUserLogin : INotifyPropertyChanged
	{

		#region builder
		/// <summary>
		/// Kept as a string with no format check, so any text, empty or null is accepted.
		/// </summary>
		private string m_UserLoginUID;
		private int m_UserID;
		/// <summary>
		/// Time, SessionExpiry and LogoutTime are nullable and independent; null means no value,
		/// and no ordering among them is enforced.
		/// </summary>
		private DateTime? m_Time;
		private string m_ClientDescriptor;
		private string m_IPAddress;
		private DateTime? m_SessionExpiry;
		private DateTime? m_LogoutTime;
		private string m_UserName;
		private string m_Email;
		#endregion

		#region events
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Invoked after each field write, so listeners read updated values.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion

		#region public properties
		public string UserLoginUID { get { return m_UserLoginUID; } set { m_UserLoginUID = value; OnPropertyChanged("UserLoginUID"); } }
		public int UserID { get { return m_UserID; } set { m_UserID = value; OnPropertyChanged("UserID"); } }
		public DateTime? Time { get { return m_Time; } set { m_Time = value; OnPropertyChanged("Time"); } }
		public string ClientDescriptor { get { return m_ClientDescriptor; } set { m_ClientDescriptor = value; OnPropertyChanged("ClientDescriptor"); } }
		/// <summary>
		/// Stored as free text; nothing parses or validates the address.
		/// </summary>
		public string IPAddress { get { return m_IPAddress; } set { m_IPAddress = value; OnPropertyChanged("IPAddress"); } }
		public DateTime? SessionExpiry { get { return m_SessionExpiry; } set { m_SessionExpiry = value; OnPropertyChanged("SessionExpiry"); } }
		public DateTime? LogoutTime { get { return m_LogoutTime; } set { m_LogoutTime = value; OnPropertyChanged("LogoutTime"); } }
		public string UserName { get { return m_UserName; } set { m_UserName = value; OnPropertyChanged("UserName"); } }
		public string Email { get { return m_Email; } set { m_Email = value; OnPropertyChanged("Email"); } }
		#endregion

	}
}
