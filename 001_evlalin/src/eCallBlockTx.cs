/*
 * One transaction on a call-block account: account and work-order IDs, a TxType string, an integer
 * Qty, a nullable TxTime, the acting UserID and free-text Notes. Every setter stores its value and
 * then raises PropertyChanged with the property's name, whether or not the value changed. The
 * class does not interpret TxType or the sign of Qty, and it never touches
 * eCallBlockAccount.Balance.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eCallBlockTx : INotifyPropertyChanged
    {
        private int m_CallBlockTxID;
        private int m_CallBlockAccountID;
        private int m_WorkOrderID;
        private string m_TxType;
        private int m_Qty;
        private DateTime? m_TxTime;
        private int m_UserID;
        private string m_Notes;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public int CallBlockTxID
        {
            get { return m_CallBlockTxID; }
            set
            {
                m_CallBlockTxID = value;
                OnPropertyChanged("CallBlockTxID");
            }
        }
        public int CallBlockAccountID
        {
            get { return m_CallBlockAccountID; }
            set
            {
                m_CallBlockAccountID = value;
                OnPropertyChanged("CallBlockAccountID");
            }
        }
        public int WorkOrderID
        {
            get { return m_WorkOrderID; }
            set
            {
                m_WorkOrderID = value;
                OnPropertyChanged("WorkOrderID");
            }
        }
        /// <summary>
        /// TxType is an open string with no set of allowed values enforced here; the empty starting
        /// value is kept as is.
        /// </summary>
        public string TxType
        {
            get { return m_TxType; }
            set
            {
                m_TxType = value;
                OnPropertyChanged("TxType");
            }
        }
        /// <summary>
        /// Qty accepts any int, including 0 and negatives, and nothing here relates it to TxType.
        /// </summary>
        public int Qty
        {
            get { return m_Qty; }
            set
            {
                m_Qty = value;
                OnPropertyChanged("Qty");
            }
        }
        public DateTime? TxTime
        {
            get { return m_TxTime; }
            set
            {
                m_TxTime = value;
                OnPropertyChanged("TxTime");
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
        public string Notes
        {
            get { return m_Notes; }
            set
            {
                m_Notes = value;
                OnPropertyChanged("Notes");
            }
        }

        /// <summary>
        /// TxType and Notes start empty. TxTime stays null until set rather than being stamped with
        /// the current time.
        /// </summary>
        public eCallBlockTx()
        {
            TxType = String.Empty;
            Notes = String.Empty;
        }
    }
}
