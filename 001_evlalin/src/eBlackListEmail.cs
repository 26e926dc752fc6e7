/*
 * Wraps a single email address, which is both its only field and its PrimaryKey property, and
 * raises PropertyChanged when it is set.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eBlackListEmail : INotifyPropertyChanged
	{
		#region Private Members

		private string m_Email;
		#endregion

		#region INotifyPropertyChanged Interface

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region Public Accessors

		[PrimaryKey]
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
		#endregion

		#region eBlackListEmail Method
		/// <summary>
		/// Email starts as an empty string, not null; nothing here checks the format of values
		/// assigned later.
		/// </summary>
		public eBlackListEmail()
		{
			this.Email = string.Empty;
		}
		#endregion
	}
}
