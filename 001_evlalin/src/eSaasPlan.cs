/*
 * Holds one eSaas plan entry: an ID marked PrimaryKey, a name that starts as an empty string, and
 * a decimal price. Each setter stores its value and raises PropertyChanged with the matching
 * property name. No value is validated.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace evlalin
{
    public class eSaasPlan : INotifyPropertyChanged
    {
        // Fields
        private int m_SaasPlanID;
        private string m_SaasPlanName;
        /// <summary>
        /// decimal keeps prices exact in base ten; zero or negative prices are accepted without
        /// complaint.
        /// </summary>
        private decimal m_SaasPlanPrice;
        
        // Events
        public event PropertyChangedEventHandler PropertyChanged;
        // methods
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Without subscribers the event is null and nothing is raised.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public eSaasPlan()
        {
            this.SaasPlanName = string.Empty;
        }

        // Properties
        [PrimaryKey]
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
                m_SaasPlanName = value;

                OnPropertyChanged("SaasPlanName");
            }
        }

        public decimal SaasPlanPrice
        {
            get
            {
                return m_SaasPlanPrice;
            }
            set
            {
                m_SaasPlanPrice = value;

                OnPropertyChanged("SaasPlanPrice");
            }
        }

    }
}
