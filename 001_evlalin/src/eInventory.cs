/*
 * Holds one stock record for each pairing of StockItemID and WarehouseID, both marked with
 * PrimaryKeyAttribute, together with a quantity, two costs and a last update time. Every property
 * setter writes its backing field and then raises PropertyChanged with the property's own name, so
 * listeners read the new value.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eInventory: INotifyPropertyChanged
	{		
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises PropertyChanged only when a handler is attached; with none, the call does
		/// nothing.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Data
		private int m_StockItemID;
		private int m_WarehouseID;
		private int m_TotalQty;
		private decimal m_TotalCost;
		private decimal m_UnitCost;
		private DateTime? m_LastUpdate;

		#endregion

		#region Public Properties

		
		[PrimaryKeyAttribute]
		public int StockItemID {
			get { return m_StockItemID; }
			set { m_StockItemID = value; OnPropertyChanged("StockItemID"); }
		}
		
		[PrimaryKeyAttribute]
		public int WarehouseID {
			get { return m_WarehouseID; }
			set { m_WarehouseID = value; OnPropertyChanged("WarehouseID"); }
		}
		
		/// <summary>
		/// No setter here compares old and new values: assigning 5 twice raises TotalQty twice, and
		/// nothing recomputes UnitCost from TotalCost and TotalQty.
		/// </summary>
		public int TotalQty {
			get { return m_TotalQty; }
			set { m_TotalQty = value; OnPropertyChanged("TotalQty"); }
		}
		
		public decimal TotalCost {
			get { return m_TotalCost; }
			set { m_TotalCost = value; OnPropertyChanged("TotalCost"); }
		}
		
		public decimal UnitCost {
			get { return m_UnitCost; }
			set { m_UnitCost = value; OnPropertyChanged("UnitCost"); }
		}
		
		/// <summary>
		/// Null means no update time has been set, and that is also its starting value.
		/// </summary>
		public DateTime? LastUpdate {
			get { return m_LastUpdate; }
			set { m_LastUpdate = value; OnPropertyChanged("LastUpdate"); }
		}

		#endregion
	}

}
