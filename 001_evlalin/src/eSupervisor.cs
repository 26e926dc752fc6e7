/*
 * Links a user ID to a supervisor ID, both marked PrimaryKey, so each instance is one user and
 * supervisor pair. Both start at 0 with no constructor. Every assignment raises PropertyChanged
 * under the property's name.
 */
using System.ComponentModel;

namespace evlalin
{
    public class eSupervisor : INotifyPropertyChanged
    {
        int m_UserID;
        int m_SupervisorID;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public int UserID
        {
            get { return m_UserID; }
            set 
            {
                m_UserID = value;
                OnPropertyChanged("UserID"); 
            }
        }

        [PrimaryKey]
        public int SupervisorID
        {
            get { return m_SupervisorID; }
            set 
            {
                m_SupervisorID = value;
                OnPropertyChanged("SupervisorID"); 
            }
        }
    }
}
