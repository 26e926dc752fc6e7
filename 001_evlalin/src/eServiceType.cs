/*
 * Holds the pricing inputs of one service type: a PrimaryKey ID and a name. It has four decimal
 * rates for travel, return travel, labor and after-hour labor. It also has two minimum minute
 * counts and two rounding units. Setters store values and raise PropertyChanged with the property
 * name. No arithmetic that applies these values is here, so nothing relates a rate to its minimum
 * or rounding unit.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace evlalin
{
    public class eServiceType : INotifyPropertyChanged
    {
        // Fields
        private int m_ServiceTypeID;
        private string m_ServiceTypeName;
        /// <summary>
        /// The two travel rates are independent; setting TravelRate does not copy into
        /// ReturnTravelRate.
        /// </summary>
        private decimal m_TravelRate;
        private decimal m_ReturnTravelRate;
        /// <summary>
        /// LaborRate and AfterHourLaborRate are independent too; no rule here picks one over the
        /// other.
        /// </summary>
        private decimal m_LaborRate;
        private decimal m_AfterHourLaborRate;
        /// <summary>
        /// The minimums are whole minutes as ints, default 0, with no range check.
        /// </summary>
        private int m_MinLaborMinutes;
        private int m_MinTravelMinutes;
        /// <summary>
        /// The rounding units default to 0 and accept any int, including 0 and negatives, so code
        /// that divides by them cannot rely on a positive value.
        /// </summary>
        private int m_TravelRoundingUnit;
        private int m_LaborRoundingUnit;
        
        // Events
        public event PropertyChangedEventHandler PropertyChanged;
        // methods
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public eServiceType()
        {
            // Only the name is initialized; the rates start at 0 and the ints at 0.
            this.ServiceTypeName = string.Empty;
        }

        // Properties
        [PrimaryKey]
        public int ServiceTypeID
        {
            get
            {
                return m_ServiceTypeID;
            }
            set
            {
                m_ServiceTypeID = value;

                OnPropertyChanged("ServiceTypeID");
            }
        }

        public string ServiceTypeName
        {
            get
            {
                return m_ServiceTypeName;
            }
            set
            {
                m_ServiceTypeName = value;

                OnPropertyChanged("ServiceTypeName");
            }
        }

        public decimal TravelRate
        {
            get
            {
                return m_TravelRate;
            }
            set
            {
                m_TravelRate = value;

                OnPropertyChanged("TravelRate");
            }
        }

        public decimal ReturnTravelRate
        {
            get
            {
                return m_ReturnTravelRate;
            }
            set
            {
                m_ReturnTravelRate = value;

                OnPropertyChanged("ReturnTravelRate");
            }
        }

        public decimal LaborRate
        {
            get
            {
                return m_LaborRate;
            }
            set
            {
                m_LaborRate = value;

                OnPropertyChanged("LaborRate");
            }
        }

        public decimal AfterHourLaborRate
        {
            get
            {
                return m_AfterHourLaborRate;
            }
            set
            {
                m_AfterHourLaborRate = value;

                OnPropertyChanged("AfterHourLaborRate");
            }
        }

        public int MinLaborMinutes
        {
            get
            {
                return m_MinLaborMinutes;
            }
            set
            {
                m_MinLaborMinutes = value;

                OnPropertyChanged("MinLaborMinutes");
            }
        }

        public int MinTravelMinutes
        {
            get
            {
                return m_MinTravelMinutes;
            }
            set
            {
                m_MinTravelMinutes = value;

                OnPropertyChanged("MinTravelMinutes");
            }
        }

        public int TravelRoundingUnit
        {
            get
            {
                return m_TravelRoundingUnit;
            }
            set
            {
                m_TravelRoundingUnit = value;

                OnPropertyChanged("TravelRoundingUnit");
            }
        }

        public int LaborRoundingUnit
        {
            get
            {
                return m_LaborRoundingUnit;
            }
            set
            {
                m_LaborRoundingUnit = value;

                OnPropertyChanged("LaborRoundingUnit");
            }
        }
    }
}
