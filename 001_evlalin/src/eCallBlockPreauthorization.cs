/*
 * A preauthorization against a call-block account for a work order: a Qty, a Status string, the
 * requesting user and time, the releasing user and time, and a Remark. Request and release are
 * stored as separate user-ID and nullable-time pairs. A new entry therefore has ReleaseUserID 0
 * and ReleaseTime null until release values are set. Setters store and notify without validation.
 * They do not change the account's Balance or check Status against either time.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eCallBlockPreauthorization : INotifyPropertyChanged
    {
        private int m_CallBlockPreauthorizationID;
        private int m_CallBlockAccountID;
        private int m_WorkOrderID;
        private int m_Qty;
        private string m_Status;
        private int m_RequestUserID;
        private DateTime? m_RequestTime;
        private int m_ReleaseUserID;
        private DateTime? m_ReleaseTime;
        private string m_Remark;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// CallBlockPreauthorizationID is the only property tagged PrimaryKey here.
        /// CallBlockAccountID and WorkOrderID are plain ints, and nothing here checks that matching
        /// rows exist.
        /// </summary>
        [PrimaryKey]
        public int CallBlockPreauthorizationID
        {
            get { return m_CallBlockPreauthorizationID; }
            set
            {
                m_CallBlockPreauthorizationID = value;
                OnPropertyChanged("CallBlockPreauthorizationID");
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
        public int Qty
        {
            get { return m_Qty; }
            set
            {
                m_Qty = value;
                OnPropertyChanged("Qty");
            }
        }
        public string Status
        {
            get { return m_Status; }
            set
            {
                m_Status = value;
                OnPropertyChanged("Status");
            }
        }
        public int RequestUserID
        {
            get { return m_RequestUserID; }
            set
            {
                m_RequestUserID = value;
                OnPropertyChanged("RequestUserID");
            }
        }
        public DateTime? RequestTime
        {
            get { return m_RequestTime; }
            set
            {
                m_RequestTime = value;
                OnPropertyChanged("RequestTime");
            }
        }
        /// <summary>
        /// ReleaseUserID and ReleaseTime are independent; setting one does not set the other, so
        /// the caller must set both to keep them in step.
        /// </summary>
        public int ReleaseUserID
        {
            get { return m_ReleaseUserID; }
            set
            {
                m_ReleaseUserID = value;
                OnPropertyChanged("ReleaseUserID");
            }
        }
        public DateTime? ReleaseTime
        {
            get { return m_ReleaseTime; }
            set
            {
                m_ReleaseTime = value;
                OnPropertyChanged("ReleaseTime");
            }
        }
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
        /// Status and Remark start empty; Qty starts at 0, and both times stay null until assigned.
        /// </summary>
        public eCallBlockPreauthorization()
        {
            Status = String.Empty;
            Remark = String.Empty;
        }
    }
}
