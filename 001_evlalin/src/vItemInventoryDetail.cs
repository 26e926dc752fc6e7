/*
 * Holds twenty-two values that pair an item's descriptive, pricing and flag fields with a stock
 * entry's serial number and warehouse ID, and raises PropertyChanged after each assignment. Every
 * setter writes the value and then notifies using its own name as a literal string, so a bound
 * control that reads the property during the event gets the new value. The class enforces no rules
 * across fields: Serialized, SerialNumber and Consumable may be set in any combination. There is
 * no constructor, so numbers start at 0, flags at false, and strings and the date at null.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace evlalin
{
    public class vItemInventoryDetail : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Tests for a null event before raising it, so setting properties on an unbound instance
        /// is a plain field write.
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

        private string m_Source;
        public string Source
        {
            get
            {
                return m_Source;
            }
            set
            {
                m_Source = value;
                OnPropertyChanged("Source");
            }
        }

        private string m_Manufacturer;
        public string Manufacturer
        {
            get
            {
                return m_Manufacturer;
            }
            set
            {
                m_Manufacturer = value;
                OnPropertyChanged("Manufacturer");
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
        /// Stored as decimal with no rounding, so a value such as 12.345 keeps all three decimal
        /// places.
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
        /// Null when no cost update time has been set. Changing UnitCostUSD or UnitCostCAD leaves
        /// it as it was.
        /// </summary>
        private DateTime? m_CostLastUpdate;
        public DateTime? CostLastUpdate
        {
            get
            {
                return m_CostLastUpdate;
            }
            set
            {
                m_CostLastUpdate = value;
                OnPropertyChanged("CostLastUpdate");
            }
        }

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

        private decimal m_MSRP;
        public decimal MSRP
        {
            get
            {
                return m_MSRP;
            }
            set
            {
                m_MSRP = value;
                OnPropertyChanged("MSRP");
            }
        }

        private int m_SupplierID;
        public int SupplierID
        {
            get
            {
                return m_SupplierID;
            }
            set
            {
                m_SupplierID = value;
                OnPropertyChanged("SupplierID");
            }
        }

        private string m_ItemType;
        public string ItemType
        {
            get
            {
                return m_ItemType;
            }
            set
            {
                m_ItemType = value;
                OnPropertyChanged("ItemType");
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

        /// <summary>
        /// SwapPrice and ReplacementPrice are set independently of UnitPrice and MSRP, and none of
        /// them is computed from another.
        /// </summary>
        private decimal m_SwapPrice;
        public decimal SwapPrice
        {
            get
            {
                return m_SwapPrice;
            }
            set
            {
                m_SwapPrice = value;
                OnPropertyChanged("SwapPrice");
            }
        }

        private decimal m_ReplacementPrice;
        public decimal ReplacementPrice
        {
            get
            {
                return m_ReplacementPrice;
            }
            set
            {
                m_ReplacementPrice = value;
                OnPropertyChanged("ReplacementPrice");
            }
        }

        /// <summary>
        /// Only a file name string. The class does not check that the name is non-empty or that any
        /// such file exists.
        /// </summary>
        private string m_ImageFileName;
        public string ImageFileName
        {
            get
            {
                return m_ImageFileName;
            }
            set
            {
                m_ImageFileName = value;
                OnPropertyChanged("ImageFileName");
            }
        }

        /// <summary>
        /// A plain bool with false as the default. It does not affect any other property.
        /// </summary>
        private bool m_Consumable;
        public bool Consumable
        {
            get
            {
                return m_Consumable;
            }
            set
            {
                m_Consumable = value;
                OnPropertyChanged("Consumable");
            }
        }

        private int m_CategoryID;
        public int CategoryID
        {
            get
            {
                return m_CategoryID;
            }
            set
            {
                m_CategoryID = value;
                OnPropertyChanged("CategoryID");
            }
        }

        /// <summary>
        /// Can be null or empty even when Serialized is true, because the setter accepts whatever
        /// it is given.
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

        /// <summary>
        /// Only the warehouse ID is held here, with no name. A value of 0 may mean either not yet
        /// assigned or a real ID of 0, and this class cannot tell the two apart.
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
    }
}
