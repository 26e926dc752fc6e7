/*
 * A call-block account: an ID tagged PrimaryKey, account name, contact, phone and email, creation
 * time and creating user, an integer Balance and a Status string. Each setter stores its value and
 * raises PropertyChanged with its own property name, so bound views refresh field by field. No
 * setter validates input. Phone and Email accept any text, Status accepts any string, and Balance
 * is an unchecked int that can go below zero.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eCallBlockAccount : INotifyPropertyChanged
    {
        private int m_CallBlockAccountID;
        private string m_AccountName;
        private string m_Contact;
        private string m_Phone;
        private string m_Email;
        private DateTime? m_CreatedTime;
        private int m_CreatingUserID;
        private int m_Balance;
        private string m_Status;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public int CallBlockAccountID
        {
            get { return m_CallBlockAccountID; }
            set
            {
                m_CallBlockAccountID = value;
                OnPropertyChanged("CallBlockAccountID");
            }
        }
        public string AccountName
        {
            get { return m_AccountName; }
            set
            {
                m_AccountName = value;
                OnPropertyChanged("AccountName");
            }
        }
        public string Contact
        {
            get { return m_Contact; }
            set
            {
                m_Contact = value;
                OnPropertyChanged("Contact");
            }
        }
        public string Phone
        {
            get { return m_Phone; }
            set
            {
                m_Phone = value;
                OnPropertyChanged("Phone");
            }
        }
        public string Email
        {
            get { return m_Email; }
            set
            {
                m_Email = value;
                OnPropertyChanged("Email");
            }
        }
        /// <summary>
        /// CreatedTime is nullable and starts null; it is not stamped automatically when the object
        /// is created.
        /// </summary>
        public DateTime? CreatedTime
        {
            get { return m_CreatedTime; }
            set
            {
                m_CreatedTime = value;
                OnPropertyChanged("CreatedTime");
            }
        }
        public int CreatingUserID
        {
            get { return m_CreatingUserID; }
            set
            {
                m_CreatingUserID = value;
                OnPropertyChanged("CreatingUserID");
            }
        }
        /// <summary>
        /// Balance changes only through this setter. Nothing in this class updates it from
        /// eCallBlockTx or eCallBlockPreauthorization rows, so the caller must apply those amounts.
        /// </summary>
        public int Balance
        {
            get { return m_Balance; }
            set
            {
                m_Balance = value;
                OnPropertyChanged("Balance");
            }
        }
        public string Status
        {
            get { return m_Status; }
            set
            {
                m_Status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// All five strings start empty, so none reads null unless a caller later assigns null.
        /// CallBlockAccountID, CreatingUserID and Balance start at 0.
        /// </summary>
        public eCallBlockAccount()
        {
            AccountName = String.Empty;
            Contact = String.Empty;
            Phone = String.Empty;
            Email = String.Empty;
            Status = String.Empty;
        }
    }
}
