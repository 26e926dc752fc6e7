/*
 * Stores fifteen settable values for one row and raises PropertyChanged after each assignment,
 * naming the property that changed so bound controls can read it again. Each setter writes its
 * backing field first and notifies only after that, so a handler that reads the property inside
 * the event sees the new value. The properties are independent: none is computed from another, and
 * no setter checks ranges or nulls. A new instance holds zeros in the numeric fields and null in
 * the strings and timestamps.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace evlalin
{
    public class vInventoryCountResult : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Checks for subscribers before invoking, because invoking a null delegate would throw a
        /// NullReferenceException. With no subscribers attached, the change is simply not
        /// announced.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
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
        /// Kept as double, so fractional quantities are accepted. A whole count of 12 is stored as
        /// 12.0, and the setter neither rounds the value nor rejects negatives.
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

        /// <summary>
        /// Stored as given, not derived. Setting Count to 10 and OnHandBeforeCount to 8 leaves
        /// Variant at whatever value was last assigned to it, and no "Variant" notification is
        /// raised.
        /// </summary>
        private double m_Variant;
        public double Variant
        {
            get
            {
                return m_Variant;
            }
            set
            {
                m_Variant = value;
                OnPropertyChanged("Variant");
            }
        }

        private double m_OnHandBeforeCount;
        public double OnHandBeforeCount
        {
            get
            {
                return m_OnHandBeforeCount;
            }
            set
            {
                m_OnHandBeforeCount = value;
                OnPropertyChanged("OnHandBeforeCount");
            }
        }

        /// <summary>
        /// Null means no time has been set. A default instance has ResultTime null rather than a
        /// zero date.
        /// </summary>
        private DateTime? m_ResultTime;
        public DateTime? ResultTime
        {
            get
            {
                return m_ResultTime;
            }
            set
            {
                m_ResultTime = value;
                OnPropertyChanged("ResultTime");
            }
        }

        private string m_Remark;
        public string Remark
        {
            get
            {
                return m_Remark;
            }
            set
            {
                m_Remark = value;
                OnPropertyChanged("Remark");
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
        /// Free text. No list of allowed values is enforced here, so any string, including null or
        /// empty, is stored and announced.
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
        /// WarehouseID and WarehouseName are separate fields, and changing one does not update the
        /// other. Callers must set both to keep them consistent.
        /// </summary>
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
    }
}
