/*
 * Stores the values of one bundle line: bundle, line number, item, quantity, a custom short name,
 * separate CAD and USD unit prices, an item-linkage flag and a sort order. Each setter writes its
 * field and then raises PropertyChanged with the property's own name, so data-bound views can
 * refresh that one field. No setter compares the new value with the old one or validates it.
 * Assigning Qty = 3 twice raises two notifications, and zero or negative values are stored
 * unchanged. BundleID and LineNumber both carry the PrimaryKey attribute.
 */
namespace evlalin
{
    using System;
    using System.ComponentModel;

    public class eBundleDetail : INotifyPropertyChanged
    {
        private int m_BundleID;
        private int m_LineNumber;
        private int m_ItemID;
        private int m_Qty;
        private string m_CustomItemShortName;
        private decimal m_CustomItemUnitPriceCAD;
        private decimal m_CustomItemUnitPriceUSD;
        private bool m_IsFromItemLinkage;
        private int m_SortOrder;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached; with none, the call
        /// does nothing. Listeners filter on the string passed in, so it must spell the property
        /// name exactly.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// One of two properties tagged PrimaryKey in this class; LineNumber is the other.
        /// </summary>
        [PrimaryKey]
        public int BundleID
        {
            get { return m_BundleID; }
            set
            {
                m_BundleID = value;
                OnPropertyChanged("BundleID");
            }
        }
        [PrimaryKey]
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
        /// <summary>
        /// The CAD and USD prices are independent fields with no conversion between them; setting
        /// one leaves the other unchanged.
        /// </summary>
        public decimal CustomItemUnitPriceCAD
        {
            get { return m_CustomItemUnitPriceCAD; }
            set
            {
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

        /// <summary>
        /// Only CustomItemShortName gets a starting value, so it reads as an empty string rather
        /// than null. Every numeric field starts at 0 and IsFromItemLinkage at false. Outside code
        /// cannot attach a handler during construction, so this assignment raises no event that
        /// anyone receives.
        /// </summary>
        public eBundleDetail()
        {
            this.CustomItemShortName = String.Empty;
        }

    }
}
