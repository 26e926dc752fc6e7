/*
 * Carries one store's values together with values from its owning customer on a single object, so
 * the two can be bound or shown together. The summaries tie the earlier properties to
 * customerstore columns and the later ones to customer columns. Where both tables have a column of
 * the same name, the customer side gets a Customer prefix, as with Status and CustomerStatus.
 * Every setter assigns its backing field and then raises PropertyChanged with its own name. No
 * setter checks, compares or updates another property, so the store and customer copies of a value
 * such as the address can differ.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class vCustomerStore : INotifyPropertyChanged
    {
        /// <summary>
        /// Null until a handler subscribes. Until then each setter's notification does nothing, so
        /// filling an object before it is bound raises no events.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The ?. form reads the delegate once, so an unsubscribe that races with the call does not
        /// throw. Being virtual, it gives a subclass one place to hook every notification from
        /// every setter.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    
        /// <summary>
        /// Maps to customerstore.StoreID
        /// </summary>
        private int m_StoreID;
        /// <summary>
        /// Unlike the three keys in vContractSoftwareSection, StoreID carries no PrimaryKey
        /// attribute; like every int here it reads 0 until set.
        /// </summary>
        public int StoreID
        {
            get
            {
                // Returns the field directly; a read does no lookup and raises no event.
                return m_StoreID;
            }
            set
            {
                m_StoreID = value;
                // Raised even when the new ID equals the current one, so reassigning the same
                // number still reaches every handler.
                OnPropertyChanged("StoreID");
            }
        }

        /// <summary>
        /// Maps to customerstore.CustomerID
        /// </summary>
        private int m_CustomerID;
        /// <summary>
        /// Nothing ties this ID to the customer-side properties further down. Changing it leaves
        /// AccountNumber, BizName and the others as they were until each is assigned.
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
        /// Store status text. It is separate from CustomerStatus, which the summary ties to
        /// customer.Status. Setting one never changes or notifies the other.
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
        /// The store's address runs Suite, Address, City, Province, Country, Postal. The customer
        /// has its own set under Customer-prefixed names, and nothing copies values between the two
        /// sets.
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
        /// <summary>
        /// Free text; the class does not check it against vCountry or any list of countries.
        /// </summary>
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
        /// Maps to customerstore.Postal
        /// </summary>
        private string m_Postal;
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

        /// <summary>
        /// Maps to customerstore.Phone
        /// </summary>
        private string m_Phone;
        /// <summary>
        /// Phone and Fax are kept as strings, so formatting characters and leading zeros stay
        /// exactly as assigned.
        /// </summary>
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

        /// <summary>
        /// Maps to customerstore.Fax
        /// </summary>
        private string m_Fax;
        public string Fax
        {
            get
            {
                return m_Fax;
            }
            set
            {
                m_Fax = value;
                OnPropertyChanged("Fax");
            }
        }

        /// <summary>
        /// Maps to customerstore.SiteID
        /// </summary>
        private string m_SiteID;
        /// <summary>
        /// A string, unlike the numeric IDs around it, so values with letters or leading zeros are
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

        /// <summary>
        /// Maps to customerstore.Email
        /// </summary>
        private string m_Email;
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

        /// <summary>
        /// Maps to customerstore.BranchID
        /// </summary>
        private int m_BranchID;
        /// <summary>
        /// BranchID and the other int IDs read 0 until assigned, so a 0 can mean either that it was
        /// never set or that the stored value is zero.
        /// </summary>
        public int BranchID
        {
            get
            {
                return m_BranchID;
            }
            set
            {
                m_BranchID = value;
                OnPropertyChanged("BranchID");
            }
        }

        /// <summary>
        /// Maps to customerstore.TimeZone
        /// </summary>
        private string m_TimeZone;
        /// <summary>
        /// Kept as a string; the class does not parse it into a time zone or check that it names
        /// one.
        /// </summary>
        public string TimeZone
        {
            get
            {
                return m_TimeZone;
            }
            set
            {
                m_TimeZone = value;
                OnPropertyChanged("TimeZone");
            }
        }

        /// <summary>
        /// Maps to customerstore.SiteInfo
        /// </summary>
        private string m_SiteInfo;
        public string SiteInfo
        {
            get
            {
                return m_SiteInfo;
            }
            set
            {
                m_SiteInfo = value;
                OnPropertyChanged("SiteInfo");
            }
        }

        /// <summary>
        /// Maps to customerstore.TaxCodeID
        /// </summary>
        private int m_TaxCodeID;
        /// <summary>
        /// The store's tax code. CustomerTaxCodeID further down holds the customer's, and the class
        /// keeps both without choosing between them or falling back from one to the other.
        /// </summary>
        public int TaxCodeID
        {
            get
            {
                return m_TaxCodeID;
            }
            set
            {
                m_TaxCodeID = value;
                OnPropertyChanged("TaxCodeID");
            }
        }

        /// <summary>
        /// Maps to customerstore.TerritoryID
        /// </summary>
        private int m_TerritoryID;
        public int TerritoryID
        {
            get
            {
                return m_TerritoryID;
            }
            set
            {
                m_TerritoryID = value;
                OnPropertyChanged("TerritoryID");
            }
        }

        /// <summary>
        /// Maps to customerstore.ServiceTypeID
        /// </summary>
        private int m_ServiceTypeID;
        /// <summary>
        /// Independent of CustomerServiceTypeID; the class never compares or syncs the store and
        /// customer service types.
        /// </summary>
        public int ServiceTypeID
        {
            get
            {
                return m_ServiceTypeID;
            }
            set
            {
                m_ServiceTypeID = value;
                OnPropertyChanged("ServiceTypeID");
            }
        }

        /// <summary>
        /// Maps to customerstore.Contact
        /// </summary>
        private string m_Contact;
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

        /// <summary>
        /// Maps to customerstore.SCTypeGroupID
        /// </summary>
        private int m_SCTypeGroupID;
        public int SCTypeGroupID
        {
            get
            {
                return m_SCTypeGroupID;
            }
            set
            {
                m_SCTypeGroupID = value;
                OnPropertyChanged("SCTypeGroupID");
            }
        }

        /// <summary>
        /// Maps to customerstore.SlaZoneID
        /// </summary>
        private int m_SlaZoneID;
        /// <summary>
        /// A different value from SlaID further down; the two are set and notified independently.
        /// </summary>
        public int SlaZoneID
        {
            get
            {
                return m_SlaZoneID;
            }
            set
            {
                m_SlaZoneID = value;
                OnPropertyChanged("SlaZoneID");
            }
        }

        /// <summary>
        /// Maps to customerstore.IsAssignedByTerritoryPriority
        /// </summary>
        private bool m_IsAssignedByTerritoryPriority;
        /// <summary>
        /// A bool, so it has no unknown state: a new instance reads false until set.
        /// </summary>
        public bool IsAssignedByTerritoryPriority
        {
            get
            {
                return m_IsAssignedByTerritoryPriority;
            }
            set
            {
                m_IsAssignedByTerritoryPriority = value;
                OnPropertyChanged("IsAssignedByTerritoryPriority");
            }
        }

        /// <summary>
        /// Maps to customerstore.CreateTime
        /// </summary>
        private DateTime? m_CreateTime;
        /// <summary>
        /// Nullable, so a missing time is null rather than DateTime.MinValue. A lifted comparison
        /// such as CreateTime &lt; someDate is false when CreateTime is null.
        /// </summary>
        public DateTime? CreateTime
        {
            get
            {
                return m_CreateTime;
            }
            set
            {
                m_CreateTime = value;
                OnPropertyChanged("CreateTime");
            }
        }

        /// <summary>
        /// Maps to customerstore.LastUpdatedTime
        /// </summary>
        private DateTime? m_LastUpdatedTime;
        /// <summary>
        /// Neither this setter nor CreateTime's stamps the current time, and assigning one does not
        /// touch the other; the caller supplies both values.
        /// </summary>
        public DateTime? LastUpdatedTime
        {
            get
            {
                return m_LastUpdatedTime;
            }
            set
            {
                m_LastUpdatedTime = value;
                OnPropertyChanged("LastUpdatedTime");
            }
        }

        /// <summary>
        /// Maps to customerstore.ContractPricingSchemeID
        /// </summary>
        private int m_ContractPricingSchemeID;
        /// <summary>
        /// An int ID like the others; the class does no pricing with it.
        /// </summary>
        public int ContractPricingSchemeID
        {
            get
            {
                return m_ContractPricingSchemeID;
            }
            set
            {
                m_ContractPricingSchemeID = value;
                OnPropertyChanged("ContractPricingSchemeID");
            }
        }

        /// <summary>
        /// Maps to customerstore.MapsPlaceID
        /// </summary>
        private string m_MapsPlaceID;
        public string MapsPlaceID
        {
            get
            {
                return m_MapsPlaceID;
            }
            set
            {
                m_MapsPlaceID = value;
                OnPropertyChanged("MapsPlaceID");
            }
        }

        /// <summary>
        /// Maps to customerstore.BillingGroupID
        /// </summary>
        private int m_BillingGroupID;
        /// <summary>
        /// Like the other int IDs here, it has no range check, so negative values are stored as
        /// given.
        /// </summary>
        public int BillingGroupID
        {
            get
            {
                return m_BillingGroupID;
            }
            set
            {
                m_BillingGroupID = value;
                OnPropertyChanged("BillingGroupID");
            }
        }

        /// <summary>
        /// Maps to customerstore.StoreCallBlockAccountID
        /// </summary>
        private int m_StoreCallBlockAccountID;
        public int StoreCallBlockAccountID
        {
            get
            {
                return m_StoreCallBlockAccountID;
            }
            set
            {
                m_StoreCallBlockAccountID = value;
                OnPropertyChanged("StoreCallBlockAccountID");
            }
        }

        /// <summary>
        /// Maps to customerstore.BusinessHourID
        /// </summary>
        private int m_BusinessHourID;
        public int BusinessHourID
        {
            get
            {
                return m_BusinessHourID;
            }
            set
            {
                m_BusinessHourID = value;
                OnPropertyChanged("BusinessHourID");
            }
        }

        /// <summary>
        /// Maps to customerstore.NetsuiteID
        /// </summary>
        private string m_NetsuiteID;
        public string NetsuiteID
        {
            get
            {
                return m_NetsuiteID;
            }
            set
            {
                m_NetsuiteID = value;
                OnPropertyChanged("NetsuiteID");
            }
        }

        /// <summary>
        /// Maps to customer.AccountNumber
        /// </summary>
        private string m_AccountNumber;
        /// <summary>
        /// The first property the summaries tie to the customer table. From here on, names with a
        /// Customer prefix each have a store-side twin above; names without one, such as
        /// AccountNumber, BizType and BizName, have none.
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
        /// Maps to customer.BizType
        /// </summary>
        private string m_BizType;
        /// <summary>
        /// Plain text; no set of allowed business types is enforced.
        /// </summary>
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
        /// Maps to customer.Status
        /// </summary>
        private string m_CustomerStatus;
        /// <summary>
        /// A class cannot hold two properties named Status, so the customer's status carries the
        /// prefix and raises "CustomerStatus", not "Status".
        /// </summary>
        public string CustomerStatus
        {
            get
            {
                return m_CustomerStatus;
            }
            set
            {
                m_CustomerStatus = value;
                OnPropertyChanged("CustomerStatus");
            }
        }

        /// <summary>
        /// Maps to customer.SalesPersonID
        /// </summary>
        private int m_SalesPersonID;
        /// <summary>
        /// Only the ID is held; no salesperson name or details sit on this object.
        /// </summary>
        public int SalesPersonID
        {
            get
            {
                return m_SalesPersonID;
            }
            set
            {
                m_SalesPersonID = value;
                OnPropertyChanged("SalesPersonID");
            }
        }

        /// <summary>
        /// Maps to customer.Suite
        /// </summary>
        private string m_CustomerSuite;
        /// <summary>
        /// Setting the customer's suite leaves the store's Suite unchanged, and the reverse holds
        /// too.
        /// </summary>
        public string CustomerSuite
        {
            get
            {
                return m_CustomerSuite;
            }
            set
            {
                m_CustomerSuite = value;
                OnPropertyChanged("CustomerSuite");
            }
        }

        /// <summary>
        /// Maps to customer.Address
        /// </summary>
        private string m_CustomerAddress;
        public string CustomerAddress
        {
            get
            {
                return m_CustomerAddress;
            }
            set
            {
                m_CustomerAddress = value;
                OnPropertyChanged("CustomerAddress");
            }
        }

        /// <summary>
        /// Maps to customer.City
        /// </summary>
        private string m_CustomerCity;
        public string CustomerCity
        {
            get
            {
                return m_CustomerCity;
            }
            set
            {
                m_CustomerCity = value;
                OnPropertyChanged("CustomerCity");
            }
        }

        /// <summary>
        /// Maps to customer.Province
        /// </summary>
        private string m_CustomerProvince;
        public string CustomerProvince
        {
            get
            {
                return m_CustomerProvince;
            }
            set
            {
                m_CustomerProvince = value;
                OnPropertyChanged("CustomerProvince");
            }
        }

        /// <summary>
        /// Maps to customer.Country
        /// </summary>
        private string m_CustomerCountry;
        /// <summary>
        /// Its notification name differs from the store's "Country", so a handler can tell which of
        /// the two changed.
        /// </summary>
        public string CustomerCountry
        {
            get
            {
                return m_CustomerCountry;
            }
            set
            {
                m_CustomerCountry = value;
                OnPropertyChanged("CustomerCountry");
            }
        }

        /// <summary>
        /// Maps to customer.Postal
        /// </summary>
        private string m_CustomerPostal;
        public string CustomerPostal
        {
            get
            {
                return m_CustomerPostal;
            }
            set
            {
                m_CustomerPostal = value;
                OnPropertyChanged("CustomerPostal");
            }
        }

        /// <summary>
        /// Maps to customer.Phone
        /// </summary>
        private string m_CustomerPhone;
        public string CustomerPhone
        {
            get
            {
                return m_CustomerPhone;
            }
            set
            {
                m_CustomerPhone = value;
                OnPropertyChanged("CustomerPhone");
            }
        }

        /// <summary>
        /// Maps to customer.Fax
        /// </summary>
        private string m_CustomerFax;
        public string CustomerFax
        {
            get
            {
                return m_CustomerFax;
            }
            set
            {
                m_CustomerFax = value;
                OnPropertyChanged("CustomerFax");
            }
        }

        /// <summary>
        /// Maps to customer.Email
        /// </summary>
        private string m_CustomerEmail;
        /// <summary>
        /// The customer's email; the store's Email and AccountingEmail are held separately.
        /// </summary>
        public string CustomerEmail
        {
            get
            {
                return m_CustomerEmail;
            }
            set
            {
                m_CustomerEmail = value;
                OnPropertyChanged("CustomerEmail");
            }
        }

        /// <summary>
        /// Maps to customer.AccountingEmail
        /// </summary>
        private string m_AccountingEmail;
        /// <summary>
        /// A third email value beside CustomerEmail and the store's Email. None of the three falls
        /// back to another when it is null or empty.
        /// </summary>
        public string AccountingEmail
        {
            get
            {
                return m_AccountingEmail;
            }
            set
            {
                m_AccountingEmail = value;
                OnPropertyChanged("AccountingEmail");
            }
        }

        /// <summary>
        /// Maps to customer.AccountingContact
        /// </summary>
        private string m_AccountingContact;
        public string AccountingContact
        {
            get
            {
                return m_AccountingContact;
            }
            set
            {
                m_AccountingContact = value;
                OnPropertyChanged("AccountingContact");
            }
        }

        /// <summary>
        /// Maps to customer.AccountingPosition
        /// </summary>
        private string m_AccountingPosition;
        public string AccountingPosition
        {
            get
            {
                return m_AccountingPosition;
            }
            set
            {
                m_AccountingPosition = value;
                OnPropertyChanged("AccountingPosition");
            }
        }

        /// <summary>
        /// Maps to customer.AccountingPhone
        /// </summary>
        private string m_AccountingPhone;
        public string AccountingPhone
        {
            get
            {
                return m_AccountingPhone;
            }
            set
            {
                m_AccountingPhone = value;
                OnPropertyChanged("AccountingPhone");
            }
        }

        /// <summary>
        /// Maps to customer.Contact
        /// </summary>
        private string m_CustomerContact;
        /// <summary>
        /// Pairs with the store's Contact above; the two are stored and notified separately.
        /// </summary>
        public string CustomerContact
        {
            get
            {
                return m_CustomerContact;
            }
            set
            {
                m_CustomerContact = value;
                OnPropertyChanged("CustomerContact");
            }
        }

        /// <summary>
        /// Maps to customer.ChargeAccountNumber
        /// </summary>
        private string m_ChargeAccountNumber;
        /// <summary>
        /// A string like AccountNumber, so any characters are kept as given; the class does not
        /// relate the two numbers.
        /// </summary>
        public string ChargeAccountNumber
        {
            get
            {
                return m_ChargeAccountNumber;
            }
            set
            {
                m_ChargeAccountNumber = value;
                OnPropertyChanged("ChargeAccountNumber");
            }
        }

        /// <summary>
        /// Maps to customer.MajorAccountID
        /// </summary>
        private int m_MajorAccountID;
        /// <summary>
        /// An int that reads 0 until set; the class does not say what 0 means here.
        /// </summary>
        public int MajorAccountID
        {
            get
            {
                return m_MajorAccountID;
            }
            set
            {
                m_MajorAccountID = value;
                OnPropertyChanged("MajorAccountID");
            }
        }

        /// <summary>
        /// Maps to customer.Culture
        /// </summary>
        private string m_Culture;
        /// <summary>
        /// Held as a string; nothing here turns it into a CultureInfo or checks that it names a
        /// valid culture.
        /// </summary>
        public string Culture
        {
            get
            {
                return m_Culture;
            }
            set
            {
                m_Culture = value;
                OnPropertyChanged("Culture");
            }
        }

        /// <summary>
        /// Maps to customer.ServiceTypeID
        /// </summary>
        private int m_CustomerServiceTypeID;
        public int CustomerServiceTypeID
        {
            get
            {
                return m_CustomerServiceTypeID;
            }
            set
            {
                m_CustomerServiceTypeID = value;
                OnPropertyChanged("CustomerServiceTypeID");
            }
        }

        /// <summary>
        /// Maps to customer.IsCOD
        /// </summary>
        private bool m_IsCOD;
        /// <summary>
        /// IsCOD, NoService, IgnoreSolutionCodes and IsProspect are independent bools, each false
        /// until set; no setter changes another flag.
        /// </summary>
        public bool IsCOD
        {
            get
            {
                return m_IsCOD;
            }
            set
            {
                m_IsCOD = value;
                OnPropertyChanged("IsCOD");
            }
        }

        /// <summary>
        /// Maps to customer.NoService
        /// </summary>
        private bool m_NoService;
        public bool NoService
        {
            get
            {
                return m_NoService;
            }
            set
            {
                m_NoService = value;
                OnPropertyChanged("NoService");
            }
        }

        /// <summary>
        /// Maps to customer.TaxCodeID
        /// </summary>
        private int m_CustomerTaxCodeID;
        /// <summary>
        /// The customer-side twin of TaxCodeID; assigning either raises only its own name.
        /// </summary>
        public int CustomerTaxCodeID
        {
            get
            {
                return m_CustomerTaxCodeID;
            }
            set
            {
                m_CustomerTaxCodeID = value;
                OnPropertyChanged("CustomerTaxCodeID");
            }
        }

        /// <summary>
        /// Maps to customer.SlaID
        /// </summary>
        private int m_SlaID;
        /// <summary>
        /// Not linked in code to SlaZoneID; each keeps its own value.
        /// </summary>
        public int SlaID
        {
            get
            {
                return m_SlaID;
            }
            set
            {
                m_SlaID = value;
                OnPropertyChanged("SlaID");
            }
        }

        /// <summary>
        /// Maps to customer.IgnoreSolutionCodes
        /// </summary>
        private bool m_IgnoreSolutionCodes;
        public bool IgnoreSolutionCodes
        {
            get
            {
                return m_IgnoreSolutionCodes;
            }
            set
            {
                m_IgnoreSolutionCodes = value;
                OnPropertyChanged("IgnoreSolutionCodes");
            }
        }

        /// <summary>
        /// Maps to customer.IsProspect
        /// </summary>
        private bool m_IsProspect;
        /// <summary>
        /// Assigning the same flag twice raises two notifications, because no setter checks whether
        /// the value changed.
        /// </summary>
        public bool IsProspect
        {
            get
            {
                return m_IsProspect;
            }
            set
            {
                m_IsProspect = value;
                OnPropertyChanged("IsProspect");
            }
        }
    }
}
