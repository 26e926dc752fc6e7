/*
 * Links a customer user to a store; both ids carry PrimaryKey and start at zero, and each setter
 * stores the value then raises PropertyChanged with the property name.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eCustomerUserStore : INotifyPropertyChanged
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
	
		private int m_StoreID;
		[PrimaryKey()]
		public int StoreID
		{
			 get { return m_StoreID; }
			 set
			 {
					 m_StoreID = value;
					 OnPropertyChanged("StoreID");
			 }
		}
	
	
		public eCustomerUserStore()
		{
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
