/*
 * Holds one contract group record as plain state with change notification. Every public property
 * is backed by a private field, and each setter stores the new value and then raises
 * PropertyChanged with that property's name through OnPropertyChanged. No setter compares against
 * the old value or validates input, so assigning the same value still notifies, and any check on
 * the dates or IDs has to be made by the caller. The constructor sets the two string properties to
 * string.Empty, and every other member starts at its type default.
 */
using System;

namespace evlalin
{
    public class eContractGroup: System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged for the given name only when at least one handler is attached;
        /// with none attached the call does nothing. Because it is protected and virtual, a derived
        /// class can override it to react to every property change, including the two raised from
        /// the constructor.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged (this, new System.ComponentModel.PropertyChangedEventArgs (propertyName));
            }
        }
        /// <summary>
        /// The int and bool backing fields start at 0 and false, and the nullable DateTime fields
        /// start at null, which means no date has been assigned.
        /// </summary>
        private int m_ContractGroupID;
        private string m_ContractGroupName;
        private string m_ContractGroupDisplayNumber;
        private DateTime? m_CreatedTime;
        private int m_CreatingUserID;
        private int m_BillToCustomerID;
        private bool m_AutoRenew;
        private int m_DaysBeforeRenewal;
        private DateTime? m_RenewedTime;
        /// <summary>
        /// This is a plain int rather than a nullable one, so an unset value reads as 0, exactly
        /// like an explicit 0.
        /// </summary>
        private int m_RenewContractGroupID;
        /// <summary>
        /// The software and hardware blocks each hold separate warranty and contract start/end
        /// pairs. Nothing here checks that a start precedes its end, and any of the eight dates may
        /// be null on its own.
        /// </summary>
        private DateTime? m_SWWarrantyStartDate;
        private DateTime? m_SWWarrantyEndDate;
        private DateTime? m_SWContractStartDate;
        private DateTime? m_SWContractEndDate;
        private DateTime? m_HWWarrantyStartDate;
        private DateTime? m_HWWarrantyEndDate;
        private DateTime? m_HWContractStartDate;
        private DateTime? m_HWContractEndDate;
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
                // The literal must match the property name. If the property is renamed and this
                // string is not, listeners that filter on the name stop seeing the change.
                this.OnPropertyChanged ("ContractGroupID");
            }
        }
        public string ContractGroupName
        {
            get
            {
                return this.m_ContractGroupName;
            }
            set
            {
                m_ContractGroupName = value;
                this.OnPropertyChanged ("ContractGroupName");
            }
        }
        public string ContractGroupDisplayNumber
        {
            get
            {
                return this.m_ContractGroupDisplayNumber;
            }
            set
            {
                m_ContractGroupDisplayNumber = value;
                this.OnPropertyChanged ("ContractGroupDisplayNumber");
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
        public int BillToCustomerID
        {
            get
            {
                return this.m_BillToCustomerID;
            }
            set
            {
                m_BillToCustomerID = value;
                this.OnPropertyChanged ("BillToCustomerID");
            }
        }
        public bool AutoRenew
        {
            get
            {
                return this.m_AutoRenew;
            }
            set
            {
                m_AutoRenew = value;
                this.OnPropertyChanged ("AutoRenew");
            }
        }
        /// <summary>
        /// Any int is accepted, including zero and negatives, and this setter has no link to
        /// AutoRenew.
        /// </summary>
        public int DaysBeforeRenewal
        {
            get
            {
                return this.m_DaysBeforeRenewal;
            }
            set
            {
                m_DaysBeforeRenewal = value;
                this.OnPropertyChanged ("DaysBeforeRenewal");
            }
        }
        /// <summary>
        /// Stays null until assigned. The setter stores null as readily as a date and notifies in
        /// both cases.
        /// </summary>
        public DateTime? RenewedTime
        {
            get
            {
                return this.m_RenewedTime;
            }
            set
            {
                m_RenewedTime = value;
                this.OnPropertyChanged ("RenewedTime");
            }
        }
        public int RenewContractGroupID
        {
            get
            {
                return this.m_RenewContractGroupID;
            }
            set
            {
                m_RenewContractGroupID = value;
                this.OnPropertyChanged ("RenewContractGroupID");
            }
        }
        public DateTime? SWWarrantyStartDate
        {
            get
            {
                return this.m_SWWarrantyStartDate;
            }
            set
            {
                m_SWWarrantyStartDate = value;
                this.OnPropertyChanged ("SWWarrantyStartDate");
            }
        }
        public DateTime? SWWarrantyEndDate
        {
            get
            {
                return this.m_SWWarrantyEndDate;
            }
            set
            {
                m_SWWarrantyEndDate = value;
                this.OnPropertyChanged ("SWWarrantyEndDate");
            }
        }
        public DateTime? SWContractStartDate
        {
            get
            {
                return this.m_SWContractStartDate;
            }
            set
            {
                m_SWContractStartDate = value;
                this.OnPropertyChanged ("SWContractStartDate");
            }
        }
        public DateTime? SWContractEndDate
        {
            get
            {
                return this.m_SWContractEndDate;
            }
            set
            {
                m_SWContractEndDate = value;
                this.OnPropertyChanged ("SWContractEndDate");
            }
        }
        public DateTime? HWWarrantyStartDate
        {
            get
            {
                return this.m_HWWarrantyStartDate;
            }
            set
            {
                m_HWWarrantyStartDate = value;
                this.OnPropertyChanged ("HWWarrantyStartDate");
            }
        }
        public DateTime? HWWarrantyEndDate
        {
            get
            {
                return this.m_HWWarrantyEndDate;
            }
            set
            {
                m_HWWarrantyEndDate = value;
                this.OnPropertyChanged ("HWWarrantyEndDate");
            }
        }
        public DateTime? HWContractStartDate
        {
            get
            {
                return this.m_HWContractStartDate;
            }
            set
            {
                m_HWContractStartDate = value;
                this.OnPropertyChanged ("HWContractStartDate");
            }
        }
        public DateTime? HWContractEndDate
        {
            get
            {
                return this.m_HWContractEndDate;
            }
            set
            {
                m_HWContractEndDate = value;
                this.OnPropertyChanged ("HWContractEndDate");
            }
        }
        /// <summary>
        /// Assigns through the setters rather than the fields, so each assignment raises
        /// PropertyChanged. No handler can be attached yet, so only an override of
        /// OnPropertyChanged in a derived class would see these two calls, and that override runs
        /// before the derived constructor body.
        /// </summary>
        public eContractGroup()
        {
            // Later assignments can still set these back to null, because the setters do not guard
            // against it.
            this.ContractGroupName = string.Empty;
            this.ContractGroupDisplayNumber = string.Empty;
        }
    }
}
