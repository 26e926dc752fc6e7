/*
 * Holds one purchase record as a flat set of properties and tells listeners through
 * INotifyPropertyChanged whenever any of them is assigned. Each property reads and writes its own
 * private backing field. Each setter then calls OnPropertyChanged with the property's name, so a
 * bound view or other subscriber can refresh that one value. IDs such as SupplierID, WarehouseID
 * and ApprovedByUserID sit next to display strings such as SupplierName, WarehouseName and
 * ApprovedByUserName. The class never links an ID to its name, so callers must fill both sides.
 * Instances share no state, and setters may be called in any order.
 */
using System;
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace evlalin
{
    public class vPO : INotifyPropertyChanged
    {
         /// <summary>
         /// Numeric IDs start at 0 and strings at null, so 0 and null are what a reader sees before
         /// a caller assigns anything; nothing here tells an unset 0 apart from a real ID of 0.
         /// </summary>
         private int m_PurchaseID = 0;
        private int m_UserID = 0;
        private int m_SupplierID = 0;
        /// <summary>
        /// The date is nullable, so an order with no date reads null rather than DateTime.MinValue;
        /// m_ApprovedDate below works the same way.
        /// </summary>
        private DateTime? m_OrderDate = null;
        private string m_OrderNumber = default(string);
        /// <summary>
        /// Decimal keeps money exact in base ten, so 0.1m + 0.2m is exactly 0.3m, which double
        /// would not give; nothing here sums detail lines into this field.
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
        private string m_SupplierName = default(string);
        private string m_WarehouseName = default(string);
        private string m_UserName = default(string);
        private string m_ApprovedByUserName = default(string);
         
        
        /// <summary>
        /// Stays null until a handler subscribes; each setter call raises it once.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected and virtual, so a subclass can extend or replace notification; the name passed
        /// must match the property's name exactly, because listeners such as data bindings compare
        /// it as a string.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the event is null, and this check turns a set on an unobserved
            // object into a plain field write instead of a NullReferenceException.
            if (PropertyChanged != null)
            {
                // The arguments carry only the name, so a handler must read the property again to
                // get the new value; that value is already stored, because every setter assigns
                // its field before calling here.
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        
        public int PurchaseID
        {
            get { return m_PurchaseID; }
            set
            {
                // There is no equality check, so assigning PurchaseID 5 twice in a row raises two
                // notifications.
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
                // Assigning null clears the date and still notifies with "OrderDate".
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
                // Any decimal is stored as given, including zero or negative amounts, with no
                // rounding or range check.
                m_SubTotal = value;
                OnPropertyChanged("SubTotal");
            }
        }
        
        
        public string STS
        {
            get { return m_STS; }
            set
            {
                // STS accepts any string, including null or empty, and notifies with the literal
                // "STS".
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
                // Changing WarehouseID does not touch WarehouseName; the two notify separately and
                // can disagree until both are set.
                m_WarehouseID = value;
                OnPropertyChanged("WarehouseID");
            }
        }
        
        
        public DateTime? ApprovedDate
        {
            get { return m_ApprovedDate; }
            set
            {
                // ApprovedDate and ApprovedByUserID are independent: setting or clearing one
                // leaves the other as it was.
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
                // The six ShipTo properties are separate strings, so filling a whole address
                // raises six notifications, one per name.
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
        
        
        public string SupplierName
        {
            get { return m_SupplierName; }
            set
            {
                // SupplierName is not looked up from SupplierID; it holds whatever text the caller
                // last assigned.
                m_SupplierName = value;
                OnPropertyChanged("SupplierName");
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
        
        
        public string UserName
        {
            get { return m_UserName; }
            set
            {
                // If UserID changes from 3 to 7, UserName keeps its old text until it is set as
                // well.
                m_UserName = value;
                OnPropertyChanged("UserName");
            }
        }
        
        
        public string ApprovedByUserName
        {
            get { return m_ApprovedByUserName; }
            set
            {
                // This string literal is the only link between the setter and its listeners, so a
                // property renamed without changing the literal would leave listeners waiting on
                // the old name.
                m_ApprovedByUserName = value;
                OnPropertyChanged("ApprovedByUserName");
            }
        }
    }
}
