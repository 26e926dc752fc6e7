/*
 * Records a territory assignment for a store by line number. StoreID and LineNumber carry
 * PrimaryKey, and TerritoryID is the plain value. Setters store and notify unconditionally, and
 * with no constructor all three ints start at 0.
 */
using System.ComponentModel;

namespace evlalin
{
    public class eStoreTerritory : INotifyPropertyChanged
    {
        int m_StoreID;
        int m_LineNumber;
        int m_TerritoryID;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// The event is raised only when a handler exists, so setting values on an unbound instance
        /// costs just the field write and the check.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public int StoreID
        {
            get { return m_StoreID; }
            set 
            {
                m_StoreID = value;
                OnPropertyChanged("StoreID"); 
            }
        }

        [PrimaryKey]
        public int LineNumber
        {
            get { return m_LineNumber; }
            set 
            {
                m_LineNumber = value;
                OnPropertyChanged("LineNumber"); 
            }
        }

        public int TerritoryID
        {
            get { return m_TerritoryID; }
            set 
            {
                m_TerritoryID = value;
                OnPropertyChanged("TerritoryID"); 
            }
        }
    }
}
