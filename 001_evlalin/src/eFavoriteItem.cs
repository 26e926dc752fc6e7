/*
 * Holds one line keyed by FavoriteItemCategoryID and LineNumber, both tagged PrimaryKey. The line
 * carries an ItemID, a custom short name, two decimal unit prices, a linkage flag and a sort
 * order. Each setter stores its value and then raises PropertyChanged with the property's name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eFavoriteItem: INotifyPropertyChanged
	{
		private int m_FavoriteItemCategoryID; 
		private int m_LineNumber; 
		private int m_ItemID; 
		private string m_CustomItemShortName; 
		private decimal m_CustomItemUnitPriceCAD; 
		private decimal m_CustomItemUnitPriceUSD; 
		private bool m_IsFromItemLinkage; 
		private int m_SortOrder; 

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
		[PrimaryKey()]
		public int LineNumber
		{
			get
			{
				return m_LineNumber;
			}
			set
			{
				m_LineNumber = value;
				OnPropertyChanged("LineNumber");
			}
		}
		public int ItemID
		{
			get
			{
				return m_ItemID;
			}
			set
			{
				m_ItemID = value;
				OnPropertyChanged("ItemID");
			}
		}
		public string CustomItemShortName
		{
			get
			{
				return m_CustomItemShortName;
			}
			set
			{
				m_CustomItemShortName = value;
				OnPropertyChanged("CustomItemShortName");
			}
		}
		/// <summary>
		/// The two prices are separate fields and neither is derived from the other here. Changing
		/// the CAD price leaves the USD price as it was.
		/// </summary>
		public decimal CustomItemUnitPriceCAD
		{
			get
			{
				return m_CustomItemUnitPriceCAD;
			}
			set
			{
				m_CustomItemUnitPriceCAD = value;
				OnPropertyChanged("CustomItemUnitPriceCAD");
			}
		}
		public decimal CustomItemUnitPriceUSD
		{
			get
			{
				return m_CustomItemUnitPriceUSD;
			}
			set
			{
				m_CustomItemUnitPriceUSD = value;
				OnPropertyChanged("CustomItemUnitPriceUSD");
			}
		}
		public bool IsFromItemLinkage
		{
			get
			{
				return m_IsFromItemLinkage;
			}
			set
			{
				m_IsFromItemLinkage = value;
				OnPropertyChanged("IsFromItemLinkage");
			}
		}
		/// <summary>
		/// Kept apart from LineNumber, so the order this holds need not follow the key. Both
		/// default to 0.
		/// </summary>
		public int SortOrder
		{
			get
			{
				return m_SortOrder;
			}
			set
			{
				m_SortOrder = value;
				OnPropertyChanged("SortOrder");
			}
		}

		/// <summary>
		/// Only the short name is set here. Both prices start at 0 and IsFromItemLinkage starts
		/// false.
		/// </summary>
		public eFavoriteItem()
		{
			CustomItemShortName = String.Empty;
		}
	}
}
