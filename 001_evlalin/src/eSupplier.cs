/*
 * Holds one supplier record keyed by SupplierID. It holds a name, a postal address, phone, fax and
 * email, up to three named contacts, trading terms, a currency code, a vendor code and notes.
 * Every property follows the same pattern: write the backing field, then call OnPropertyChanged
 * with the literal property name, so a bound form updates as each field changes. The constructor
 * sets all twenty-three string properties to empty strings and leaves SupplierID and ItemPriority
 * at 0. To add a field, add its backing field and a property whose setter passes its exact name.
 * If the new field is text, also add an empty-string line to the constructor.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eSupplier : INotifyPropertyChanged
    {
        /// <summary>
        /// Only SupplierID and ItemPriority are ints. Every other backing field is a string that
        /// the constructor sets to empty.
        /// </summary>
        int m_SupplierID;
        string m_SupplierName;
        string m_Suite;
        string m_Address;
        string m_City;
        string m_Province;
        string m_Country;
        string m_Postal;
        string m_Phone;
        string m_Email;
        string m_Fax;
        /// <summary>
        /// The first contact uses Contact, CellPhone and ContactEmail, while the second and third
        /// use the Contact2 and Contact3 prefixes. Code that loops over contacts cannot build all
        /// three names from one pattern.
        /// </summary>
        string m_Contact;
        string m_CellPhone;
        string m_ContactEmail;
        int m_ItemPriority;
        string m_Terms;
        string m_CurrencyCode;
        string m_VendorCode;
        string m_Notes;
        string m_Contact2;
        string m_Contact2CellPhone;
        string m_Contact2Email;
        string m_Contact3;
        string m_Contact3CellPhone;
        string m_Contact3Email;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Shared by all twenty-five setters. With no subscriber it does nothing, so loading many
        /// suppliers without bindings costs only the field writes.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// SupplierID is the only member carrying PrimaryKey. The constructor leaves it 0 until a
        /// caller assigns it.
        /// </summary>
        [PrimaryKey]
        public int SupplierID
        {
            get { return m_SupplierID; }
            set 
            {
                m_SupplierID = value;
                OnPropertyChanged("SupplierID"); 
            }
        }

        public string SupplierName
        {
            get { return m_SupplierName; }
            set 
            {
                m_SupplierName = value;
                OnPropertyChanged("SupplierName"); 
            }
        }

        /// <summary>
        /// Suite is kept apart from Address, so code that prints a full address has to join the two
        /// itself.
        /// </summary>
        public string Suite
        {
            get { return m_Suite; }
            set 
            {
                m_Suite = value;
                OnPropertyChanged("Suite"); 
            }
        }

        public string Address
        {
            get { return m_Address; }
            set 
            {
                m_Address = value;
                OnPropertyChanged("Address"); 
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
        /// The postal code is free text, with no format or country check in this class.
        /// </summary>
        public string Postal
        {
            get { return m_Postal; }
            set 
            {
                m_Postal = value;
                OnPropertyChanged("Postal"); 
            }
        }

        public string Phone
        {
            get { return m_Phone; }
            set 
            {
                m_Phone = value;
                OnPropertyChanged("Phone"); 
            }
        }

        public string Email
        {
            get { return m_Email; }
            set 
            {
                m_Email = value;
                OnPropertyChanged("Email"); 
            }
        }

        public string Fax
        {
            get { return m_Fax; }
            set 
            {
                m_Fax = value;
                OnPropertyChanged("Fax"); 
            }
        }

        /// <summary>
        /// These three properties describe the first contact. Their names carry no number, unlike
        /// the Contact2 and Contact3 groups below.
        /// </summary>
        public string Contact
        {
            get { return m_Contact; }
            set 
            {
                m_Contact = value;
                OnPropertyChanged("Contact"); 
            }
        }

        public string CellPhone
        {
            get { return m_CellPhone; }
            set 
            {
                m_CellPhone = value;
                OnPropertyChanged("CellPhone"); 
            }
        }

        public string ContactEmail
        {
            get { return m_ContactEmail; }
            set 
            {
                m_ContactEmail = value;
                OnPropertyChanged("ContactEmail"); 
            }
        }

        /// <summary>
        /// ItemPriority is a plain int with no range check. It is 0 after construction.
        /// </summary>
        public int ItemPriority
        {
            get { return m_ItemPriority; }
            set 
            {
                m_ItemPriority = value;
                OnPropertyChanged("ItemPriority"); 
            }
        }

        public string Terms
        {
            get { return m_Terms; }
            set 
            {
                m_Terms = value;
                OnPropertyChanged("Terms"); 
            }
        }

        /// <summary>
        /// CurrencyCode is free text here, and nothing checks it against a list of currencies.
        /// </summary>
        public string CurrencyCode
        {
            get { return m_CurrencyCode; }
            set 
            {
                m_CurrencyCode = value;
                OnPropertyChanged("CurrencyCode"); 
            }
        }

        public string VendorCode
        {
            get { return m_VendorCode; }
            set 
            {
                m_VendorCode = value;
                OnPropertyChanged("VendorCode"); 
            }
        }

        /// <summary>
        /// Notes can hold any length of text. The class sets no limit.
        /// </summary>
        public string Notes
        {
            get { return m_Notes; }
            set 
            {
                m_Notes = value;
                OnPropertyChanged("Notes"); 
            }
        }

        /// <summary>
        /// The second and third contact groups mirror the first with a numeric prefix. Empty
        /// strings from the constructor stand for unfilled slots.
        /// </summary>
        public string Contact2
        {
            get { return m_Contact2; }
            set 
            {
                m_Contact2 = value;
                OnPropertyChanged("Contact2"); 
            }
        }

        public string Contact2CellPhone
        {
            get { return m_Contact2CellPhone; }
            set 
            {
                m_Contact2CellPhone = value;
                OnPropertyChanged("Contact2CellPhone"); 
            }
        }

        public string Contact2Email
        {
            get { return m_Contact2Email; }
            set 
            {
                m_Contact2Email = value;
                OnPropertyChanged("Contact2Email"); 
            }
        }

        public string Contact3
        {
            get { return m_Contact3; }
            set 
            {
                m_Contact3 = value;
                OnPropertyChanged("Contact3"); 
            }
        }

        public string Contact3CellPhone
        {
            get { return m_Contact3CellPhone; }
            set 
            {
                m_Contact3CellPhone = value;
                OnPropertyChanged("Contact3CellPhone"); 
            }
        }

        public string Contact3Email
        {
            get { return m_Contact3Email; }
            set 
            {
                m_Contact3Email = value;
                OnPropertyChanged("Contact3Email"); 
            }
        }

        /// <summary>
        /// Each line goes through a setter, so building a supplier raises twenty-three
        /// notifications. After it returns, every string property reads as empty rather than null,
        /// unless a caller later assigns null.
        /// </summary>
        public eSupplier()
        {
            SupplierName = String.Empty;
            Suite = String.Empty;
            Address = String.Empty;
            City = String.Empty;
            Province = String.Empty;
            Country = String.Empty;
            Postal = String.Empty;
            Phone = String.Empty;
            Email = String.Empty;
            Fax = String.Empty;
            Contact = String.Empty;
            CellPhone = String.Empty;
            ContactEmail = String.Empty;
            Terms = String.Empty;
            CurrencyCode = String.Empty;
            VendorCode = String.Empty;
            Notes = String.Empty;
            Contact2 = String.Empty;
            Contact2CellPhone = String.Empty;
            Contact2Email = String.Empty;
            Contact3 = String.Empty;
            Contact3CellPhone = String.Empty;
            Contact3Email = String.Empty;
        }
    }
}
