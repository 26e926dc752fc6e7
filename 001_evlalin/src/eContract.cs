/*
 * A contract record: store, status, creating user and time, contact and email, an AutoRenew flag,
 * an override number, a revision counter, and int links to other contracts and to a transaction.
 * Each setter writes its field and raises PropertyChanged with the property's name on every
 * assignment. The class carries out no renewal, revision or duplication itself. AutoRenew,
 * CurrentRevisionNumber, ContractRenewedTime, DuplicatedFromContractID and RenewedOnContractID are
 * plain stored values. Status and NetsuiteID are free strings that no setter checks.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eContract : INotifyPropertyChanged
    {
        private int m_ContractID;
        private int m_StoreID;
        private string m_Status;
        private int m_CreatingUserID;
        private DateTime? m_CreatedTime;
        private string m_Contact;
        private string m_Email;
        private bool m_AutoRenew;
        private string m_OverrideContractNumber;
        private int m_CurrentRevisionNumber;
        private DateTime? m_ContractRenewedTime;
        private int m_DuplicatedFromContractID;
        private int m_RenewedOnContractID;
        private string m_NetsuiteID;
        private int m_OriginalTxID;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the event only if a handler is attached. Listeners match on the name string, so a
        /// misspelt name here would leave them unaware of the change.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        [PrimaryKey]
        public int ContractID
        {
            get { return m_ContractID; }
            set
            {
                m_ContractID = value;
                OnPropertyChanged("ContractID");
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
        public string Status
        {
            get { return m_Status; }
            set
            {
                m_Status = value;
                OnPropertyChanged("Status");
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
        public DateTime? CreatedTime
        {
            get { return m_CreatedTime; }
            set
            {
                m_CreatedTime = value;
                OnPropertyChanged("CreatedTime");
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
        /// AutoRenew is only a flag: setting it does not set ContractRenewedTime or
        /// RenewedOnContractID.
        /// </summary>
        public bool AutoRenew 
        {
            get { return m_AutoRenew; }
            set
            {
                m_AutoRenew = value;
                OnPropertyChanged("AutoRenew");
            }
        }
        /// <summary>
        /// OverrideContractNumber starts empty. Nothing here chooses between it and ContractID, so
        /// any such choice happens in the caller.
        /// </summary>
        public string OverrideContractNumber
        {
            get { return m_OverrideContractNumber; }
            set
            {
                m_OverrideContractNumber = value;
                OnPropertyChanged("OverrideContractNumber");
            }
        }
        /// <summary>
        /// CurrentRevisionNumber is stored exactly as set; no setter increments it, so a new object
        /// reports 0 until one is assigned.
        /// </summary>
        public int CurrentRevisionNumber
        {
            get { return m_CurrentRevisionNumber; }
            set
            {
                m_CurrentRevisionNumber = value;
                OnPropertyChanged("CurrentRevisionNumber");
            }
        }
        /// <summary>
        /// ContractRenewedTime is nullable and starts null; it is independent of CreatedTime.
        /// </summary>
        public DateTime? ContractRenewedTime
        {
            get { return m_ContractRenewedTime; }
            set
            {
                m_ContractRenewedTime = value;
                OnPropertyChanged("ContractRenewedTime");
            }
        }
        /// <summary>
        /// DuplicatedFromContractID, RenewedOnContractID and OriginalTxID are plain ints starting
        /// at 0. Having no nullable form, 0 is what a contract with no such link carries.
        /// </summary>
        public int DuplicatedFromContractID
        {
            get { return m_DuplicatedFromContractID; }
            set
            {
                m_DuplicatedFromContractID = value;
                OnPropertyChanged("DuplicatedFromContractID");
            }
        }
        public int RenewedOnContractID
        {
            get { return m_RenewedOnContractID; }
            set
            {
                m_RenewedOnContractID = value;
                OnPropertyChanged("RenewedOnContractID");
            }
        }
        public string NetsuiteID
        {
            get { return m_NetsuiteID; }
            set
            {
                m_NetsuiteID = value;
                OnPropertyChanged("NetsuiteID");
            }
        }
        public int OriginalTxID
        {
            get { return m_OriginalTxID; }
            set
            {
                m_OriginalTxID = value;
                OnPropertyChanged("OriginalTxID");
            }
        }

        /// <summary>
        /// The five strings start empty; the ints start at 0, AutoRenew at false, and both times at
        /// null.
        /// </summary>
        public eContract()
        {
            Status = String.Empty;
            Contact = String.Empty;
            Email = String.Empty;
            OverrideContractNumber = String.Empty;
            NetsuiteID = String.Empty;
        }
    }
}
