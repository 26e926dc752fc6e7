/*
 * Holds one item record with three key members (ContractID, RevisionNumber and ContractItemID, all
 * marked PrimaryKey), an item ID, a product type ID, a quantity, warranty and contract dates, a
 * tax code, and several price and discount amounts. Each setter writes its backing field and then
 * raises PropertyChanged with the property's name, without comparing old and new values or
 * checking ranges. The price fields are independent stored values: nothing in this class derives
 * Price from PriceBeforeDiscount, Discount or PricePerAnnum, and ManualPrice does not change what
 * any setter does.
 */
using System;

namespace evlalin
{
    public class eContractItem: System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached; otherwise passes this object and the property
        /// name to every attached handler.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged (this, new System.ComponentModel.PropertyChangedEventArgs (propertyName));
            }
        }
        /// <summary>
        /// Any combination of key values is accepted, including 0, which is also what an unset key
        /// reads as.
        /// </summary>
        private int m_ContractID;
        private int m_RevisionNumber;
        private int m_ContractItemID;
        private int m_SectionNumber;
        private string m_Description;
        private int m_ItemID;
        private int m_ProductTypeID;
        /// <summary>
        /// Quantity is a plain int, so zero and negative counts are stored as given.
        /// </summary>
        private int m_Quantity;
        private DateTime? m_WarrantyStartDate;
        private DateTime? m_WarrantyEndDate;
        private DateTime? m_ContractStartDate;
        private DateTime? m_ContractEndDate;
        private int m_TaxCodeID;
        /// <summary>
        /// The decimal amounts start at 0 and are never recomputed here. A caller that changes
        /// Quantity or the dates must update them itself if they are meant to match.
        /// </summary>
        private decimal m_Discount;
        private decimal m_ProratedDiscount;
        private decimal m_PricePerAnnum;
        private decimal m_PriceBeforeDiscount;
        /// <summary>
        /// This flag is stored like the others; no setter here reads it or behaves differently when
        /// it is true.
        /// </summary>
        private bool m_ManualPrice;
        private decimal m_Price;
        /// <summary>
        /// Free text with no set of allowed values enforced. The constructor only ensures it starts
        /// as string.Empty rather than null.
        /// </summary>
        private string m_HardwareOrSoftware;
        /// <summary>
        /// Nullable, so null means the time was never set. Assigning it does not touch
        /// ProductTypeID, and setting ProductTypeID does not update this time.
        /// </summary>
        private DateTime? m_ProductTypeRetrievalTime;
        [PrimaryKey]
        public int ContractID
        {
            get
            {
                return this.m_ContractID;
            }
            set
            {
                m_ContractID = value;
                this.OnPropertyChanged ("ContractID");
            }
        }
        [PrimaryKey]
        public int RevisionNumber
        {
            get
            {
                return this.m_RevisionNumber;
            }
            set
            {
                m_RevisionNumber = value;
                this.OnPropertyChanged ("RevisionNumber");
            }
        }
        [PrimaryKey]
        public int ContractItemID
        {
            get
            {
                return this.m_ContractItemID;
            }
            set
            {
                m_ContractItemID = value;
                this.OnPropertyChanged ("ContractItemID");
            }
        }
        public int SectionNumber
        {
            get
            {
                return this.m_SectionNumber;
            }
            set
            {
                m_SectionNumber = value;
                this.OnPropertyChanged ("SectionNumber");
            }
        }
        public string Description
        {
            get
            {
                return this.m_Description;
            }
            set
            {
                m_Description = value;
                // Because this setter accepts null, Description can become null after construction
                // even though it starts as string.Empty.
                this.OnPropertyChanged ("Description");
            }
        }
        public int ItemID
        {
            get
            {
                return this.m_ItemID;
            }
            set
            {
                m_ItemID = value;
                this.OnPropertyChanged ("ItemID");
            }
        }
        public int ProductTypeID
        {
            get
            {
                return this.m_ProductTypeID;
            }
            set
            {
                m_ProductTypeID = value;
                this.OnPropertyChanged ("ProductTypeID");
            }
        }
        public int Quantity
        {
            get
            {
                return this.m_Quantity;
            }
            set
            {
                m_Quantity = value;
                this.OnPropertyChanged ("Quantity");
            }
        }
        public DateTime? WarrantyStartDate
        {
            get
            {
                return this.m_WarrantyStartDate;
            }
            set
            {
                m_WarrantyStartDate = value;
                this.OnPropertyChanged ("WarrantyStartDate");
            }
        }
        public DateTime? WarrantyEndDate
        {
            get
            {
                return this.m_WarrantyEndDate;
            }
            set
            {
                m_WarrantyEndDate = value;
                this.OnPropertyChanged ("WarrantyEndDate");
            }
        }
        public DateTime? ContractStartDate
        {
            get
            {
                return this.m_ContractStartDate;
            }
            set
            {
                m_ContractStartDate = value;
                this.OnPropertyChanged ("ContractStartDate");
            }
        }
        public DateTime? ContractEndDate
        {
            get
            {
                return this.m_ContractEndDate;
            }
            set
            {
                m_ContractEndDate = value;
                this.OnPropertyChanged ("ContractEndDate");
            }
        }
        public int TaxCodeID
        {
            get
            {
                return this.m_TaxCodeID;
            }
            set
            {
                m_TaxCodeID = value;
                this.OnPropertyChanged ("TaxCodeID");
            }
        }
        public decimal Discount
        {
            get
            {
                return this.m_Discount;
            }
            set
            {
                // Stored exactly as given with no range check, so negative values or values above
                // PriceBeforeDiscount are accepted.
                m_Discount = value;
                this.OnPropertyChanged ("Discount");
            }
        }
        public decimal ProratedDiscount
        {
            get
            {
                return this.m_ProratedDiscount;
            }
            set
            {
                m_ProratedDiscount = value;
                this.OnPropertyChanged ("ProratedDiscount");
            }
        }
        public decimal PricePerAnnum
        {
            get
            {
                return this.m_PricePerAnnum;
            }
            set
            {
                m_PricePerAnnum = value;
                this.OnPropertyChanged ("PricePerAnnum");
            }
        }
        public decimal PriceBeforeDiscount
        {
            get
            {
                return this.m_PriceBeforeDiscount;
            }
            set
            {
                m_PriceBeforeDiscount = value;
                this.OnPropertyChanged ("PriceBeforeDiscount");
            }
        }
        public bool ManualPrice
        {
            get
            {
                return this.m_ManualPrice;
            }
            set
            {
                m_ManualPrice = value;
                this.OnPropertyChanged ("ManualPrice");
            }
        }
        public decimal Price
        {
            get
            {
                return this.m_Price;
            }
            set
            {
                // For example, setting PriceBeforeDiscount to 100 and Discount to 10 leaves Price
                // at whatever it held before (0 on a new object) until Price itself is assigned.
                m_Price = value;
                this.OnPropertyChanged ("Price");
            }
        }
        public string HardwareOrSoftware
        {
            get
            {
                return this.m_HardwareOrSoftware;
            }
            set
            {
                m_HardwareOrSoftware = value;
                this.OnPropertyChanged ("HardwareOrSoftware");
            }
        }
        public DateTime? ProductTypeRetrievalTime
        {
            get
            {
                return this.m_ProductTypeRetrievalTime;
            }
            set
            {
                m_ProductTypeRetrievalTime = value;
                this.OnPropertyChanged ("ProductTypeRetrievalTime");
            }
        }
        /// <summary>
        /// Uses the setters, so two PropertyChanged calls happen during construction. Only a
        /// derived override of OnPropertyChanged could see them, since no handler can be attached
        /// yet.
        /// </summary>
        public eContractItem()
        {
            this.Description = string.Empty;
            this.HardwareOrSoftware = string.Empty;
        }
    }
}
