/*
 * Records a notification state string and the time it was last sent for a warehouse and stock item
 * pair, raising PropertyChanged after each setter. Both IDs carry the PrimaryKey attribute and
 * start at 0.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eWarehouseStockItemParNotificaitonState
		: INotifyPropertyChanged
	{
		private int m_WarehouseID;
		private int m_StockItemID;
		private string m_NotificationState;
		private DateTime? m_LastSent;

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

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

		[PrimaryKey]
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

		/// <summary>
		/// Free text that starts empty; no set of allowed values is enforced here.
		/// </summary>
		public string NotificationState
		{
			get
			{
				return m_NotificationState;
			}
			set
			{
				m_NotificationState = value;
				OnPropertyChanged("NotificationState");
			}
		}

		/// <summary>
		/// Stays null until it is assigned. Setting NotificationState leaves it unchanged, so
		/// recording a send means updating both.
		/// </summary>
		public DateTime? LastSent
		{
			get
			{
				return m_LastSent;
			}
			set
			{
				m_LastSent = value;
				OnPropertyChanged("LastSent");
			}
		}

		public eWarehouseStockItemParNotificaitonState()
		{
			this.NotificationState = string.Empty;
		}
	}
}
