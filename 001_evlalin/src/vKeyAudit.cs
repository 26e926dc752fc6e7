/*
 * Holds one audit record for a technician, with start, end and alert times, a storage string, a
 * file name, a user name and a status, as properties that raise change notifications. Each setter
 * writes its field and then calls OnPropertyChanged with the property name, which fires
 * PropertyChanged for any attached listener. The properties are independent, and no ordering
 * between the times is enforced.
 */
using System;

namespace evlalin
{
    public class vKeyAudit : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// event that we can connect to if we want to be notified when something changes
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        // creates the event invocator
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // When no handler is subscribed the event is null. The check makes setting properties
            // harmless in that case.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

		private int m_KeyAuditID;
		private int m_TechnicianID;
		/// <summary>
		/// StartTime and EndTime are nullable and are never compared with each other here, so an
		/// EndTime earlier than StartTime is stored without complaint.
		/// </summary>
		private DateTime? m_StartTime;
		private DateTime? m_EndTime;
		private string m_Storage;
		/// <summary>
		/// AlertSentAt stays null until it is assigned. Null can therefore stand for "no alert
		/// recorded".
		/// </summary>
		private DateTime? m_AlertSentAt;
		private DateTime? m_StartTimeLocal;
		private DateTime? m_EndTimeLocal;
		private string m_FileName;
		private string m_UserName;
		private string m_Status;

		public int KeyAuditID
		{
			get { return m_KeyAuditID; }
            // The field is updated first and the event second, so a handler reading KeyAuditID
            // gets the new value. The event is raised even when the value is unchanged.
            set
            {
                m_KeyAuditID = value;
                OnPropertyChanged("KeyAuditID");
            }
		}

		public int TechnicianID
		{
			get { return m_TechnicianID; }
            set
            {
                m_TechnicianID = value;
                OnPropertyChanged("TechnicianID");
            }
		}

		public DateTime? StartTime
		{
			get { return m_StartTime; }
            set
            {
                m_StartTime = value;
                OnPropertyChanged("StartTime");
            }
		}

		public DateTime? EndTime
		{
			get { return m_EndTime; }
            set
            {
                m_EndTime = value;
                OnPropertyChanged("EndTime");
            }
		}

		public string Storage
		{
			get { return m_Storage; }
            set
            {
                m_Storage = value;
                OnPropertyChanged("Storage");
            }
		}

		public DateTime? AlertSentAt
		{
			get { return m_AlertSentAt; }
            set
            {
                m_AlertSentAt = value;
                OnPropertyChanged("AlertSentAt");
            }
		}

		public DateTime? StartTimeLocal
		{
			get { return m_StartTimeLocal; }
            set
            {
                m_StartTimeLocal = value;
                OnPropertyChanged("StartTimeLocal");
            }
		}

		public DateTime? EndTimeLocal
		{
			get { return m_EndTimeLocal; }
            set
            {
                m_EndTimeLocal = value;
                OnPropertyChanged("EndTimeLocal");
            }
		}

		public string FileName
		{
			get { return m_FileName; }
            set
            {
                m_FileName = value;
                OnPropertyChanged("FileName");
            }
		}

		public string UserName
		{
			get { return m_UserName; }
            set
            {
                m_UserName = value;
                OnPropertyChanged("UserName");
            }
		}

		/// <summary>
		/// Status is free text with no fixed set of values checked here.
		/// </summary>
		public string Status
		{
			get { return m_Status; }
            set
            {
                m_Status = value;
                OnPropertyChanged("Status");
            }
		}


	}
}
