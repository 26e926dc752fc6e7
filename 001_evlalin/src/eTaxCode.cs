/*
 * Describes a tax code keyed by TaxCodeID, with a name, a ForItem flag and a location split into
 * country, province, county and city. The taxes it applies are not stored here: eTaxCodeDetail
 * pairs a TaxCodeID with TaxID values from eTax. Setters store their value and notify by name. The
 * constructor empties the five strings, and ForItem starts false.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eTaxCode : INotifyPropertyChanged
    {
        int m_TaxCodeID;
        string m_TaxCodeName;
        bool m_ForItem;
        string m_Country;
        string m_Province;
        string m_County;
        string m_City;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public int TaxCodeID
        {
            get { return m_TaxCodeID; }
            set 
            {
                m_TaxCodeID = value;
                OnPropertyChanged("TaxCodeID"); 
            }
        }

        public string TaxCodeName
        {
            get { return m_TaxCodeName; }
            set 
            {
                m_TaxCodeName = value;
                OnPropertyChanged("TaxCodeName"); 
            }
        }

        /// <summary>
        /// ForItem is a plain boolean, false by default. This class does not act on it.
        /// </summary>
        public bool ForItem
        {
            get { return m_ForItem; }
            set 
            {
                m_ForItem = value;
                OnPropertyChanged("ForItem"); 
            }
        }

        /// <summary>
        /// The four location parts are separate strings that start empty. Nothing here requires
        /// them to be filled together or checks them against each other.
        /// </summary>
        public string Country
        {
            get { return m_Country; }
            set 
            {
                m_Country = value;
                OnPropertyChanged("Country"); 
            }
        }

        public string Province
        {
            get { return m_Province; }
            set 
            {
                m_Province = value;
                OnPropertyChanged("Province"); 
            }
        }

        public string County
        {
            get { return m_County; }
            set 
            {
                m_County = value;
                OnPropertyChanged("County"); 
            }
        }

        public string City
        {
            get { return m_City; }
            set 
            {
                m_City = value;
                OnPropertyChanged("City"); 
            }
        }

        public eTaxCode()
        {
            TaxCodeName = String.Empty;
            Country = String.Empty;
            Province = String.Empty;
            County = String.Empty;
            City = String.Empty;
        }
    }
}
