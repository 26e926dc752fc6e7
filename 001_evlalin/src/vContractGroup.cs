/*
 * Holds one contract group record, with the creating user's name and customer account details, as
 * a bindable object. Each property setter writes its field and then raises PropertyChanged named
 * after the property. Software and hardware each carry four nullable dates: warranty start and
 * end, and contract start and end. These are stored independently, so the class neither checks
 * that a start precedes its end nor fills one date from another. The renewal settings, a flag, a
 * day count and a link id, are all held as given.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
    public class vContractGroup : INotifyPropertyChanged
    {
        /// <summary>
        /// Group fields; the ids are 0 and the dates null until assigned.
        /// </summary>
        private int m_ContractGroupID;
        private string m_ContractGroupName;
        private string m_ContractGroupDisplayNumber;
        private DateTime? m_CreatedTime;
        private int m_CreatingUserID;
        private int m_BillToCustomerID;
        private Boolean m_AutoRenew;
        private int m_DaysBeforeRenewal;
        private DateTime? m_RenewedTime;
        private int m_RenewContractGroupID;
        private DateTime? m_SWWarrantyStartDate;
        private DateTime? m_SWWarrantyEndDate;
        private DateTime? m_SWContractStartDate;
        private DateTime? m_SWContractEndDate;
        private DateTime? m_HWWarrantyStartDate;
        private DateTime? m_HWWarrantyEndDate;
        private DateTime? m_HWContractStartDate;
        private DateTime? m_HWContractEndDate;

        /// <summary>
        /// Descriptive fields held next to the ids above. Setting CreatingUserID does not update
        /// CreatingUserName.
        /// </summary>
        private string m_CreatingUserName;
        private string m_AccountNumber;
        private string m_BizName;


        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is read into a local before testing, so a concurrent unsubscribe cannot
            // null it between the check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public int ContractGroupID
        {
            get { return m_ContractGroupID; }
            set
            {
                m_ContractGroupID = value;
                OnPropertyChanged("ContractGroupID");
            }
        }

        public string ContractGroupName
        {
            get { return m_ContractGroupName; }
            set
            {
                m_ContractGroupName = value;
                OnPropertyChanged("ContractGroupName");
            }
        }

        public string ContractGroupDisplayNumber
        {
            get { return m_ContractGroupDisplayNumber; }
            set
            {
                // The display number is a string separate from ContractGroupID, so it may hold
                // text that is not the numeric id.
                m_ContractGroupDisplayNumber = value;
                OnPropertyChanged("ContractGroupDisplayNumber");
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

        public int CreatingUserID
        {
            get { return m_CreatingUserID; }
            set
            {
                m_CreatingUserID = value;
                OnPropertyChanged("CreatingUserID");
            }
        }

        public int BillToCustomerID
        {
            get { return m_BillToCustomerID; }
            set
            {
                // BillToCustomerID is a bare id; AccountNumber and BizName are not looked up from
                // it.
                m_BillToCustomerID = value;
                OnPropertyChanged("BillToCustomerID");
            }
        }

        public Boolean AutoRenew
        {
            get { return m_AutoRenew; }
            set
            {
                // A Boolean flag that defaults to false; setting it does not touch
                // DaysBeforeRenewal or RenewedTime.
                m_AutoRenew = value;
                OnPropertyChanged("AutoRenew");
            }
        }

        public int DaysBeforeRenewal
        {
            get { return m_DaysBeforeRenewal; }
            set
            {
                // Any int is accepted, zero or negative included. For example, 30 is stored as 30
                // with no check against AutoRenew or RenewedTime.
                m_DaysBeforeRenewal = value;
                OnPropertyChanged("DaysBeforeRenewal");
            }
        }

        public DateTime? RenewedTime
        {
            get { return m_RenewedTime; }
            set
            {
                m_RenewedTime = value;
                OnPropertyChanged("RenewedTime");
            }
        }

        public int RenewContractGroupID
        {
            get { return m_RenewContractGroupID; }
            set
            {
                // RenewContractGroupID holds 0 until set, the same value an explicit assignment of
                // 0 would leave.
                m_RenewContractGroupID = value;
                OnPropertyChanged("RenewContractGroupID");
            }
        }

        public DateTime? SWWarrantyStartDate
        {
            get { return m_SWWarrantyStartDate; }
            set
            {
                // Each of the eight date setters stores null or a date as given. Setting
                // SWWarrantyStartDate leaves SWWarrantyEndDate untouched.
                m_SWWarrantyStartDate = value;
                OnPropertyChanged("SWWarrantyStartDate");
            }
        }

        public DateTime? SWWarrantyEndDate
        {
            get { return m_SWWarrantyEndDate; }
            set
            {
                m_SWWarrantyEndDate = value;
                OnPropertyChanged("SWWarrantyEndDate");
            }
        }

        public DateTime? SWContractStartDate
        {
            get { return m_SWContractStartDate; }
            set
            {
                m_SWContractStartDate = value;
                OnPropertyChanged("SWContractStartDate");
            }
        }

        public DateTime? SWContractEndDate
        {
            get { return m_SWContractEndDate; }
            set
            {
                m_SWContractEndDate = value;
                OnPropertyChanged("SWContractEndDate");
            }
        }

        public DateTime? HWWarrantyStartDate
        {
            get { return m_HWWarrantyStartDate; }
            set
            {
                m_HWWarrantyStartDate = value;
                OnPropertyChanged("HWWarrantyStartDate");
            }
        }

        public DateTime? HWWarrantyEndDate
        {
            get { return m_HWWarrantyEndDate; }
            set
            {
                m_HWWarrantyEndDate = value;
                OnPropertyChanged("HWWarrantyEndDate");
            }
        }

        public DateTime? HWContractStartDate
        {
            get { return m_HWContractStartDate; }
            set
            {
                // The hardware contract dates parallel the software ones but share no field with
                // them.
                m_HWContractStartDate = value;
                OnPropertyChanged("HWContractStartDate");
            }
        }

        public DateTime? HWContractEndDate
        {
            get { return m_HWContractEndDate; }
            set
            {
                m_HWContractEndDate = value;
                OnPropertyChanged("HWContractEndDate");
            }
        }

        public string CreatingUserName
        {
            get { return m_CreatingUserName; }
            set
            {
                m_CreatingUserName = value;
                OnPropertyChanged("CreatingUserName");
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

        public string BizName
        {
            get { return m_BizName; }
            set
            {
                // BizName is stored as given, and setting it leaves AccountNumber as it was.
                m_BizName = value;
                OnPropertyChanged("BizName");
            }
        }
    }
}
