/*
 * Holds one ship-to record: a PrimaryKey int ID and a name. It has an address split into address,
 * city, province, country and postal fields, two phone numbers and two email addresses. It also
 * has a contact name and a description. The constructor sets all twelve string properties to
 * empty, so a new record starts with no null text. Each setter raises PropertyChanged with the
 * property's name after storing the value. No field is validated or formatted here.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace evlalin
{
    public class eShipTo : INotifyPropertyChanged
    {
        // Fields
        private int m_ShipToID;
        private string m_ShipToName;
        private string m_Address;
        private string m_City;
        private string m_Province;
        private string m_Country;
        /// <summary>
        /// Postal is text, so leading zeros and letters are kept as given.
        /// </summary>
        private string m_Postal;
        private string m_Phone;
        /// <summary>
        /// Email and ContactEmail are separate, as are Phone and CellPhone; setting one never fills
        /// the other.
        /// </summary>
        private string m_Email;
        private string m_Contact;
        private string m_CellPhone;
        private string m_ContactEmail;
        private string m_Description;
        
        // Events
        public event PropertyChangedEventHandler PropertyChanged;
        // methods
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public eShipTo()
        {
            // Assigning through the properties raises PropertyChanged twelve times during
            // construction, but no handler can be attached before the constructor returns, so none
            // is observed.
            this.ShipToName = string.Empty;
            this.Address = string.Empty;
            this.City = string.Empty;
            this.Province = string.Empty;
            this.Country = string.Empty;
            this.Postal = string.Empty;
            this.Phone = string.Empty;
            this.Email = string.Empty;
            this.Contact = string.Empty;
            this.CellPhone = string.Empty;
            this.ContactEmail = string.Empty;
            this.Description = string.Empty;
        }

        // Properties
        [PrimaryKey]
        public int ShipToID
        {
            get
            {
                return m_ShipToID;
            }
            set
            {
                // The ID stays 0 until assigned, since the constructor sets only the strings.
                m_ShipToID = value;

                OnPropertyChanged("ShipToID");
            }
        }

        public string ShipToName
        {
            get
            {
                return m_ShipToName;
            }
            set
            {
                m_ShipToName = value;

                OnPropertyChanged("ShipToName");
            }
        }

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

        public string Postal
        {
            get
            {
                return m_Postal;
            }
            set
            {
                m_Postal = value;

                OnPropertyChanged("Postal");
            }
        }

        public string Phone
        {
            get
            {
                return m_Phone;
            }
            set
            {
                m_Phone = value;

                OnPropertyChanged("Phone");
            }
        }

        public string Email
        {
            get
            {
                return m_Email;
            }
            set
            {
                m_Email = value;

                OnPropertyChanged("Email");
            }
        }

        public string Contact
        {
            get
            {
                return m_Contact;
            }
            set
            {
                m_Contact = value;

                OnPropertyChanged("Contact");
            }
        }

        public string CellPhone
        {
            get
            {
                return m_CellPhone;
            }
            set
            {
                m_CellPhone = value;

                OnPropertyChanged("CellPhone");
            }
        }

        public string ContactEmail
        {
            get
            {
                return m_ContactEmail;
            }
            set
            {
                m_ContactEmail = value;

                OnPropertyChanged("ContactEmail");
            }
        }

        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                m_Description = value;

                OnPropertyChanged("Description");
            }
        }
    }
}
