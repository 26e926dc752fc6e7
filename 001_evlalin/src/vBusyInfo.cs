/*
 * Holds one busy-period record, together with user and branch details, as a bindable object. Every
 * property is a plain field wrapper whose setter stores the value and then raises PropertyChanged
 * with the property's name. There is no validation, no derived value and no required order between
 * setters. StartTime and EndTime are nullable, so an unset time reads as null rather than a
 * default date.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
    public class vBusyInfo : INotifyPropertyChanged
    {
        private int m_BusyID;
        private int m_UserID;
        private int m_BusyReasonID;
        private string m_BusyReason;
        private string m_Description;
        private DateTime? m_StartTime;
        private DateTime? m_EndTime;
        private bool m_DoNotPage;
        private string m_UserName;
        private int m_BranchID;
        private string m_Timezone;
        private string m_BranchName;
        private string m_Address;
        private string m_City;
        private string m_Province;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local so that a concurrent unsubscribe cannot turn the
            // checked delegate into null before the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public int BusyID
        {
            get { return m_BusyID; }
            set
            {
                // There is no comparison with the current value, so every assignment notifies, and
                // zero or negative ids are stored as given.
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

        public DateTime? StartTime
        {
            get { return m_StartTime; }
            set
            {
                // Null is accepted and reported. Nothing here checks that StartTime comes before
                // EndTime.
                m_StartTime = value;
                OnPropertyChanged("StartTime");
            }
        }

        public DateTime? EndTime
        {
            get { return m_EndTime; }
            set
            {
                // Independent of StartTime: an EndTime earlier than StartTime is stored as given.
                m_EndTime = value;
                OnPropertyChanged("EndTime");
            }
        }

        public bool DoNotPage
        {
            get { return m_DoNotPage; }
            set
            {
                // A plain flag that stays false until a setter assigns true.
                m_DoNotPage = value;
                OnPropertyChanged("DoNotPage");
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

        public int BranchID
        {
            get { return m_BranchID; }
            set
            {
                m_BranchID = value;
                OnPropertyChanged("BranchID");
            }
        }

        public string Timezone
        {
            get { return m_Timezone; }
            set
            {
                // Timezone is an unparsed string; this class does not use it to convert StartTime
                // or EndTime.
                m_Timezone = value;
                OnPropertyChanged("Timezone");
            }
        }

        public string BranchName
        {
            get { return m_BranchName; }
            set
            {
                m_BranchName = value;
                OnPropertyChanged("BranchName");
            }
        }

        public string Address
        {
            get { return m_Address; }
            set
            {
                m_Address = value;
                OnPropertyChanged("Address");
            }
        }

        public string City
        {
            get { return m_City; }
            set
            {
                m_City = value;
                OnPropertyChanged("City");
            }
        }

        public string Province
        {
            get { return m_Province; }
            set
            {
                m_Province = value;
                OnPropertyChanged("Province");
            }
        }
    }

}
