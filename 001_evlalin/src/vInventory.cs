/*
 * Holds one stock item's quantity, cost and warehouse location as bindable properties. Each setter
 * stores its value and then raises PropertyChanged under the property's own name. The values are
 * only carried; nothing is derived from them or enforced between them.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class vInventory : INotifyPropertyChanged
	{
		private int m_StockItemID;

		private int m_WarehouseID;

		/// <summary>
		/// TotalQty is a plain int with no lower bound, so a negative count is stored as given.
		/// </summary>
		private int m_TotalQty;

		/// <summary>
		/// TotalCost and UnitCost are stored separately. Setting TotalQty to 4 and UnitCost to 2.50
		/// does not make TotalCost 10.00; it keeps its last assigned value.
		/// </summary>
		private decimal m_TotalCost;

		private decimal m_UnitCost;

		private DateTime? m_LastUpdate;

		private string m_ItemName;

		private string m_ItemShortName;

		private string m_PartNumber;

		private string m_WarehouseName;

		private string m_Address;

		private string m_City;

		private string m_Province;

		/// <summary>
		/// Min and Max are not checked against each other or against TotalQty, so Min above Max, or
		/// a quantity outside that range, is stored unchanged.
		/// </summary>
		private int m_Min;

		private int m_Max;

		public int StockItemID
		{
			get
			{
				return m_StockItemID;
			}
			set
			{
				m_StockItemID = value;
				OnPropertyChanged("StockItemID");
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

		public int TotalQty
		{
			get
			{
				return m_TotalQty;
			}
			set
			{
				m_TotalQty = value;
				OnPropertyChanged("TotalQty");
			}
		}

		public decimal TotalCost
		{
			get
			{
				return m_TotalCost;
			}
			set
			{
				m_TotalCost = value;
				OnPropertyChanged("TotalCost");
			}
		}

		public decimal UnitCost
		{
			get
			{
				return m_UnitCost;
			}
			set
			{
				m_UnitCost = value;
				OnPropertyChanged("UnitCost");
			}
		}

		public DateTime? LastUpdate
		{
			get
			{
				return m_LastUpdate;
			}
			set
			{
				m_LastUpdate = value;
				OnPropertyChanged("LastUpdate");
			}
		}

		public string ItemName
		{
			get
			{
				return m_ItemName;
			}
			set
			{
				m_ItemName = value;
				OnPropertyChanged("ItemName");
			}
		}

		public string ItemShortName
		{
			get
			{
				return m_ItemShortName;
			}
			set
			{
				m_ItemShortName = value;
				OnPropertyChanged("ItemShortName");
			}
		}

		public string PartNumber
		{
			get
			{
				return m_PartNumber;
			}
			set
			{
				m_PartNumber = value;
				OnPropertyChanged("PartNumber");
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

		public int Min
		{
			get
			{
				return m_Min;
			}
			set
			{
				m_Min = value;
				OnPropertyChanged("Min");
			}
		}

		public int Max
		{
			get
			{
				return m_Max;
			}
			set
			{
				m_Max = value;
				OnPropertyChanged("Max");
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the event only when a handler is attached. An override must call the base method
		/// to keep notifications working.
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
