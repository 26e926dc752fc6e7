/*
 * Holds one customer-portal notification row under its own integer key: a work order id, a store
 * id, an email text and an action list text. Each setter stores the value and then raises
 * PropertyChanged with the property name. The constructor makes both strings empty.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eNotificationCustomerPortal : INotifyPropertyChanged
	{
        private int m_NotificationCustomerPortalID;
        private int m_WorkOrderID;
        private int m_StoreID;
        /// <summary>
        /// Email is a single string with no format check.
        /// </summary>
        private string m_Email;
        /// <summary>
        /// ActionList is a single string; any list structure inside it is not parsed or checked
        /// here.
        /// </summary>
        private string m_ActionList;
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        [PrimaryKey]
        public int NotificationCustomerPortalID
        {
            get { return m_NotificationCustomerPortalID; }
            set
            {
                m_NotificationCustomerPortalID = value;
                this.OnPropertyChanged("NotificationCustomerPortalID");
            }
        }
        /// <summary>
        /// WorkOrderID and StoreID are plain integers with no link enforced here; both start at 0.
        /// </summary>
        public int WorkOrderID
        {
            get { return m_WorkOrderID; }
            set
            {
                m_WorkOrderID = value;
                this.OnPropertyChanged("WorkOrderID");
            }
        }
        public int StoreID
        {
            get { return m_StoreID; }
            set
            {
                m_StoreID = value;
                this.OnPropertyChanged("StoreID");
            }
        }
        public string Email
        {
            get { return m_Email; }
            set
            {
                m_Email = value;
                this.OnPropertyChanged("Email");
            }
        }
        public string ActionList
        {
            get { return m_ActionList; }
            set
            {
                m_ActionList = value;
                this.OnPropertyChanged("ActionList");
            }
        }
		public eNotificationCustomerPortal()
        {
            this.Email = string.Empty;
            this.ActionList = string.Empty;
        }

	}
}
