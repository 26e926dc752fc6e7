/*
 * Pairs an integer BusinessTypeID, tagged PrimaryKey, with a BusinessTypeName. Each setter stores
 * its value and raises PropertyChanged under that property's name, with no equality check or
 * validation.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eBusinessType : INotifyPropertyChanged
    {
        private int m_BusinessTypeID;
        private string m_BusinessTypeName;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public int BusinessTypeID
        {
            get { return m_BusinessTypeID; }
            set
            {
                m_BusinessTypeID = value;
                OnPropertyChanged("BusinessTypeID");
            }
        }
        public string BusinessTypeName
        {
            get { return m_BusinessTypeName; }
            set
            {
                m_BusinessTypeName = value;
                OnPropertyChanged("BusinessTypeName");
            }
        }

        /// <summary>
        /// Starts the name as an empty string so readers see non-null text until a value is set;
        /// the ID stays 0.
        /// </summary>
        public eBusinessType()
        {
            BusinessTypeName = String.Empty;
        }
    }
}
