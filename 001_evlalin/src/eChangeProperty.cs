/*
 * One old/new value pair within a change, with four PrimaryKey-tagged properties: ChangeGroupID,
 * ChangeGroupUID, ChangeNumber and PropertyName. OldValue and NewValue are plain strings, so typed
 * values must be converted to text before they are set. Each setter stores its value and then
 * raises PropertyChanged with its own name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eChangeProperty : INotifyPropertyChanged
    {
        private int m_ChangeGroupID;
        private string m_ChangeGroupUID;
        private int m_ChangeNumber;
        private string m_PropertyName;
        private string m_OldValue;
        private string m_NewValue;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public int ChangeGroupID
        {
            get { return m_ChangeGroupID; }
            set
            {
                m_ChangeGroupID = value;
                OnPropertyChanged("ChangeGroupID");
            }
        }
        [PrimaryKey]
        public string ChangeGroupUID
        {
            get { return m_ChangeGroupUID; }
            set
            {
                m_ChangeGroupUID = value;
                OnPropertyChanged("ChangeGroupUID");
            }
        }
        [PrimaryKey]
        public int ChangeNumber
        {
            get { return m_ChangeNumber; }
            set
            {
                m_ChangeNumber = value;
                OnPropertyChanged("ChangeNumber");
            }
        }
        /// <summary>
        /// PropertyName is the fourth PrimaryKey-tagged property. The class does nothing to stop
        /// two objects from carrying the same four key values.
        /// </summary>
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
        public string OldValue
        {
            get { return m_OldValue; }
            set
            {
                m_OldValue = value;
                OnPropertyChanged("OldValue");
            }
        }
        public string NewValue
        {
            get { return m_NewValue; }
            set
            {
                m_NewValue = value;
                OnPropertyChanged("NewValue");
            }
        }

        /// <summary>
        /// All four strings start empty. An OldValue that was never set therefore reads as an empty
        /// string, not null, and cannot be told apart from one set to empty.
        /// </summary>
        public eChangeProperty()
        {
            ChangeGroupUID = String.Empty;
            PropertyName = String.Empty;
            OldValue = String.Empty;
            NewValue = String.Empty;
        }
    }
}
