/*
 * Holds one record pairing a contract group ID with a contract ID, plus when and by which user ID
 * the pairing was added, and raises PropertyChanged from every setter. ContractGroupID and
 * ContractID both carry the PrimaryKey attribute. No constructor is declared, so the three ints
 * start at 0 and AddedTime starts at null.
 */
using System;

namespace evlalin
{
    public class eContractGroupDetail: System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged (this, new System.ComponentModel.PropertyChangedEventArgs (propertyName));
            }
        }
        private int m_ContractGroupID;
        private int m_ContractID;
        /// <summary>
        /// Null until assigned; nothing fills it in when the object is created.
        /// </summary>
        private DateTime? m_AddedTime;
        private int m_AddingUserID;
        [PrimaryKey]
        public int ContractGroupID
        {
            get
            {
                return this.m_ContractGroupID;
            }
            set
            {
                m_ContractGroupID = value;
                this.OnPropertyChanged ("ContractGroupID");
            }
        }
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
        public DateTime? AddedTime
        {
            get
            {
                return this.m_AddedTime;
            }
            set
            {
                m_AddedTime = value;
                this.OnPropertyChanged ("AddedTime");
            }
        }
        public int AddingUserID
        {
            get
            {
                return this.m_AddingUserID;
            }
            set
            {
                m_AddingUserID = value;
                this.OnPropertyChanged ("AddingUserID");
            }
        }
    }
}
