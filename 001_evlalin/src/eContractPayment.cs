/*
 * Holds one payment record keyed by ContractID and PaymentNumber, both marked PrimaryKey. It also
 * stores a nullable PaymentTime, a decimal Amount, a user ID, and Reference and Notes text.
 * Setters store their value and raise PropertyChanged with the property name, with no checks on
 * sign, range or null, and the constructor starts both strings at string.Empty.
 */
using System;

namespace evlalin
{
    public class eContractPayment: System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged (this, new System.ComponentModel.PropertyChangedEventArgs (propertyName));
            }
        }
        private int m_ContractID;
        /// <summary>
        /// PaymentNumber is not generated here; a new instance holds 0 until the caller assigns a
        /// number.
        /// </summary>
        private int m_PaymentNumber;
        /// <summary>
        /// Null means no time was assigned; nothing sets it to the current time when the object is
        /// created.
        /// </summary>
        private DateTime? m_PaymentTime;
        /// <summary>
        /// Amount starts at 0 and accepts any decimal, so zero and negative amounts are stored
        /// unchanged.
        /// </summary>
        private decimal m_Amount;
        private int m_UserID;
        private string m_Reference;
        private string m_Notes;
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
        public int PaymentNumber
        {
            get
            {
                return this.m_PaymentNumber;
            }
            set
            {
                m_PaymentNumber = value;
                this.OnPropertyChanged ("PaymentNumber");
            }
        }
        public DateTime? PaymentTime
        {
            get
            {
                return this.m_PaymentTime;
            }
            set
            {
                m_PaymentTime = value;
                this.OnPropertyChanged ("PaymentTime");
            }
        }
        public decimal Amount
        {
            get
            {
                return this.m_Amount;
            }
            set
            {
                m_Amount = value;
                this.OnPropertyChanged ("Amount");
            }
        }
        public int UserID
        {
            get
            {
                return this.m_UserID;
            }
            set
            {
                m_UserID = value;
                this.OnPropertyChanged ("UserID");
            }
        }
        public string Reference
        {
            get
            {
                return this.m_Reference;
            }
            set
            {
                m_Reference = value;
                this.OnPropertyChanged ("Reference");
            }
        }
        public string Notes
        {
            get
            {
                return this.m_Notes;
            }
            set
            {
                m_Notes = value;
                this.OnPropertyChanged ("Notes");
            }
        }
        /// <summary>
        /// Assigns through the setters, so PropertyChanged is raised twice during construction.
        /// </summary>
        public eContractPayment()
        {
            this.Reference = string.Empty;
            this.Notes = string.Empty;
        }
    }
}
