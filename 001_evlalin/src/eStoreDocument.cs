/*
 * Describes one document entry: a description and a file name tied to a store ID, with change
 * notification on every property. Each setter stores the value and announces the exact property
 * name, even when the new value equals the old one. The constructor starts both strings empty and
 * leaves DocumentID and StoreID at 0.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eStoreDocument : INotifyPropertyChanged
    {
        int m_DocumentID;
        string m_DocumentDesc;
        string m_FileName;
        int m_StoreID;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// DocumentID is the only member marked PrimaryKey. StoreID is a plain value here.
        /// </summary>
        [PrimaryKey]
        public int DocumentID
        {
            get { return m_DocumentID; }
            set 
            {
                m_DocumentID = value;
                // Listeners match on this literal, so renaming the property without changing the
                // string would silently stop their updates.
                OnPropertyChanged("DocumentID"); 
            }
        }

        public string DocumentDesc
        {
            get { return m_DocumentDesc; }
            set 
            {
                m_DocumentDesc = value;
                OnPropertyChanged("DocumentDesc"); 
            }
        }

        public string FileName
        {
            get { return m_FileName; }
            set 
            {
                m_FileName = value;
                OnPropertyChanged("FileName"); 
            }
        }

        public int StoreID
        {
            get { return m_StoreID; }
            set 
            {
                m_StoreID = value;
                OnPropertyChanged("StoreID"); 
            }
        }

        public eStoreDocument()
        {
            DocumentDesc = String.Empty;
            FileName = String.Empty;
        }
    }
}
