/*
 * Holds one customer record for binding. It covers identity and prospect status, business and
 * legal names, address and contact details, branch and salesperson references, accounting
 * contacts, tax, service, currency, time zone and culture settings, payment details, and several
 * ID links to other records. Each property stores to a private backing field and then calls
 * OnPropertyChanged with its own name, so an attached handler hears every assignment, even one
 * that repeats the current value. Only CustomerID carries the PrimaryKey attribute. The
 * constructor sets every string property to an empty string, while int, bool and DateTime?
 * properties keep their defaults of 0, false and null.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eCustomer : INotifyPropertyChanged
	{

		/// <summary>
		/// Null until a handler is attached; the sender is this customer and the arguments hold
		/// only the property name.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// The null test lets setters run, including those called from the constructor, while no
		/// handler is attached. Being protected virtual, a derived class can override it to observe
		/// every change, but an override that skips the base call stops the event from firing.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private int m_CustomerID;
		/// <summary>
		/// A new instance has CustomerID 0 until one is assigned; nothing in this class generates
		/// it.
		/// </summary>
		[PrimaryKey]
		public int CustomerID
		{
			get
			{
				return m_CustomerID;
			}
			set
			{
				m_CustomerID = value;
				// The literal must equal the property name; renaming the property without changing
				// it breaks handlers that filter on the name.
				OnPropertyChanged("CustomerID");
			}
		}

		/// <summary>
		/// A plain flag; setting it changes no other property here.
		/// </summary>
		private bool m_IsProspect;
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

		/// <summary>
		/// AccountNumber and ChargeAccountNumber are separate strings, and setting one leaves the
		/// other unchanged.
		/// </summary>
		private string m_AccountNumber;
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

		private string m_LegalName;
		public string LegalName
		{
			get
			{
				return m_LegalName;
			}
			set
			{
				m_LegalName = value;
				OnPropertyChanged("LegalName");
			}
		}

		/// <summary>
		/// The address parts Suite, Address, City, Province, Country and Postal are separate
		/// strings with no format checks. Postal, Phone and Fax being strings keeps leading zeros
		/// and formatting characters intact.
		/// </summary>
		private string m_Suite;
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

		private string m_Phone;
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
		/// BranchID and SalesPersonID, like the other int references in this class, default to 0,
		/// and no setter checks that the referenced record exists.
		/// </summary>
		private int m_BranchID;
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

		private int m_SalesPersonID;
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
		/// DateCreated and CreateTime are two independent nullable times. Neither is filled in
		/// automatically, and LastUpdatedTime is not touched when other properties change.
		/// </summary>
		private DateTime? m_DateCreated;
		public DateTime? DateCreated
		{
			get
			{
				return m_DateCreated;
			}
			set
			{
				m_DateCreated = value;
				OnPropertyChanged("DateCreated");
			}
		}

		/// <summary>
		/// IsCOD and NoService are independent flags that default to false; nothing here ties them
		/// to Status.
		/// </summary>
		private bool m_IsCOD;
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
		/// Free text: the setter accepts any string, and null can be assigned after construction.
		/// </summary>
		private string m_Status;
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

		private string m_Notes;
		public string Notes
		{
			get
			{
				return m_Notes;
			}
			set
			{
				m_Notes = value;
				OnPropertyChanged("Notes");
			}
		}

		private string m_Warnings;
		public string Warnings
		{
			get
			{
				return m_Warnings;
			}
			set
			{
				m_Warnings = value;
				OnPropertyChanged("Warnings");
			}
		}

		private int m_TaxCodeID;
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

		private int m_ServiceTypeID;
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
		/// Has the same name and type as the key of eCurrency, but nothing here checks that a
		/// matching currency exists.
		/// </summary>
		private string m_CurrencyCode;
		public string CurrencyCode
		{
			get
			{
				return m_CurrencyCode;
			}
			set
			{
				m_CurrencyCode = value;
				OnPropertyChanged("CurrencyCode");
			}
		}

		/// <summary>
		/// TimeZone and Culture are stored as strings and are not parsed or validated here.
		/// </summary>
		private string m_TimeZone;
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

		private string m_Culture;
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

		private DateTime? m_CreateTime;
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

		private int m_UserID;
		public int UserID
		{
			get
			{
				return m_UserID;
			}
			set
			{
				m_UserID = value;
				OnPropertyChanged("UserID");
			}
		}

		private int m_MajorAccountID;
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

		private string m_ChargeAccountNumber;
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

		private string m_AccountingEmail;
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
		/// The accounting contact fields are separate from Contact, Email and Phone; updating one
		/// set leaves the other unchanged.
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

		private int m_SlaID;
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

		private int m_RemitBranchID;
		/// <summary>
		/// Independent of BranchID, so the two may hold different branches.
		/// </summary>
		public int RemitBranchID
		{
			get
			{
				return m_RemitBranchID;
			}
			set
			{
				m_RemitBranchID = value;
				OnPropertyChanged("RemitBranchID");
			}
		}

		private DateTime? m_LastUpdatedTime;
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
		/// PaymentToken and PaymentAccount are stored and notified like every other string
		/// property.
		/// </summary>
		private string m_PaymentToken;
		public string PaymentToken
		{
			get
			{
				return m_PaymentToken;
			}
			set
			{
				m_PaymentToken = value;
				OnPropertyChanged("PaymentToken");
			}
		}

		private string m_PaymentAccount;
		public string PaymentAccount
		{
			get
			{
				return m_PaymentAccount;
			}
			set
			{
				m_PaymentAccount = value;
				OnPropertyChanged("PaymentAccount");
			}
		}

		private int m_CallBlockAccountID;
		public int CallBlockAccountID
		{
			get
			{
				return m_CallBlockAccountID;
			}
			set
			{
				m_CallBlockAccountID = value;
				OnPropertyChanged("CallBlockAccountID");
			}
		}

		/// <summary>
		/// Defaults to false; no other property here reads it.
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

		private string m_NetsuitePrimarySoftwareID;
		public string NetsuitePrimarySoftwareID
		{
			get
			{
				return m_NetsuitePrimarySoftwareID;
			}
			set
			{
				m_NetsuitePrimarySoftwareID = value;
				OnPropertyChanged("NetsuitePrimarySoftwareID");
			}
		}

		/// <summary>
		/// Defaults to false on a new instance.
		/// </summary>
		private bool m_UseOwnParts;
		public bool UseOwnParts
		{
			get
			{
				return m_UseOwnParts;
			}
			set
			{
				m_UseOwnParts = value;
				OnPropertyChanged("UseOwnParts");
			}
		}

		/// <summary>
		/// Each of the 29 string properties goes through its setter, so OnPropertyChanged runs 29
		/// times during construction. With no handler yet attached nothing is raised, but an
		/// override in a derived class runs here before that class's constructor body. A string
		/// property added without a line here stays null on new instances.
		/// </summary>
		public eCustomer()
		{
			this.AccountNumber = string.Empty;
			this.BizType = string.Empty;
			this.BizName = string.Empty;
			this.LegalName = string.Empty;
			this.Suite = string.Empty;
			this.Address = string.Empty;
			this.City = string.Empty;
			this.Province = string.Empty;
			this.Country = string.Empty;
			this.Postal = string.Empty;
			this.Phone = string.Empty;
			this.Fax = string.Empty;
			this.Email = string.Empty;
			this.Status = string.Empty;
			this.Notes = string.Empty;
			this.Warnings = string.Empty;
			this.CurrencyCode = string.Empty;
			this.TimeZone = string.Empty;
			this.Culture = string.Empty;
			this.ChargeAccountNumber = string.Empty;
			this.AccountingEmail = string.Empty;
			this.AccountingContact = string.Empty;
			this.Contact = string.Empty;
			this.AccountingPosition = string.Empty;
			this.AccountingPhone = string.Empty;
			this.PaymentToken = string.Empty;
			this.PaymentAccount = string.Empty;
			this.NetsuiteID = string.Empty;
			this.NetsuitePrimarySoftwareID = string.Empty;
		}

	}

}
