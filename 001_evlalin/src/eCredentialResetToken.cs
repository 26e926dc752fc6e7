/*
 * Pairs a Token string with a UserID, both carrying the PrimaryKey attribute, and raises
 * PropertyChanged on each assignment. The constructor starts Token as an empty string, not null.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eCredentialResetToken : INotifyPropertyChanged
	{

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private string m_Token;
		[PrimaryKey]
		public string Token
		{
			get
			{
				return m_Token;
			}
			set
			{
				m_Token = value;
				OnPropertyChanged("Token");
			}
		}

		/// <summary>
		/// Stays 0 until assigned.
		/// </summary>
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

		public eCredentialResetToken()
		{
			this.Token = string.Empty;
		}

	}

}
