/*
 * Three strings, SiteGroup, AccountNumber and SiteID, with only SiteID tagged PrimaryKey. Each
 * setter stores its value and raises PropertyChanged under the property's name.
 */
namespace evlalin
{
    using System;
    using System.ComponentModel;

    public class eCallVolumeSite : INotifyPropertyChanged
    {
        private string m_SiteGroup;
        private string m_AccountNumber;
        private string m_SiteID;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public string SiteGroup
        {
            get { return m_SiteGroup; }
            set
            {
                m_SiteGroup = value;
                OnPropertyChanged("SiteGroup");
            }
        }
        public string AccountNumber
        {
            get { return m_AccountNumber; }
            set
            {
                m_AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }
        /// <summary>
        /// This key is a string, so an instance left at its defaults has an empty SiteID rather
        /// than 0.
        /// </summary>
        [PrimaryKey]
        public string SiteID
        {
            get { return m_SiteID; }
            set
            {
                m_SiteID = value;
                OnPropertyChanged("SiteID");
            }
        }

        /// <summary>
        /// All three fields start empty, so none reads null unless a caller assigns null
        /// explicitly.
        /// </summary>
        public eCallVolumeSite()
        {
            this.SiteGroup = String.Empty;
            this.AccountNumber = String.Empty;
            this.SiteID = String.Empty;
        }

    }
}
