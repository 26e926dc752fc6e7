/*
 * Records one movement of stock between a source and a destination warehouse ID, with the item, a
 * serial number, quantity, work order, user, carrier, waybill and remark, each held in a property
 * that raises PropertyChanged after storing its value. StockTransferID alone carries PrimaryKey.
 * The constructor starts the four string properties as empty strings, while TransferTime stays
 * null and every int starts at zero. No property checks its value against another, so, for
 * example, equal source and destination IDs are stored as given.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eStockTransfer : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int m_StockTransferID;
        [PrimaryKey]
        public int StockTransferID
        {
            get { return m_StockTransferID; }
            set 
            { 
                m_StockTransferID = value;
                OnPropertyChanged("StockTransferID");
            }
        }

        /// <summary>
        /// Source and destination are separate ints whose setters are not linked; changing one
        /// never changes or checks the other.
        /// </summary>
        private int m_SourceWarehouseID;
        public int SourceWarehouseID
        {
            get { return m_SourceWarehouseID; }
            set 
            { 
                m_SourceWarehouseID = value;
                OnPropertyChanged("SourceWarehouseID");
            }
        }

        private int m_DestinationWarehouseID;
        public int DestinationWarehouseID
        {
            get { return m_DestinationWarehouseID; }
            set 
            { 
                m_DestinationWarehouseID = value;
                OnPropertyChanged("DestinationWarehouseID");
            }
        }

        private DateTime? m_TransferTime;
        public DateTime? TransferTime
        {
            get { return m_TransferTime; }
            set 
            { 
                m_TransferTime = value;
                OnPropertyChanged("TransferTime");
            }
        }

        private int m_StockItemID;
        public int StockItemID
        {
            get { return m_StockItemID; }
            set 
            { 
                m_StockItemID = value;
                OnPropertyChanged("StockItemID");
            }
        }

        /// <summary>
        /// Starts as an empty string; nothing here requires it for any item or ties it to Qty.
        /// </summary>
        private string m_SerialNumber;
        public string SerialNumber
        {
            get { return m_SerialNumber; }
            set 
            { 
                m_SerialNumber = value;
                OnPropertyChanged("SerialNumber");
            }
        }

        private int m_Qty;
        public int Qty
        {
            get { return m_Qty; }
            set 
            { 
                m_Qty = value;
                OnPropertyChanged("Qty");
            }
        }

        /// <summary>
        /// Zero until assigned; the class does not look the value up or check that it refers to
        /// anything.
        /// </summary>
        private int m_WorkOrderID;
        public int WorkOrderID
        {
            get { return m_WorkOrderID; }
            set 
            { 
                m_WorkOrderID = value;
                OnPropertyChanged("WorkOrderID");
            }
        }

        private string m_Reference;
        public string Reference
        {
            get { return m_Reference; }
            set 
            { 
                m_Reference = value;
                OnPropertyChanged("Reference");
            }
        }

        private int m_UserID;
        public int UserID
        {
            get { return m_UserID; }
            set 
            { 
                m_UserID = value;
                OnPropertyChanged("UserID");
            }
        }

        private int m_CarrierID;
        public int CarrierID
        {
            get { return m_CarrierID; }
            set 
            { 
                m_CarrierID = value;
                OnPropertyChanged("CarrierID");
            }
        }

        /// <summary>
        /// CarrierID and WaybillNumber are set independently, so either can be filled while the
        /// other keeps its default.
        /// </summary>
        private string m_WaybillNumber;
        public string WaybillNumber
        {
            get { return m_WaybillNumber; }
            set 
            { 
                m_WaybillNumber = value;
                OnPropertyChanged("WaybillNumber");
            }
        }

        private string m_Remark;
        public string Remark
        {
            get { return m_Remark; }
            set 
            { 
                m_Remark = value;
                OnPropertyChanged("Remark");
            }
        }


        /// <summary>
        /// Runs the four string setters in turn; each calls OnPropertyChanged, which returns
        /// without raising because no handler is attached yet.
        /// </summary>
        public eStockTransfer()
        {
            SerialNumber = string.Empty;
            Reference = string.Empty;
            WaybillNumber = string.Empty;
            Remark = string.Empty;
        }
    }
}
