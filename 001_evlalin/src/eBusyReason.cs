/*
 * A busy-reason record: an ID tagged PrimaryKey, a name, a default description, a DoNotPage flag,
 * an Active flag and a DefaultDuration. Each setter assigns its field and raises PropertyChanged
 * with the property's name on every call, even when the value is unchanged. The class only stores
 * these values; it applies none of them to an eBusy entry itself.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eBusyReason : INotifyPropertyChanged
    {
        private int m_BusyReasonID;
        private string m_BusyReasonName;
        private string m_BusyReasonDefaultDescription;
        private bool m_DoNotPage;
        private bool m_Active;
        private int m_DefaultDuration;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public int BusyReasonID
        {
            get { return m_BusyReasonID; }
            set
            {
                m_BusyReasonID = value;
                OnPropertyChanged("BusyReasonID");
            }
        }
        public string BusyReasonName
        {
            get { return m_BusyReasonName; }
            set
            {
                m_BusyReasonName = value;
                OnPropertyChanged("BusyReasonName");
            }
        }
        public string BusyReasonDefaultDescription
        {
            get { return m_BusyReasonDefaultDescription; }
            set
            {
                m_BusyReasonDefaultDescription = value;
                OnPropertyChanged("BusyReasonDefaultDescription");
            }
        }
        public bool DoNotPage
        {
            get { return m_DoNotPage; }
            set
            {
                m_DoNotPage = value;
                OnPropertyChanged("DoNotPage");
            }
        }
        public bool Active
        {
            get { return m_Active; }
            set
            {
                m_Active = value;
                OnPropertyChanged("Active");
            }
        }
        /// <summary>
        /// DefaultDuration is a plain int with no unit or range enforced here. The starting value
        /// of 0 is accepted, and so are negative numbers.
        /// </summary>
        public int DefaultDuration
        {
            get { return m_DefaultDuration; }
            set
            {
                m_DefaultDuration = value;
                OnPropertyChanged("DefaultDuration");
            }
        }

        /// <summary>
        /// Name and default description start as empty strings. Active and DoNotPage start false,
        /// so a new instance is inactive until Active is set.
        /// </summary>
        public eBusyReason()
        {
            BusyReasonName = String.Empty;
            BusyReasonDefaultDescription = String.Empty;
        }
    }
}
