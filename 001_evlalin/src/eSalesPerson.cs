/*
 * Holds a UserID marked PrimaryKey and a commission rate for the eSalesPerson entity. Each setter
 * stores its value and raises PropertyChanged with the property name.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace evlalin
{
    public class eSalesPerson : INotifyPropertyChanged
    {
        // Fields
        private int m_UserID;
        /// <summary>
        /// The rate is a double with no range check. Nothing here fixes whether it is held as a
        /// fraction such as 0.05 or as a percentage such as 5.
        /// </summary>
        private double m_CommissionRate;
        
        // Events
        public event PropertyChangedEventHandler PropertyChanged;
        // methods
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        // Properties
        [PrimaryKey]
        public int UserID
        {
            get
            {
                return m_UserID;
            }
            set
            {
                m_UserID = value;

                OnPropertyChanged("UserID");
            }
        }

        public double CommissionRate
        {
            get
            {
                return m_CommissionRate;
            }
            set
            {
                m_CommissionRate = value;

                OnPropertyChanged("CommissionRate");
            }
        }

    }
}
