/*
 * Holds one log entry: a string key, a time, and text fields for faculty, severity and message.
 * Each setter stores the value and then raises PropertyChanged with the property name. The
 * constructor sets all four strings to empty, so a fresh entry has no null text and only Time is
 * left null.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eLogEntry : INotifyPropertyChanged
	{
        private string m_LogEntryUID;
        private DateTime? m_Time;
        private string m_Faculty;
        private string m_Severity;
        private string m_Message;
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// The key is a string rather than an integer, and a fresh entry's key is the empty string
        /// until one is assigned.
        /// </summary>
        [PrimaryKey]
        public string LogEntryUID
        {
            get { return m_LogEntryUID; }
            set
            {
                m_LogEntryUID = value;
                this.OnPropertyChanged("LogEntryUID");
            }
        }
        public DateTime? Time
        {
            get { return m_Time; }
            set
            {
                m_Time = value;
                this.OnPropertyChanged("Time");
            }
        }
        public string Faculty
        {
            get { return m_Faculty; }
            set
            {
                m_Faculty = value;
                this.OnPropertyChanged("Faculty");
            }
        }
        /// <summary>
        /// Severity is free text here, unlike the integer Severity of eNotificationSetting.
        /// </summary>
        public string Severity
        {
            get { return m_Severity; }
            set
            {
                m_Severity = value;
                this.OnPropertyChanged("Severity");
            }
        }
        public string Message
        {
            get { return m_Message; }
            set
            {
                m_Message = value;
                this.OnPropertyChanged("Message");
            }
        }
		public eLogEntry()
        {
            this.LogEntryUID = string.Empty;
            this.Faculty = string.Empty;
            this.Severity = string.Empty;
            this.Message = string.Empty;
        }

	}
}
