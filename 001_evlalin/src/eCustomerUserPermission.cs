/*
 * Grants one named permission to a customer user, keyed by the PrimaryKey-tagged CustomerUserID
 * and PermissionName. Setters store the value and raise PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eCustomerUserPermission : INotifyPropertyChanged
    {
	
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
	
		private string m_PermissionName;
		[PrimaryKey()]
		public string PermissionName
		{
			 get { return m_PermissionName; }
			 set
			 {
					 m_PermissionName = value;
					 OnPropertyChanged("PermissionName");
			 }
		}
	
	
		public eCustomerUserPermission()
		{
			 // Starts as an empty string rather than null, so a fresh object already has a
			 // comparable key part.
			 PermissionName = String.Empty;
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
