/*
 * Holds one transaction detail line, together with figures for the bundle and section it belongs
 * to: IDs, item names, prices, costs, quantity, discount portions, margin, profit, sort orders,
 * hide flags and eco fee data. Every property is a stored field whose setter writes the value and
 * then raises PropertyChanged with its own name. No property is computed from the others, so
 * totals, amounts and discounts reflect only what the caller assigns. A caller that changes Qty or
 * UnitPrice must set Amount, Profit and the bundle and section totals itself if those values are
 * to agree.
 */
using System.ComponentModel;
using System;
namespace evlalin
{
    public class vTxDetail: INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged only when a handler is attached. Each setter calls it after the
        /// field write, so a handler that reads the property sees the new value.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// TxID, LineNumber, TxBundleID and TxSectionID are plain ints that default to 0. The class
        /// enforces no uniqueness or ordering between lines.
        /// </summary>
        private int m_TxID;
        public  int TxID
        {
            get {return m_TxID;}
            set {m_TxID = value; OnPropertyChanged("TxID");}
        }

        private int m_LineNumber;
        public  int LineNumber
        {
            get {return m_LineNumber;}
            set {m_LineNumber = value; OnPropertyChanged("LineNumber");}
        }

        private int m_TxBundleID;
        public  int TxBundleID
        {
            get {return m_TxBundleID;}
            set {m_TxBundleID = value; OnPropertyChanged("TxBundleID");}
        }

        private int m_TxSectionID;
        public  int TxSectionID
        {
            get {return m_TxSectionID;}
            set {m_TxSectionID = value; OnPropertyChanged("TxSectionID");}
        }

        private int m_UserID;
        public  int UserID
        {
            get {return m_UserID;}
            set {m_UserID = value; OnPropertyChanged("UserID");}
        }

        /// <summary>
        /// UserID2 is a second user ID, independent of UserID; both default to 0.
        /// </summary>
        private int m_UserID2;
        public  int UserID2
        {
            get {return m_UserID2;}
            set {m_UserID2 = value; OnPropertyChanged("UserID2");}
        }

        /// <summary>
        /// OrderTime is nullable, so an unset time reads as null rather than as a default date.
        /// </summary>
        private DateTime? m_OrderTime;
        public  DateTime? OrderTime
        {
            get {return m_OrderTime;}
            set {m_OrderTime = value; OnPropertyChanged("OrderTime");}
        }

        private int m_ItemID;
        public  int ItemID
        {
            get {return m_ItemID;}
            set {m_ItemID = value; OnPropertyChanged("ItemID");}
        }

        private string m_ItemName;
        public  string ItemName
        {
            get {return m_ItemName;}
            set {m_ItemName = value; OnPropertyChanged("ItemName");}
        }

        private string m_ItemShortName;
        public  string ItemShortName
        {
            get {return m_ItemShortName;}
            set {m_ItemShortName = value; OnPropertyChanged("ItemShortName");}
        }

        private int m_TaxCodeID;
        public  int TaxCodeID
        {
            get {return m_TaxCodeID;}
            set {m_TaxCodeID = value; OnPropertyChanged("TaxCodeID");}
        }

        private int m_EcoFeeID;
        public  int EcoFeeID
        {
            get {return m_EcoFeeID;}
            set {m_EcoFeeID = value; OnPropertyChanged("EcoFeeID");}
        }

        /// <summary>
        /// UnitPriceAfterDiscount is stored separately from UnitPrice and UnitDiscount. Setting
        /// UnitPrice to 10 and UnitDiscount to 2 leaves UnitPriceAfterDiscount at its earlier value
        /// until the caller assigns it, for example 8.
        /// </summary>
        private decimal m_UnitPriceAfterDiscount;
        public  decimal UnitPriceAfterDiscount
        {
            get {return m_UnitPriceAfterDiscount;}
            set {m_UnitPriceAfterDiscount = value; OnPropertyChanged("UnitPriceAfterDiscount");}
        }

        private decimal m_UnitPrice;
        public  decimal UnitPrice
        {
            get {return m_UnitPrice;}
            set {m_UnitPrice = value; OnPropertyChanged("UnitPrice");}
        }

        /// <summary>
        /// UnitCost and OriginalUnitCost are kept apart, as are Cost and OriginalCost further down,
        /// so both values can be read side by side. Nothing here sets IsCostChanged from comparing
        /// them.
        /// </summary>
        private decimal m_UnitCost;
        public  decimal UnitCost
        {
            get {return m_UnitCost;}
            set {m_UnitCost = value; OnPropertyChanged("UnitCost");}
        }

        private decimal m_OriginalUnitCost;
        public  decimal OriginalUnitCost
        {
            get {return m_OriginalUnitCost;}
            set {m_OriginalUnitCost = value; OnPropertyChanged("OriginalUnitCost");}
        }

        /// <summary>
        /// Qty is an int while the prices are decimal, and Amount is not derived from them.
        /// Changing Qty from 3 to 4 raises only the Qty notification and leaves Amount, Cost and
        /// Profit as they were.
        /// </summary>
        private int m_Qty;
        public  int Qty
        {
            get {return m_Qty;}
            set {m_Qty = value; OnPropertyChanged("Qty");}
        }

        private decimal m_Amount;
        public  decimal Amount
        {
            get {return m_Amount;}
            set {m_Amount = value; OnPropertyChanged("Amount");}
        }

        private decimal m_Cost;
        public  decimal Cost
        {
            get {return m_Cost;}
            set {m_Cost = value; OnPropertyChanged("Cost");}
        }

        /// <summary>
        /// RevisionDiscountPortion, SectionDiscountPortion and Discount are three separate
        /// decimals; none of them is summed from the others here.
        /// </summary>
        private decimal m_RevisionDiscountPortion;
        public  decimal RevisionDiscountPortion
        {
            get {return m_RevisionDiscountPortion;}
            set {m_RevisionDiscountPortion = value; OnPropertyChanged("RevisionDiscountPortion");}
        }

        private decimal m_SectionDiscountPortion;
        public  decimal SectionDiscountPortion
        {
            get {return m_SectionDiscountPortion;}
            set {m_SectionDiscountPortion = value; OnPropertyChanged("SectionDiscountPortion");}
        }

        private decimal m_Discount;
        public  decimal Discount
        {
            get {return m_Discount;}
            set {m_Discount = value; OnPropertyChanged("Discount");}
        }

        private decimal m_UnitDiscount;
        public  decimal UnitDiscount
        {
            get {return m_UnitDiscount;}
            set {m_UnitDiscount = value; OnPropertyChanged("UnitDiscount");}
        }

        /// <summary>
        /// Revision is an int that defaults to 0, and the setter accepts any value, including
        /// negatives.
        /// </summary>
        private int m_Revision;
        public  int Revision
        {
            get {return m_Revision;}
            set {m_Revision = value; OnPropertyChanged("Revision");}
        }

        private bool m_CostApproved;
        public  bool CostApproved
        {
            get {return m_CostApproved;}
            set {m_CostApproved = value; OnPropertyChanged("CostApproved");}
        }

        /// <summary>
        /// Margin is a double while Profit and the money fields are decimal, so arithmetic that
        /// mixes them needs an explicit cast in C#. Converting decimal to double can lose
        /// precision.
        /// </summary>
        private double m_Margin;
        public  double Margin
        {
            get {return m_Margin;}
            set {m_Margin = value; OnPropertyChanged("Margin");}
        }

        private decimal m_Profit;
        public  decimal Profit
        {
            get {return m_Profit;}
            set {m_Profit = value; OnPropertyChanged("Profit");}
        }

        /// <summary>
        /// SortOrder, BundleSortOrder and SectionSortOrder are independent ints, and this class
        /// does no sorting itself.
        /// </summary>
        private int m_SortOrder;
        public  int SortOrder
        {
            get {return m_SortOrder;}
            set {m_SortOrder = value; OnPropertyChanged("SortOrder");}
        }

        /// <summary>
        /// HidePrice, HideDetail, BundleHidePrice and SectionHidePrice all start false. Each is a
        /// separate flag, and setting one does not change the others.
        /// </summary>
        private bool m_HidePrice;
        public  bool HidePrice
        {
            get {return m_HidePrice;}
            set {m_HidePrice = value; OnPropertyChanged("HidePrice");}
        }

        private bool m_HideDetail;
        public  bool HideDetail
        {
            get {return m_HideDetail;}
            set {m_HideDetail = value; OnPropertyChanged("HideDetail");}
        }

        /// <summary>
        /// IsVariableCost, IsCostChanged and CostApproved are plain flags. The setters of UnitCost
        /// and Cost do not touch them, so they change only when assigned directly.
        /// </summary>
        private bool m_IsVariableCost;
        public  bool IsVariableCost
        {
            get {return m_IsVariableCost;}
            set {m_IsVariableCost = value; OnPropertyChanged("IsVariableCost");}
        }

        private bool m_IsCostChanged;
        public  bool IsCostChanged
        {
            get {return m_IsCostChanged;}
            set {m_IsCostChanged = value; OnPropertyChanged("IsCostChanged");}
        }

        private string m_PurchaseCode;
        public  string PurchaseCode
        {
            get {return m_PurchaseCode;}
            set {m_PurchaseCode = value; OnPropertyChanged("PurchaseCode");}
        }

        private decimal m_OriginalCost;
        public  decimal OriginalCost
        {
            get {return m_OriginalCost;}
            set {m_OriginalCost = value; OnPropertyChanged("OriginalCost");}
        }

        private int m_ItemPromotionID;
        public  int ItemPromotionID
        {
            get {return m_ItemPromotionID;}
            set {m_ItemPromotionID = value; OnPropertyChanged("ItemPromotionID");}
        }

        /// <summary>
        /// CostMode and PurchaseCode are free strings with no validation, and they default to null.
        /// </summary>
        private string m_CostMode;
        public  string CostMode
        {
            get {return m_CostMode;}
            set {m_CostMode = value; OnPropertyChanged("CostMode");}
        }

        /// <summary>
        /// BundleID and the Bundle-prefixed fields are stored per instance. Two instances with the
        /// same BundleID therefore keep separate copies of BundleName and the bundle totals, and
        /// nothing here keeps those copies equal.
        /// </summary>
        private int m_BundleID;
        public  int BundleID
        {
            get {return m_BundleID;}
            set {m_BundleID = value; OnPropertyChanged("BundleID");}
        }

        private string m_BundleName;
        public  string BundleName
        {
            get {return m_BundleName;}
            set {m_BundleName = value; OnPropertyChanged("BundleName");}
        }

        private decimal m_BundleSubTotal;
        public  decimal BundleSubTotal
        {
            get {return m_BundleSubTotal;}
            set {m_BundleSubTotal = value; OnPropertyChanged("BundleSubTotal");}
        }

        private int m_BundleSortOrder;
        public  int BundleSortOrder
        {
            get {return m_BundleSortOrder;}
            set {m_BundleSortOrder = value; OnPropertyChanged("BundleSortOrder");}
        }

        private decimal m_BundleTaxes;
        public  decimal BundleTaxes
        {
            get {return m_BundleTaxes;}
            set {m_BundleTaxes = value; OnPropertyChanged("BundleTaxes");}
        }

        /// <summary>
        /// BundleTotal is not computed from BundleSubTotal and BundleTaxes. With 100 and 13
        /// assigned to those two, BundleTotal still reads 0 on a new instance until the caller
        /// assigns it.
        /// </summary>
        private decimal m_BundleTotal;
        public  decimal BundleTotal
        {
            get {return m_BundleTotal;}
            set {m_BundleTotal = value; OnPropertyChanged("BundleTotal");}
        }

        private bool m_BundleHidePrice;
        public  bool BundleHidePrice
        {
            get {return m_BundleHidePrice;}
            set {m_BundleHidePrice = value; OnPropertyChanged("BundleHidePrice");}
        }

        /// <summary>
        /// The Section-prefixed fields follow the same pattern as the bundle ones: per-instance
        /// copies, with no computed relation between subtotal, taxes, discount and total.
        /// </summary>
        private string m_SectionTitle;
        public  string SectionTitle
        {
            get {return m_SectionTitle;}
            set {m_SectionTitle = value; OnPropertyChanged("SectionTitle");}
        }

        private int m_SectionSortOrder;
        public  int SectionSortOrder
        {
            get {return m_SectionSortOrder;}
            set {m_SectionSortOrder = value; OnPropertyChanged("SectionSortOrder");}
        }

        private decimal m_SectionSubTotal;
        public  decimal SectionSubTotal
        {
            get {return m_SectionSubTotal;}
            set {m_SectionSubTotal = value; OnPropertyChanged("SectionSubTotal");}
        }

        private decimal m_SectionTaxes;
        public  decimal SectionTaxes
        {
            get {return m_SectionTaxes;}
            set {m_SectionTaxes = value; OnPropertyChanged("SectionTaxes");}
        }

        private decimal m_SectionTotal;
        public  decimal SectionTotal
        {
            get {return m_SectionTotal;}
            set {m_SectionTotal = value; OnPropertyChanged("SectionTotal");}
        }

        private bool m_SectionHidePrice;
        public  bool SectionHidePrice
        {
            get {return m_SectionHidePrice;}
            set {m_SectionHidePrice = value; OnPropertyChanged("SectionHidePrice");}
        }

        /// <summary>
        /// EcoFeeAmount, EcoFeeName and EcoFeeFrenchName are stored alongside EcoFeeID with no
        /// lookup here. Setting EcoFeeID to 0 does not clear them.
        /// </summary>
        private decimal m_EcoFeeAmount;
        public  decimal EcoFeeAmount
        {
            get {return m_EcoFeeAmount;}
            set {m_EcoFeeAmount = value; OnPropertyChanged("EcoFeeAmount");}
        }

        private string m_EcoFeeName;
        public  string EcoFeeName
        {
            get {return m_EcoFeeName;}
            set {m_EcoFeeName = value; OnPropertyChanged("EcoFeeName");}
        }

        private decimal m_BundleCost;
        public  decimal BundleCost
        {
            get {return m_BundleCost;}
            set {m_BundleCost = value; OnPropertyChanged("BundleCost");}
        }

        private decimal m_SectionCost;
        public  decimal SectionCost
        {
            get {return m_SectionCost;}
            set {m_SectionCost = value; OnPropertyChanged("SectionCost");}
        }

        private string m_ItemPartNumber;
        public  string ItemPartNumber
        {
            get {return m_ItemPartNumber;}
            set {m_ItemPartNumber = value; OnPropertyChanged("ItemPartNumber");}
        }

        /// <summary>
        /// The before-discount subtotals sit next to BundleSubTotal and SectionSubTotal as
        /// independent values. Since no code derives one from the other, a before-discount 120 and
        /// an after-discount 100 only hold together if both were assigned.
        /// </summary>
        private decimal m_BundleSubTotalBeforeDiscount;
        public  decimal BundleSubTotalBeforeDiscount
        {
            get {return m_BundleSubTotalBeforeDiscount;}
            set {m_BundleSubTotalBeforeDiscount = value; OnPropertyChanged("BundleSubTotalBeforeDiscount");}
        }

        private decimal m_SectionSubTotalBeforeDiscount;
        public  decimal SectionSubTotalBeforeDiscount
        {
            get {return m_SectionSubTotalBeforeDiscount;}
            set {m_SectionSubTotalBeforeDiscount = value; OnPropertyChanged("SectionSubTotalBeforeDiscount");}
        }

        private string m_EcoFeeFrenchName;
        public  string EcoFeeFrenchName
        {
            get {return m_EcoFeeFrenchName;}
            set {m_EcoFeeFrenchName = value; OnPropertyChanged("EcoFeeFrenchName");}
        }

        /// <summary>
        /// SectionDiscount is separate from SectionDiscountPortion above. Both are independent
        /// decimals, and setting one raises only its own name.
        /// </summary>
        private decimal m_SectionDiscount;
        public  decimal SectionDiscount
        {
            get {return m_SectionDiscount;}
            set {m_SectionDiscount = value; OnPropertyChanged("SectionDiscount");}
        }
    }
}
