/*
 * Keeps eleven values for one row, combining item IDs and names with a warehouse name and location
 * text, and raises PropertyChanged after each assignment. All properties except the two int IDs
 * are strings, so a new instance holds 0 and null until its fields are set. Setters do not compare
 * old and new values, so assigning the same text again still notifies listeners.
 */
using System.ComponentModel;
using Newtonsoft.Json;

namespace evlalin
{
    public class vInventoryDetail : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Invokes the event only when a handler is attached. Listeners receive this instance as
        /// the sender, along with the exact name passed in.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int m_StockItemID;
        public int StockItemID
        {
            get
            {
                return m_StockItemID;
            }
            set
            {
                m_StockItemID = value;
                OnPropertyChanged("StockItemID");
            }
        }

        /// <summary>
        /// Null until assigned. The class does not require a serial number to be present.
        /// </summary>
        private string m_SerialNumber;
        public string SerialNumber
        {
            get
            {
                return m_SerialNumber;
            }
            set
            {
                m_SerialNumber = value;
                OnPropertyChanged("SerialNumber");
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

        /// <summary>
        /// Province, Address and City are stored as separate free strings. Nothing here trims,
        /// validates or combines them.
        /// </summary>
        private string m_Province;
        public string Province
        {
            get
            {
                return m_Province;
            }
            set
            {
                m_Province = value;
                OnPropertyChanged("Province");
            }
        }

        private string m_Address;
        public string Address
        {
            get
            {
                return m_Address;
            }
            set
            {
                m_Address = value;
                OnPropertyChanged("Address");
            }
        }

        private string m_City;
        public string City
        {
            get
            {
                return m_City;
            }
            set
            {
                m_City = value;
                OnPropertyChanged("City");
            }
        }

        private string m_ItemName;
        public string ItemName
        {
            get
            {
                return m_ItemName;
            }
            set
            {
                m_ItemName = value;
                OnPropertyChanged("ItemName");
            }
        }

        private string m_ItemShortName;
        public string ItemShortName
        {
            get
            {
                return m_ItemShortName;
            }
            set
            {
                m_ItemShortName = value;
                OnPropertyChanged("ItemShortName");
            }
        }

        private string m_PartNumber;
        public string PartNumber
        {
            get
            {
                return m_PartNumber;
            }
            set
            {
                m_PartNumber = value;
                OnPropertyChanged("PartNumber");
            }
        }

        /// <summary>
        /// Any string is accepted, because the setter applies no list of allowed statuses.
        /// </summary>
        private string m_Status;
        public string Status
        {
            get
            {
                return m_Status;
            }
            set
            {
                m_Status = value;
                OnPropertyChanged("Status");
            }
        }
    }
}
