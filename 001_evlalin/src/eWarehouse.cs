/*
 * Describes one warehouse: a numeric ID, a name, a postal address, contact details and two yes/no
 * switches. Each property raises PropertyChanged after its setter stores the new value. The
 * constructor gives all nine string properties an empty string, so they read as "" rather than
 * null on a new object. WarehouseID starts at 0 and both flags start false.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eWarehouse
		: INotifyPropertyChanged
	{
		private int m_WarehouseID;
		private string m_WarehouseName;
		private string m_Address;
		private string m_City;
		private string m_Province;
		private string m_Country;
		private string m_Postal;
		private string m_Phone;
		private string m_Email;
		private string m_Contact;
		private bool m_AcceptReturn;
		private bool m_KeepStock;

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Passes this object as sender, together with the name supplied by the calling setter.
		/// Nothing is raised when no handler is subscribed.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// WarehouseID carries the PrimaryKey attribute and stays 0 until it is assigned.
		/// </summary>
		[PrimaryKey]
		public int WarehouseID
		{
			get
			{
				return m_WarehouseID;
			}
			set
			{
				m_WarehouseID = value;
				OnPropertyChanged("WarehouseID");
			}
		}

		public string WarehouseName
		{
			get
			{
				return m_WarehouseName;
			}
			set
			{
				m_WarehouseName = value;
				OnPropertyChanged("WarehouseName");
			}
		}

		/// <summary>
		/// The address is split into Address, City, Province, Country and Postal, each set and
		/// notified on its own. Changing a whole address therefore raises five separate events.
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

		/// <summary>
		/// AcceptReturn and KeepStock are independent flags; setting one never changes the other.
		/// </summary>
		public bool AcceptReturn
		{
			get
			{
				return m_AcceptReturn;
			}
			set
			{
				m_AcceptReturn = value;
				OnPropertyChanged("AcceptReturn");
			}
		}

		public bool KeepStock
		{
			get
			{
				return m_KeepStock;
			}
			set
			{
				m_KeepStock = value;
				OnPropertyChanged("KeepStock");
			}
		}

		public eWarehouse()
		{
			this.WarehouseName = string.Empty;
			this.Address = string.Empty;
			this.City = string.Empty;
			this.Province = string.Empty;
			this.Country = string.Empty;
			this.Postal = string.Empty;
			this.Phone = string.Empty;
			this.Email = string.Empty;
			this.Contact = string.Empty;
		}
	}
}
