/*
 * Links a store ID to a software ID, both marked PrimaryKey, with change notification on each
 * assignment. There is no constructor, so both IDs start at 0. Every assignment raises
 * PropertyChanged with the property's name, whether or not the value changed.
 */
using System.ComponentModel;

namespace evlalin
{
    public class eStoreSoftware : INotifyPropertyChanged
    {
        int m_StoreID;
        int m_SoftwareID;

        public event PropertyChangedEventHandler PropertyChanged;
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
