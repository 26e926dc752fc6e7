/*
 * Holds one pairing of StockItemID and SerialNumber, both marked with PrimaryKeyAttribute,
 * together with a WarehouseID; setters store the value and raise PropertyChanged with the property
 * name.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eInventoryDetail : INotifyPropertyChanged
	{		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Data
		private int m_StockItemID;
		private string m_SerialNumber;
		private int m_WarehouseID;

		#endregion

		#region Public Properties

		[PrimaryKeyAttribute]
		public int StockItemID {
			get { return m_StockItemID; }
			set { m_StockItemID = value; OnPropertyChanged("StockItemID"); }
		}
		
		/// <summary>
		/// Although it is one of the two key-marked properties, the setter accepts null or empty
		/// text; the constructor starts it as empty.
		/// </summary>
		[PrimaryKeyAttribute]
		public string SerialNumber {
			get { return m_SerialNumber; }
			set { m_SerialNumber = value; OnPropertyChanged("SerialNumber"); }
		}
		
		public int WarehouseID {
			get { return m_WarehouseID; }
			set { m_WarehouseID = value; OnPropertyChanged("WarehouseID"); }
		}

		#endregion
		public eInventoryDetail()
		{
			SerialNumber = string.Empty;
		}
	}

}
