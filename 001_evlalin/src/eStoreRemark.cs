/*
 * Holds one remark attached to a store: the user ID of its author, an optional timestamp, the
 * text, a type string and a display colour kept as an int. The fields are reached only through
 * setters that store and then notify, so bound views see each change by property name. Time starts
 * null and DisplayColor starts 0. Content and RemarkType start empty from the constructor.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eStoreRemark : INotifyPropertyChanged
    {
        int m_StoreID;
        int m_StoreRemarkID;
        int m_UserID;
        DateTime? m_Time;
        string m_Content;
        string m_RemarkType;
        int m_DisplayColor;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// StoreID and StoreRemarkID both carry PrimaryKey.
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
        public int StoreRemarkID
        {
            get { return m_StoreRemarkID; }
            set 
            {
                m_StoreRemarkID = value;
                OnPropertyChanged("StoreRemarkID"); 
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

        /// <summary>
        /// A null value here means no time is recorded. Assigning null still raises the
        /// notification.
        /// </summary>
        public DateTime? Time
        {
            get { return m_Time; }
            set 
            {
                m_Time = value;
                OnPropertyChanged("Time"); 
            }
        }

        public string Content
        {
            get { return m_Content; }
            set 
            {
                m_Content = value;
                OnPropertyChanged("Content"); 
            }
        }

        public string RemarkType
        {
            get { return m_RemarkType; }
            set 
            {
                m_RemarkType = value;
                OnPropertyChanged("RemarkType"); 
            }
        }

        /// <summary>
        /// The colour is stored as a raw int, and nothing in this class interprets it.
        /// </summary>
        public int DisplayColor
        {
            get { return m_DisplayColor; }
            set 
            {
                m_DisplayColor = value;
                OnPropertyChanged("DisplayColor"); 
            }
        }

        public eStoreRemark()
        {
            Content = String.Empty;
            RemarkType = String.Empty;
        }
    }
}
