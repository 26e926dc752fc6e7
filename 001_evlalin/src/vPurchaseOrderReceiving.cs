/*
 * Holds one receiving entry carrying PurchaseID and Line, a double Qty, decimal costs and price, a
 * nullable Time, the user, and text fields such as SN, Location, BatchNumber and Status. Each
 * property wraps a private field. Its setter stores the value and then raises PropertyChanged with
 * the property's name if a handler is attached. Nothing is derived: Cost, Status and the names are
 * exactly what callers assign. The object holds no reference to any vPurchaseDetail instance.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace evlalin
{
    public class vPurchaseOrderReceiving : INotifyPropertyChanged
    {
         /// <summary>
         /// ReceivingID defaults to 0 like the other IDs, so a new instance has no identifier until
         /// one is assigned.
         /// </summary>
         private int m_ReceivingID = 0;
        private int m_PurchaseID = 0;
        private short m_Line = 0;
        private int m_StockItemID = 0;
        /// <summary>
        /// Qty is double, so partial quantities such as 0.5 are allowed; costs and price are
        /// decimal.
        /// </summary>
        private double m_Qty = 0;
        private decimal m_UnitCost = 0;
        /// <summary>
        /// Cost is stored as given: with Qty 3 and UnitCost 2.50m it stays at its last assigned
        /// value rather than becoming 7.50m.
        /// </summary>
        private decimal m_Cost = 0;
        /// <summary>
        /// Time and CostLastUpdate are nullable and start as null.
        /// </summary>
        private DateTime? m_Time = null;
        private int m_UserID = 0;
        /// <summary>
        /// SN is stored as any string, and the Serialized flag below does not require it to be set.
        /// </summary>
        private string m_SN = default(string);
        private string m_Location = default(string);
        private string m_BatchNumber = default(string);
        private string m_ItemName = default(string);
        private string m_PartNumber = default(string);
        /// <summary>
        /// UnitPrice sits beside UnitCost as a separate decimal; neither setter changes the other.
        /// </summary>
        private decimal m_UnitPrice = 0;
        private DateTime? m_CostLastUpdate = null;
        private string m_Status = default(string);
        private bool m_Serialized = false;
        private string m_UserName = default(string);
         
        
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Virtual so that a derived type can change how notification happens; every setter below
        /// goes through it.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Without subscribers the event field is null, and this returns without doing
            // anything.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        
        public int ReceivingID
        {
            get { return m_ReceivingID; }
            set
            {
                m_ReceivingID = value;
                OnPropertyChanged("ReceivingID");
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
        
        
        public double Qty
        {
            get { return m_Qty; }
            set
            {
                // Setting the same Qty again still raises "Qty".
                m_Qty = value;
                OnPropertyChanged("Qty");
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
        
        
        public DateTime? Time
        {
            get { return m_Time; }
            set
            {
                // Assigning null clears Time and still notifies.
                m_Time = value;
                OnPropertyChanged("Time");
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
        
        
        public string SN
        {
            get { return m_SN; }
            set
            {
                m_SN = value;
                OnPropertyChanged("SN");
            }
        }
        
        
        public string Location
        {
            get { return m_Location; }
            set
            {
                m_Location = value;
                OnPropertyChanged("Location");
            }
        }
        
        
        public string BatchNumber
        {
            get { return m_BatchNumber; }
            set
            {
                m_BatchNumber = value;
                OnPropertyChanged("BatchNumber");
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
        
        
        public decimal UnitPrice
        {
            get { return m_UnitPrice; }
            set
            {
                m_UnitPrice = value;
                OnPropertyChanged("UnitPrice");
            }
        }
        
        
        public DateTime? CostLastUpdate
        {
            get { return m_CostLastUpdate; }
            set
            {
                m_CostLastUpdate = value;
                OnPropertyChanged("CostLastUpdate");
            }
        }
        
        
        public string Status
        {
            get { return m_Status; }
            set
            {
                // Status accepts any string; no set of allowed values is checked here.
                m_Status = value;
                OnPropertyChanged("Status");
            }
        }
        
        
        public bool Serialized
        {
            get { return m_Serialized; }
            set
            {
                // Setting Serialized neither checks nor clears SN.
                m_Serialized = value;
                OnPropertyChanged("Serialized");
            }
        }
        
        
        public string UserName
        {
            get { return m_UserName; }
            set
            {
                // UserName is not refreshed from UserID; both must be set for them to agree.
                m_UserName = value;
                OnPropertyChanged("UserName");
            }
        }
    }
}
