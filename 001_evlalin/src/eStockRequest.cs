/*
 * Records a request for a quantity of one stock item, with the time it was entered, a status
 * string and the requesting user's ID, each held in a property that raises PropertyChanged after
 * storing its value. StockRequestID is the only property marked PrimaryKey. The constructor sets
 * only Status, to an empty string; EnterTime stays null and the ints stay zero until assigned.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eStockRequest : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int m_StockRequestID;
        [PrimaryKey]
        public int StockRequestID
        {
            get { return m_StockRequestID; }
            set 
            { 
                m_StockRequestID = value;
                OnPropertyChanged("StockRequestID");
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
        /// Any int is accepted, so zero or negative quantities are stored and announced without
        /// complaint.
        /// </summary>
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
        /// Not filled in automatically; a new request has no time until a caller sets one.
        /// </summary>
        private DateTime? m_EnterTime;
        public DateTime? EnterTime
        {
            get { return m_EnterTime; }
            set 
            { 
                m_EnterTime = value;
                OnPropertyChanged("EnterTime");
            }
        }

        /// <summary>
        /// Free text; no list of allowed status values is enforced here.
        /// </summary>
        private string m_Status;
        public string Status
        {
            get { return m_Status; }
            set 
            { 
                m_Status = value;
                OnPropertyChanged("Status");
            }
        }

        private int m_RequestUserID;
        public int RequestUserID
        {
            get { return m_RequestUserID; }
            set 
            { 
                m_RequestUserID = value;
                OnPropertyChanged("RequestUserID");
            }
        }


        public eStockRequest()
        {
            Status = string.Empty;
        }
    }
}
