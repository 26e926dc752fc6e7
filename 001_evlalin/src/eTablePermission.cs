/*
 * Grants read and write flags on one table for one named permission, keyed by PermissionName and
 * TableName together. Each setter stores its value and notifies by property name. The constructor
 * empties both key strings. AllowRead and AllowWrite start false, so a new instance allows neither
 * until set.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eTablePermission : INotifyPropertyChanged
    {
        string m_PermissionName;
        string m_TableName;
        bool m_AllowRead;
        bool m_AllowWrite;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public string PermissionName
        {
            get { return m_PermissionName; }
            set 
            {
                m_PermissionName = value;
                OnPropertyChanged("PermissionName"); 
            }
        }

        [PrimaryKey]
        public string TableName
        {
            get { return m_TableName; }
            set 
            {
                m_TableName = value;
                OnPropertyChanged("TableName"); 
            }
        }

        /// <summary>
        /// The two flags are independent. AllowWrite can be true while AllowRead is false, because
        /// nothing in this class ties them.
        /// </summary>
        public bool AllowRead
        {
            get { return m_AllowRead; }
            set 
            {
                m_AllowRead = value;
                OnPropertyChanged("AllowRead"); 
            }
        }

        public bool AllowWrite
        {
            get { return m_AllowWrite; }
            set 
            {
                m_AllowWrite = value;
                OnPropertyChanged("AllowWrite"); 
            }
        }

        /// <summary>
        /// Both key strings start empty, so an instance has no permission or table name until a
        /// caller sets them.
        /// </summary>
        public eTablePermission()
        {
            PermissionName = String.Empty;
            TableName = String.Empty;
        }
    }
}
