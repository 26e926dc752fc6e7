/*
 * Describes one item through twenty-three settable properties covering names, codes, prices,
 * costs, dates and flags, and raises PropertyChanged after each assignment so bound views stay
 * current. Setters store the value and notify, with no comparing, validating or deriving. Related
 * fields, such as the cost amounts and their update time, therefore change only when a caller sets
 * them. Money is held in decimal, references to other records as int IDs, and timestamps as
 * nullable DateTime. A new instance holds 0, false or null in every field.
 */
using System;
using System.ComponentModel;
using Newtonsoft.Json;

namespace evlalin
{
    public class vItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Guards against an empty invocation list before raising the event. A subclass that
        /// overrides this must call the base method, or no subscriber will hear of changes.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The int IDs default to 0 and accept negative values, because the setter places no range
        /// on them.
        /// </summary>
        private int m_ItemID;
        public int ItemID
        {
            get
            {
                return m_ItemID;
            }
            set
            {
                m_ItemID = value;
                OnPropertyChanged("ItemID");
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

        /// <summary>
        /// Setting UnitCostUSD does not touch CostLastUpdate. A caller who wants both recorded must
        /// assign each one, and each assignment raises its own event, for two notifications in
        /// total.
        /// </summary>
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
        /// A bare int whose unit is not fixed by this class. Zero is both the default and a valid
        /// stored value.
        /// </summary>
        private int m_Warranty;
        public int Warranty
        {
            get
            {
                return m_Warranty;
            }
            set
            {
                m_Warranty = value;
                OnPropertyChanged("Warranty");
            }
        }

        private int m_TaxCodeID;
        public int TaxCodeID
        {
            get
            {
                return m_TaxCodeID;
            }
            set
            {
                m_TaxCodeID = value;
                OnPropertyChanged("TaxCodeID");
            }
        }

        private int m_EcoFeeID;
        public int EcoFeeID
        {
            get
            {
                return m_EcoFeeID;
            }
            set
            {
                m_EcoFeeID = value;
                OnPropertyChanged("EcoFeeID");
            }
        }

        private DateTime? m_CreatedTime;
        public DateTime? CreatedTime
        {
            get
            {
                return m_CreatedTime;
            }
            set
            {
                m_CreatedTime = value;
                OnPropertyChanged("CreatedTime");
            }
        }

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

        /// <summary>
        /// PromoCost and PromoExpiry are independent. An expiry in the past does not clear or
        /// override PromoCost, because no getter checks the date.
        /// </summary>
        private decimal m_PromoCost;
        public decimal PromoCost
        {
            get
            {
                return m_PromoCost;
            }
            set
            {
                m_PromoCost = value;
                OnPropertyChanged("PromoCost");
            }
        }

        private DateTime? m_PromoExpiry;
        public DateTime? PromoExpiry
        {
            get
            {
                return m_PromoExpiry;
            }
            set
            {
                m_PromoExpiry = value;
                OnPropertyChanged("PromoExpiry");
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

        /// <summary>
        /// A flag only. The setter does not change any cost field when the flag flips between true
        /// and false.
        /// </summary>
        private bool m_IsVariableCost;
        public bool IsVariableCost
        {
            get
            {
                return m_IsVariableCost;
            }
            set
            {
                m_IsVariableCost = value;
                OnPropertyChanged("IsVariableCost");
            }
        }

        /// <summary>
        /// A single supplier ID, with 0 as the unset default. The class holds no supplier object.
        /// </summary>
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
        /// Null until assigned. Assigning Source does not update this timestamp.
        /// </summary>
        private DateTime? m_SourceLastUpdated;
        public DateTime? SourceLastUpdated
        {
            get
            {
                return m_SourceLastUpdated;
            }
            set
            {
                m_SourceLastUpdated = value;
                OnPropertyChanged("SourceLastUpdated");
            }
        }
    }
}
