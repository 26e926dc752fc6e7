/*
 * Holds one store record: its own ID, a CustomerID, name and status, a postal address split into
 * parts, contact details, and int IDs such as BranchID, TaxCodeID, TerritoryID, SlaZoneID and
 * BusinessHourID. Each value sits in a private field behind a property whose setter stores the
 * value and then raises PropertyChanged with the property's name. StoreID is the only property
 * marked PrimaryKey. The constructor starts all seventeen string properties as empty strings; the
 * two nullable times stay null, the ints start at zero and the single bool starts false.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eStore : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Checks for attached handlers and, if there are any, raises the event with this store and
        /// the given name, passed on exactly as the setter spells it.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int m_StoreID;
        [PrimaryKey]
        public int StoreID
        {
            get { return m_StoreID; }
            set 
            { 
                m_StoreID = value;
                OnPropertyChanged("StoreID");
            }
        }

        /// <summary>
        /// Any int is stored; the class does not check that a matching customer exists.
        /// </summary>
        private int m_CustomerID;
        public int CustomerID
        {
            get { return m_CustomerID; }
            set 
            { 
                m_CustomerID = value;
                OnPropertyChanged("CustomerID");
            }
        }

        /// <summary>
        /// StoreName and Status accept any string; no uniqueness or allowed-value check is made.
        /// </summary>
        private string m_StoreName;
        public string StoreName
        {
            get { return m_StoreName; }
            set 
            { 
                m_StoreName = value;
                OnPropertyChanged("StoreName");
            }
        }

        private string m_Status;
        public string Status
        {
            get { return m_Status; }
            set 
            { 
                m_Status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Suite, Address, City, Province, Country and Postal are stored as separate strings with
        /// no formatting or validation, and no method here joins them into one address.
        /// </summary>
        private string m_Suite;
        public string Suite
        {
            get { return m_Suite; }
            set 
            { 
                m_Suite = value;
                OnPropertyChanged("Suite");
            }
        }

        private string m_Address;
        public string Address
        {
            get { return m_Address; }
            set 
            { 
                m_Address = value;
                OnPropertyChanged("Address");
            }
        }

        private string m_City;
        public string City
        {
            get { return m_City; }
            set 
            { 
                m_City = value;
                OnPropertyChanged("City");
            }
        }

        private string m_Province;
        public string Province
        {
            get { return m_Province; }
            set 
            { 
                m_Province = value;
                OnPropertyChanged("Province");
            }
        }

        private string m_Country;
        public string Country
        {
            get { return m_Country; }
            set 
            { 
                m_Country = value;
                OnPropertyChanged("Country");
            }
        }

        private string m_Postal;
        public string Postal
        {
            get { return m_Postal; }
            set 
            { 
                m_Postal = value;
                OnPropertyChanged("Postal");
            }
        }

        /// <summary>
        /// Phone, Fax and Email are free text; no format is checked, so any string, including an
        /// empty one, is kept.
        /// </summary>
        private string m_Phone;
        public string Phone
        {
            get { return m_Phone; }
            set 
            { 
                m_Phone = value;
                OnPropertyChanged("Phone");
            }
        }

        private string m_Fax;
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
        /// SiteID is a string, unlike the int IDs around it, so it can hold letters and leading
        /// zeros such as 007.
        /// </summary>
        private string m_SiteID;
        public string SiteID
        {
            get { return m_SiteID; }
            set 
            { 
                m_SiteID = value;
                OnPropertyChanged("SiteID");
            }
        }

        private string m_Email;
        public string Email
        {
            get { return m_Email; }
            set 
            { 
                m_Email = value;
                OnPropertyChanged("Email");
            }
        }

        private int m_BranchID;
        public int BranchID
        {
            get { return m_BranchID; }
            set 
            { 
                m_BranchID = value;
                OnPropertyChanged("BranchID");
            }
        }

        /// <summary>
        /// Held as text only; this class never parses it or uses it to convert CreateTime or
        /// LastUpdatedTime.
        /// </summary>
        private string m_TimeZone;
        public string TimeZone
        {
            get { return m_TimeZone; }
            set 
            { 
                m_TimeZone = value;
                OnPropertyChanged("TimeZone");
            }
        }

        /// <summary>
        /// Free text with no length limit set here.
        /// </summary>
        private string m_SiteInfo;
        public string SiteInfo
        {
            get { return m_SiteInfo; }
            set 
            { 
                m_SiteInfo = value;
                OnPropertyChanged("SiteInfo");
            }
        }

        /// <summary>
        /// TaxCodeID, TerritoryID and ServiceTypeID are independent ints; setting one never adjusts
        /// another.
        /// </summary>
        private int m_TaxCodeID;
        public int TaxCodeID
        {
            get { return m_TaxCodeID; }
            set 
            { 
                m_TaxCodeID = value;
                OnPropertyChanged("TaxCodeID");
            }
        }

        private int m_TerritoryID;
        public int TerritoryID
        {
            get { return m_TerritoryID; }
            set 
            { 
                m_TerritoryID = value;
                OnPropertyChanged("TerritoryID");
            }
        }

        private int m_ServiceTypeID;
        public int ServiceTypeID
        {
            get { return m_ServiceTypeID; }
            set 
            { 
                m_ServiceTypeID = value;
                OnPropertyChanged("ServiceTypeID");
            }
        }

        private string m_Contact;
        public string Contact
        {
            get { return m_Contact; }
            set 
            { 
                m_Contact = value;
                OnPropertyChanged("Contact");
            }
        }

        /// <summary>
        /// SCTypeGroupID and SlaZoneID are plain ints here; nothing in this class looks them up
        /// among the code group or zone detail classes.
        /// </summary>
        private int m_SCTypeGroupID;
        public int SCTypeGroupID
        {
            get { return m_SCTypeGroupID; }
            set 
            { 
                m_SCTypeGroupID = value;
                OnPropertyChanged("SCTypeGroupID");
            }
        }

        private int m_SlaZoneID;
        public int SlaZoneID
        {
            get { return m_SlaZoneID; }
            set 
            { 
                m_SlaZoneID = value;
                OnPropertyChanged("SlaZoneID");
            }
        }

        /// <summary>
        /// The only bool on the store; it starts false and changes only when a caller sets it.
        /// </summary>
        private bool m_IsAssignedByTerritoryPriority;
        public bool IsAssignedByTerritoryPriority
        {
            get { return m_IsAssignedByTerritoryPriority; }
            set 
            { 
                m_IsAssignedByTerritoryPriority = value;
                OnPropertyChanged("IsAssignedByTerritoryPriority");
            }
        }

        /// <summary>
        /// Not filled in automatically on construction; it stays null until a caller assigns it.
        /// </summary>
        private DateTime? m_CreateTime;
        public DateTime? CreateTime
        {
            get { return m_CreateTime; }
            set 
            { 
                m_CreateTime = value;
                OnPropertyChanged("CreateTime");
            }
        }

        /// <summary>
        /// Setting any other property does not update this time; a caller that wants it current
        /// must assign it.
        /// </summary>
        private DateTime? m_LastUpdatedTime;
        public DateTime? LastUpdatedTime
        {
            get { return m_LastUpdatedTime; }
            set 
            { 
                m_LastUpdatedTime = value;
                OnPropertyChanged("LastUpdatedTime");
            }
        }

        /// <summary>
        /// Like the other int references, it starts at zero and takes any value.
        /// </summary>
        private int m_ContractPricingSchemeID;
        public int ContractPricingSchemeID
        {
            get { return m_ContractPricingSchemeID; }
            set 
            { 
                m_ContractPricingSchemeID = value;
                OnPropertyChanged("ContractPricingSchemeID");
            }
        }

        /// <summary>
        /// Stored as opaque text; nothing here reads or checks it.
        /// </summary>
        private string m_MapsPlaceID;
        public string MapsPlaceID
        {
            get { return m_MapsPlaceID; }
            set 
            { 
                m_MapsPlaceID = value;
                OnPropertyChanged("MapsPlaceID");
            }
        }

        private int m_BillingGroupID;
        public int BillingGroupID
        {
            get { return m_BillingGroupID; }
            set 
            { 
                m_BillingGroupID = value;
                OnPropertyChanged("BillingGroupID");
            }
        }

        private int m_StoreCallBlockAccountID;
        public int StoreCallBlockAccountID
        {
            get { return m_StoreCallBlockAccountID; }
            set 
            { 
                m_StoreCallBlockAccountID = value;
                OnPropertyChanged("StoreCallBlockAccountID");
            }
        }

        private int m_BusinessHourID;
        public int BusinessHourID
        {
            get { return m_BusinessHourID; }
            set 
            { 
                m_BusinessHourID = value;
                OnPropertyChanged("BusinessHourID");
            }
        }

        /// <summary>
        /// Kept as a string and started empty by the constructor, like every other string property
        /// here.
        /// </summary>
        private string m_NetsuiteID;
        public string NetsuiteID
        {
            get { return m_NetsuiteID; }
            set 
            { 
                m_NetsuiteID = value;
                OnPropertyChanged("NetsuiteID");
            }
        }


        /// <summary>
        /// Assigns the seventeen strings through their properties, each calling OnPropertyChanged;
        /// none raises the event because no handler can be attached during construction, and every
        /// int ID stays at zero.
        /// </summary>
        public eStore()
        {
            StoreName = string.Empty;
            Status = string.Empty;
            Suite = string.Empty;
            Address = string.Empty;
            City = string.Empty;
            Province = string.Empty;
            Country = string.Empty;
            Postal = string.Empty;
            Phone = string.Empty;
            Fax = string.Empty;
            SiteID = string.Empty;
            Email = string.Empty;
            TimeZone = string.Empty;
            SiteInfo = string.Empty;
            Contact = string.Empty;
            MapsPlaceID = string.Empty;
            NetsuiteID = string.Empty;
        }
    }
}
