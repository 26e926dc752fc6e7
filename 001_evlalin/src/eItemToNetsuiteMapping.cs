/*
 * Holds one row linking an item number to a NetsuiteID string, with the creating user and creation
 * time, as a plain property bag that reports changes through INotifyPropertyChanged. Every setter
 * stores the value first and then raises PropertyChanged with the property's name. A listener that
 * reads the property inside its handler therefore sees the new value.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eItemToNetsuiteMapping : INotifyPropertyChanged
	{
        private int m_ItemID;
        private string m_NetsuiteID;
        private int m_CreatingUserID;
        /// <summary>
        /// Nullable, and left null by the constructor until a time is assigned.
        /// </summary>
        private DateTime? m_CreatedTime;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached; with no subscribers
        /// the call does nothing.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        [PrimaryKey]
        public int ItemID
        {
            get { return m_ItemID; }
            set
            {
                m_ItemID = value;
                this.OnPropertyChanged("ItemID");
            }
        }
        public string NetsuiteID
        {
            get { return m_NetsuiteID; }
            set
            {
                m_NetsuiteID = value;
                this.OnPropertyChanged("NetsuiteID");
            }
        }
        public int CreatingUserID
        {
            get { return m_CreatingUserID; }
            set
            {
                m_CreatingUserID = value;
                this.OnPropertyChanged("CreatingUserID");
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
		/// NetsuiteID starts as an empty string rather than null; ItemID and CreatingUserID start
		/// at 0.
		/// </summary>
		public eItemToNetsuiteMapping()
        {
            this.NetsuiteID = string.Empty;
        }

	}
}
