/*
 * Holds a unit cost for one pairing of ItemID and SupplierID, both marked with
 * PrimaryKeyAttribute; setters store the value and then raise PropertyChanged with the property
 * name.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eItemSupplier : INotifyPropertyChanged
	{		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Data
		private int m_ItemID;
		private int m_SupplierID;
		private decimal m_UnitCost;

		#endregion

		#region Public Properties

		
		[PrimaryKeyAttribute]
		public int ItemID {
			get { return m_ItemID; }
			set { m_ItemID = value; OnPropertyChanged("ItemID"); }
		}
		
		[PrimaryKeyAttribute]
		public int SupplierID {
			get { return m_SupplierID; }
			set { m_SupplierID = value; OnPropertyChanged("SupplierID"); }
		}
		
		/// <summary>
		/// UnitCost is stored as assigned and is separate from the costs held on eItem, so changing
		/// one leaves the other unchanged.
		/// </summary>
		public decimal UnitCost {
			get { return m_UnitCost; }
			set { m_UnitCost = value; OnPropertyChanged("UnitCost"); }
		}

		#endregion

    }

}
