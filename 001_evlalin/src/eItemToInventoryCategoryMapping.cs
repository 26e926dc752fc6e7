/*
 * Links one ItemID to one InventoryCategoryID, both marked with PrimaryKeyAttribute; each setter
 * stores the value and then raises PropertyChanged with the property name.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eItemToInventoryCategoryMapping : INotifyPropertyChanged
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
		private int m_InventoryCategoryID;

		#endregion

		#region Public Properties

		
		/// <summary>
		/// There is no constructor, so both IDs start at zero, and setting one does not check the
		/// other.
		/// </summary>
		[PrimaryKeyAttribute]
		public int ItemID {
			get { return m_ItemID; }
			set { m_ItemID = value; OnPropertyChanged("ItemID"); }
		}
		
		[PrimaryKeyAttribute]
		public int InventoryCategoryID {
			get { return m_InventoryCategoryID; }
			set { m_InventoryCategoryID = value; OnPropertyChanged("InventoryCategoryID"); }
		}

		#endregion

	}

}
