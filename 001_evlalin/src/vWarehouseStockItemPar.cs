/*
 * Holds one stock item's par settings for a warehouse, with Min and Max, item details, prices and
 * costs, the warehouse's name and address, current quantity and cost, and notification fields.
 * Each setter writes its field and then raises PropertyChanged with the property's name. Nothing
 * here compares TotalQty with Min or Max or acts on NotificationState; those values are stored as
 * given.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.Odbc; 

namespace evlalin
{
	public class vWarehouseStockItemPar : INotifyPropertyChanged
	{

		#region builder
		private int m_WarehouseID;
		private int m_StockItemID;
		/// <summary>
		/// Min and Max are unchecked ints, so Min may exceed Max or either may be negative.
		/// </summary>
		private int m_Min;
		private int m_Max;
		private string m_ItemName;
		private string m_ItemShortName;
		private string m_PartNumber;
		private string m_Status;
		/// <summary>
		/// UnitPrice, MSRP, SwapPrice and ReplacementPrice are independent decimals; none is
		/// derived from a cost.
		/// </summary>
		private decimal m_UnitPrice;
		/// <summary>
		/// UnitCostUSD and UnitCostCAD are two stored values, not converted from one another, and
		/// setting either does not touch CostLastUpdate.
		/// </summary>
		private decimal m_UnitCostUSD;
		private DateTime? m_CostLastUpdate;
		private decimal m_UnitCostCAD;
		private decimal m_MSRP;
		private decimal m_SwapPrice;
		private decimal m_ReplacementPrice;
		private string m_WarehouseName;
		private string m_Address;
		private string m_City;
		private string m_Province;
		private string m_Country;
		private string m_Postal;
		/// <summary>
		/// TotalQty and TotalCost are stored as assigned; for example, TotalQty 2 with Min 5 still
		/// raises only a "TotalQty" notification.
		/// </summary>
		private int m_TotalQty;
		private decimal m_TotalCost;
		/// <summary>
		/// NotificationState and NotificationLastSent change separately; updating the state leaves
		/// the last-sent time as it was, and null means no time recorded.
		/// </summary>
		private string m_NotificationState;
		private DateTime? m_NotificationLastSent;
		#endregion

		#region events
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Called after each field write so handlers see the new value; subclasses may override it
		/// to react to any property.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion

		#region public properties
		public int WarehouseID { get { return m_WarehouseID; } set { m_WarehouseID = value; OnPropertyChanged("WarehouseID"); } }
		public int StockItemID { get { return m_StockItemID; } set { m_StockItemID = value; OnPropertyChanged("StockItemID"); } }
		public int Min { get { return m_Min; } set { m_Min = value; OnPropertyChanged("Min"); } }
		public int Max { get { return m_Max; } set { m_Max = value; OnPropertyChanged("Max"); } }
		public string ItemName { get { return m_ItemName; } set { m_ItemName = value; OnPropertyChanged("ItemName"); } }
		public string ItemShortName { get { return m_ItemShortName; } set { m_ItemShortName = value; OnPropertyChanged("ItemShortName"); } }
		public string PartNumber { get { return m_PartNumber; } set { m_PartNumber = value; OnPropertyChanged("PartNumber"); } }
		public string Status { get { return m_Status; } set { m_Status = value; OnPropertyChanged("Status"); } }
		public decimal UnitPrice { get { return m_UnitPrice; } set { m_UnitPrice = value; OnPropertyChanged("UnitPrice"); } }
		public decimal UnitCostUSD { get { return m_UnitCostUSD; } set { m_UnitCostUSD = value; OnPropertyChanged("UnitCostUSD"); } }
		public DateTime? CostLastUpdate { get { return m_CostLastUpdate; } set { m_CostLastUpdate = value; OnPropertyChanged("CostLastUpdate"); } }
		public decimal UnitCostCAD { get { return m_UnitCostCAD; } set { m_UnitCostCAD = value; OnPropertyChanged("UnitCostCAD"); } }
		public decimal MSRP { get { return m_MSRP; } set { m_MSRP = value; OnPropertyChanged("MSRP"); } }
		public decimal SwapPrice { get { return m_SwapPrice; } set { m_SwapPrice = value; OnPropertyChanged("SwapPrice"); } }
		public decimal ReplacementPrice { get { return m_ReplacementPrice; } set { m_ReplacementPrice = value; OnPropertyChanged("ReplacementPrice"); } }
		public string WarehouseName { get { return m_WarehouseName; } set { m_WarehouseName = value; OnPropertyChanged("WarehouseName"); } }
		public string Address { get { return m_Address; } set { m_Address = value; OnPropertyChanged("Address"); } }
		public string City { get { return m_City; } set { m_City = value; OnPropertyChanged("City"); } }
		public string Province { get { return m_Province; } set { m_Province = value; OnPropertyChanged("Province"); } }
		public string Country { get { return m_Country; } set { m_Country = value; OnPropertyChanged("Country"); } }
		public string Postal { get { return m_Postal; } set { m_Postal = value; OnPropertyChanged("Postal"); } }
		public int TotalQty { get { return m_TotalQty; } set { m_TotalQty = value; OnPropertyChanged("TotalQty"); } }
		public decimal TotalCost { get { return m_TotalCost; } set { m_TotalCost = value; OnPropertyChanged("TotalCost"); } }
		public string NotificationState { get { return m_NotificationState; } set { m_NotificationState = value; OnPropertyChanged("NotificationState"); } }
		public DateTime? NotificationLastSent { get { return m_NotificationLastSent; } set { m_NotificationLastSent = value; OnPropertyChanged("NotificationLastSent"); } }
		#endregion

	}
}
