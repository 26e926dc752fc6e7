/*
 * Holds a session row keyed by SessionId, recording a customer ID and an optional creation date.
 * Setters store their value and raise PropertyChanged by property name. The constructor makes
 * SessionId empty, leaving CustomerID at 0 and DateCreated null. The key is spelled SessionId
 * here, unlike SessionGUID in the other Stripe classes, and listeners must match on "SessionId"
 * exactly.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eStripeSession : INotifyPropertyChanged
    {
        string m_SessionId;
        int m_CustomerID;
        DateTime? m_DateCreated;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public string SessionId
        {
            get { return m_SessionId; }
            set 
            {
                m_SessionId = value;
                OnPropertyChanged("SessionId"); 
            }
        }

        public int CustomerID
        {
            get { return m_CustomerID; }
            set 
            {
                m_CustomerID = value;
                OnPropertyChanged("CustomerID"); 
            }
        }

        public DateTime? DateCreated
        {
            get { return m_DateCreated; }
            set 
            {
                m_DateCreated = value;
                OnPropertyChanged("DateCreated"); 
            }
        }

        public eStripeSession()
        {
            SessionId = String.Empty;
        }
    }
}
