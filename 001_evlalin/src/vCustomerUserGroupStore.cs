/*
 * Pairs a customer user group with a store and carries the store's name, status, address parts and
 * site ID beside the two IDs. The summaries tie the IDs to customerusergroupstore columns and the
 * rest to customerstore columns. Each setter stores its value and then raises PropertyChanged with
 * its own name, even when the value has not changed. Nothing here checks values or keeps the store
 * values in step with StoreID.
 */
using System.ComponentModel;

namespace evlalin
{
    public class vCustomerUserGroupStore : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected and virtual, so a subclass can add to every notification; the null-conditional
        /// call makes raising with no subscribers a no-op.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    
        /// <summary>
        /// Maps to customerusergroupstore.CustomerUserGroupID
        /// </summary>
        private int m_CustomerUserGroupID;
        /// <summary>
        /// Both IDs are ints that read 0 until set; no PrimaryKey attribute marks them.
        /// </summary>
        public int CustomerUserGroupID
        {
            get
            {
                return m_CustomerUserGroupID;
            }
            set
            {
                m_CustomerUserGroupID = value;
                OnPropertyChanged("CustomerUserGroupID");
            }
        }

        /// <summary>
        /// Maps to customerusergroupstore.StoreID
        /// </summary>
        private int m_StoreID;
        /// <summary>
        /// Changing StoreID does not reload StoreName or the address values; they keep the previous
        /// store's values until each is assigned.
        /// </summary>
        public int StoreID
        {
            get
            {
                return m_StoreID;
            }
            set
            {
                m_StoreID = value;
                OnPropertyChanged("StoreID");
            }
        }

        /// <summary>
        /// Maps to customerstore.StoreName
        /// </summary>
        private string m_StoreName;
        public string StoreName
        {
            get
            {
                return m_StoreName;
            }
            set
            {
                m_StoreName = value;
                OnPropertyChanged("StoreName");
            }
        }

        /// <summary>
        /// Maps to customerstore.Status
        /// </summary>
        private string m_Status;
        /// <summary>
        /// Free-form status text; no set of allowed values is enforced.
        /// </summary>
        public string Status
        {
            get
            {
                return m_Status;
            }
            set
            {
                m_Status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Maps to customerstore.Suite
        /// </summary>
        private string m_Suite;
        /// <summary>
        /// Suite, Address, City, Province and Country are independent strings; a null in one does
        /// not affect the others.
        /// </summary>
        public string Suite
        {
            get
            {
                return m_Suite;
            }
            set
            {
                m_Suite = value;
                OnPropertyChanged("Suite");
            }
        }

        /// <summary>
        /// Maps to customerstore.Address
        /// </summary>
        private string m_Address;
        public string Address
        {
            get
            {
                return m_Address;
            }
            set
            {
                m_Address = value;
                OnPropertyChanged("Address");
            }
        }

        /// <summary>
        /// Maps to customerstore.City
        /// </summary>
        private string m_City;
        public string City
        {
            get
            {
                return m_City;
            }
            set
            {
                m_City = value;
                OnPropertyChanged("City");
            }
        }

        /// <summary>
        /// Maps to customerstore.Province
        /// </summary>
        private string m_Province;
        public string Province
        {
            get
            {
                return m_Province;
            }
            set
            {
                m_Province = value;
                OnPropertyChanged("Province");
            }
        }

        /// <summary>
        /// Maps to customerstore.Country
        /// </summary>
        private string m_Country;
        public string Country
        {
            get
            {
                return m_Country;
            }
            set
            {
                m_Country = value;
                OnPropertyChanged("Country");
            }
        }

        /// <summary>
        /// Maps to customerstore.SiteID
        /// </summary>
        private string m_SiteID;
        /// <summary>
        /// A string, not an int like the IDs above, so values with letters or leading zeros are
        /// kept as given.
        /// </summary>
        public string SiteID
        {
            get
            {
                return m_SiteID;
            }
            set
            {
                m_SiteID = value;
                OnPropertyChanged("SiteID");
            }
        }
    }
}
