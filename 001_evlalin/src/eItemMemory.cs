/*
 * Holds one user's personal name and three personal prices for one item, keyed by ItemMemoryID and
 * linking a UserID to an ItemID. Setters store the value and then raise PropertyChanged with the
 * property name.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eItemMemory : INotifyPropertyChanged
	{		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Data
		private int m_ItemMemoryID;
		/// <summary>
		/// UserID and ItemID are plain ints without PrimaryKeyAttribute, so nothing here stops two
		/// records for the same user and item.
		/// </summary>
		private int m_UserID;
		private int m_ItemID;
		private string m_PersonalItemName;
		/// <summary>
		/// The three prices are stored separately; none is derived from another, and all start at
		/// zero.
		/// </summary>
		private decimal m_PersonalUnitPrice;
		private decimal m_PersonalUnitPriceUSD;
		private decimal m_PersonalUnitPriceCAD;

		#endregion

		#region Public Properties

		
		[PrimaryKeyAttribute]
		public int ItemMemoryID {
			get { return m_ItemMemoryID; }
			set { m_ItemMemoryID = value; OnPropertyChanged("ItemMemoryID"); }
		}
		
		public int UserID {
			get { return m_UserID; }
			set { m_UserID = value; OnPropertyChanged("UserID"); }
		}
		
		public int ItemID {
			get { return m_ItemID; }
			set { m_ItemID = value; OnPropertyChanged("ItemID"); }
		}
		
		public string PersonalItemName {
			get { return m_PersonalItemName; }
			set { m_PersonalItemName = value; OnPropertyChanged("PersonalItemName"); }
		}
		
		public decimal PersonalUnitPrice {
			get { return m_PersonalUnitPrice; }
			set { m_PersonalUnitPrice = value; OnPropertyChanged("PersonalUnitPrice"); }
		}
		
		public decimal PersonalUnitPriceUSD {
			get { return m_PersonalUnitPriceUSD; }
			set { m_PersonalUnitPriceUSD = value; OnPropertyChanged("PersonalUnitPriceUSD"); }
		}
		
		public decimal PersonalUnitPriceCAD {
			get { return m_PersonalUnitPriceCAD; }
			set { m_PersonalUnitPriceCAD = value; OnPropertyChanged("PersonalUnitPriceCAD"); }
		}

		#endregion
		/// <summary>
		/// Only PersonalItemName starts as an empty string; the prices stay at zero until set.
		/// </summary>
		public eItemMemory()
		{
			PersonalItemName = string.Empty;
		}
	}

}
