/*
 * Holds a minimum and a maximum for one stock item ID at one warehouse ID, and both IDs carry the
 * PrimaryKey attribute. There is no constructor, so all four ints start at 0. Each setter raises
 * PropertyChanged after storing its value.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eWarehouseStockItemPar
		: INotifyPropertyChanged
	{
		private int m_WarehouseID;
		private int m_StockItemID;
		private int m_Min;
		private int m_Max;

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
		/// Min and Max accept any int, and nothing orders one against the other. A pair such as Min
		/// 10 with Max 5 is stored exactly as given.
		/// </summary>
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
	}
}
