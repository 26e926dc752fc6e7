/*
 * Holds one inventory transaction row, together with item, user, warehouse and store details, as a
 * bindable object. Each property pairs a private field with a getter and a setter; the setter
 * writes the field and then raises PropertyChanged using the property's name as a literal.
 * Quantities and costs, including the ending balances, are stored exactly as assigned. The class
 * never adds Qty to anything or recomputes EndQty and EndCost, so callers must set each consistent
 * value themselves.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class vConsumeInventoryTx : INotifyPropertyChanged
    {
        private int m_InventoryTxID;
        private int m_WarehouseID;
        private DateTime? m_TxTime;
        private string m_TxType;
        private int m_StockItemID;
        private string m_SerialNumber;
        private int m_Qty;
        private decimal m_Cost;
        private int m_EndQty;
        private decimal m_EndCost;
        private int m_ReferenceID;
        private bool m_IsReversal;
        private int m_UserID;
        private string m_ItemName;
        private string m_ItemShortName;
        private string m_PartNumber;
        private string m_ItemType;
        private string m_UserName;
        private string m_WarehouseName;
        private string m_ProblemDescription;
        private string m_StoreName;
        private string m_SiteID;
        private string m_BizName;
        private string m_AccountNumber;

        /// <summary>
        /// Fires once per setter call, after the new value is already stored.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps the null check and the invocation on the same delegate, even if
            // subscribers change in between.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public int InventoryTxID
        {
            get { return m_InventoryTxID; }
            set
            {
                m_InventoryTxID = value;
                OnPropertyChanged("InventoryTxID");
            }
        }

        public int WarehouseID
        {
            get { return m_WarehouseID; }
            set
            {
                m_WarehouseID = value;
                OnPropertyChanged("WarehouseID");
            }
        }

        public DateTime? TxTime
        {
            get { return m_TxTime; }
            set
            {
                // TxTime is nullable, so a transaction with no time holds null. Assigning null
                // raises the event like any other value.
                m_TxTime = value;
                OnPropertyChanged("TxTime");
            }
        }

        public string TxType
        {
            get { return m_TxType; }
            set
            {
                // TxType is free text; no list of allowed values is enforced here.
                m_TxType = value;
                OnPropertyChanged("TxType");
            }
        }

        public int StockItemID
        {
            get { return m_StockItemID; }
            set
            {
                m_StockItemID = value;
                OnPropertyChanged("StockItemID");
            }
        }

        public string SerialNumber
        {
            get { return m_SerialNumber; }
            set
            {
                m_SerialNumber = value;
                OnPropertyChanged("SerialNumber");
            }
        }

        public int Qty
        {
            get { return m_Qty; }
            set
            {
                // Qty is not linked to EndQty. With EndQty at 10, setting Qty to 2 leaves EndQty
                // at 10 until its own setter runs.
                m_Qty = value;
                OnPropertyChanged("Qty");
            }
        }

        public decimal Cost
        {
            get { return m_Cost; }
            set
            {
                // Cost and EndCost are decimals, so when a caller sums them, amounts such as 0.1
                // add up without binary floating-point rounding error.
                m_Cost = value;
                OnPropertyChanged("Cost");
            }
        }

        public int EndQty
        {
            get { return m_EndQty; }
            set
            {
                m_EndQty = value;
                OnPropertyChanged("EndQty");
            }
        }

        public decimal EndCost
        {
            get { return m_EndCost; }
            set
            {
                m_EndCost = value;
                OnPropertyChanged("EndCost");
            }
        }

        public int ReferenceID
        {
            get { return m_ReferenceID; }
            set
            {
                // ReferenceID is 0 when never set, which a reader cannot tell apart from an
                // assigned 0.
                m_ReferenceID = value;
                OnPropertyChanged("ReferenceID");
            }
        }

        public bool IsReversal
        {
            get { return m_IsReversal; }
            set
            {
                // IsReversal only records the flag. It flips no sign on Qty or Cost, so a reversal
                // keeps whatever Qty and Cost the caller assigns.
                m_IsReversal = value;
                OnPropertyChanged("IsReversal");
            }
        }

        public int UserID
        {
            get { return m_UserID; }
            set
            {
                m_UserID = value;
                OnPropertyChanged("UserID");
            }
        }

        public string ItemName
        {
            get { return m_ItemName; }
            set
            {
                m_ItemName = value;
                OnPropertyChanged("ItemName");
            }
        }

        public string ItemShortName
        {
            get { return m_ItemShortName; }
            set
            {
                m_ItemShortName = value;
                OnPropertyChanged("ItemShortName");
            }
        }

        public string PartNumber
        {
            get { return m_PartNumber; }
            set
            {
                m_PartNumber = value;
                OnPropertyChanged("PartNumber");
            }
        }

        public string ItemType
        {
            get { return m_ItemType; }
            set
            {
                m_ItemType = value;
                OnPropertyChanged("ItemType");
            }
        }

        public string UserName
        {
            get { return m_UserName; }
            set
            {
                m_UserName = value;
                OnPropertyChanged("UserName");
            }
        }

        public string WarehouseName
        {
            get { return m_WarehouseName; }
            set
            {
                m_WarehouseName = value;
                OnPropertyChanged("WarehouseName");
            }
        }

        public string ProblemDescription
        {
            get { return m_ProblemDescription; }
            set
            {
                m_ProblemDescription = value;
                OnPropertyChanged("ProblemDescription");
            }
        }

        public string StoreName
        {
            get { return m_StoreName; }
            set
            {
                m_StoreName = value;
                OnPropertyChanged("StoreName");
            }
        }

        public string SiteID
        {
            get { return m_SiteID; }
            set
            {
                // SiteID is a string, unlike the int ids above, so any text is kept as is,
                // including an empty string.
                m_SiteID = value;
                OnPropertyChanged("SiteID");
            }
        }

        public string BizName
        {
            get { return m_BizName; }
            set
            {
                m_BizName = value;
                OnPropertyChanged("BizName");
            }
        }

        public string AccountNumber
        {
            get { return m_AccountNumber; }
            set
            {
                // Same store-then-notify pattern as the other properties; a null account number is
                // stored and reported as given.
                m_AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }
    }
}
