/*
 * Holds one record of shipping and receiving details as mutable properties, and every setter
 * stores its value and then raises PropertyChanged with the property's name. ID fields sit beside
 * the matching name strings, such as ShippingUserID and ShippingUserName, but nothing here derives
 * one from the other or checks that they agree. An unassigned instance reports 0 for its ints,
 * null for its strings and null for its DateTime? times.
 */
using System;
using System.ComponentModel;


namespace evlalin
{
    /// <summary>
    /// Only the implicit parameterless constructor exists, so the object is built up through its
    /// setters, and each assignment notifies separately.
    /// </summary>
    public class vDefectiveReturn : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Returns without raising when PropertyChanged has no subscribers; otherwise hands this
        /// object and the name to each handler. Subclasses can override it to observe every change
        /// made through the setters.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
           if(PropertyChanged != null)
           {
              PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
           }
        }
        #region Properties
        #region DefectiveReturnID 

        private int m_DefectiveReturnID;

        public int DefectiveReturnID
        {
            get => m_DefectiveReturnID;
            set
            {
                m_DefectiveReturnID = value;
                OnPropertyChanged("DefectiveReturnID");
            }
        }
        #endregion

        #region ShippingTime 

        private DateTime? m_ShippingTime;

        /// <summary>
        /// Null by default, and setting null again still notifies, because the setter never
        /// compares with the stored value.
        /// </summary>
        public DateTime? ShippingTime
        {
            get => m_ShippingTime;
            set
            {
                m_ShippingTime = value;
                OnPropertyChanged("ShippingTime");
            }
        }
        #endregion

        #region ShippingUserID 

        private int m_ShippingUserID;

        public int ShippingUserID
        {
            get => m_ShippingUserID;
            set
            {
                m_ShippingUserID = value;
                OnPropertyChanged("ShippingUserID");
            }
        }
        #endregion

        #region CarrierID 

        private int m_CarrierID;

        public int CarrierID
        {
            get => m_CarrierID;
            set
            {
                m_CarrierID = value;
                OnPropertyChanged("CarrierID");
            }
        }
        #endregion

        #region WaybillNumber 

        private string m_WaybillNumber;

        /// <summary>
        /// Stored as given, including null or empty; no format or length check is applied.
        /// </summary>
        public string WaybillNumber
        {
            get => m_WaybillNumber;
            set
            {
                m_WaybillNumber = value;
                OnPropertyChanged("WaybillNumber");
            }
        }
        #endregion

        #region DestinationWarehouseID 

        private int m_DestinationWarehouseID;

        /// <summary>
        /// An int that defaults to 0; the class cannot tell an unassigned destination from one
        /// whose ID really is 0.
        /// </summary>
        public int DestinationWarehouseID
        {
            get => m_DestinationWarehouseID;
            set
            {
                m_DestinationWarehouseID = value;
                OnPropertyChanged("DestinationWarehouseID");
            }
        }
        #endregion

        #region ReceivingUserID 

        private int m_ReceivingUserID;

        public int ReceivingUserID
        {
            get => m_ReceivingUserID;
            set
            {
                m_ReceivingUserID = value;
                OnPropertyChanged("ReceivingUserID");
            }
        }
        #endregion

        #region ReceivingTime 

        private DateTime? m_ReceivingTime;

        public DateTime? ReceivingTime
        {
            get => m_ReceivingTime;
            set
            {
                m_ReceivingTime = value;
                OnPropertyChanged("ReceivingTime");
            }
        }
        #endregion

        #region ShippingUserName 

        private string m_ShippingUserName;

        public string ShippingUserName
        {
            get => m_ShippingUserName;
            set
            {
                m_ShippingUserName = value;
                OnPropertyChanged("ShippingUserName");
            }
        }
        #endregion

        #region CarrierName 

        private string m_CarrierName;

        public string CarrierName
        {
            get => m_CarrierName;
            set
            {
                m_CarrierName = value;
                OnPropertyChanged("CarrierName");
            }
        }
        #endregion

        #region WarehouseName 

        private string m_WarehouseName;

        public string WarehouseName
        {
            get => m_WarehouseName;
            set
            {
                m_WarehouseName = value;
                OnPropertyChanged("WarehouseName");
            }
        }
        #endregion

        #region Email 

        private string m_Email;

        /// <summary>
        /// A plain string with no address validation; whatever is assigned is kept and announced.
        /// </summary>
        public string Email
        {
            get => m_Email;
            set
            {
                m_Email = value;
                OnPropertyChanged("Email");
            }
        }
        #endregion

        #region ReceivingUserName 

        private string m_ReceivingUserName;

        /// <summary>
        /// Not derived from ReceivingUserID, so both need assigning if a consumer expects them to
        /// agree.
        /// </summary>
        public string ReceivingUserName
        {
            get => m_ReceivingUserName;
            set
            {
                m_ReceivingUserName = value;
                OnPropertyChanged("ReceivingUserName");
            }
        }
        #endregion
        #endregion
    }
}
