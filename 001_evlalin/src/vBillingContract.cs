/*
 * Holds one billing contract record as properties backed by private fields, with change
 * notification through INotifyPropertyChanged. Each setter stores its value and then raises
 * PropertyChanged carrying its own property name. No setter compares values, validates input or
 * updates any other property. Totals, dates and revision numbers therefore stay exactly as the
 * caller assigned them, and any consistency between them has to be kept by the code that fills the
 * object.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// All 29 properties follow the same store-then-notify pattern. No property is computed, and no
    /// setter raises an event for a property other than its own.
    /// </summary>
    public class vBillingContract : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Sends PropertyChanged with this instance as sender. With no subscriber the event field
        /// is null and nothing happens. The name string must match a property name exactly, because
        /// listeners compare on it.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// ContractID and RevisionNumber are two separate ints. Nothing here ties them together or
        /// checks RevisionNumber against CurrentRevisionNumber.
        /// </summary>
        private int m_ContractID;
        public int ContractID
        {
            get
            {
                return m_ContractID;
            }
            set
            {
                m_ContractID = value;
                // Raised after the field is written, so a handler reading ContractID sees the new
                // value. Assigning the same ID again still raises the event.
                OnPropertyChanged("ContractID");
            }
        }
        private int m_RevisionNumber;
        public int RevisionNumber
        {
            get
            {
                return m_RevisionNumber;
            }
            set
            {
                m_RevisionNumber = value;
                OnPropertyChanged("RevisionNumber");
            }
        }
        private string m_ContractType;
        public string ContractType
        {
            get
            {
                return m_ContractType;
            }
            set
            {
                m_ContractType = value;
                OnPropertyChanged("ContractType");
            }
        }
        private int m_CreatingUserID;
        public int CreatingUserID
        {
            get
            {
                return m_CreatingUserID;
            }
            set
            {
                m_CreatingUserID = value;
                OnPropertyChanged("CreatingUserID");
            }
        }
        private DateTime? m_CreatedTime;
        public DateTime? CreatedTime
        {
            get
            {
                return m_CreatedTime;
            }
            set
            {
                m_CreatedTime = value;
                OnPropertyChanged("CreatedTime");
            }
        }
        /// <summary>
        /// These IDs are non-nullable ints, so an unset ID reads 0. This object alone cannot tell
        /// an ID that was never set from one assigned 0.
        /// </summary>
        private int m_SoftwareCoverageID;
        public int SoftwareCoverageID
        {
            get
            {
                return m_SoftwareCoverageID;
            }
            set
            {
                m_SoftwareCoverageID = value;
                OnPropertyChanged("SoftwareCoverageID");
            }
        }
        private int m_HardwareCoverageID;
        public int HardwareCoverageID
        {
            get
            {
                return m_HardwareCoverageID;
            }
            set
            {
                m_HardwareCoverageID = value;
                OnPropertyChanged("HardwareCoverageID");
            }
        }
        private int m_ServiceTypeID;
        public int ServiceTypeID
        {
            get
            {
                return m_ServiceTypeID;
            }
            set
            {
                m_ServiceTypeID = value;
                OnPropertyChanged("ServiceTypeID");
            }
        }
        private int m_PrincipalSoftwareID;
        public int PrincipalSoftwareID
        {
            get
            {
                return m_PrincipalSoftwareID;
            }
            set
            {
                m_PrincipalSoftwareID = value;
                OnPropertyChanged("PrincipalSoftwareID");
            }
        }
        /// <summary>
        /// PaymentMethod and BillingSchedule accept any text, including null or empty. No list of
        /// allowed values is enforced here.
        /// </summary>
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
        private string m_BillingSchedule;
        public string BillingSchedule
        {
            get
            {
                return m_BillingSchedule;
            }
            set
            {
                m_BillingSchedule = value;
                OnPropertyChanged("BillingSchedule");
            }
        }
        private int m_ContractPricingSchemeID;
        public int ContractPricingSchemeID
        {
            get
            {
                return m_ContractPricingSchemeID;
            }
            set
            {
                m_ContractPricingSchemeID = value;
                OnPropertyChanged("ContractPricingSchemeID");
            }
        }
        /// <summary>
        /// The software and hardware dates come in four nullable start and end pairs. No setter
        /// checks that a start precedes its end or that an end appears only with a start. Setting
        /// SWContractEndDate earlier than SWContractStartDate is stored as is.
        /// </summary>
        private DateTime? m_SWWarrantyStartDate;
        public DateTime? SWWarrantyStartDate
        {
            get
            {
                return m_SWWarrantyStartDate;
            }
            set
            {
                m_SWWarrantyStartDate = value;
                OnPropertyChanged("SWWarrantyStartDate");
            }
        }
        private DateTime? m_SWWarrantyEndDate;
        public DateTime? SWWarrantyEndDate
        {
            get
            {
                return m_SWWarrantyEndDate;
            }
            set
            {
                m_SWWarrantyEndDate = value;
                OnPropertyChanged("SWWarrantyEndDate");
            }
        }
        private DateTime? m_SWContractStartDate;
        public DateTime? SWContractStartDate
        {
            get
            {
                return m_SWContractStartDate;
            }
            set
            {
                m_SWContractStartDate = value;
                OnPropertyChanged("SWContractStartDate");
            }
        }
        private DateTime? m_SWContractEndDate;
        public DateTime? SWContractEndDate
        {
            get
            {
                return m_SWContractEndDate;
            }
            set
            {
                m_SWContractEndDate = value;
                OnPropertyChanged("SWContractEndDate");
            }
        }
        private DateTime? m_HWWarrantyStartDate;
        public DateTime? HWWarrantyStartDate
        {
            get
            {
                return m_HWWarrantyStartDate;
            }
            set
            {
                m_HWWarrantyStartDate = value;
                OnPropertyChanged("HWWarrantyStartDate");
            }
        }
        private DateTime? m_HWWarrantyEndDate;
        public DateTime? HWWarrantyEndDate
        {
            get
            {
                return m_HWWarrantyEndDate;
            }
            set
            {
                m_HWWarrantyEndDate = value;
                OnPropertyChanged("HWWarrantyEndDate");
            }
        }
        private DateTime? m_HWContractStartDate;
        public DateTime? HWContractStartDate
        {
            get
            {
                return m_HWContractStartDate;
            }
            set
            {
                m_HWContractStartDate = value;
                OnPropertyChanged("HWContractStartDate");
            }
        }
        private DateTime? m_HWContractEndDate;
        public DateTime? HWContractEndDate
        {
            get
            {
                return m_HWContractEndDate;
            }
            set
            {
                m_HWContractEndDate = value;
                OnPropertyChanged("HWContractEndDate");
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
        /// Taxes, Discount and the totals below are stored decimals, not results of a calculation.
        /// Setting Discount does not update TotalDiscount, TotalBeforeTax or Total, and raises only
        /// its own event.
        /// </summary>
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
        private decimal m_Discount;
        public decimal Discount
        {
            get
            {
                return m_Discount;
            }
            set
            {
                m_Discount = value;
                OnPropertyChanged("Discount");
            }
        }
        private decimal m_TotalDiscount;
        public decimal TotalDiscount
        {
            get
            {
                return m_TotalDiscount;
            }
            set
            {
                m_TotalDiscount = value;
                OnPropertyChanged("TotalDiscount");
            }
        }
        /// <summary>
        /// If a caller works out TotalBeforeDiscount 100.00, TotalDiscount 10.00, TotalBeforeTax
        /// 90.00, Taxes 11.70 and Total 101.70, it must assign each of those values itself.
        /// Otherwise the object holds whatever mix of old and new figures was last set.
        /// </summary>
        private decimal m_TotalBeforeDiscount;
        public decimal TotalBeforeDiscount
        {
            get
            {
                return m_TotalBeforeDiscount;
            }
            set
            {
                m_TotalBeforeDiscount = value;
                OnPropertyChanged("TotalBeforeDiscount");
            }
        }
        private decimal m_TotalBeforeTax;
        public decimal TotalBeforeTax
        {
            get
            {
                return m_TotalBeforeTax;
            }
            set
            {
                m_TotalBeforeTax = value;
                OnPropertyChanged("TotalBeforeTax");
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
        /// <summary>
        /// Status is free text with no fixed set of values. Null is accepted and is also the value
        /// before the first assignment.
        /// </summary>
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
        /// <summary>
        /// Kept apart from RevisionNumber. Each raises only its own event and neither updates the
        /// other, so the two can differ in any direction.
        /// </summary>
        private int m_CurrentRevisionNumber;
        public int CurrentRevisionNumber
        {
            get
            {
                return m_CurrentRevisionNumber;
            }
            set
            {
                m_CurrentRevisionNumber = value;
                OnPropertyChanged("CurrentRevisionNumber");
            }
        }
    }
}
