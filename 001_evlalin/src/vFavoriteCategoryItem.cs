/*
 * Holds one record for an item within a favourites category as mutable properties, and every
 * setter stores its value and then raises PropertyChanged with the property's name. Alongside IDs
 * and names, it carries money amounts as decimal in separate CAD and USD fields, two bool flags
 * and a SortOrder. Nothing here converts between currencies, picks a custom value over a standard
 * one, or checks that IDs and names match. A fresh instance reads 0 for ints and decimals, false
 * for bools and null for strings.
 */
using Newtonsoft.Json;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// With only the implicit constructor, callers fill every field by setter, and each assignment
    /// sends its own notification.
    /// </summary>
    public class vFavoriteCategoryItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Does nothing when PropertyChanged has no subscribers; otherwise passes this object and
        /// the name to each handler. A subclass may override it to see every change.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
           if(PropertyChanged != null)
           {
              PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
           }
        }
        #region Properties
        #region FavoriteItemCategoryID 

        private int m_FavoriteItemCategoryID;

        /// <summary>
        /// Every setter here notifies even when the new value equals the old, so bulk refills raise
        /// one event per assignment regardless of change.
        /// </summary>
        public int FavoriteItemCategoryID
        {
            get => m_FavoriteItemCategoryID;
            set
            {
                m_FavoriteItemCategoryID = value;
                OnPropertyChanged("FavoriteItemCategoryID");
            }
        }
        #endregion

        #region LineNumber 

        private int m_LineNumber;

        /// <summary>
        /// Any int is stored; no uniqueness or range is enforced.
        /// </summary>
        public int LineNumber
        {
            get => m_LineNumber;
            set
            {
                m_LineNumber = value;
                OnPropertyChanged("LineNumber");
            }
        }
        #endregion

        #region ItemID 

        private int m_ItemID;

        public int ItemID
        {
            get => m_ItemID;
            set
            {
                m_ItemID = value;
                OnPropertyChanged("ItemID");
            }
        }
        #endregion

        #region CustomItemShortName 

        private string m_CustomItemShortName;

        /// <summary>
        /// Kept independently of ItemShortName; this class never falls back from one to the other
        /// when one is null.
        /// </summary>
        public string CustomItemShortName
        {
            get => m_CustomItemShortName;
            set
            {
                m_CustomItemShortName = value;
                OnPropertyChanged("CustomItemShortName");
            }
        }
        #endregion

        #region CustomItemUnitPriceCAD 

        private decimal m_CustomItemUnitPriceCAD;

        /// <summary>
        /// Decimal holds base-10 amounts such as 19.99 exactly. This CAD value and the USD one
        /// below are independent: no exchange rate links them, and changing one leaves the other
        /// untouched.
        /// </summary>
        public decimal CustomItemUnitPriceCAD
        {
            get => m_CustomItemUnitPriceCAD;
            set
            {
                m_CustomItemUnitPriceCAD = value;
                OnPropertyChanged("CustomItemUnitPriceCAD");
            }
        }
        #endregion

        #region CustomItemUnitPriceUSD 

        private decimal m_CustomItemUnitPriceUSD;

        public decimal CustomItemUnitPriceUSD
        {
            get => m_CustomItemUnitPriceUSD;
            set
            {
                m_CustomItemUnitPriceUSD = value;
                OnPropertyChanged("CustomItemUnitPriceUSD");
            }
        }
        #endregion

        #region IsFromItemLinkage 

        private bool m_IsFromItemLinkage;

        /// <summary>
        /// Defaults to false; nothing in this class sets or reads it.
        /// </summary>
        public bool IsFromItemLinkage
        {
            get => m_IsFromItemLinkage;
            set
            {
                m_IsFromItemLinkage = value;
                OnPropertyChanged("IsFromItemLinkage");
            }
        }
        #endregion

        #region SortOrder 

        private int m_SortOrder;

        /// <summary>
        /// Any int is accepted, duplicates included, so ties among items with equal SortOrder are
        /// left to whatever code sorts them.
        /// </summary>
        public int SortOrder
        {
            get => m_SortOrder;
            set
            {
                m_SortOrder = value;
                OnPropertyChanged("SortOrder");
            }
        }
        #endregion

        #region CategoryName 

        private string m_CategoryName;

        public string CategoryName
        {
            get => m_CategoryName;
            set
            {
                m_CategoryName = value;
                OnPropertyChanged("CategoryName");
            }
        }
        #endregion

        #region OriginalFavoriteItemCategoryID 

        private int m_OriginalFavoriteItemCategoryID;

        /// <summary>
        /// A separate field from FavoriteItemCategoryID; the setters never copy one into the other,
        /// so code comparing the two must assign both.
        /// </summary>
        public int OriginalFavoriteItemCategoryID
        {
            get => m_OriginalFavoriteItemCategoryID;
            set
            {
                m_OriginalFavoriteItemCategoryID = value;
                OnPropertyChanged("OriginalFavoriteItemCategoryID");
            }
        }
        #endregion

        #region ItemName 

        private string m_ItemName;

        public string ItemName
        {
            get => m_ItemName;
            set
            {
                m_ItemName = value;
                OnPropertyChanged("ItemName");
            }
        }
        #endregion

        #region ItemShortName 

        private string m_ItemShortName;

        public string ItemShortName
        {
            get => m_ItemShortName;
            set
            {
                m_ItemShortName = value;
                OnPropertyChanged("ItemShortName");
            }
        }
        #endregion

        #region PartNumber 

        private string m_PartNumber;

        public string PartNumber
        {
            get => m_PartNumber;
            set
            {
                m_PartNumber = value;
                OnPropertyChanged("PartNumber");
            }
        }
        #endregion

        #region UnitCostUSD 

        private decimal m_UnitCostUSD;

        /// <summary>
        /// Like the price pair above, the USD and CAD costs are set separately, and neither is
        /// derived from the other.
        /// </summary>
        public decimal UnitCostUSD
        {
            get => m_UnitCostUSD;
            set
            {
                m_UnitCostUSD = value;
                OnPropertyChanged("UnitCostUSD");
            }
        }
        #endregion

        #region UnitCostCAD 

        private decimal m_UnitCostCAD;

        public decimal UnitCostCAD
        {
            get => m_UnitCostCAD;
            set
            {
                m_UnitCostCAD = value;
                OnPropertyChanged("UnitCostCAD");
            }
        }
        #endregion

        #region UnitPrice 

        private decimal m_UnitPrice;

        /// <summary>
        /// A single decimal with no currency split, unlike the CAD/USD pairs.
        /// </summary>
        public decimal UnitPrice
        {
            get => m_UnitPrice;
            set
            {
                m_UnitPrice = value;
                OnPropertyChanged("UnitPrice");
            }
        }
        #endregion

        #region UserID 

        private int m_UserID;

        public int UserID
        {
            get => m_UserID;
            set
            {
                m_UserID = value;
                OnPropertyChanged("UserID");
            }
        }
        #endregion

        #region TaxCodeID 

        private int m_TaxCodeID;

        public int TaxCodeID
        {
            get => m_TaxCodeID;
            set
            {
                m_TaxCodeID = value;
                OnPropertyChanged("TaxCodeID");
            }
        }
        #endregion

        #region EcoFeeID 

        private int m_EcoFeeID;

        public int EcoFeeID
        {
            get => m_EcoFeeID;
            set
            {
                m_EcoFeeID = value;
                OnPropertyChanged("EcoFeeID");
            }
        }
        #endregion

        #region IsVariableCost 

        private bool m_IsVariableCost;

        /// <summary>
        /// No logic here ties this flag to UnitCostUSD or UnitCostCAD; the costs keep whatever was
        /// assigned whether the flag is true or false.
        /// </summary>
        public bool IsVariableCost
        {
            get => m_IsVariableCost;
            set
            {
                m_IsVariableCost = value;
                OnPropertyChanged("IsVariableCost");
            }
        }
        #endregion

        #region Manufacturer 

        private string m_Manufacturer;

        public string Manufacturer
        {
            get => m_Manufacturer;
            set
            {
                m_Manufacturer = value;
                OnPropertyChanged("Manufacturer");
            }
        }
        #endregion

        #region SupplierName 

        private string m_SupplierName;

        public string SupplierName
        {
            get => m_SupplierName;
            set
            {
                m_SupplierName = value;
                OnPropertyChanged("SupplierName");
            }
        }
        #endregion

        #region Status 

        private string m_Status;

        /// <summary>
        /// Free text with no set of allowed values; null and empty strings are stored as given.
        /// </summary>
        public string Status
        {
            get => m_Status;
            set
            {
                m_Status = value;
                OnPropertyChanged("Status");
            }
        }
        #endregion
        #endregion
    }
}
