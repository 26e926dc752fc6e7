/*
 * Holds one price entry pairing a ContractPricingSchemeID with a ProductTypeID, both marked
 * PrimaryKey, and stores a decimal PricePerAnnum and a TaxCodeID for that pair. There is no
 * constructor, so all four values start at 0. Each setter raises PropertyChanged with its property
 * name after storing the value.
 */
namespace evlalin
{
    public class eContractPricingSchemeDetail: System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged (this, new System.ComponentModel.PropertyChangedEventArgs (propertyName));
            }
        }
        private int m_ContractPricingSchemeID;
        private int m_ProductTypeID;
        /// <summary>
        /// PricePerAnnum and TaxCodeID share names and types with members of eContractItem, but
        /// this class itself copies nothing into any item.
        /// </summary>
        private decimal m_PricePerAnnum;
        private int m_TaxCodeID;
        [PrimaryKey]
        public int ContractPricingSchemeID
        {
            get
            {
                return this.m_ContractPricingSchemeID;
            }
            set
            {
                m_ContractPricingSchemeID = value;
                this.OnPropertyChanged ("ContractPricingSchemeID");
            }
        }
        [PrimaryKey]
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
    }
}
