/*
 * Holds one tax definition keyed by TaxID: a name, a tax number string and a rate. Setters write
 * their field and raise PropertyChanged by name. The constructor empties the two strings, leaving
 * TaxID at 0 and TaxRate at 0.0.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eTax : INotifyPropertyChanged
    {
        int m_TaxID;
        string m_TaxName;
        string m_TaxNumber;
        double m_TaxRate;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public int TaxID
        {
            get { return m_TaxID; }
            set 
            {
                m_TaxID = value;
                OnPropertyChanged("TaxID"); 
            }
        }

        public string TaxName
        {
            get { return m_TaxName; }
            set 
            {
                m_TaxName = value;
                OnPropertyChanged("TaxName"); 
            }
        }

        public string TaxNumber
        {
            get { return m_TaxNumber; }
            set 
            {
                m_TaxNumber = value;
                OnPropertyChanged("TaxNumber"); 
            }
        }

        /// <summary>
        /// TaxRate is a double, so a value such as 0.13 is held as the nearest binary fraction. The
        /// class applies no scale or rounding to it.
        /// </summary>
        public double TaxRate
        {
            get { return m_TaxRate; }
            set 
            {
                m_TaxRate = value;
                OnPropertyChanged("TaxRate"); 
            }
        }

        public eTax()
        {
            TaxName = String.Empty;
            TaxNumber = String.Empty;
        }
    }
}
