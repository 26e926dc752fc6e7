/*
 * Holds one hardware section of a contract revision as a bindable object, keyed by contract,
 * revision and section number. Each setter writes its field and then raises PropertyChanged by
 * name. The discount and total fields are stored, not calculated: Discount, ProratedDiscount,
 * TotalDiscount, TotalBeforeDiscount and Total are kept as separate values that callers must keep
 * consistent.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
    public class vContractHardwareSection: INotifyPropertyChanged
    {
        private int m_ContractID;
        private int m_RevisionNumber;
        private int m_SectionNumber;
        private string m_SectionName;
        private int m_OrderPriority;
        private string m_PricingType;
        private int m_TaxCodeID;
        private decimal m_Discount;
        private decimal m_ProratedDiscount;
        private decimal m_TotalDiscount;
        private decimal m_TotalBeforeDiscount;
        private decimal m_Total;
        private string m_MetaTag;
        private bool m_IsNotPrint;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local so that the null check and the invocation use the
            // same delegate.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// ContractID, RevisionNumber and SectionNumber each carry the PrimaryKey attribute, so
        /// code that reads it finds a three-part key on this type. The setters still accept any
        /// value, including changes after the object is in use.
        /// </summary>
        [PrimaryKey]
        public int ContractID
        {
            get { return m_ContractID; }
            set
            {
                m_ContractID = value;
                OnPropertyChanged("ContractID");
            }
        }

        [PrimaryKey]
        public int RevisionNumber
        {
            get { return m_RevisionNumber; }
            set
            {
                m_RevisionNumber = value;
                OnPropertyChanged("RevisionNumber");
            }
        }

        [PrimaryKey]
        public int SectionNumber
        {
            get { return m_SectionNumber; }
            set
            {
                m_SectionNumber = value;
                OnPropertyChanged("SectionNumber");
            }
        }

        public string SectionName
        {
            get { return m_SectionName; }
            set
            {
                m_SectionName = value;
                OnPropertyChanged("SectionName");
            }
        }

        /// <summary>
        /// OrderPriority is a plain int; this class does not sort sections by it.
        /// </summary>
        public int OrderPriority
        {
            get { return m_OrderPriority; }
            set
            {
                m_OrderPriority = value;
                OnPropertyChanged("OrderPriority");
            }
        }

        public string PricingType
        {
            get { return m_PricingType; }
            set
            {
                // PricingType is free text with no allowed values checked here, and changing it
                // leaves every amount field as it was.
                m_PricingType = value;
                OnPropertyChanged("PricingType");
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

        public decimal Discount
        {
            get { return m_Discount; }
            set
            {
                // Setting Discount does not recompute Total. With TotalBeforeDiscount at 100 and
                // Total at 100, setting Discount to 10 leaves Total at 100 until its own setter
                // runs.
                m_Discount = value;
                OnPropertyChanged("Discount");
            }
        }

        public decimal ProratedDiscount
        {
            get { return m_ProratedDiscount; }
            set
            {
                m_ProratedDiscount = value;
                OnPropertyChanged("ProratedDiscount");
            }
        }

        public decimal TotalDiscount
        {
            get { return m_TotalDiscount; }
            set
            {
                // TotalDiscount is not summed from Discount and ProratedDiscount here; it holds
                // whatever the caller assigns.
                m_TotalDiscount = value;
                OnPropertyChanged("TotalDiscount");
            }
        }

        public decimal TotalBeforeDiscount
        {
            get { return m_TotalBeforeDiscount; }
            set
            {
                m_TotalBeforeDiscount = value;
                OnPropertyChanged("TotalBeforeDiscount");
            }
        }

        public decimal Total
        {
            get { return m_Total; }
            set
            {
                m_Total = value;
                OnPropertyChanged("Total");
            }
        }

        public string MetaTag
        {
            get { return m_MetaTag; }
            set
            {
                // MetaTag accepts any string or null, and the setter notifies either way.
                m_MetaTag= value;
                OnPropertyChanged("MetaTag");
            }
        }

        public bool IsNotPrint
        {
            get { return m_IsNotPrint; }
            set
            {
                // IsNotPrint is a flag that defaults to false; nothing in this class reads it.
                m_IsNotPrint = value;
                OnPropertyChanged("IsNotPrint");
            }
        }
    }

}
