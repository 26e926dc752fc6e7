/*
 * Holds one bundle detail row as an object that data bindings can watch. Each of the twenty-one
 * public properties wraps one private field, and each setter stores the new value and then raises
 * PropertyChanged with that property's own name. Nothing is computed or validated here, and no
 * property reads another, so callers can fill the object field by field in any order. String
 * fields start null, and numeric and boolean fields start at zero or false until a setter runs.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
    /// <summary>
    /// Implements INotifyPropertyChanged so that listeners such as data bindings can refresh a
    /// single named property after it is assigned.
    /// </summary>
    public class vBundleDetailItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields, one per public property. Within this class only the matching setter
        /// writes each one, so the field and its property always read the same.
        /// </summary>
        private int m_BundleID;
        private int m_LineNumber;
        private int m_ItemID;
        private int m_Qty;
        private string m_CustomItemShortName;
        private decimal m_CustomItemUnitPriceCAD;
        private decimal m_CustomItemUnitPriceUSD;
        private bool m_IsFromItemLinkage;
        private int m_SortOrder;
        private string m_BundleName;
        private string m_ItemName;
        private string m_ItemShortName;
        private string m_PartNumber;
        private decimal m_UnitCostUSD;
        private decimal m_UnitCostCAD;
        private decimal m_UnitPrice;
        private int m_TaxCodeID;
        private int m_EcoFeeID;
        private bool m_IsVariableCost;
        private string m_Manufacturer;
        private string m_SupplierName;

        /// <summary>
        /// Raised after every setter call, even one that stores a value equal to the current one,
        /// so a listener may get events where nothing really changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The delegate is copied to a local first, so a subscriber removed on another thread
            // between the null check and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            // With no subscribers the setter has already stored its value; only the notification
            // is skipped.
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public int BundleID
        {
            get { return m_BundleID; }
            set
            {
                // The value is stored before notifying, so a handler that reads BundleID back
                // inside its callback already sees the new value.
                m_BundleID = value;
                // This literal must match the property name exactly. If the property is renamed
                // and the literal is not, a listener filtering on the name misses the change.
                OnPropertyChanged("BundleID");
            }
        }

        public int LineNumber
        {
            get { return m_LineNumber; }
            set
            {
                m_LineNumber = value;
                OnPropertyChanged("LineNumber");
            }
        }

        public int ItemID
        {
            get { return m_ItemID; }
            set
            {
                m_ItemID = value;
                OnPropertyChanged("ItemID");
            }
        }

        public int Qty
        {
            get { return m_Qty; }
            set
            {
                // Qty accepts any int, including zero or negative. Setting Qty to 3 when it
                // already holds 3 still raises one PropertyChanged for Qty.
                m_Qty = value;
                OnPropertyChanged("Qty");
            }
        }

        public string CustomItemShortName
        {
            get { return m_CustomItemShortName; }
            set
            {
                m_CustomItemShortName = value;
                OnPropertyChanged("CustomItemShortName");
            }
        }

        public decimal CustomItemUnitPriceCAD
        {
            get { return m_CustomItemUnitPriceCAD; }
            set
            {
                // The CAD and USD custom prices are independent fields. Setting this one to 10.00
                // leaves CustomItemUnitPriceUSD at whatever it held, with no conversion between
                // them.
                m_CustomItemUnitPriceCAD = value;
                OnPropertyChanged("CustomItemUnitPriceCAD");
            }
        }

        public decimal CustomItemUnitPriceUSD
        {
            get { return m_CustomItemUnitPriceUSD; }
            set
            {
                m_CustomItemUnitPriceUSD = value;
                OnPropertyChanged("CustomItemUnitPriceUSD");
            }
        }

        public bool IsFromItemLinkage
        {
            get { return m_IsFromItemLinkage; }
            set
            {
                m_IsFromItemLinkage = value;
                OnPropertyChanged("IsFromItemLinkage");
            }
        }

        public int SortOrder
        {
            get { return m_SortOrder; }
            set
            {
                m_SortOrder = value;
                OnPropertyChanged("SortOrder");
            }
        }

        public string BundleName
        {
            get { return m_BundleName; }
            set
            {
                m_BundleName = value;
                OnPropertyChanged("BundleName");
            }
        }

        public string ItemName
        {
            get { return m_ItemName; }
            set
            {
                m_ItemName = value;
                OnPropertyChanged("ItemName");
            }
        }

        public string ItemShortName
        {
            get { return m_ItemShortName; }
            set
            {
                // Kept separate from CustomItemShortName; neither property falls back to the other
                // when it is null.
                m_ItemShortName = value;
                OnPropertyChanged("ItemShortName");
            }
        }

        public string PartNumber
        {
            get { return m_PartNumber; }
            set
            {
                m_PartNumber = value;
                OnPropertyChanged("PartNumber");
            }
        }

        public decimal UnitCostUSD
        {
            get { return m_UnitCostUSD; }
            set
            {
                m_UnitCostUSD = value;
                OnPropertyChanged("UnitCostUSD");
            }
        }

        public decimal UnitCostCAD
        {
            get { return m_UnitCostCAD; }
            set
            {
                // Like the custom prices, UnitCostUSD, UnitCostCAD and UnitPrice are stored
                // separately, and none of them is derived from another here.
                m_UnitCostCAD = value;
                OnPropertyChanged("UnitCostCAD");
            }
        }

        public decimal UnitPrice
        {
            get { return m_UnitPrice; }
            set
            {
                m_UnitPrice = value;
                OnPropertyChanged("UnitPrice");
            }
        }

        public int TaxCodeID
        {
            get { return m_TaxCodeID; }
            set
            {
                m_TaxCodeID = value;
                OnPropertyChanged("TaxCodeID");
            }
        }

        public int EcoFeeID
        {
            get { return m_EcoFeeID; }
            set
            {
                m_EcoFeeID = value;
                OnPropertyChanged("EcoFeeID");
            }
        }

        public bool IsVariableCost
        {
            get { return m_IsVariableCost; }
            set
            {
                m_IsVariableCost = value;
                OnPropertyChanged("IsVariableCost");
            }
        }

        public string Manufacturer
        {
            get { return m_Manufacturer; }
            set
            {
                m_Manufacturer = value;
                OnPropertyChanged("Manufacturer");
            }
        }

        public string SupplierName
        {
            get { return m_SupplierName; }
            set
            {
                // As with the other setters, a null string is stored as given and reported like
                // any other value.
                m_SupplierName = value;
                OnPropertyChanged("SupplierName");
            }
        }
    }

}
