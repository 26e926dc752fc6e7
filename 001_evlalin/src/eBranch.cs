/*
 * Stores the details of one branch: name, postal address, phone, fax, website and email, culture
 * and time zone, a head-office flag, two blocks of terms text, default currency code, logo, fiscal
 * year end, account number prefix and several external identifiers. Every setter stores the value
 * and then raises PropertyChanged with the property's own name, so bound views refresh on each
 * assignment. The constructor sets every string property to empty, so a new branch returns no null
 * from a string getter until null is assigned.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eBranch : INotifyPropertyChanged
	{
		#region Private Members

		private int m_BranchID;
		private string m_BranchName;
		private string m_Address;
		private string m_City;
		private string m_Province;
		private string m_Country;
		private string m_Postal;
		private string m_Phone;
		private string m_Fax;
		private string m_Website;
		private string m_Email;
		/// <summary>
		/// Culture and Timezone are kept as strings; nothing here parses them into CultureInfo or
		/// TimeZoneInfo objects, so any name is stored as given.
		/// </summary>
		private string m_Culture;
		private string m_Timezone;
		/// <summary>
		/// A plain flag; this class does not stop several branches from setting it.
		/// </summary>
		private bool m_IsHeadOffice;
		/// <summary>
		/// TermsAndConditions and FurtherTermsAndConditions are separate texts; neither is derived
		/// from the other.
		/// </summary>
		private string m_TermsAndConditions;
		private string m_FurtherTermsAndConditions;
		/// <summary>
		/// Free text here, with no length or format check.
		/// </summary>
		private string m_DefaultCurrencyCode;
		/// <summary>
		/// Held as a string; what it contains is decided by the code that sets it.
		/// </summary>
		private string m_Logo;
		/// <summary>
		/// Nullable and starts null, so an unset year end is distinct from any real date.
		/// </summary>
		private DateTime? m_FiscalYearEnd;
		/// <summary>
		/// Only stored; nothing here builds account numbers from it.
		/// </summary>
		private string m_AccountNumberPrefix;
		/// <summary>
		/// This and the next two identifiers are strings, not ints, and start empty.
		/// </summary>
		private string m_NetsuiteID;
		private string m_NetsuiteSalesWarehouseID;
		private string m_Subsidiary;
		#endregion

		#region INotifyPropertyChanged Interface

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Checks for subscribers before raising, so assignments made with no handler attached,
		/// such as those in the constructor, raise no event.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region Public Accessors

		/// <summary>
		/// The only PrimaryKey property; it starts at 0.
		/// </summary>
		[PrimaryKey]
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

		public string BranchName
		{
			get
			{
				return m_BranchName;
			}
			set
			{
				m_BranchName = value;
				OnPropertyChanged("BranchName");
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

		public string Website
		{
			get
			{
				return m_Website;
			}
			set
			{
				m_Website = value;
				OnPropertyChanged("Website");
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

		public string Timezone
		{
			get
			{
				return m_Timezone;
			}
			set
			{
				m_Timezone = value;
				OnPropertyChanged("Timezone");
			}
		}

		public bool IsHeadOffice
		{
			get
			{
				return m_IsHeadOffice;
			}
			set
			{
				m_IsHeadOffice = value;
				OnPropertyChanged("IsHeadOffice");
			}
		}

		public string TermsAndConditions
		{
			get
			{
				return m_TermsAndConditions;
			}
			set
			{
				m_TermsAndConditions = value;
				OnPropertyChanged("TermsAndConditions");
			}
		}

		public string FurtherTermsAndConditions
		{
			get
			{
				return m_FurtherTermsAndConditions;
			}
			set
			{
				m_FurtherTermsAndConditions = value;
				OnPropertyChanged("FurtherTermsAndConditions");
			}
		}

		public string DefaultCurrencyCode
		{
			get
			{
				return m_DefaultCurrencyCode;
			}
			set
			{
				m_DefaultCurrencyCode = value;
				OnPropertyChanged("DefaultCurrencyCode");
			}
		}

		public string Logo
		{
			get
			{
				return m_Logo;
			}
			set
			{
				m_Logo = value;
				OnPropertyChanged("Logo");
			}
		}

		public DateTime? FiscalYearEnd
		{
			get
			{
				return m_FiscalYearEnd;
			}
			set
			{
				m_FiscalYearEnd = value;
				OnPropertyChanged("FiscalYearEnd");
			}
		}

		public string AccountNumberPrefix
		{
			get
			{
				return m_AccountNumberPrefix;
			}
			set
			{
				m_AccountNumberPrefix = value;
				OnPropertyChanged("AccountNumberPrefix");
			}
		}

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

		public string NetsuiteSalesWarehouseID
		{
			get
			{
				return m_NetsuiteSalesWarehouseID;
			}
			set
			{
				m_NetsuiteSalesWarehouseID = value;
				OnPropertyChanged("NetsuiteSalesWarehouseID");
			}
		}

		public string Subsidiary
		{
			get
			{
				return m_Subsidiary;
			}
			set
			{
				m_Subsidiary = value;
				OnPropertyChanged("Subsidiary");
			}
		}
		#endregion

		#region eBranch Method
		/// <summary>
		/// Assigns string.Empty through each of the twenty string setters; BranchID stays 0,
		/// IsHeadOffice false and FiscalYearEnd null.
		/// </summary>
		public eBranch()
		{
			this.BranchName = string.Empty;
			this.Address = string.Empty;
			this.City = string.Empty;
			this.Province = string.Empty;
			this.Country = string.Empty;
			this.Postal = string.Empty;
			this.Phone = string.Empty;
			this.Fax = string.Empty;
			this.Website = string.Empty;
			this.Email = string.Empty;
			this.Culture = string.Empty;
			this.Timezone = string.Empty;
			this.TermsAndConditions = string.Empty;
			this.FurtherTermsAndConditions = string.Empty;
			this.DefaultCurrencyCode = string.Empty;
			this.Logo = string.Empty;
			this.AccountNumberPrefix = string.Empty;
			this.NetsuiteID = string.Empty;
			this.NetsuiteSalesWarehouseID = string.Empty;
			this.Subsidiary = string.Empty;
		}
		#endregion
	}
}
