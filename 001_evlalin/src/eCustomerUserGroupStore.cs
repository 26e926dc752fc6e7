/*
 * Pairs a customer user group with a store id, both tagged PrimaryKey and both starting at zero;
 * the class carries no other data. Each setter stores the value and raises PropertyChanged with
 * its property name.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eCustomerUserGroupStore : INotifyPropertyChanged
    {
	
		private int m_CustomerUserGroupID;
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
	
	
		public eCustomerUserGroupStore()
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
