/*
 * Pairs a customer user group with a customer; both ids carry PrimaryKey and the class holds
 * nothing else, so each object is just the link. Setters store and raise PropertyChanged, and both
 * ids start at zero because the constructor is empty.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eCustomerUserGroupCustomer : INotifyPropertyChanged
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
	
		private int m_CustomerID;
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
	
	
		public eCustomerUserGroupCustomer()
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
