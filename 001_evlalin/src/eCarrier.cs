/*
 * Pairs an int CarrierID, tagged PrimaryKey, with a CarrierName. Setters store the value and raise
 * PropertyChanged with the property's name each time, with no validation.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eCarrier : INotifyPropertyChanged
    {
        private int m_CarrierID;
        private string m_CarrierName;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public int CarrierID
        {
            get { return m_CarrierID; }
            set
            {
                m_CarrierID = value;
                OnPropertyChanged("CarrierID");
            }
        }
        public string CarrierName
        {
            get { return m_CarrierName; }
            set
            {
                m_CarrierName = value;
                OnPropertyChanged("CarrierName");
            }
        }

        /// <summary>
        /// CarrierName starts empty rather than null; CarrierID starts at 0.
        /// </summary>
        public eCarrier()
        {
            CarrierName = String.Empty;
        }
    }
}
