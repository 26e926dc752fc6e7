/*
 * A numbered change within a change group, with three PrimaryKey-tagged properties (ChangeGroupID,
 * ChangeGroupUID and ChangeNumber) plus Object and Action strings. Setters store their value and
 * raise PropertyChanged with no checks. The same ChangeGroupID and ChangeGroupUID pair appears on
 * eChangeGroup and eChangeProperty, but nothing here keeps those values consistent.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eChange : INotifyPropertyChanged
    {
        private int m_ChangeGroupID;
        private string m_ChangeGroupUID;
        private int m_ChangeNumber;
        private string m_Object;
        private string m_Action;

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
        /// <summary>
        /// ChangeGroupUID is a string key held alongside the int ChangeGroupID; setting one does
        /// not update the other.
        /// </summary>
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
        public string Object
        {
            get { return m_Object; }
            set
            {
                m_Object = value;
                OnPropertyChanged("Object");
            }
        }
        public string Action
        {
            get { return m_Action; }
            set
            {
                m_Action = value;
                OnPropertyChanged("Action");
            }
        }

        /// <summary>
        /// The UID and both text fields start empty; ChangeGroupID and ChangeNumber start at 0.
        /// </summary>
        public eChange()
        {
            ChangeGroupUID = String.Empty;
            Object = String.Empty;
            Action = String.Empty;
        }
    }
}
