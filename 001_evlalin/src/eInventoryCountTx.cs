/*
 * Holds one count entry keyed by InventoryCountTxID that points to an InventoryCountDetailID and
 * records a stock item, an amount, the device it came from, an entry time and a serial number.
 * Setters store the value and then raise PropertyChanged with the property name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eInventoryCountTx : INotifyPropertyChanged
	{		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Data
		/// <summary>
		/// InventoryCountDetailID and StockItemID are plain ints that start at zero; no check here
		/// ties them to existing rows.
		/// </summary>
		private int m_InventoryCountTxID;
		private int m_InventoryCountDetailID;
		private string m_FromDevice;
		private int m_StockItemID;
		private double m_Count;
		private DateTime? m_EnterTime;
		private string m_SerialNumber;

		#endregion

		#region Public Properties

		[PrimaryKeyAttribute]
		public int InventoryCountTxID {
			get { return m_InventoryCountTxID; }
			set { m_InventoryCountTxID = value; OnPropertyChanged("InventoryCountTxID"); }
		}
		
		public int InventoryCountDetailID {
			get { return m_InventoryCountDetailID; }
			set { m_InventoryCountDetailID = value; OnPropertyChanged("InventoryCountDetailID"); }
		}
		
		public string FromDevice {
			get { return m_FromDevice; }
			set { m_FromDevice = value; OnPropertyChanged("FromDevice"); }
		}
		
		public int StockItemID {
			get { return m_StockItemID; }
			set { m_StockItemID = value; OnPropertyChanged("StockItemID"); }
		}
		
		/// <summary>
		/// Count is a double stored exactly as assigned, including zero or negative values.
		/// </summary>
		public double Count {
			get { return m_Count; }
			set { m_Count = value; OnPropertyChanged("Count"); }
		}
		
		public DateTime? EnterTime {
			get { return m_EnterTime; }
			set { m_EnterTime = value; OnPropertyChanged("EnterTime"); }
		}
		
		public string SerialNumber {
			get { return m_SerialNumber; }
			set { m_SerialNumber = value; OnPropertyChanged("SerialNumber"); }
		}

		#endregion
		/// <summary>
		/// FromDevice and SerialNumber start empty instead of null, while EnterTime stays null
		/// until set.
		/// </summary>
		public eInventoryCountTx()
		{
			FromDevice = string.Empty;
			SerialNumber = string.Empty;
		}
	}

}
