/*
 * Holds one purchase record with the same twenty-four properties as vPO plus CurrencyCode. Each
 * property is backed by a private field and announced through PropertyChanged after every
 * assignment. The two classes share no base type or conversion, so copying between them means
 * assigning each property by hand, and each assignment raises its own notification. Amounts are
 * decimal and dates are nullable. The class computes nothing, so SubTotal, names and codes hold
 * exactly what callers assign.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace evlalin
{
    public class vPurchase : INotifyPropertyChanged
    {
         /// <summary>
         /// An unassigned PurchaseID reads 0, and nothing here tells that apart from a real ID of
         /// 0.
         /// </summary>
         private int m_PurchaseID = 0;
        private int m_UserID = 0;
        private int m_SupplierID = 0;
        /// <summary>
        /// OrderDate and ApprovedDate are nullable so that an unset date reads null.
        /// </summary>
        private DateTime? m_OrderDate = null;
        private string m_OrderNumber = default(string);
        /// <summary>
        /// SubTotal is not checked against CurrencyCode: 100m is stored the same whether
        /// CurrencyCode is set or still null.
        /// </summary>
        private decimal m_SubTotal = 0;
        private string m_STS = default(string);
        private string m_Notes = default(string);
        private string m_Header = default(string);
        private string m_Footer = default(string);
        private int m_WarehouseID = 0;
        private DateTime? m_ApprovedDate = null;
        private int m_ApprovedByUserID = 0;
        private string m_Reference = default(string);
        private string m_ShipToName = default(string);
        private string m_ShipToAddress = default(string);
        private string m_ShipToCity = default(string);
        private string m_ShipToProvince = default(string);
        private string m_ShipToCountry = default(string);
        private string m_ShipToPostal = default(string);
        private string m_UserName = default(string);
        private string m_WarehouseName = default(string);
        private string m_ApprovedByUserName = default(string);
        private string m_SupplierName = default(string);
        private string m_CurrencyCode = default(string);
         
        
        /// <summary>
        /// Any number of handlers may subscribe; each set invokes all of them in the order they
        /// subscribed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter calls this after writing its field, never before, so a handler that reads
        /// the property sees the value just assigned.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // A null event means no handler is attached; setting a property then only updates its
            // field.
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
                // Raises even when the value equals the current PurchaseID, so listeners that
                // react to changes must tolerate repeats.
                m_PurchaseID = value;
                OnPropertyChanged("PurchaseID");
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
        
        
        public int SupplierID
        {
            get { return m_SupplierID; }
            set
            {
                m_SupplierID = value;
                OnPropertyChanged("SupplierID");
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
                m_OrderNumber = value;
                OnPropertyChanged("OrderNumber");
            }
        }
        
        
        public decimal SubTotal
        {
            get { return m_SubTotal; }
            set
            {
                // Zero or negative amounts are stored unchanged, and decimal keeps values such as
                // 19.99m exact.
                m_SubTotal = value;
                OnPropertyChanged("SubTotal");
            }
        }
        
        
        public string STS
        {
            get { return m_STS; }
            set
            {
                // STS takes any string, including null or empty; no check is applied here.
                m_STS = value;
                OnPropertyChanged("STS");
            }
        }
        
        
        public string Notes
        {
            get { return m_Notes; }
            set
            {
                m_Notes = value;
                OnPropertyChanged("Notes");
            }
        }
        
        
        public string Header
        {
            get { return m_Header; }
            set
            {
                m_Header = value;
                OnPropertyChanged("Header");
            }
        }
        
        
        public string Footer
        {
            get { return m_Footer; }
            set
            {
                m_Footer = value;
                OnPropertyChanged("Footer");
            }
        }
        
        
        public int WarehouseID
        {
            get { return m_WarehouseID; }
            set
            {
                // WarehouseName is not updated when this changes; both must be assigned to agree.
                m_WarehouseID = value;
                OnPropertyChanged("WarehouseID");
            }
        }
        
        
        public DateTime? ApprovedDate
        {
            get { return m_ApprovedDate; }
            set
            {
                // Assigning null here does not reset ApprovedByUserID or ApprovedByUserName; each
                // must be set separately.
                m_ApprovedDate = value;
                OnPropertyChanged("ApprovedDate");
            }
        }
        
        
        public int ApprovedByUserID
        {
            get { return m_ApprovedByUserID; }
            set
            {
                m_ApprovedByUserID = value;
                OnPropertyChanged("ApprovedByUserID");
            }
        }
        
        
        public string Reference
        {
            get { return m_Reference; }
            set
            {
                m_Reference = value;
                OnPropertyChanged("Reference");
            }
        }
        
        
        public string ShipToName
        {
            get { return m_ShipToName; }
            set
            {
                m_ShipToName = value;
                OnPropertyChanged("ShipToName");
            }
        }
        
        
        public string ShipToAddress
        {
            get { return m_ShipToAddress; }
            set
            {
                m_ShipToAddress = value;
                OnPropertyChanged("ShipToAddress");
            }
        }
        
        
        public string ShipToCity
        {
            get { return m_ShipToCity; }
            set
            {
                m_ShipToCity = value;
                OnPropertyChanged("ShipToCity");
            }
        }
        
        
        public string ShipToProvince
        {
            get { return m_ShipToProvince; }
            set
            {
                // ShipToProvince is a plain string; no lookup against a list of provinces happens
                // here.
                m_ShipToProvince = value;
                OnPropertyChanged("ShipToProvince");
            }
        }
        
        
        public string ShipToCountry
        {
            get { return m_ShipToCountry; }
            set
            {
                m_ShipToCountry = value;
                OnPropertyChanged("ShipToCountry");
            }
        }
        
        
        public string ShipToPostal
        {
            get { return m_ShipToPostal; }
            set
            {
                m_ShipToPostal = value;
                OnPropertyChanged("ShipToPostal");
            }
        }
        
        
        public string UserName
        {
            get { return m_UserName; }
            set
            {
                // UserName is not kept in step with UserID: if UserID changes from 3 to 7,
                // UserName keeps its old text until it is assigned too.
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
        
        
        public string ApprovedByUserName
        {
            get { return m_ApprovedByUserName; }
            set
            {
                m_ApprovedByUserName = value;
                OnPropertyChanged("ApprovedByUserName");
            }
        }
        
        
        public string SupplierName
        {
            get { return m_SupplierName; }
            set
            {
                // SupplierName changes on its own; SupplierID does not notify when this is set.
                m_SupplierName = value;
                OnPropertyChanged("SupplierName");
            }
        }
        
        
        public string CurrencyCode
        {
            get { return m_CurrencyCode; }
            set
            {
                // CurrencyCode is stored as any string with no length or format check; it is the
                // one property vPO lacks.
                m_CurrencyCode = value;
                OnPropertyChanged("CurrencyCode");
            }
        }
    }
}
