/*
 * Holds one remark record keyed by ContractID and ContractRemarkID, both marked PrimaryKey. It
 * also stores creating and modifying user IDs and times, the remark text in Content, and a
 * RemarkType string. Each setter stores its value and raises PropertyChanged with the property
 * name. The constructor starts Content and RemarkType at string.Empty, so they stay non-null until
 * a caller assigns null.
 */
using System;

namespace evlalin
{
    public class eContractRemark: System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Invokes attached handlers synchronously on the calling thread, so every setter returns
        /// only after all handlers have run.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged (this, new System.ComponentModel.PropertyChangedEventArgs (propertyName));
            }
        }
        private int m_ContractID;
        private int m_ContractRemarkID;
        private int m_CreatingUserID;
        private DateTime? m_CreatedTime;
        /// <summary>
        /// Changing Content does not update ModifyingUserID or ModifiedTime; the caller must set
        /// those itself. Until then ModifiedTime stays null and ModifyingUserID stays 0.
        /// </summary>
        private int m_ModifyingUserID;
        private DateTime? m_ModifiedTime;
        private string m_Content;
        /// <summary>
        /// RemarkType is free text with no fixed set of values checked here.
        /// </summary>
        private string m_RemarkType;
        [PrimaryKey]
        public int ContractID
        {
            get
            {
                return this.m_ContractID;
            }
            set
            {
                m_ContractID = value;
                this.OnPropertyChanged ("ContractID");
            }
        }
        [PrimaryKey]
        public int ContractRemarkID
        {
            get
            {
                return this.m_ContractRemarkID;
            }
            set
            {
                m_ContractRemarkID = value;
                this.OnPropertyChanged ("ContractRemarkID");
            }
        }
        public int CreatingUserID
        {
            get
            {
                return this.m_CreatingUserID;
            }
            set
            {
                m_CreatingUserID = value;
                this.OnPropertyChanged ("CreatingUserID");
            }
        }
        public DateTime? CreatedTime
        {
            get
            {
                return this.m_CreatedTime;
            }
            set
            {
                m_CreatedTime = value;
                this.OnPropertyChanged ("CreatedTime");
            }
        }
        public int ModifyingUserID
        {
            get
            {
                return this.m_ModifyingUserID;
            }
            set
            {
                m_ModifyingUserID = value;
                this.OnPropertyChanged ("ModifyingUserID");
            }
        }
        public DateTime? ModifiedTime
        {
            get
            {
                return this.m_ModifiedTime;
            }
            set
            {
                m_ModifiedTime = value;
                this.OnPropertyChanged ("ModifiedTime");
            }
        }
        public string Content
        {
            get
            {
                return this.m_Content;
            }
            set
            {
                m_Content = value;
                this.OnPropertyChanged ("Content");
            }
        }
        public string RemarkType
        {
            get
            {
                return this.m_RemarkType;
            }
            set
            {
                m_RemarkType = value;
                this.OnPropertyChanged ("RemarkType");
            }
        }
        /// <summary>
        /// CreatedTime and CreatingUserID are not set here, so a new remark has a null creation
        /// time until one is assigned.
        /// </summary>
        public eContractRemark()
        {
            this.Content = string.Empty;
            this.RemarkType = string.Empty;
        }
    }
}
