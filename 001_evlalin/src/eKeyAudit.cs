/*
 * Holds one key audit record: the technician it belongs to, start and end times in two forms, a
 * storage text, the time an alert was sent and a file name. Each setter stores its value and then
 * raises PropertyChanged with that property's name, so bindings refresh after any assignment. No
 * property is computed from another. StartTime and StartTimeLocal, for example, are stored
 * separately, and nothing here keeps them in step.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eKeyAudit : INotifyPropertyChanged
	{
        private int m_KeyAuditID;
        private int m_TechnicianID;
        /// <summary>
        /// All five times are nullable and stay null until assigned, so an audit with no EndTime
        /// can be told apart from one ended at DateTime.MinValue.
        /// </summary>
        private DateTime? m_StartTime;
        private DateTime? m_EndTime;
        private string m_Storage;
        private DateTime? m_AlertSentAt;
        private DateTime? m_StartTimeLocal;
        private DateTime? m_EndTimeLocal;
        private string m_FileName;
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// KeyAuditID carries the PrimaryKey attribute; eKeyAuditDetail uses the same property name
        /// as one of its two PrimaryKey-marked fields.
        /// </summary>
        [PrimaryKey]
        public int KeyAuditID
        {
            get { return m_KeyAuditID; }
            set
            {
                m_KeyAuditID = value;
                this.OnPropertyChanged("KeyAuditID");
            }
        }
        public int TechnicianID
        {
            get { return m_TechnicianID; }
            set
            {
                m_TechnicianID = value;
                this.OnPropertyChanged("TechnicianID");
            }
        }
        public DateTime? StartTime
        {
            get { return m_StartTime; }
            set
            {
                m_StartTime = value;
                this.OnPropertyChanged("StartTime");
            }
        }
        public DateTime? EndTime
        {
            get { return m_EndTime; }
            set
            {
                m_EndTime = value;
                this.OnPropertyChanged("EndTime");
            }
        }
        public string Storage
        {
            get { return m_Storage; }
            set
            {
                m_Storage = value;
                this.OnPropertyChanged("Storage");
            }
        }
        public DateTime? AlertSentAt
        {
            get { return m_AlertSentAt; }
            set
            {
                m_AlertSentAt = value;
                this.OnPropertyChanged("AlertSentAt");
            }
        }
        public DateTime? StartTimeLocal
        {
            get { return m_StartTimeLocal; }
            set
            {
                m_StartTimeLocal = value;
                this.OnPropertyChanged("StartTimeLocal");
            }
        }
        public DateTime? EndTimeLocal
        {
            get { return m_EndTimeLocal; }
            set
            {
                m_EndTimeLocal = value;
                this.OnPropertyChanged("EndTimeLocal");
            }
        }
        public string FileName
        {
            get { return m_FileName; }
            set
            {
                m_FileName = value;
                this.OnPropertyChanged("FileName");
            }
        }
		/// <summary>
		/// Only Storage and FileName are initialized, to empty strings; KeyAuditID and TechnicianID
		/// stay 0 and every time stays null.
		/// </summary>
		public eKeyAudit()
        {
            this.Storage = string.Empty;
            this.FileName = string.Empty;
        }

	}
}
