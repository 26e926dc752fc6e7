/*
 * Pairs a SoftwareGroupID with a SoftwareID, both marked PrimaryKey, and raises PropertyChanged
 * after each is stored; there is no constructor, so both start at zero.
 */
using System.ComponentModel;

namespace evlalin
{
    public class eSoftwareGroupDetail : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Setting either ID raises the event even when the value is unchanged, because no
        /// comparison is made.
        /// </summary>
        private int m_SoftwareGroupID;
        [PrimaryKey]
        public int SoftwareGroupID
        {
            get { return m_SoftwareGroupID; }
            set 
            { 
                m_SoftwareGroupID = value;
                OnPropertyChanged("SoftwareGroupID");
            }
        }

        private int m_SoftwareID;
        [PrimaryKey]
        public int SoftwareID
        {
            get { return m_SoftwareID; }
            set 
            { 
                m_SoftwareID = value;
                OnPropertyChanged("SoftwareID");
            }
        }

    }
}
