/*
 * Holds one row tying an item number to a product type number, with the creating user and creation
 * time, and raises PropertyChanged with the matching property name after each assignment.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eItemToProductTypeMapping : INotifyPropertyChanged
	{
        private int m_ItemID;
        private int m_ProductTypeID;
        private int m_CreatingUserID;
        private DateTime? m_CreatedTime;
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Only ItemID carries the PrimaryKey attribute here; the other three properties do not.
        /// </summary>
        [PrimaryKey]
        public int ItemID
        {
            get { return m_ItemID; }
            // The event fires on every assignment, including one that stores the same value again.
            set
            {
                m_ItemID = value;
                this.OnPropertyChanged("ItemID");
            }
        }
        public int ProductTypeID
        {
            get { return m_ProductTypeID; }
            set
            {
                m_ProductTypeID = value;
                this.OnPropertyChanged("ProductTypeID");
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
		/// Leaves every field at its default: the three integers at 0 and CreatedTime null, so an
		/// unfilled instance reads as ItemID 0 with no creation time.
		/// </summary>
		public eItemToProductTypeMapping()
        {
            
        }

	}
}
