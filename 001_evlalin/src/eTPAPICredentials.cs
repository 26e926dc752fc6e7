/*
 * Holds a named set of URL, user name and password values as a change-notifying object; each
 * setter stores its value and then raises PropertyChanged, passing the property's name as a
 * literal string.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eTPAPICredentials : INotifyPropertyChanged
	{
		/// <summary>
		/// Starts every string at empty rather than null; these assignments go through the setters,
		/// but no handler can be attached yet, so nothing is raised.
		/// </summary>
		public eTPAPICredentials()
		{
			CredentialsName = string.Empty;
			Url = string.Empty;
			UserName = string.Empty;
			Password = string.Empty;
		}
		
		private string m_CredentialsName;
		[PrimaryKey]
		public string CredentialsName
		{
			get
			{
				return m_CredentialsName;
			}
			set
			{
				m_CredentialsName = value;
				OnPropertyChanged("CredentialsName");
			}
		}
		
		private string m_Url;
		public string Url
		{
			get
			{
				return m_Url;
			}
			set
			{
				m_Url = value;
				OnPropertyChanged("Url");
			}
		}
		
		private string m_UserName;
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
		
		private string m_Password;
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
