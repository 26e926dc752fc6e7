/*
 * Holds one defective-stock record as mutable properties, and every setter stores the new value
 * and then raises PropertyChanged with that property's own name, so subscribers learn of each
 * assignment. The record mixes int identifiers, nullable timestamps and plain strings. Nothing is
 * computed, validated or kept consistent between fields, so SourceWarehouseID and
 * SourceWarehouseName can disagree if they are assigned separately. Properties may be set in any
 * order. A new instance reports 0 for every int, null for every string and null for every
 * DateTime?.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// There is only the implicit parameterless constructor, so callers fill the object one setter
    /// at a time, and each call sends its own notification.
    /// </summary>
    public class vDefectiveInfo : INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until a handler subscribes; OnPropertyChanged depends on that null to skip
        /// raising when nobody listens.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Passes this object as sender and the given name to every handler. The null check avoids
        /// a NullReferenceException when there are no subscribers. Because it is protected virtual,
        /// a subclass can override it to see or extend every notification the setters send.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
           if(PropertyChanged != null)
           {
              PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
           }
        }
        #region Properties
        #region DefectiveID 

        private int m_DefectiveID;

        /// <summary>
        /// No comparison with the old value is made, so assigning 5 twice raises two events;
        /// listeners must tolerate repeated notifications for an unchanged value.
        /// </summary>
        public int DefectiveID
        {
            get => m_DefectiveID;
            set
            {
                m_DefectiveID = value;
                // This literal must match the property name exactly: if the property is renamed
                // and the string is not, a listener filtering on the new name never sees the
                // change.
                OnPropertyChanged("DefectiveID");
            }
        }
        #endregion

        #region StockItemID 

        private int m_StockItemID;

        public int StockItemID
        {
            get => m_StockItemID;
            set
            {
                m_StockItemID = value;
                OnPropertyChanged("StockItemID");
            }
        }
        #endregion

        #region Quantity 

        private int m_Quantity;

        /// <summary>
        /// Any int is accepted, including zero and negative numbers; no range is enforced here.
        /// </summary>
        public int Quantity
        {
            get => m_Quantity;
            set
            {
                m_Quantity = value;
                OnPropertyChanged("Quantity");
            }
        }
        #endregion

        #region SerialNumber 

        private string m_SerialNumber;

        /// <summary>
        /// Null, empty and padded strings are all stored exactly as given; no trimming or format
        /// check takes place.
        /// </summary>
        public string SerialNumber
        {
            get => m_SerialNumber;
            set
            {
                m_SerialNumber = value;
                OnPropertyChanged("SerialNumber");
            }
        }
        #endregion

        #region EnterTime 

        private DateTime? m_EnterTime;

        /// <summary>
        /// Null is the default and is distinct from every DateTime value; assigning null still
        /// raises the event. The DateTime's Kind is kept as assigned, with no conversion to UTC or
        /// local time.
        /// </summary>
        public DateTime? EnterTime
        {
            get => m_EnterTime;
            set
            {
                m_EnterTime = value;
                OnPropertyChanged("EnterTime");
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

        #region WorkOrderID 

        private int m_WorkOrderID;

        public int WorkOrderID
        {
            get => m_WorkOrderID;
            set
            {
                m_WorkOrderID = value;
                OnPropertyChanged("WorkOrderID");
            }
        }
        #endregion

        #region LineNumber 

        private int m_LineNumber;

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

        #region ActionNumber 

        private int m_ActionNumber;

        /// <summary>
        /// Stored as a raw int with no range check; the class gives the number no meaning of its
        /// own.
        /// </summary>
        public int ActionNumber
        {
            get => m_ActionNumber;
            set
            {
                m_ActionNumber = value;
                OnPropertyChanged("ActionNumber");
            }
        }
        #endregion

        #region Defect 

        private string m_Defect;

        public string Defect
        {
            get => m_Defect;
            set
            {
                m_Defect = value;
                OnPropertyChanged("Defect");
            }
        }
        #endregion

        #region Status 

        private string m_Status;

        /// <summary>
        /// Free text with no fixed set of allowed values; any string, null included, is stored.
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

        #region SourceWarehouseID 

        private int m_SourceWarehouseID;

        public int SourceWarehouseID
        {
            get => m_SourceWarehouseID;
            set
            {
                m_SourceWarehouseID = value;
                OnPropertyChanged("SourceWarehouseID");
            }
        }
        #endregion

        #region DefectiveReturnID 

        private int m_DefectiveReturnID;

        /// <summary>
        /// Defaults to 0 until assigned, and unlike the DateTime? properties this int has no
        /// separate unset state, so 0 and "not set" look the same.
        /// </summary>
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

        #region SourceWarehouseName 

        private string m_SourceWarehouseName;

        /// <summary>
        /// Kept apart from SourceWarehouseID; nothing here looks the name up from the ID or updates
        /// one when the other changes.
        /// </summary>
        public string SourceWarehouseName
        {
            get => m_SourceWarehouseName;
            set
            {
                m_SourceWarehouseName = value;
                OnPropertyChanged("SourceWarehouseName");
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

        #region ShippingTime 

        private DateTime? m_ShippingTime;

        /// <summary>
        /// No order is enforced between EnterTime, ShippingTime and ReceivingTime: any may be set
        /// before the others, left null, or hold an earlier time than the step before it.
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
        /// A separate field from SourceWarehouseID, and nothing stops both from holding the same
        /// number.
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

        #region CreatedByUserName 

        private string m_CreatedByUserName;

        /// <summary>
        /// Like the other name strings, this is filled by the caller and is not derived from UserID
        /// or ReceivingUserID.
        /// </summary>
        public string CreatedByUserName
        {
            get => m_CreatedByUserName;
            set
            {
                m_CreatedByUserName = value;
                OnPropertyChanged("CreatedByUserName");
            }
        }
        #endregion

        #region ReceivedByUserName 

        private string m_ReceivedByUserName;

        public string ReceivedByUserName
        {
            get => m_ReceivedByUserName;
            set
            {
                m_ReceivedByUserName = value;
                OnPropertyChanged("ReceivedByUserName");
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

        #region CarrierName 

        private string m_CarrierName;

        /// <summary>
        /// Set independently of CarrierID, so the pair is only as consistent as the code that fills
        /// both.
        /// </summary>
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
        #endregion
    }
}
