/*
 * Holds one purchase line along with order-level values, namely OrderDate, OrderNumber,
 * SupplierID, SupplierName and CurrencyCode, which are stored on the line itself. It has every
 * property of vPODetail plus Serialized and those five, with no shared base type between the two.
 * Each setter writes its backing field and then calls OnPropertyChanged, which does nothing when
 * no handler is attached. Nothing is computed, so quantities, costs and order values hold whatever
 * the caller assigns. Two lines of one purchase can therefore carry different OrderNumber values
 * unless whoever fills them keeps them equal.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace evlalin
{
    public class vPurchaseDetail : INotifyPropertyChanged
    {
         private int m_PurchaseID = 0;
        /// <summary>
        /// Line is a short, so a line number above 32767 cannot be represented.
        /// </summary>
        private short m_Line = 0;
        private int m_StockItemID = 0;
        private double m_RequestQty = 0;
        private double m_ReceivedQty = 0;
        /// <summary>
        /// BackOrder is not zeroed or recomputed here: with RequestQty 8 and ReceivedQty 8 it still
        /// holds whatever was last assigned.
        /// </summary>
        private double m_BackOrder = 0;
        private decimal m_UnitCost = 0;
        /// <summary>
        /// Cost is not recomputed when UnitCost or a quantity changes.
        /// </summary>
        private decimal m_Cost = 0;
        private bool m_Refurbished = false;
        private DateTime? m_LastReceivingTime = null;
        private string m_ItemName = default(string);
        /// <summary>
        /// Serialized and Refurbished both default to false, so an unfilled line reads as neither.
        /// </summary>
        private bool m_Serialized = false;
        private string m_PartNumber = default(string);
        /// <summary>
        /// Order-level values live on each line object, so changing a purchase's OrderDate on
        /// another object does not reach instances already created.
        /// </summary>
        private DateTime? m_OrderDate = null;
        private string m_OrderNumber = default(string);
        private string m_SupplierName = default(string);
        private int m_SupplierID = 0;
        private string m_CurrencyCode = default(string);
         
        
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no handler attached, this null check makes notification a no-op.
            if (PropertyChanged != null)
            {
                // Handlers receive only the name and read the new value back from the property.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        
        public int PurchaseID
        {
            get { return m_PurchaseID; }
            set
            {
                m_PurchaseID = value;
                OnPropertyChanged("PurchaseID");
            }
        }
        
        
        public short Line
        {
            get { return m_Line; }
            set
            {
                m_Line = value;
                OnPropertyChanged("Line");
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
        
        
        public double RequestQty
        {
            get { return m_RequestQty; }
            set
            {
                m_RequestQty = value;
                OnPropertyChanged("RequestQty");
            }
        }
        
        
        public double ReceivedQty
        {
            get { return m_ReceivedQty; }
            set
            {
                // Any double is accepted, including negative values, NaN or amounts above
                // RequestQty.
                m_ReceivedQty = value;
                OnPropertyChanged("ReceivedQty");
            }
        }
        
        
        public double BackOrder
        {
            get { return m_BackOrder; }
            set
            {
                m_BackOrder = value;
                OnPropertyChanged("BackOrder");
            }
        }
        
        
        public decimal UnitCost
        {
            get { return m_UnitCost; }
            set
            {
                m_UnitCost = value;
                OnPropertyChanged("UnitCost");
            }
        }
        
        
        public decimal Cost
        {
            get { return m_Cost; }
            set
            {
                m_Cost = value;
                OnPropertyChanged("Cost");
            }
        }
        
        
        public bool Refurbished
        {
            get { return m_Refurbished; }
            set
            {
                m_Refurbished = value;
                OnPropertyChanged("Refurbished");
            }
        }
        
        
        public DateTime? LastReceivingTime
        {
            get { return m_LastReceivingTime; }
            set
            {
                m_LastReceivingTime = value;
                OnPropertyChanged("LastReceivingTime");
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
        
        
        public bool Serialized
        {
            get { return m_Serialized; }
            set
            {
                // Raises "Serialized" on every assignment, true or false, even when the flag is
                // unchanged.
                m_Serialized = value;
                OnPropertyChanged("Serialized");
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
        
        
        public DateTime? OrderDate
        {
            get { return m_OrderDate; }
            set
            {
                m_OrderDate = value;
                OnPropertyChanged("OrderDate");
            }
        }
        
        
        public string OrderNumber
        {
            get { return m_OrderNumber; }
            set
            {
                // Each line keeps its own copy of OrderNumber and notifies only its own listeners.
                m_OrderNumber = value;
                OnPropertyChanged("OrderNumber");
            }
        }
        
        
        public string SupplierName
        {
            get { return m_SupplierName; }
            set
            {
                m_SupplierName = value;
                OnPropertyChanged("SupplierName");
            }
        }
        
        
        public int SupplierID
        {
            get { return m_SupplierID; }
            set
            {
                // SupplierID and SupplierName are set independently and notify separately.
                m_SupplierID = value;
                OnPropertyChanged("SupplierID");
            }
        }
        
        
        public string CurrencyCode
        {
            get { return m_CurrencyCode; }
            set
            {
                // This literal must stay equal to the property name for listeners keyed on
                // "CurrencyCode" to react.
                m_CurrencyCode = value;
                OnPropertyChanged("CurrencyCode");
            }
        }
    }
}
