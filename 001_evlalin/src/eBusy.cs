/*
 * Keeps the values of one busy entry: a user ID, a reason ID and a separate reason text, a
 * free-text Description, optional StartTime and EndTime, and a DoNotPage flag. Every setter writes
 * its field and then raises PropertyChanged with the matching name, whether or not the value
 * changed. Nothing links BusyReasonID to BusyReason or checks the two times against each other, so
 * callers must keep them consistent.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eBusy : INotifyPropertyChanged
    {
        private int m_BusyID;
        private int m_UserID;
        private int m_BusyReasonID;
        private string m_BusyReason;
        private string m_Description;
        private DateTime? m_StartTime;
        private DateTime? m_EndTime;
        private bool m_DoNotPage;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Fires only if a handler is attached. Listeners receive the string passed here, so it
        /// must match the property name exactly.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public int BusyID
        {
            get { return m_BusyID; }
            set
            {
                m_BusyID = value;
                OnPropertyChanged("BusyID");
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
        public int BusyReasonID
        {
            get { return m_BusyReasonID; }
            set
            {
                m_BusyReasonID = value;
                OnPropertyChanged("BusyReasonID");
            }
        }
        public string BusyReason
        {
            get { return m_BusyReason; }
            set
            {
                m_BusyReason = value;
                OnPropertyChanged("BusyReason");
            }
        }
        public string Description
        {
            get { return m_Description; }
            set
            {
                m_Description = value;
                OnPropertyChanged("Description");
            }
        }
        /// <summary>
        /// StartTime and EndTime are nullable and start as null. Their order is not checked, so an
        /// EndTime earlier than StartTime is stored as given.
        /// </summary>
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
        /// <summary>
        /// This DoNotPage is a separate field from the flag of the same name on eBusyReason; this
        /// class never copies one into the other.
        /// </summary>
        public bool DoNotPage
        {
            get { return m_DoNotPage; }
            set
            {
                m_DoNotPage = value;
                OnPropertyChanged("DoNotPage");
            }
        }

        /// <summary>
        /// The two strings start empty rather than null. The IDs start at 0, both times at null and
        /// DoNotPage at false.
        /// </summary>
        public eBusy()
        {
            BusyReason = String.Empty;
            Description = String.Empty;
        }
    }
}
