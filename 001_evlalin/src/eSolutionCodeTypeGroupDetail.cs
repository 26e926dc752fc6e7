/*
 * Pairs an SCTypeGroupID with an SCTypeID, both carrying PrimaryKey, and raises PropertyChanged
 * after either one is stored.
 */
using System.ComponentModel;

namespace evlalin
{
    public class eSolutionCodeTypeGroupDetail : INotifyPropertyChanged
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
        /// With no constructor, both IDs start at zero until assigned, and each assignment raises
        /// the event even if the value did not change.
        /// </summary>
        private int m_SCTypeGroupID;
        [PrimaryKey]
        public int SCTypeGroupID
        {
            get { return m_SCTypeGroupID; }
            set 
            { 
                m_SCTypeGroupID = value;
                OnPropertyChanged("SCTypeGroupID");
            }
        }

        private int m_SCTypeID;
        [PrimaryKey]
        public int SCTypeID
        {
            get { return m_SCTypeID; }
            set 
            { 
                m_SCTypeID = value;
                OnPropertyChanged("SCTypeID");
            }
        }

    }
}
