/*
 * Stores one named property value for a store, keyed by store ID, property name and version, with
 * a deletion flag and the ID of a user. Each setter overwrites its field and raises
 * PropertyChanged under the literal property name. Listeners that match on that string stop seeing
 * changes if a property is renamed without its literal. The constructor makes the two strings
 * empty, and Version, Deleted and UserID keep their defaults of 0, false and 0.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eStoreInfoProperty : INotifyPropertyChanged
    {
        int m_StoreID;
        string m_PropertyName;
        int m_Version;
        string m_PropertyValue;
        bool m_Deleted;
        int m_UserID;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Three members carry PrimaryKey here: StoreID, PropertyName and Version.
        /// </summary>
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
        public string PropertyName
        {
            get { return m_PropertyName; }
            set 
            {
                m_PropertyName = value;
                OnPropertyChanged("PropertyName"); 
            }
        }

        [PrimaryKey]
        public int Version
        {
            get { return m_Version; }
            set 
            {
                m_Version = value;
                OnPropertyChanged("Version"); 
            }
        }

        public string PropertyValue
        {
            get { return m_PropertyValue; }
            set 
            {
                m_PropertyValue = value;
                OnPropertyChanged("PropertyValue"); 
            }
        }

        /// <summary>
        /// Setting this flag only stores the boolean and notifies. Nothing in this class clears or
        /// hides the other values when it is true.
        /// </summary>
        public bool Deleted
        {
            get { return m_Deleted; }
            set 
            {
                m_Deleted = value;
                OnPropertyChanged("Deleted"); 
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

        public eStoreInfoProperty()
        {
            PropertyName = String.Empty;
            PropertyValue = String.Empty;
        }
    }
}
