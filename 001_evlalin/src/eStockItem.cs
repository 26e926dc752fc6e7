/*
 * Describes one stock item with names, a part number, several text fields, decimal prices and
 * costs, a nullable cost update time, flags and int references, each held in a property that
 * raises PropertyChanged after storing its value. Only StockItemID carries the PrimaryKey
 * attribute. The constructor fills all eight string properties with empty strings, so a null can
 * appear there only if a caller assigns one later; decimals start at zero, bools at false and
 * CostLastUpdate at null. No property validates or rounds its value, or relates it to any other
 * property.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eStockItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Because of CallerMemberName, a call with no argument from inside a property gets that
        /// property's name filled in; every setter here passes the name explicitly anyway. Passing
        /// null explicitly raises the event with a null name, which by the INotifyPropertyChanged
        /// convention means all properties changed.
        /// </summary>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int m_StockItemID;
        [PrimaryKey]
        public int StockItemID
        {
            get { return m_StockItemID; }
            set 
            { 
                m_StockItemID = value;
                OnPropertyChanged("StockItemID");
            }
        }

        private string m_ItemName;
        public string ItemName
        {
            get { return m_ItemName; }
            set 
            { 
                m_ItemName = value;
                OnPropertyChanged("ItemName");
            }
        }

        private string m_ItemShortName;
        public string ItemShortName
        {
            get { return m_ItemShortName; }
            set 
            { 
                m_ItemShortName = value;
                OnPropertyChanged("ItemShortName");
            }
        }

        private string m_PartNumber;
        public string PartNumber
        {
            get { return m_PartNumber; }
            set 
            { 
                m_PartNumber = value;
                OnPropertyChanged("PartNumber");
            }
        }

        private string m_Source;
        public string Source
        {
            get { return m_Source; }
            set 
            { 
                m_Source = value;
                OnPropertyChanged("Source");
            }
        }

        private string m_Manufacturer;
        public string Manufacturer
        {
            get { return m_Manufacturer; }
            set 
            { 
                m_Manufacturer = value;
                OnPropertyChanged("Manufacturer");
            }
        }

        private string m_Status;
        public string Status
        {
            get { return m_Status; }
            set 
            { 
                m_Status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Decimal keeps values exact in base 10, so a value such as 19.99 is stored without binary
        /// rounding; no sign or currency check is made.
        /// </summary>
        private decimal m_UnitPrice;
        public decimal UnitPrice
        {
            get { return m_UnitPrice; }
            set 
            { 
                m_UnitPrice = value;
                OnPropertyChanged("UnitPrice");
            }
        }

        /// <summary>
        /// Setting a cost here does not touch CostLastUpdate; a caller that wants the time kept in
        /// step must set it itself.
        /// </summary>
        private decimal m_UnitCostUSD;
        public decimal UnitCostUSD
        {
            get { return m_UnitCostUSD; }
            set 
            { 
                m_UnitCostUSD = value;
                OnPropertyChanged("UnitCostUSD");
            }
        }

        /// <summary>
        /// Null until assigned, since the constructor leaves it alone.
        /// </summary>
        private DateTime? m_CostLastUpdate;
        public DateTime? CostLastUpdate
        {
            get { return m_CostLastUpdate; }
            set 
            { 
                m_CostLastUpdate = value;
                OnPropertyChanged("CostLastUpdate");
            }
        }

        /// <summary>
        /// Kept separately from UnitCostUSD; no conversion between the two is done in this class,
        /// so they can disagree.
        /// </summary>
        private decimal m_UnitCostCAD;
        public decimal UnitCostCAD
        {
            get { return m_UnitCostCAD; }
            set 
            { 
                m_UnitCostCAD = value;
                OnPropertyChanged("UnitCostCAD");
            }
        }

        private decimal m_MSRP;
        public decimal MSRP
        {
            get { return m_MSRP; }
            set 
            { 
                m_MSRP = value;
                OnPropertyChanged("MSRP");
            }
        }

        /// <summary>
        /// This single value is not kept in step with any eStockItemSupplier rows; nothing here
        /// reads them.
        /// </summary>
        private int m_SupplierID;
        public int SupplierID
        {
            get { return m_SupplierID; }
            set 
            { 
                m_SupplierID = value;
                OnPropertyChanged("SupplierID");
            }
        }

        private string m_ItemType;
        public string ItemType
        {
            get { return m_ItemType; }
            set 
            { 
                m_ItemType = value;
                OnPropertyChanged("ItemType");
            }
        }

        /// <summary>
        /// Serialized and Consumable are independent flags, and the class allows both to be true at
        /// once.
        /// </summary>
        private bool m_Serialized;
        public bool Serialized
        {
            get { return m_Serialized; }
            set 
            { 
                m_Serialized = value;
                OnPropertyChanged("Serialized");
            }
        }

        private decimal m_SwapPrice;
        public decimal SwapPrice
        {
            get { return m_SwapPrice; }
            set 
            { 
                m_SwapPrice = value;
                OnPropertyChanged("SwapPrice");
            }
        }

        private decimal m_ReplacementPrice;
        public decimal ReplacementPrice
        {
            get { return m_ReplacementPrice; }
            set 
            { 
                m_ReplacementPrice = value;
                OnPropertyChanged("ReplacementPrice");
            }
        }

        /// <summary>
        /// Only the file name text is stored; nothing here checks that a file exists or loads one.
        /// </summary>
        private string m_ImageFileName;
        public string ImageFileName
        {
            get { return m_ImageFileName; }
            set 
            { 
                m_ImageFileName = value;
                OnPropertyChanged("ImageFileName");
            }
        }

        private bool m_Consumable;
        public bool Consumable
        {
            get { return m_Consumable; }
            set 
            { 
                m_Consumable = value;
                OnPropertyChanged("Consumable");
            }
        }

        private int m_CategoryID;
        public int CategoryID
        {
            get { return m_CategoryID; }
            set 
            { 
                m_CategoryID = value;
                OnPropertyChanged("CategoryID");
            }
        }


        /// <summary>
        /// Sets each string through its property, so the virtual OnPropertyChanged runs eight
        /// times; with no subscriber yet, none of those calls raises the event.
        /// </summary>
        public eStockItem()
        {
            ItemName = string.Empty;
            ItemShortName = string.Empty;
            PartNumber = string.Empty;
            Source = string.Empty;
            Manufacturer = string.Empty;
            Status = string.Empty;
            ItemType = string.Empty;
            ImageFileName = string.Empty;
        }
    }
}
