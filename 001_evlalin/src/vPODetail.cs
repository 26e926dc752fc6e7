/*
 * Holds one purchase line with PurchaseID and a short Line number, quantities, costs, a
 * refurbished flag, the last receiving time and the item's name and part number. Each setter
 * stores the value first and then raises PropertyChanged with the property's name, so listeners
 * that read back see the new value. RequestQty, ReceivedQty and BackOrder are stored
 * independently, and so are UnitCost and Cost; nothing here computes one from another.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace evlalin
{
    public class vPODetail : INotifyPropertyChanged
    {
         private int m_PurchaseID = 0;
        /// <summary>
        /// A short limits Line to -32768 through 32767, so an int assigned to Line needs an
        /// explicit cast.
        /// </summary>
        private short m_Line = 0;
        private int m_StockItemID = 0;
        /// <summary>
        /// Quantities are double, so fractional amounts such as 2.5 are allowed, while the costs
        /// below use decimal.
        /// </summary>
        private double m_RequestQty = 0;
        private double m_ReceivedQty = 0;
        private double m_BackOrder = 0;
        private decimal m_UnitCost = 0;
        /// <summary>
        /// Cost is held on its own: with UnitCost 4.00m and RequestQty 3 it stays at whatever was
        /// last assigned, not 12.00m.
        /// </summary>
        private decimal m_Cost = 0;
        private bool m_Refurbished = false;
        private DateTime? m_LastReceivingTime = null;
        private string m_ItemName = default(string);
        private string m_PartNumber = default(string);
         
        
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Nothing is raised when no handler has subscribed, so an unbound instance can be
            // filled without any listener.
            if (PropertyChanged != null)
            {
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
                m_ReceivedQty = value;
                OnPropertyChanged("ReceivedQty");
            }
        }
        
        
        public double BackOrder
        {
            get { return m_BackOrder; }
            set
            {
                // BackOrder is not derived from the other quantities: with RequestQty 10 and
                // ReceivedQty 4 it keeps its last assigned value rather than becoming 6.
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
                // Raises "Refurbished" on each assignment, even when the flag is set to the value
                // it already has.
                m_Refurbished = value;
                OnPropertyChanged("Refurbished");
            }
        }
        
        
        public DateTime? LastReceivingTime
        {
            get { return m_LastReceivingTime; }
            set
            {
                // Null means no receiving time is recorded; assigning null still notifies.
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
        
        
        public string PartNumber
        {
            get { return m_PartNumber; }
            set
            {
                m_PartNumber = value;
                OnPropertyChanged("PartNumber");
            }
        }
    }
}
