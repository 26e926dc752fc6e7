/*
 * Holds one record as eleven settable properties and notifies subscribers through PropertyChanged
 * each time any of them is assigned, so a data-bound view can refresh. Every setter stores the
 * value in its private backing field and then calls OnPropertyChanged with the property's own
 * name. No setter validates its value, compares it with the old one or links it to another
 * property. There is no constructor, so a new instance starts with 0 in the five int IDs, null in
 * the three strings and null in the four DateTime? properties.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace evlalin
{
    public class vInventoryCountDetail : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached, and does nothing when
        /// there are none. Because it is protected virtual, a subclass can override it, but it must
        /// call the base version or listeners will no longer hear about changes.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int m_InventoryCountDetailID;
        public int InventoryCountDetailID
        {
            get
            {
                return m_InventoryCountDetailID;
            }
            set
            {
                // The old value is not compared with the new one, so assigning the same ID again
                // still raises the event.
                m_InventoryCountDetailID = value;
                // The string passed here must match the property name exactly, because listeners
                // find the changed property by this name. A typo would leave bound views stale and
                // raise no error.
                OnPropertyChanged("InventoryCountDetailID");
            }
        }

        private int m_InventoryCountID;
        public int InventoryCountID
        {
            get
            {
                return m_InventoryCountID;
            }
            set
            {
                m_InventoryCountID = value;
                OnPropertyChanged("InventoryCountID");
            }
        }

        private int m_UserID;
        public int UserID
        {
            get
            {
                return m_UserID;
            }
            set
            {
                m_UserID = value;
                OnPropertyChanged("UserID");
            }
        }

        /// <summary>
        /// Nullable, so a record with no start time holds null instead of DateTime.MinValue. The
        /// same holds for EndTime, EnterDate and CompletedDate.
        /// </summary>
        private DateTime? m_StartTime;
        public DateTime? StartTime
        {
            get
            {
                return m_StartTime;
            }
            set
            {
                m_StartTime = value;
                OnPropertyChanged("StartTime");
            }
        }

        private DateTime? m_EndTime;
        public DateTime? EndTime
        {
            get
            {
                return m_EndTime;
            }
            set
            {
                m_EndTime = value;
                OnPropertyChanged("EndTime");
            }
        }

        private DateTime? m_EnterDate;
        public DateTime? EnterDate
        {
            get
            {
                return m_EnterDate;
            }
            set
            {
                m_EnterDate = value;
                OnPropertyChanged("EnterDate");
            }
        }

        private int m_WarehouseID;
        public int WarehouseID
        {
            get
            {
                return m_WarehouseID;
            }
            set
            {
                m_WarehouseID = value;
                OnPropertyChanged("WarehouseID");
            }
        }

        private string m_WarehouseName;
        public string WarehouseName
        {
            get
            {
                return m_WarehouseName;
            }
            set
            {
                m_WarehouseName = value;
                OnPropertyChanged("WarehouseName");
            }
        }

        private string m_UserName;
        public string UserName
        {
            get
            {
                return m_UserName;
            }
            set
            {
                m_UserName = value;
                OnPropertyChanged("UserName");
            }
        }

        private string m_Email;
        public string Email
        {
            get
            {
                return m_Email;
            }
            set
            {
                m_Email = value;
                OnPropertyChanged("Email");
            }
        }

        /// <summary>
        /// Set independently of StartTime and EndTime. Nothing here orders these times or checks
        /// that one comes after another.
        /// </summary>
        private DateTime? m_CompletedDate;
        public DateTime? CompletedDate
        {
            get
            {
                return m_CompletedDate;
            }
            set
            {
                m_CompletedDate = value;
                OnPropertyChanged("CompletedDate");
            }
        }
    }
}
