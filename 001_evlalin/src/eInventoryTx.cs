/*
 * Holds one inventory transaction keyed by InventoryTxID: a warehouse, a stock item and serial
 * number, a time and type, the quantity and cost moved, the resulting EndQty and EndCost, a
 * reference ID, a reversal flag and the user. Each setter stores its value and then raises
 * PropertyChanged under the property name, so each assignment notifies listeners once.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eInventoryTx : INotifyPropertyChanged
	{		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Data
		private int m_InventoryTxID;
		private int m_WarehouseID;
		private DateTime? m_TxTime;
		/// <summary>
		/// TxType is free text; no set of allowed values is enforced here.
		/// </summary>
		private string m_TxType;
		private int m_StockItemID;
		private string m_SerialNumber;
		private int m_Qty;
		private decimal m_Cost;
		/// <summary>
		/// EndQty and EndCost are stored as set; this class does not compute them from Qty and
		/// Cost, so their agreement with earlier transactions rests on the caller.
		/// </summary>
		private int m_EndQty;
		private decimal m_EndCost;
		private int m_ReferenceID;
		/// <summary>
		/// IsReversal starts false and ReferenceID starts at zero; nothing here links a reversal to
		/// the transaction it refers to.
		/// </summary>
		private bool m_IsReversal;
		private int m_UserID;

		#endregion

		#region Public Properties

		[PrimaryKeyAttribute]
		public int InventoryTxID {
			get { return m_InventoryTxID; }
			set { m_InventoryTxID = value; OnPropertyChanged("InventoryTxID"); }
		}
		
		public int WarehouseID {
			get { return m_WarehouseID; }
			set { m_WarehouseID = value; OnPropertyChanged("WarehouseID"); }
		}
		
		public DateTime? TxTime {
			get { return m_TxTime; }
			set { m_TxTime = value; OnPropertyChanged("TxTime"); }
		}
		
		public string TxType {
			get { return m_TxType; }
			set { m_TxType = value; OnPropertyChanged("TxType"); }
		}
		
		public int StockItemID {
			get { return m_StockItemID; }
			set { m_StockItemID = value; OnPropertyChanged("StockItemID"); }
		}
		
		public string SerialNumber {
			get { return m_SerialNumber; }
			set { m_SerialNumber = value; OnPropertyChanged("SerialNumber"); }
		}
		
		public int Qty {
			get { return m_Qty; }
			set { m_Qty = value; OnPropertyChanged("Qty"); }
		}
		
		public decimal Cost {
			get { return m_Cost; }
			set { m_Cost = value; OnPropertyChanged("Cost"); }
		}
		
		public int EndQty {
			get { return m_EndQty; }
			set { m_EndQty = value; OnPropertyChanged("EndQty"); }
		}
		
		public decimal EndCost {
			get { return m_EndCost; }
			set { m_EndCost = value; OnPropertyChanged("EndCost"); }
		}
		
		public int ReferenceID {
			get { return m_ReferenceID; }
			set { m_ReferenceID = value; OnPropertyChanged("ReferenceID"); }
		}
		
		public bool IsReversal {
			get { return m_IsReversal; }
			set { m_IsReversal = value; OnPropertyChanged("IsReversal"); }
		}
		
		public int UserID {
			get { return m_UserID; }
			set { m_UserID = value; OnPropertyChanged("UserID"); }
		}

		#endregion
		/// <summary>
		/// TxType and SerialNumber start empty rather than null, while TxTime starts null.
		/// </summary>
		public eInventoryTx()
		{
			TxType = string.Empty;
			SerialNumber = string.Empty;
		}
	}

}
