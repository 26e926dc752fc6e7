/*
 * A city entry: an int CityID tagged PrimaryKey, plus City, Province and Country strings. Each
 * setter stores the value and raises PropertyChanged with the property name. No setter checks or
 * normalises the text, so a Province that does not belong to the given Country is stored as given.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eCity : INotifyPropertyChanged
    {
        private int m_CityID;
        private string m_City;
        private string m_Province;
        private string m_Country;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public int CityID
        {
            get { return m_CityID; }
            set
            {
                m_CityID = value;
                OnPropertyChanged("CityID");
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
        public string Province
        {
            get { return m_Province; }
            set
            {
                m_Province = value;
                OnPropertyChanged("Province");
            }
        }
        public string Country
        {
            get { return m_Country; }
            set
            {
                m_Country = value;
                OnPropertyChanged("Country");
            }
        }

        /// <summary>
        /// The three strings start empty, so bound views show blank text instead of null; CityID
        /// starts at 0.
        /// </summary>
        public eCity()
        {
            City = String.Empty;
            Province = String.Empty;
            Country = String.Empty;
        }
    }
}
