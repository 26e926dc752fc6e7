/*
 * Holds one row with an ID, a name, a user ID, a decimal price and a second category ID. Each
 * setter raises PropertyChanged with the property's name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eFavoriteItemCategory: INotifyPropertyChanged
	{
		private int m_FavoriteItemCategoryID; 
		private string m_CategoryName; 
		private int m_UserID; 
		private decimal m_PersonalUnitPrice; 
		private int m_OriginalFavoriteItemCategoryID; 

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[PrimaryKey()]
		public int FavoriteItemCategoryID
		{
			get
			{
				return m_FavoriteItemCategoryID;
			}
			set
			{
				m_FavoriteItemCategoryID = value;
				OnPropertyChanged("FavoriteItemCategoryID");
			}
		}
		public string CategoryName
		{
			get
			{
				return m_CategoryName;
			}
			set
			{
				m_CategoryName = value;
				OnPropertyChanged("CategoryName");
			}
		}
		public int UserID
		{
			get
			{
				return m_UserID;
			}
			set
			{
				m_UserID = value;
				OnPropertyChanged("UserID");
			}
		}
		public decimal PersonalUnitPrice
		{
			get
			{
				return m_PersonalUnitPrice;
			}
			set
			{
				m_PersonalUnitPrice = value;
				OnPropertyChanged("PersonalUnitPrice");
			}
		}
		/// <summary>
		/// A plain int with no link to FavoriteItemCategoryID in this class. A new instance holds 0
		/// in both, so a 0 here cannot be told apart from a value never set.
		/// </summary>
		public int OriginalFavoriteItemCategoryID
		{
			get
			{
				return m_OriginalFavoriteItemCategoryID;
			}
			set
			{
				m_OriginalFavoriteItemCategoryID = value;
				OnPropertyChanged("OriginalFavoriteItemCategoryID");
			}
		}

		/// <summary>
		/// CategoryName starts empty rather than null. PersonalUnitPrice and UserID keep their
		/// default of 0.
		/// </summary>
		public eFavoriteItemCategory()
		{
			CategoryName = String.Empty;
		}
	}
}
