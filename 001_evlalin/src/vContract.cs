/*
 * Holds one contract row, joined with store and customer details, as a bindable object; a blank
 * line in the field list separates the contract fields from the store-related ones. Every property
 * is a field wrapper whose setter assigns the value and then raises PropertyChanged with a name
 * literal. Links to other contracts and transactions are plain int ids with no lookup. Timestamps
 * are nullable DateTime values that stay null until set, and the class enforces no relation among
 * any of the fields.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
    public class vContract : INotifyPropertyChanged
    {
        /// <summary>
        /// Contract fields; the ids among them are 0 until assigned.
        /// </summary>
        private int m_ContractID;
        private int m_StoreID;
        private string m_Status;
        private int m_CreatingUserID;
        private DateTime? m_CreatedTime;
        private string m_Contact;
        private string m_Email;
        private Boolean m_AutoRenew;
        private string m_OverrideContractNumber;
        private int m_CurrentRevisionNumber;
        private DateTime? m_ContractRenewedTime;
        private int m_DuplicatedFromContractID;
        private int m_RenewedOnContractID;
        private string m_NetsuiteID;
        private int m_OriginalTxID;

        /// <summary>
        /// Store and customer fields held in the same object as the contract fields. Setting
        /// StoreID does not refresh any of them.
        /// </summary>
        private string m_StoreName;
        private string m_Suite;
        private string m_Address;
        private string m_City;
        private string m_Province;
        private string m_Country;
        private string m_Postal;
        private string m_Phone;
        private string m_SiteID;
        private string m_BizName;
        private string m_AccountNumber;
        private int m_CustomerID;
        private string m_ChargeAccountNumber;


        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is read into a local once, so the null check and the call see the same
            // delegate.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public int ContractID
        {
            get { return m_ContractID; }
            set
            {
                // Setting ContractID changes no other field; the linked-contract ids below keep
                // their own values.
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
                // Status is a free string; the setter accepts any text or null without checking it
                // against known states.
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
                // Null means no creation time was assigned; the setter also notifies when null is
                // assigned.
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

        public Boolean AutoRenew
        {
            get { return m_AutoRenew; }
            set
            {
                // Declared with the Boolean type name, which is the same type as bool, so it
                // defaults to false.
                m_AutoRenew = value;
                OnPropertyChanged("AutoRenew");
            }
        }

        public string OverrideContractNumber
        {
            get { return m_OverrideContractNumber; }
            set
            {
                m_OverrideContractNumber = value;
                OnPropertyChanged("OverrideContractNumber");
            }
        }

        public int CurrentRevisionNumber
        {
            get { return m_CurrentRevisionNumber; }
            set
            {
                // CurrentRevisionNumber accepts any int, and nothing here stops it from being set
                // lower than before.
                m_CurrentRevisionNumber = value;
                OnPropertyChanged("CurrentRevisionNumber");
            }
        }

        public DateTime? ContractRenewedTime
        {
            get { return m_ContractRenewedTime; }
            set
            {
                m_ContractRenewedTime = value;
                OnPropertyChanged("ContractRenewedTime");
            }
        }

        public int DuplicatedFromContractID
        {
            get { return m_DuplicatedFromContractID; }
            set
            {
                // DuplicatedFromContractID and RenewedOnContractID hold ids only; 0 is both their
                // default and a value that can be assigned.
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
                // This id is kept as a string, so an id with leading zeros keeps them.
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

        public string StoreName
        {
            get { return m_StoreName; }
            set
            {
                m_StoreName = value;
                OnPropertyChanged("StoreName");
            }
        }

        public string Suite
        {
            get { return m_Suite; }
            set
            {
                m_Suite = value;
                OnPropertyChanged("Suite");
            }
        }

        public string Address
        {
            get { return m_Address; }
            set
            {
                m_Address = value;
                OnPropertyChanged("Address");
            }
        }

        public string City
        {
            get { return m_City; }
            set
            {
                m_City = value;
                OnPropertyChanged("City");
            }
        }

        public string Province
        {
            get { return m_Province; }
            set
            {
                m_Province = value;
                OnPropertyChanged("Province");
            }
        }

        public string Country
        {
            get { return m_Country; }
            set
            {
                m_Country = value;
                OnPropertyChanged("Country");
            }
        }

        public string Postal
        {
            get { return m_Postal; }
            set
            {
                m_Postal = value;
                OnPropertyChanged("Postal");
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

        public string SiteID
        {
            get { return m_SiteID; }
            set
            {
                m_SiteID = value;
                OnPropertyChanged("SiteID");
            }
        }

        public string BizName
        {
            get { return m_BizName; }
            set
            {
                m_BizName = value;
                OnPropertyChanged("BizName");
            }
        }

        public string AccountNumber
        {
            get { return m_AccountNumber; }
            set
            {
                m_AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }

        public int CustomerID
        {
            get { return m_CustomerID; }
            set
            {
                // CustomerID is the only int in the store group; the text account fields next to
                // it are not derived from it.
                m_CustomerID = value;
                OnPropertyChanged("CustomerID");
            }
        }

        public string ChargeAccountNumber
        {
            get { return m_ChargeAccountNumber; }
            set
            {
                // ChargeAccountNumber and AccountNumber are separate fields, and setting one
                // leaves the other unchanged.
                m_ChargeAccountNumber = value;
                OnPropertyChanged("ChargeAccountNumber");
            }
        }
    }

}
