/*
 * Holds twenty-four values for one transaction row, mixing its own IDs and count with item,
 * pricing, timing and user fields, and raises PropertyChanged after every assignment. Each setter
 * follows the same two steps: store the value, then notify using the property's literal name.
 * Adding a property therefore means copying that pattern with a matching string. Quantities are
 * double, money amounts are decimal, times are nullable DateTime and IDs are int. None of the
 * fields are checked against each other, so Serialized and SerialNumber, for example, can
 * disagree. A new instance starts with 0, false or null in every field.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace evlalin
{
    public class vInventoryCountTx : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Called by every setter below. The null test skips notification when nothing is
        /// subscribed, so on an unbound instance a set is just a field write.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Zero until assigned, because there is no constructor. Code reading this ID cannot tell
        /// an unset ID from a real 0.
        /// </summary>
        private int m_InventoryCountTxID;
        public int InventoryCountTxID
        {
            get
            {
                return m_InventoryCountTxID;
            }
            set
            {
                m_InventoryCountTxID = value;
                OnPropertyChanged("InventoryCountTxID");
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
                m_InventoryCountDetailID = value;
                OnPropertyChanged("InventoryCountDetailID");
            }
        }

        /// <summary>
        /// A plain string with no format check. Null and empty values are stored and announced like
        /// any other value.
        /// </summary>
        private string m_FromDevice;
        public string FromDevice
        {
            get
            {
                return m_FromDevice;
            }
            set
            {
                m_FromDevice = value;
                OnPropertyChanged("FromDevice");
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
        /// A double, as in the other count classes, so 2.5 is kept as 2.5. It is not tied to
        /// SerialNumber or Serialized.
        /// </summary>
        private double m_Count;
        public double Count
        {
            get
            {
                return m_Count;
            }
            set
            {
                m_Count = value;
                OnPropertyChanged("Count");
            }
        }

        private DateTime? m_EnterTime;
        public DateTime? EnterTime
        {
            get
            {
                return m_EnterTime;
            }
            set
            {
                m_EnterTime = value;
                OnPropertyChanged("EnterTime");
            }
        }

        /// <summary>
        /// May hold a value even when Serialized is false, and Serialized may be true while this is
        /// null, because neither setter looks at the other.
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

        /// <summary>
        /// Decimal keeps amounts such as 19.99 exact, unlike the double used for Count. Multiplying
        /// Count by UnitPrice needs an explicit conversion, since C# has no implicit conversion
        /// between double and decimal.
        /// </summary>
        private decimal m_UnitPrice;
        public decimal UnitPrice
        {
            get
            {
                return m_UnitPrice;
            }
            set
            {
                m_UnitPrice = value;
                OnPropertyChanged("UnitPrice");
            }
        }

        private decimal m_UnitCostUSD;
        public decimal UnitCostUSD
        {
            get
            {
                return m_UnitCostUSD;
            }
            set
            {
                m_UnitCostUSD = value;
                OnPropertyChanged("UnitCostUSD");
            }
        }

        /// <summary>
        /// UnitCostUSD and UnitCostCAD are independent fields. Setting one does not convert into
        /// the other, so each must be assigned separately.
        /// </summary>
        private decimal m_UnitCostCAD;
        public decimal UnitCostCAD
        {
            get
            {
                return m_UnitCostCAD;
            }
            set
            {
                m_UnitCostCAD = value;
                OnPropertyChanged("UnitCostCAD");
            }
        }

        private bool m_Serialized;
        public bool Serialized
        {
            get
            {
                return m_Serialized;
            }
            set
            {
                m_Serialized = value;
                OnPropertyChanged("Serialized");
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

        /// <summary>
        /// StartTime and EndTime accept any order. An EndTime earlier than StartTime is stored
        /// without complaint.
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

        /// <summary>
        /// Stored as a bare ID alongside InventoryCountDetailID. The class holds no object
        /// references and performs no lookup with these IDs.
        /// </summary>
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

        /// <summary>
        /// UserID and UserName are set separately, so changing UserID leaves UserName as it was.
        /// </summary>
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
    }
}
