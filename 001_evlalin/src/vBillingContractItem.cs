/*
 * Holds one contract line item as properties backed by private fields, with change notification
 * through INotifyPropertyChanged. Each setter writes its field and then raises PropertyChanged
 * with its property name, even when the value is unchanged. The price fields, quantity and
 * discounts are stored independently rather than calculated from one another, so keeping them
 * consistent is left to whatever code assigns them.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// All 24 properties use the same store-then-notify pattern. A new instance reads 0 for ints
    /// and decimals, null for strings and dates, and false for ManualPrice.
    /// </summary>
    public class vBillingContractItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with this instance as sender. Nothing happens while no handler is
        /// attached. The string passed must equal the property name, since subscribers match on it.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Uses the same names and int types as ContractID and RevisionNumber on vBillingContract,
        /// so callers can match an item to a contract by comparing both values. The item holds only
        /// the numbers, not a reference to any contract object.
        /// </summary>
        private int m_ContractID;
        public int ContractID
        {
            get
            {
                return m_ContractID;
            }
            set
            {
                m_ContractID = value;
                // Raised after the store, so a handler reading ContractID sees the value just
                // assigned.
                OnPropertyChanged("ContractID");
            }
        }
        private int m_RevisionNumber;
        public int RevisionNumber
        {
            get
            {
                return m_RevisionNumber;
            }
            set
            {
                m_RevisionNumber = value;
                OnPropertyChanged("RevisionNumber");
            }
        }
        private int m_ContractItemID;
        public int ContractItemID
        {
            get
            {
                return m_ContractItemID;
            }
            set
            {
                m_ContractItemID = value;
                OnPropertyChanged("ContractItemID");
            }
        }
        private int m_SectionNumber;
        public int SectionNumber
        {
            get
            {
                return m_SectionNumber;
            }
            set
            {
                m_SectionNumber = value;
                OnPropertyChanged("SectionNumber");
            }
        }
        private string m_Description;
        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                m_Description = value;
                OnPropertyChanged("Description");
            }
        }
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
        private int m_ProductTypeID;
        public int ProductTypeID
        {
            get
            {
                return m_ProductTypeID;
            }
            set
            {
                m_ProductTypeID = value;
                OnPropertyChanged("ProductTypeID");
            }
        }
        /// <summary>
        /// Quantity is an int with no check, so zero or negative counts are kept as set.
        /// </summary>
        private int m_Quantity;
        public int Quantity
        {
            get
            {
                return m_Quantity;
            }
            set
            {
                m_Quantity = value;
                OnPropertyChanged("Quantity");
            }
        }
        /// <summary>
        /// Four nullable dates with no ordering check between starts and ends. A null simply means
        /// no date was set.
        /// </summary>
        private DateTime? m_WarrantyStartDate;
        public DateTime? WarrantyStartDate
        {
            get
            {
                return m_WarrantyStartDate;
            }
            set
            {
                m_WarrantyStartDate = value;
                OnPropertyChanged("WarrantyStartDate");
            }
        }
        private DateTime? m_WarrantyEndDate;
        public DateTime? WarrantyEndDate
        {
            get
            {
                return m_WarrantyEndDate;
            }
            set
            {
                m_WarrantyEndDate = value;
                OnPropertyChanged("WarrantyEndDate");
            }
        }
        private DateTime? m_ContractStartDate;
        public DateTime? ContractStartDate
        {
            get
            {
                return m_ContractStartDate;
            }
            set
            {
                m_ContractStartDate = value;
                OnPropertyChanged("ContractStartDate");
            }
        }
        private DateTime? m_ContractEndDate;
        public DateTime? ContractEndDate
        {
            get
            {
                return m_ContractEndDate;
            }
            set
            {
                m_ContractEndDate = value;
                OnPropertyChanged("ContractEndDate");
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
        private decimal m_Discount;
        public decimal Discount
        {
            get
            {
                return m_Discount;
            }
            set
            {
                m_Discount = value;
                OnPropertyChanged("Discount");
            }
        }
        /// <summary>
        /// ProratedDiscount is stored next to Discount, not computed from it or from the dates.
        /// Each raises only its own event.
        /// </summary>
        private decimal m_ProratedDiscount;
        public decimal ProratedDiscount
        {
            get
            {
                return m_ProratedDiscount;
            }
            set
            {
                m_ProratedDiscount = value;
                OnPropertyChanged("ProratedDiscount");
            }
        }
        /// <summary>
        /// Price, PricePerAnnum and PriceBeforeDiscount are separate stored decimals. Setting
        /// PricePerAnnum to 1200.00 with Quantity 2 leaves Price unchanged until a caller assigns
        /// it.
        /// </summary>
        private decimal m_PricePerAnnum;
        public decimal PricePerAnnum
        {
            get
            {
                return m_PricePerAnnum;
            }
            set
            {
                m_PricePerAnnum = value;
                OnPropertyChanged("PricePerAnnum");
            }
        }
        private decimal m_PriceBeforeDiscount;
        public decimal PriceBeforeDiscount
        {
            get
            {
                return m_PriceBeforeDiscount;
            }
            set
            {
                m_PriceBeforeDiscount = value;
                OnPropertyChanged("PriceBeforeDiscount");
            }
        }
        /// <summary>
        /// ManualPrice is an independent flag. Setting it neither locks nor changes Price, and
        /// Price can still be assigned afterwards.
        /// </summary>
        private bool m_ManualPrice;
        public bool ManualPrice
        {
            get
            {
                return m_ManualPrice;
            }
            set
            {
                m_ManualPrice = value;
                OnPropertyChanged("ManualPrice");
            }
        }
        private decimal m_Price;
        public decimal Price
        {
            get
            {
                return m_Price;
            }
            set
            {
                m_Price = value;
                OnPropertyChanged("Price");
            }
        }
        private string m_HardwareOrSoftware;
        public string HardwareOrSoftware
        {
            get
            {
                return m_HardwareOrSoftware;
            }
            set
            {
                m_HardwareOrSoftware = value;
                OnPropertyChanged("HardwareOrSoftware");
            }
        }
        /// <summary>
        /// Nullable, so an item can carry no retrieval time. It reads null until first assigned.
        /// </summary>
        private DateTime? m_ProductTypeRetrievalTime;
        public DateTime? ProductTypeRetrievalTime
        {
            get
            {
                return m_ProductTypeRetrievalTime;
            }
            set
            {
                m_ProductTypeRetrievalTime = value;
                OnPropertyChanged("ProductTypeRetrievalTime");
            }
        }
        /// <summary>
        /// ItemName, PartNumber and Code are plain strings held beside ItemID. Changing ItemID does
        /// not refresh them, so the ID and the text can disagree.
        /// </summary>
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
        private string m_Code;
        public string Code
        {
            get
            {
                return m_Code;
            }
            set
            {
                m_Code = value;
                // The last property follows the same rule as all the others: one event per
                // assignment, raised after the store.
                OnPropertyChanged("Code");
            }
        }
    }
}
