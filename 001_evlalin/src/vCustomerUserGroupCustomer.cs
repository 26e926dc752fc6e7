/*
 * Links a customer user group to a customer and carries a few of that customer's descriptive
 * values beside the two IDs. The summaries tie the IDs to customerusergroupcustomer columns and
 * the rest to customer columns. Every setter stores its value and then raises PropertyChanged with
 * its own name. None checks its value or changes another property.
 */
using System.ComponentModel;

namespace evlalin
{
    public class vCustomerUserGroupCustomer : INotifyPropertyChanged
    {
        /// <summary>
        /// Null until subscribed; setters can run before any binding without effect beyond storing
        /// the value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The ?. call reads the delegate once, so an unsubscribe on another thread cannot make
            // this throw.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    
        /// <summary>
        /// Maps to customerusergroupcustomer.CustomerUserGroupID
        /// </summary>
        private int m_CustomerUserGroupID;
        /// <summary>
        /// Neither this ID nor CustomerID carries a PrimaryKey attribute, and both read 0 until
        /// set.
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
        /// Maps to customerusergroupcustomer.CustomerID
        /// </summary>
        private int m_CustomerID;
        /// <summary>
        /// Changing the ID leaves AccountNumber, BizName and the address values as they were; each
        /// must be assigned to match the new customer.
        /// </summary>
        public int CustomerID
        {
            get
            {
                return m_CustomerID;
            }
            set
            {
                m_CustomerID = value;
                OnPropertyChanged("CustomerID");
            }
        }

        /// <summary>
        /// Maps to customer.AccountNumber
        /// </summary>
        private string m_AccountNumber;
        /// <summary>
        /// Held as text, so leading zeros and letters in the account number are kept as given.
        /// </summary>
        public string AccountNumber
        {
            get
            {
                return m_AccountNumber;
            }
            set
            {
                m_AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }

        /// <summary>
        /// Maps to customer.BizName
        /// </summary>
        private string m_BizName;
        public string BizName
        {
            get
            {
                return m_BizName;
            }
            set
            {
                m_BizName = value;
                OnPropertyChanged("BizName");
            }
        }

        /// <summary>
        /// Maps to customer.BizType
        /// </summary>
        private string m_BizType;
        public string BizType
        {
            get
            {
                return m_BizType;
            }
            set
            {
                m_BizType = value;
                OnPropertyChanged("BizType");
            }
        }

        /// <summary>
        /// Maps to customer.Address
        /// </summary>
        private string m_Address;
        /// <summary>
        /// Only Address, City, Province and Country are carried here; this object has no suite,
        /// postal or phone value.
        /// </summary>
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
        /// Maps to customer.City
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
        /// Maps to customer.Province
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
        /// Maps to customer.Country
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
                // Assigned before the notification, so a handler reading Country gets the new
                // value.
                m_Country = value;
                OnPropertyChanged("Country");
            }
        }
    }
}
