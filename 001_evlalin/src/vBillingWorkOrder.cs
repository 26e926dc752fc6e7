/*
 * Holds one work order's billing data as properties backed by private fields, with change
 * notification through INotifyPropertyChanged. Every setter stores its value and then raises
 * PropertyChanged with its own name, with no comparison or validation. IDs are ints that read 0
 * until set, times are nullable DateTime values that read null, and strings read null. Subtotal,
 * Taxes and Total are stored rather than calculated, so the code that fills the object keeps them
 * consistent.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// All 30 properties follow the same store-then-notify pattern, and no setter touches or
    /// notifies another property.
    /// </summary>
    public class vBillingWorkOrder : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with this instance as sender when at least one handler is
        /// attached, and otherwise does nothing. The name must match a property exactly, because
        /// subscribers compare on that string.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Same name and int type as WorkOrderID on vBillingWorkOrderLine, so lines can be matched
        /// to their work order by comparing the two values. The class holds no collection of lines
        /// itself.
        /// </summary>
        private int m_WorkOrderID;
        public int WorkOrderID
        {
            get
            {
                return m_WorkOrderID;
            }
            set
            {
                m_WorkOrderID = value;
                // Raised after the field is written, and raised again even when the same number is
                // assigned.
                OnPropertyChanged("WorkOrderID");
            }
        }
        /// <summary>
        /// StoreID is an int while SiteID further down is a string. The two are unrelated fields
        /// here, and neither is derived from the other.
        /// </summary>
        private int m_StoreID;
        public int StoreID
        {
            get
            {
                return m_StoreID;
            }
            set
            {
                m_StoreID = value;
                OnPropertyChanged("StoreID");
            }
        }
        private string m_StoreName;
        public string StoreName
        {
            get
            {
                return m_StoreName;
            }
            set
            {
                m_StoreName = value;
                OnPropertyChanged("StoreName");
            }
        }
        private string m_City;
        public string City
        {
            get
            {
                return m_City;
            }
            set
            {
                m_City = value;
                OnPropertyChanged("City");
            }
        }
        private string m_Province;
        public string Province
        {
            get
            {
                return m_Province;
            }
            set
            {
                m_Province = value;
                OnPropertyChanged("Province");
            }
        }
        /// <summary>
        /// Both reference numbers are strings, so leading zeros or letters are kept exactly as
        /// assigned.
        /// </summary>
        private string m_PrimaryReferenceNumber;
        public string PrimaryReferenceNumber
        {
            get
            {
                return m_PrimaryReferenceNumber;
            }
            set
            {
                m_PrimaryReferenceNumber = value;
                OnPropertyChanged("PrimaryReferenceNumber");
            }
        }
        private string m_SecondaryReferenceNumber;
        public string SecondaryReferenceNumber
        {
            get
            {
                return m_SecondaryReferenceNumber;
            }
            set
            {
                m_SecondaryReferenceNumber = value;
                OnPropertyChanged("SecondaryReferenceNumber");
            }
        }
        private string m_Status;
        public string Status
        {
            get
            {
                return m_Status;
            }
            set
            {
                m_Status = value;
                OnPropertyChanged("Status");
            }
        }
        private int m_TaxCodeID;
        public int TaxCodeID
        {
            get
            {
                return m_TaxCodeID;
            }
            set
            {
                m_TaxCodeID = value;
                OnPropertyChanged("TaxCodeID");
            }
        }
        /// <summary>
        /// ClosedTime and ClosedTimeLocal are two separate nullable values. No conversion runs
        /// between them, so setting one leaves the other as it was.
        /// </summary>
        private DateTime? m_ClosedTime;
        public DateTime? ClosedTime
        {
            get
            {
                return m_ClosedTime;
            }
            set
            {
                m_ClosedTime = value;
                OnPropertyChanged("ClosedTime");
            }
        }
        private DateTime? m_ClosedTimeLocal;
        public DateTime? ClosedTimeLocal
        {
            get
            {
                return m_ClosedTimeLocal;
            }
            set
            {
                m_ClosedTimeLocal = value;
                OnPropertyChanged("ClosedTimeLocal");
            }
        }
        private string m_WorkOrderType;
        public string WorkOrderType
        {
            get
            {
                return m_WorkOrderType;
            }
            set
            {
                m_WorkOrderType = value;
                OnPropertyChanged("WorkOrderType");
            }
        }
        private string m_CreditCardToken;
        public string CreditCardToken
        {
            get
            {
                return m_CreditCardToken;
            }
            set
            {
                m_CreditCardToken = value;
                OnPropertyChanged("CreditCardToken");
            }
        }
        /// <summary>
        /// Nullable, so an unbilled work order can carry no billed time. It reads null until
        /// assigned.
        /// </summary>
        private DateTime? m_BilledTimeLocal;
        public DateTime? BilledTimeLocal
        {
            get
            {
                return m_BilledTimeLocal;
            }
            set
            {
                m_BilledTimeLocal = value;
                OnPropertyChanged("BilledTimeLocal");
            }
        }
        private int m_BillingUserID;
        public int BillingUserID
        {
            get
            {
                return m_BillingUserID;
            }
            set
            {
                m_BillingUserID = value;
                OnPropertyChanged("BillingUserID");
            }
        }
        /// <summary>
        /// Same name and int type as BillingBatchID on vBillingBatch. A work order that was never
        /// placed in a batch reads 0 here, because the field is not nullable.
        /// </summary>
        private int m_BillingBatchID;
        public int BillingBatchID
        {
            get
            {
                return m_BillingBatchID;
            }
            set
            {
                m_BillingBatchID = value;
                OnPropertyChanged("BillingBatchID");
            }
        }
        /// <summary>
        /// Subtotal, Taxes and Total are independent decimals. Setting Subtotal to 100.00 and Taxes
        /// to 13.00 leaves Total at its previous value until a caller assigns 113.00 or whatever
        /// figure it computes.
        /// </summary>
        private decimal m_Subtotal;
        public decimal Subtotal
        {
            get
            {
                return m_Subtotal;
            }
            set
            {
                m_Subtotal = value;
                OnPropertyChanged("Subtotal");
            }
        }
        private decimal m_Taxes;
        public decimal Taxes
        {
            get
            {
                return m_Taxes;
            }
            set
            {
                m_Taxes = value;
                OnPropertyChanged("Taxes");
            }
        }
        private decimal m_Total;
        public decimal Total
        {
            get
            {
                return m_Total;
            }
            set
            {
                m_Total = value;
                OnPropertyChanged("Total");
            }
        }
        private string m_PaymentMethod;
        public string PaymentMethod
        {
            get
            {
                return m_PaymentMethod;
            }
            set
            {
                m_PaymentMethod = value;
                OnPropertyChanged("PaymentMethod");
            }
        }
        private int m_JobID;
        public int JobID
        {
            get
            {
                return m_JobID;
            }
            set
            {
                m_JobID = value;
                OnPropertyChanged("JobID");
            }
        }
        private int m_LineCompleteTechnicianID;
        public int LineCompleteTechnicianID
        {
            get
            {
                return m_LineCompleteTechnicianID;
            }
            set
            {
                m_LineCompleteTechnicianID = value;
                OnPropertyChanged("LineCompleteTechnicianID");
            }
        }
        private string m_UserName;
        public string UserName
        {
            get
            {
                return m_UserName;
            }
            set
            {
                m_UserName = value;
                OnPropertyChanged("UserName");
            }
        }
        private string m_JobName;
        public string JobName
        {
            get
            {
                return m_JobName;
            }
            set
            {
                m_JobName = value;
                OnPropertyChanged("JobName");
            }
        }
        private string m_JobNumber;
        public string JobNumber
        {
            get
            {
                return m_JobNumber;
            }
            set
            {
                m_JobNumber = value;
                OnPropertyChanged("JobNumber");
            }
        }
        private string m_SiteID;
        public string SiteID
        {
            get
            {
                return m_SiteID;
            }
            set
            {
                m_SiteID = value;
                OnPropertyChanged("SiteID");
            }
        }
        /// <summary>
        /// Same name and int type as BillingGroupID on vBillingBatch, which lets callers compare a
        /// work order's group with a batch's group.
        /// </summary>
        private int m_BillingGroupID;
        public int BillingGroupID
        {
            get
            {
                return m_BillingGroupID;
            }
            set
            {
                m_BillingGroupID = value;
                OnPropertyChanged("BillingGroupID");
            }
        }
        private string m_AccountNumber;
        public string AccountNumber
        {
            get
            {
                return m_AccountNumber;
            }
            set
            {
                m_AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }
        /// <summary>
        /// AccountNumber and ChargeAccountNumber are separate strings, and neither setter copies
        /// into or notifies the other.
        /// </summary>
        private string m_ChargeAccountNumber;
        public string ChargeAccountNumber
        {
            get
            {
                return m_ChargeAccountNumber;
            }
            set
            {
                m_ChargeAccountNumber = value;
                OnPropertyChanged("ChargeAccountNumber");
            }
        }
        /// <summary>
        /// ContractStatus is a separate string from Status. Each raises only its own event, and
        /// either may be null.
        /// </summary>
        private string m_ContractStatus;
        public string ContractStatus
        {
            get
            {
                return m_ContractStatus;
            }
            set
            {
                m_ContractStatus = value;
                OnPropertyChanged("ContractStatus");
            }
        }
    }
}
