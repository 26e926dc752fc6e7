/*
 * Holds one inventory row for a stock item in a warehouse: quantity, total and unit cost, last
 * update time, item naming and part and serial numbers, a location id and a serialized flag.
 * Setters store values and then raise PropertyChanged with the property name.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.Odbc; 

namespace evlalin
{
	public class vWarehouseInventoryDetail : INotifyPropertyChanged
	{

		#region builder
		private int m_StockItemID;
		private int m_WarehouseID;
		/// <summary>
		/// TotalQty, TotalCost and UnitCost are not kept in step; for example, setting TotalQty to
		/// 5 with UnitCost 10 leaves TotalCost unchanged rather than 50.
		/// </summary>
		private int m_TotalQty;
		private decimal m_TotalCost;
		private decimal m_UnitCost;
		/// <summary>
		/// LastUpdate is not refreshed when other properties change; it holds only what is
		/// assigned.
		/// </summary>
		private DateTime? m_LastUpdate;
		private string m_ItemName;
		private string m_ItemShortName;
		private string m_PartNumber;
		/// <summary>
		/// SerialNumber and Serialized are independent: the flag can be false while a serial number
		/// is set, or true with SerialNumber null.
		/// </summary>
		private string m_SerialNumber;
		/// <summary>
		/// LocationWHID is a separate int from WarehouseID and is not compared with it.
		/// </summary>
		private int m_LocationWHID;
		private bool m_Serialized;
		#endregion

		#region events
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Runs after every setter; without subscribers only the stored value changes.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion

		#region public properties
		public int StockItemID { get { return m_StockItemID; } set { m_StockItemID = value; OnPropertyChanged("StockItemID"); } }
		public int WarehouseID { get { return m_WarehouseID; } set { m_WarehouseID = value; OnPropertyChanged("WarehouseID"); } }
		public int TotalQty { get { return m_TotalQty; } set { m_TotalQty = value; OnPropertyChanged("TotalQty"); } }
		public decimal TotalCost { get { return m_TotalCost; } set { m_TotalCost = value; OnPropertyChanged("TotalCost"); } }
		public decimal UnitCost { get { return m_UnitCost; } set { m_UnitCost = value; OnPropertyChanged("UnitCost"); } }
		public DateTime? LastUpdate { get { return m_LastUpdate; } set { m_LastUpdate = value; OnPropertyChanged("LastUpdate"); } }
		public string ItemName { get { return m_ItemName; } set { m_ItemName = value; OnPropertyChanged("ItemName"); } }
		public string ItemShortName { get { return m_ItemShortName; } set { m_ItemShortName = value; OnPropertyChanged("ItemShortName"); } }
		public string PartNumber { get { return m_PartNumber; } set { m_PartNumber = value; OnPropertyChanged("PartNumber"); } }
		public string SerialNumber { get { return m_SerialNumber; } set { m_SerialNumber = value; OnPropertyChanged("SerialNumber"); } }
		public int LocationWHID { get { return m_LocationWHID; } set { m_LocationWHID = value; OnPropertyChanged("LocationWHID"); } }
		public bool Serialized { get { return m_Serialized; } set { m_Serialized = value; OnPropertyChanged("Serialized"); } }
		#endregion

	}
}
