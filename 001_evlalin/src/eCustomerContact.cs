/*
 * Holds one contact person for a customer as a bindable record: each setter stores its value and
 * then raises PropertyChanged with the property's own name, so any bound view or listener hears of
 * each assignment. The constructor fills the four text fields with empty strings so a fresh object
 * never hands out null text, while both ids start at zero.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eCustomerContact : INotifyPropertyChanged
    {
	
		private int m_CustomerID;
		/// <summary>
		/// One of two properties tagged PrimaryKey, the other being CustomerContactID below; both
		/// are zero until a caller sets them.
		/// </summary>
		[PrimaryKey()]
		public int CustomerID
		{
			 get { return m_CustomerID; }
			 set
			 {
					 m_CustomerID = value;
					 OnPropertyChanged("CustomerID");
			 }
		}
	
		private int m_CustomerContactID;
		[PrimaryKey()]
		public int CustomerContactID
		{
			 get { return m_CustomerContactID; }
			 set
			 {
					 m_CustomerContactID = value;
					 OnPropertyChanged("CustomerContactID");
			 }
		}
	
		private string m_ContactName;
		public string ContactName
		{
			 get { return m_ContactName; }
			 set
			 {
					 m_ContactName = value;
					 OnPropertyChanged("ContactName");
			 }
		}
	
		private string m_ContactPhone;
		public string ContactPhone
		{
			 get { return m_ContactPhone; }
			 set
			 {
					 m_ContactPhone = value;
					 OnPropertyChanged("ContactPhone");
			 }
		}
	
		private string m_ContactEmail;
		public string ContactEmail
		{
			 get { return m_ContactEmail; }
			 set
			 {
					 m_ContactEmail = value;
					 OnPropertyChanged("ContactEmail");
			 }
		}
	
		private string m_ContactTitle;
		public string ContactTitle
		{
			 get { return m_ContactTitle; }
			 set
			 {
					 m_ContactTitle = value;
					 OnPropertyChanged("ContactTitle");
			 }
		}
	
	
		public eCustomerContact()
		{
			 ContactName = String.Empty;
			 ContactPhone = String.Empty;
			 ContactEmail = String.Empty;
			 ContactTitle = String.Empty;
		}
	
		
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// The name passed in must match the property exactly, since listeners use it to know which
		/// value to reread; renaming a property means changing its string too.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			 if (PropertyChanged != null)
			 {
					 PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			 }
		}
	}
	
}
