/*
 * Describes one group of customer users: its PrimaryKey-tagged id, a name, the id in AddingUserID
 * and an Active flag. Setters store and raise PropertyChanged; the constructor empties GroupName,
 * while the ints start at zero and Active at false.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eCustomerUserGroup : INotifyPropertyChanged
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
	
		private string m_GroupName;
		public string GroupName
		{
			 get { return m_GroupName; }
			 set
			 {
					 m_GroupName = value;
					 OnPropertyChanged("GroupName");
			 }
		}
	
		private int m_AddingUserID;
		public int AddingUserID
		{
			 get { return m_AddingUserID; }
			 set
			 {
					 m_AddingUserID = value;
					 OnPropertyChanged("AddingUserID");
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
	
	
		public eCustomerUserGroup()
		{
			 // Goes through the setter, so the event is raised here, but no handler can be
			 // attached yet, so nobody is notified.
			 GroupName = String.Empty;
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
