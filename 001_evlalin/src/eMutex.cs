/*
 * Holds one lock record keyed by a resource descriptor string, naming the user that holds it, its
 * lock type, and its creation and expiry times. The class only stores these values and raises
 * PropertyChanged after each assignment. It takes no lock itself, and nothing here compares
 * ExpiryTime with the current time.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eMutex : INotifyPropertyChanged
	{
        private string m_ResourceDescriptor;
        private int m_UserID;
        private string m_LockType;
        private DateTime? m_CreatedTime;
        private DateTime? m_ExpiryTime;
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// The key is text, and a fresh instance's key is the empty string until assigned.
        /// </summary>
        [PrimaryKey]
        public string ResourceDescriptor
        {
            get { return m_ResourceDescriptor; }
            set
            {
                m_ResourceDescriptor = value;
                this.OnPropertyChanged("ResourceDescriptor");
            }
        }
        public int UserID
        {
            get { return m_UserID; }
            set
            {
                m_UserID = value;
                this.OnPropertyChanged("UserID");
            }
        }
        public string LockType
        {
            get { return m_LockType; }
            set
            {
                m_LockType = value;
                this.OnPropertyChanged("LockType");
            }
        }
        public DateTime? CreatedTime
        {
            get { return m_CreatedTime; }
            set
            {
                m_CreatedTime = value;
                this.OnPropertyChanged("CreatedTime");
            }
        }
        /// <summary>
        /// Null until assigned; no relation to CreatedTime is enforced, so an expiry earlier than
        /// creation is stored as given.
        /// </summary>
        public DateTime? ExpiryTime
        {
            get { return m_ExpiryTime; }
            set
            {
                m_ExpiryTime = value;
                this.OnPropertyChanged("ExpiryTime");
            }
        }
		public eMutex()
        {
            this.ResourceDescriptor = string.Empty;
            this.LockType = string.Empty;
        }

	}
}
