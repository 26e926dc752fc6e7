/*
 * Holds one work order line as properties backed by private fields, with change notification
 * through INotifyPropertyChanged. Each setter writes its field and then raises PropertyChanged
 * with the property's name, whether or not the value changed. Times, travel and on-site figures
 * are stored independently and are never computed from each other, so any relation between them
 * holds only if the caller keeps it.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// All 20 properties use the same store-then-notify pattern, with no validation in any setter.
    /// </summary>
    public class vBillingWorkOrderLine : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Sends PropertyChanged with this instance as sender when a handler is attached, and
        /// otherwise does nothing. The name string must equal the property name for listeners to
        /// match it.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// WorkOrderID and LineNumber are separate ints. Nothing here checks that the pair is
        /// unique or that LineNumber is positive.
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
                // Raised after the store, so a handler reading WorkOrderID sees the new value.
                OnPropertyChanged("WorkOrderID");
            }
        }
        private int m_LineNumber;
        public int LineNumber
        {
            get
            {
                return m_LineNumber;
            }
            set
            {
                m_LineNumber = value;
                OnPropertyChanged("LineNumber");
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
        private string m_ProgressStatus;
        public string ProgressStatus
        {
            get
            {
                return m_ProgressStatus;
            }
            set
            {
                m_ProgressStatus = value;
                OnPropertyChanged("ProgressStatus");
            }
        }
        private int m_TechnicianID;
        public int TechnicianID
        {
            get
            {
                return m_TechnicianID;
            }
            set
            {
                m_TechnicianID = value;
                OnPropertyChanged("TechnicianID");
            }
        }
        private int m_ItemID;
        public int ItemID
        {
            get
            {
                return m_ItemID;
            }
            set
            {
                m_ItemID = value;
                OnPropertyChanged("ItemID");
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
        private string m_BillableReason;
        public string BillableReason
        {
            get
            {
                return m_BillableReason;
            }
            set
            {
                m_BillableReason = value;
                OnPropertyChanged("BillableReason");
            }
        }
        /// <summary>
        /// The three local times are nullable and unordered here. An arrival earlier than dispatch,
        /// or a completion with no arrival, is stored as given.
        /// </summary>
        private DateTime? m_DispatchTimeLocal;
        public DateTime? DispatchTimeLocal
        {
            get
            {
                return m_DispatchTimeLocal;
            }
            set
            {
                m_DispatchTimeLocal = value;
                OnPropertyChanged("DispatchTimeLocal");
            }
        }
        private DateTime? m_ArrivalTimeLocal;
        public DateTime? ArrivalTimeLocal
        {
            get
            {
                return m_ArrivalTimeLocal;
            }
            set
            {
                m_ArrivalTimeLocal = value;
                OnPropertyChanged("ArrivalTimeLocal");
            }
        }
        private DateTime? m_CompleteTimeLocal;
        public DateTime? CompleteTimeLocal
        {
            get
            {
                return m_CompleteTimeLocal;
            }
            set
            {
                m_CompleteTimeLocal = value;
                OnPropertyChanged("CompleteTimeLocal");
            }
        }
        /// <summary>
        /// ReturnTravel is a double while Travel and OnSite are ints, so combining them needs a
        /// conversion. A fractional ReturnTravel such as 0.5 is kept, whereas Travel cannot hold
        /// one.
        /// </summary>
        private double m_ReturnTravel;
        public double ReturnTravel
        {
            get
            {
                return m_ReturnTravel;
            }
            set
            {
                m_ReturnTravel = value;
                OnPropertyChanged("ReturnTravel");
            }
        }
        /// <summary>
        /// ContractID and ContractItemID use the same names and int types as on
        /// vBillingContractItem, and read 0 when the line has no contract set.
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
                OnPropertyChanged("ContractID");
            }
        }
        private int m_ContractItemID;
        public int ContractItemID
        {
            get
            {
                return m_ContractItemID;
            }
            set
            {
                m_ContractItemID = value;
                OnPropertyChanged("ContractItemID");
            }
        }
        private string m_HardwareOrSoftware;
        public string HardwareOrSoftware
        {
            get
            {
                return m_HardwareOrSoftware;
            }
            set
            {
                m_HardwareOrSoftware = value;
                OnPropertyChanged("HardwareOrSoftware");
            }
        }
        private string m_ScopeApplicability;
        public string ScopeApplicability
        {
            get
            {
                return m_ScopeApplicability;
            }
            set
            {
                m_ScopeApplicability = value;
                OnPropertyChanged("ScopeApplicability");
            }
        }
        private string m_TechnicianUserName;
        public string TechnicianUserName
        {
            get
            {
                return m_TechnicianUserName;
            }
            set
            {
                m_TechnicianUserName = value;
                OnPropertyChanged("TechnicianUserName");
            }
        }
        private string m_ItemName;
        public string ItemName
        {
            get
            {
                return m_ItemName;
            }
            set
            {
                m_ItemName = value;
                OnPropertyChanged("ItemName");
            }
        }
        private string m_ServiceTypeName;
        public string ServiceTypeName
        {
            get
            {
                return m_ServiceTypeName;
            }
            set
            {
                m_ServiceTypeName = value;
                OnPropertyChanged("ServiceTypeName");
            }
        }
        /// <summary>
        /// Travel and OnSite are not computed from the times above. With dispatch at 09:00 and
        /// arrival at 09:40, Travel stays at its previous value, 0 on a new instance, until a
        /// caller assigns 40 or another figure.
        /// </summary>
        private int m_Travel;
        public int Travel
        {
            get
            {
                return m_Travel;
            }
            set
            {
                m_Travel = value;
                OnPropertyChanged("Travel");
            }
        }
        private int m_OnSite;
        public int OnSite
        {
            get
            {
                return m_OnSite;
            }
            set
            {
                m_OnSite = value;
                OnPropertyChanged("OnSite");
            }
        }
    }
}
