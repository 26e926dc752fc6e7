/*
 * Holds one default remark record for a store, keyed by store ID and remark number, as a settable
 * object that reports each change to listeners. Every property setter writes its backing field and
 * then calls OnPropertyChanged with the property's own name. That method raises PropertyChanged
 * only when a handler is subscribed. The constructor starts the three text properties as empty
 * strings, so a fresh instance has no null text until a caller assigns null.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eStoreDefaultWorkOrderRemark : INotifyPropertyChanged
    {
        int m_StoreID;
        int m_RemarkNumber;
        string m_Description;
        string m_RemarkType;
        bool m_ManagerReviewRequested;
        bool m_IsImportant;
        string m_Content;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Every setter in the class goes through here. Because it is protected and virtual, a
        /// subclass can override it to see each change. With no subscriber the call only does the
        /// null check.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// StoreID and RemarkNumber are the two members carrying PrimaryKey in this class.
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
        public int RemarkNumber
        {
            get { return m_RemarkNumber; }
            set 
            {
                m_RemarkNumber = value;
                OnPropertyChanged("RemarkNumber"); 
            }
        }

        public string Description
        {
            get { return m_Description; }
            set 
            {
                m_Description = value;
                OnPropertyChanged("Description"); 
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
        /// The two flags are independent booleans and start false. Setting one has no effect on the
        /// other.
        /// </summary>
        public bool ManagerReviewRequested
        {
            get { return m_ManagerReviewRequested; }
            set 
            {
                m_ManagerReviewRequested = value;
                OnPropertyChanged("ManagerReviewRequested"); 
            }
        }

        public bool IsImportant
        {
            get { return m_IsImportant; }
            set 
            {
                m_IsImportant = value;
                OnPropertyChanged("IsImportant"); 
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

        /// <summary>
        /// Each assignment goes through a setter, so constructing an instance raises three
        /// notifications. The two ints stay 0 and both flags stay false.
        /// </summary>
        public eStoreDefaultWorkOrderRemark()
        {
            Description = String.Empty;
            RemarkType = String.Empty;
            Content = String.Empty;
        }
    }
}
