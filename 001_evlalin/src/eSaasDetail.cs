/*
 * Holds one numbered line for a SaasID, keyed by SaasID and LineNumber together. It carries a plan
 * ID, a copy of the plan name as text, a quantity, a unit price, a price and a section ID. Each
 * setter stores its value and raises PropertyChanged with the property's name. The constructor
 * starts SaasPlanName as an empty string rather than null.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace evlalin
{
    public class eSaasDetail : INotifyPropertyChanged
    {
        // Fields
        private int m_SaasID;
        private int m_LineNumber;
        private int m_SaasPlanID;
        private string m_SaasPlanName;
        private int m_Qty;
        private decimal m_UnitPrice;
        /// <summary>
        /// Price is independent of Qty and UnitPrice: with Qty 3 and UnitPrice 10.00, nothing here
        /// sets Price to 30.00, so whoever fills the line must compute it.
        /// </summary>
        private decimal m_Price;
        private int m_SectionID;
        
        // Events
        public event PropertyChangedEventHandler PropertyChanged;
        // methods
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public eSaasDetail()
        {
            // This goes through the property, so PropertyChanged fires, but no handler can be
            // attached during construction and nothing observes it.
            this.SaasPlanName = string.Empty;
        }

        // Properties
        [PrimaryKey]
        public int SaasID
        {
            get
            {
                return m_SaasID;
            }
            set
            {
                m_SaasID = value;

                OnPropertyChanged("SaasID");
            }
        }

        [PrimaryKey]
        public int LineNumber
        {
            get
            {
                return m_LineNumber;
            }
            set
            {
                m_LineNumber = value;

                OnPropertyChanged("LineNumber");
            }
        }

        public int SaasPlanID
        {
            get
            {
                return m_SaasPlanID;
            }
            set
            {
                m_SaasPlanID = value;

                OnPropertyChanged("SaasPlanID");
            }
        }

        public string SaasPlanName
        {
            get
            {
                return m_SaasPlanName;
            }
            set
            {
                // Null is accepted here and would replace the constructor's empty-string default.
                m_SaasPlanName = value;

                OnPropertyChanged("SaasPlanName");
            }
        }

        public int Qty
        {
            get
            {
                return m_Qty;
            }
            set
            {
                m_Qty = value;

                OnPropertyChanged("Qty");
            }
        }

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

        public int SectionID
        {
            get
            {
                return m_SectionID;
            }
            set
            {
                m_SectionID = value;

                OnPropertyChanged("SectionID");
            }
        }

    }
}
