/*
 * Holds one inventory count with its entry and completion dates and the counted warehouse's name
 * and address, as bindable properties. Each setter stores its value and then raises
 * PropertyChanged with the property's name; nothing is validated.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class vInventoryCount : INotifyPropertyChanged
	{
		private int m_InventoryCountID;

		private DateTime? m_EnterDate;

		/// <summary>
		/// A null value means no completion date has been assigned. Nothing checks that
		/// CompletedDate falls after EnterDate.
		/// </summary>
		private DateTime? m_CompletedDate;

		private int m_WarehouseID;

		private string m_WarehouseName;

		private string m_Address;

		private string m_City;

		private string m_Province;

		private string m_Country;

		public int InventoryCountID
		{
			get
			{
				return m_InventoryCountID;
			}
			set
			{
				m_InventoryCountID = value;
				OnPropertyChanged("InventoryCountID");
			}
		}

		public DateTime? EnterDate
		{
			get
			{
				return m_EnterDate;
			}
			set
			{
				m_EnterDate = value;
				OnPropertyChanged("EnterDate");
			}
		}

		public DateTime? CompletedDate
		{
			get
			{
				return m_CompletedDate;
			}
			set
			{
				m_CompletedDate = value;
				OnPropertyChanged("CompletedDate");
			}
		}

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

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the event only when a handler is attached, with this instance as sender. Every
		/// setter depends on this method for notification.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
