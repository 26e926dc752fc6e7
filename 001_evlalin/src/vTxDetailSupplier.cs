/*
 * Holds one record's values as read/write properties that report each change through
 * INotifyPropertyChanged: integer keys, decimal prices, costs and totals, a double Margin, flags,
 * texts and a nullable OrderTime. Each property is a plain getter over a private field and a
 * setter that stores the value and then calls OnPropertyChanged with the property's own name, so a
 * bound view or other listener refreshes one field at a time. No setter validates, rounds or
 * recomputes anything. Totals, discounts and profit values are kept exactly as assigned, and no
 * property depends on another.
 */
using System;

namespace evlalin
{
    /// <summary>
    /// Fields keep C# defaults until set: 0 for ints and decimals, 0.0 for Margin, false for flags,
    /// and null for strings and OrderTime. Code reading ItemName or any other string property must
    /// allow for null.
    /// </summary>
    public class vTxDetailSupplier : System.ComponentModel.INotifyPropertyChanged
    {
        #region Declarations

        /// <summary>
        /// Integer keys are only stored. A zero here means either a field that was never set or a
        /// value of zero, and nothing in the class tells the two apart.
        /// </summary>
        private int m_TxID;
        private int m_LineNumber;
        private int m_TxBundleID;
        private int m_TxSectionID;
        private int m_UserID;
        private int m_UserID2;
        /// <summary>
        /// Nullable, so a missing time stays null rather than becoming DateTime.MinValue; readers
        /// must check HasValue before using .Value.
        /// </summary>
        private DateTime? m_OrderTime;
        private int m_ItemID;
        private string m_ItemName;
        private string m_ItemShortName;
        private int m_TaxCodeID;
        private int m_EcoFeeID;
        /// <summary>
        /// Money and cost values use decimal, which holds amounts like 0.10 exactly. They are
        /// independent fields, so setting UnitPrice or Qty leaves Amount, Cost and Profit unchanged
        /// until a caller sets those too.
        /// </summary>
        private decimal m_UnitPriceAfterDiscount;
        private decimal m_UnitPrice;
        private decimal m_UnitCost;
        private decimal m_OriginalUnitCost;
        private int m_Qty;
        private decimal m_Amount;
        private decimal m_Cost;
        private decimal m_RevisionDiscountPortion;
        private decimal m_SectionDiscountPortion;
        private decimal m_Discount;
        private decimal m_UnitDiscount;
        private int m_Revision;
        private bool m_CostApproved;
        /// <summary>
        /// The only double among the numeric fields. Combining it with the decimal fields needs an
        /// explicit cast such as (decimal)Margin, and that cast throws OverflowException for NaN or
        /// infinity.
        /// </summary>
        private double m_Margin;
        private decimal m_Profit;
        private int m_SortOrder;
        /// <summary>
        /// Flags start false, so a new instance reads as showing price and detail until a caller
        /// sets them.
        /// </summary>
        private bool m_HidePrice;
        private bool m_HideDetail;
        private bool m_IsVariableCost;
        private bool m_IsCostChanged;
        private string m_PurchaseCode;
        private decimal m_OriginalCost;
        private int m_ItemPromotionID;
        private string m_CostMode;
        /// <summary>
        /// Bundle- and Section-prefixed fields are stored on each instance independently. Two
        /// instances with the same BundleID or TxSectionID share nothing, so changing BundleTotal
        /// on one leaves the other's value as it was.
        /// </summary>
        private int m_BundleID;
        private string m_BundleName;
        private decimal m_BundleSubTotal;
        private int m_BundleSortOrder;
        private decimal m_BundleTaxes;
        private decimal m_BundleTotal;
        private bool m_BundleHidePrice;
        private string m_SectionTitle;
        private int m_SectionSortOrder;
        private decimal m_SectionSubTotal;
        private decimal m_SectionTaxes;
        private decimal m_SectionTotal;
        private bool m_SectionHidePrice;
        private decimal m_EcoFeeAmount;
        private string m_EcoFeeName;
        private decimal m_BundleCost;
        private decimal m_SectionCost;
        private string m_ItemPartNumber;
        private decimal m_BundleSubTotalBeforeDiscount;
        private decimal m_SectionSubTotalBeforeDiscount;
        private string m_EcoFeeFrenchName;
        private decimal m_SectionDiscount;
        private int m_SupplierID;
        private string m_SupplierName;



        /// <summary>
        /// Raises PropertyChanged with this object as sender and the given name; with no
        /// subscribers the call does nothing. It is virtual so a subclass can add work on every
        /// change. It fires even when the new value equals the old one: setting Qty from 2 to 2
        /// still notifies listeners of "Qty".
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged; protected virtual void OnPropertyChanged(string propertyName)
        {
            // Skips raising when nothing has subscribed, because invoking a null delegate would
            // throw NullReferenceException.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// TxID and LineNumber are plain stored keys; nothing here checks that they are positive or
        /// unique across instances.
        /// </summary>
        public int TxID
        {
            get { return m_TxID;}
            // Every setter follows this order: assign the field, then notify, so a handler that
            // reads TxID inside its callback sees the new value. The string literal must match the
            // property name exactly, or listeners waiting for "TxID" would not refresh.
            set { m_TxID = value; OnPropertyChanged("TxID"); }
        }
        
        public int LineNumber
        {
            get { return m_LineNumber;}
            set { m_LineNumber = value; OnPropertyChanged("LineNumber"); }
        }
        
        public int TxBundleID
        {
            get { return m_TxBundleID;}
            set { m_TxBundleID = value; OnPropertyChanged("TxBundleID"); }
        }
        
        public int TxSectionID
        {
            get { return m_TxSectionID;}
            set { m_TxSectionID = value; OnPropertyChanged("TxSectionID"); }
        }
        
        public int UserID
        {
            get { return m_UserID;}
            set { m_UserID = value; OnPropertyChanged("UserID"); }
        }
        
        public int UserID2
        {
            get { return m_UserID2;}
            set { m_UserID2 = value; OnPropertyChanged("UserID2"); }
        }
        
        /// <summary>
        /// Assigning null raises the notification just as any other value does.
        /// </summary>
        public DateTime? OrderTime
        {
            get { return m_OrderTime;}
            set { m_OrderTime = value; OnPropertyChanged("OrderTime"); }
        }
        
        public int ItemID
        {
            get { return m_ItemID;}
            set { m_ItemID = value; OnPropertyChanged("ItemID"); }
        }
        
        /// <summary>
        /// Strings are stored as given, including null or empty, with no trimming.
        /// </summary>
        public string ItemName
        {
            get { return m_ItemName;}
            set { m_ItemName = value; OnPropertyChanged("ItemName"); }
        }
        
        public string ItemShortName
        {
            get { return m_ItemShortName;}
            set { m_ItemShortName = value; OnPropertyChanged("ItemShortName"); }
        }
        
        public int TaxCodeID
        {
            get { return m_TaxCodeID;}
            set { m_TaxCodeID = value; OnPropertyChanged("TaxCodeID"); }
        }
        
        public int EcoFeeID
        {
            get { return m_EcoFeeID;}
            set { m_EcoFeeID = value; OnPropertyChanged("EcoFeeID"); }
        }
        
        /// <summary>
        /// Not derived from UnitPrice and UnitDiscount. With UnitPrice 10 and UnitDiscount 2, this
        /// keeps whatever was last assigned until a caller sets it to 8.
        /// </summary>
        public decimal UnitPriceAfterDiscount
        {
            get { return m_UnitPriceAfterDiscount;}
            set { m_UnitPriceAfterDiscount = value; OnPropertyChanged("UnitPriceAfterDiscount"); }
        }
        
        public decimal UnitPrice
        {
            get { return m_UnitPrice;}
            set { m_UnitPrice = value; OnPropertyChanged("UnitPrice"); }
        }
        
        public decimal UnitCost
        {
            get { return m_UnitCost;}
            set { m_UnitCost = value; OnPropertyChanged("UnitCost"); }
        }
        
        public decimal OriginalUnitCost
        {
            get { return m_OriginalUnitCost;}
            set { m_OriginalUnitCost = value; OnPropertyChanged("OriginalUnitCost"); }
        }
        
        /// <summary>
        /// An int, so fractional quantities cannot be held; negative values are accepted because no
        /// setter checks range.
        /// </summary>
        public int Qty
        {
            get { return m_Qty;}
            set { m_Qty = value; OnPropertyChanged("Qty"); }
        }
        
        /// <summary>
        /// Not computed from Qty and a unit price. With Qty 3 and a unit price of 8, a caller must
        /// set Amount to 24 itself.
        /// </summary>
        public decimal Amount
        {
            get { return m_Amount;}
            set { m_Amount = value; OnPropertyChanged("Amount"); }
        }
        
        public decimal Cost
        {
            get { return m_Cost;}
            set { m_Cost = value; OnPropertyChanged("Cost"); }
        }
        
        public decimal RevisionDiscountPortion
        {
            get { return m_RevisionDiscountPortion;}
            set { m_RevisionDiscountPortion = value; OnPropertyChanged("RevisionDiscountPortion"); }
        }
        
        public decimal SectionDiscountPortion
        {
            get { return m_SectionDiscountPortion;}
            set { m_SectionDiscountPortion = value; OnPropertyChanged("SectionDiscountPortion"); }
        }
        
        /// <summary>
        /// Discount and UnitDiscount are separate fields. Setting one does not scale or update the
        /// other, whatever Qty holds.
        /// </summary>
        public decimal Discount
        {
            get { return m_Discount;}
            set { m_Discount = value; OnPropertyChanged("Discount"); }
        }
        
        public decimal UnitDiscount
        {
            get { return m_UnitDiscount;}
            set { m_UnitDiscount = value; OnPropertyChanged("UnitDiscount"); }
        }
        
        public int Revision
        {
            get { return m_Revision;}
            set { m_Revision = value; OnPropertyChanged("Revision"); }
        }
        
        /// <summary>
        /// Independent of the cost fields; changing UnitCost does not reset this flag.
        /// </summary>
        public bool CostApproved
        {
            get { return m_CostApproved;}
            set { m_CostApproved = value; OnPropertyChanged("CostApproved"); }
        }
        
        public double Margin
        {
            get { return m_Margin;}
            set { m_Margin = value; OnPropertyChanged("Margin"); }
        }
        
        public decimal Profit
        {
            get { return m_Profit;}
            set { m_Profit = value; OnPropertyChanged("Profit"); }
        }
        
        public int SortOrder
        {
            get { return m_SortOrder;}
            set { m_SortOrder = value; OnPropertyChanged("SortOrder"); }
        }
        
        public bool HidePrice
        {
            get { return m_HidePrice;}
            set { m_HidePrice = value; OnPropertyChanged("HidePrice"); }
        }
        
        public bool HideDetail
        {
            get { return m_HideDetail;}
            set { m_HideDetail = value; OnPropertyChanged("HideDetail"); }
        }
        
        public bool IsVariableCost
        {
            get { return m_IsVariableCost;}
            set { m_IsVariableCost = value; OnPropertyChanged("IsVariableCost"); }
        }
        
        public bool IsCostChanged
        {
            get { return m_IsCostChanged;}
            set { m_IsCostChanged = value; OnPropertyChanged("IsCostChanged"); }
        }
        
        public string PurchaseCode
        {
            get { return m_PurchaseCode;}
            set { m_PurchaseCode = value; OnPropertyChanged("PurchaseCode"); }
        }
        
        /// <summary>
        /// Kept apart from Cost and OriginalUnitCost. Changing Cost does not set IsCostChanged,
        /// which changes only when assigned directly.
        /// </summary>
        public decimal OriginalCost
        {
            get { return m_OriginalCost;}
            set { m_OriginalCost = value; OnPropertyChanged("OriginalCost"); }
        }
        
        public int ItemPromotionID
        {
            get { return m_ItemPromotionID;}
            set { m_ItemPromotionID = value; OnPropertyChanged("ItemPromotionID"); }
        }
        
        /// <summary>
        /// Accepts any string, null included; no list of allowed values is enforced here.
        /// </summary>
        public string CostMode
        {
            get { return m_CostMode;}
            set { m_CostMode = value; OnPropertyChanged("CostMode"); }
        }
        
        public int BundleID
        {
            get { return m_BundleID;}
            set { m_BundleID = value; OnPropertyChanged("BundleID"); }
        }
        
        public string BundleName
        {
            get { return m_BundleName;}
            set { m_BundleName = value; OnPropertyChanged("BundleName"); }
        }
        
        /// <summary>
        /// Bundle totals are stored, not summed from line amounts. BundleTotal is not kept equal to
        /// BundleSubTotal plus BundleTaxes.
        /// </summary>
        public decimal BundleSubTotal
        {
            get { return m_BundleSubTotal;}
            set { m_BundleSubTotal = value; OnPropertyChanged("BundleSubTotal"); }
        }
        
        public int BundleSortOrder
        {
            get { return m_BundleSortOrder;}
            set { m_BundleSortOrder = value; OnPropertyChanged("BundleSortOrder"); }
        }
        
        public decimal BundleTaxes
        {
            get { return m_BundleTaxes;}
            set { m_BundleTaxes = value; OnPropertyChanged("BundleTaxes"); }
        }
        
        public decimal BundleTotal
        {
            get { return m_BundleTotal;}
            set { m_BundleTotal = value; OnPropertyChanged("BundleTotal"); }
        }
        
        public bool BundleHidePrice
        {
            get { return m_BundleHidePrice;}
            set { m_BundleHidePrice = value; OnPropertyChanged("BundleHidePrice"); }
        }
        
        public string SectionTitle
        {
            get { return m_SectionTitle;}
            set { m_SectionTitle = value; OnPropertyChanged("SectionTitle"); }
        }
        
        public int SectionSortOrder
        {
            get { return m_SectionSortOrder;}
            set { m_SectionSortOrder = value; OnPropertyChanged("SectionSortOrder"); }
        }
        
        /// <summary>
        /// Section totals are likewise stored as assigned, with no link to SectionTaxes or
        /// SectionDiscount.
        /// </summary>
        public decimal SectionSubTotal
        {
            get { return m_SectionSubTotal;}
            set { m_SectionSubTotal = value; OnPropertyChanged("SectionSubTotal"); }
        }
        
        public decimal SectionTaxes
        {
            get { return m_SectionTaxes;}
            set { m_SectionTaxes = value; OnPropertyChanged("SectionTaxes"); }
        }
        
        public decimal SectionTotal
        {
            get { return m_SectionTotal;}
            set { m_SectionTotal = value; OnPropertyChanged("SectionTotal"); }
        }
        
        public bool SectionHidePrice
        {
            get { return m_SectionHidePrice;}
            set { m_SectionHidePrice = value; OnPropertyChanged("SectionHidePrice"); }
        }
        
        /// <summary>
        /// EcoFeeAmount is not looked up from EcoFeeID, and EcoFeeName is not looked up either;
        /// each must be set by the caller.
        /// </summary>
        public decimal EcoFeeAmount
        {
            get { return m_EcoFeeAmount;}
            set { m_EcoFeeAmount = value; OnPropertyChanged("EcoFeeAmount"); }
        }
        
        public string EcoFeeName
        {
            get { return m_EcoFeeName;}
            set { m_EcoFeeName = value; OnPropertyChanged("EcoFeeName"); }
        }
        
        public decimal BundleCost
        {
            get { return m_BundleCost;}
            set { m_BundleCost = value; OnPropertyChanged("BundleCost"); }
        }
        
        public decimal SectionCost
        {
            get { return m_SectionCost;}
            set { m_SectionCost = value; OnPropertyChanged("SectionCost"); }
        }
        
        public string ItemPartNumber
        {
            get { return m_ItemPartNumber;}
            set { m_ItemPartNumber = value; OnPropertyChanged("ItemPartNumber"); }
        }
        
        /// <summary>
        /// Stored alongside BundleSubTotal. Nothing here checks that the before-discount value is
        /// at least the after-discount one.
        /// </summary>
        public decimal BundleSubTotalBeforeDiscount
        {
            get { return m_BundleSubTotalBeforeDiscount;}
            set { m_BundleSubTotalBeforeDiscount = value; OnPropertyChanged("BundleSubTotalBeforeDiscount"); }
        }
        
        public decimal SectionSubTotalBeforeDiscount
        {
            get { return m_SectionSubTotalBeforeDiscount;}
            set { m_SectionSubTotalBeforeDiscount = value; OnPropertyChanged("SectionSubTotalBeforeDiscount"); }
        }
        
        public string EcoFeeFrenchName
        {
            get { return m_EcoFeeFrenchName;}
            set { m_EcoFeeFrenchName = value; OnPropertyChanged("EcoFeeFrenchName"); }
        }
        
        public decimal SectionDiscount
        {
            get { return m_SectionDiscount;}
            set { m_SectionDiscount = value; OnPropertyChanged("SectionDiscount"); }
        }
        
        /// <summary>
        /// SupplierName is not looked up from SupplierID, so the two can disagree if they are set
        /// separately.
        /// </summary>
        public int SupplierID
        {
            get { return m_SupplierID;}
            set { m_SupplierID = value; OnPropertyChanged("SupplierID"); }
        }
        
        public string SupplierName
        {
            get { return m_SupplierName;}
            set { m_SupplierName = value; OnPropertyChanged("SupplierName"); }
        }


        #endregion
    }
}
