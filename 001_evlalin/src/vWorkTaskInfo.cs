/*
 * Holds a compact summary of a work order line for display, with store address and contacts,
 * statuses, references, the assigned technician, software, key dates and the order's first remark,
 * and raises PropertyChanged whenever a property is assigned. Each property stores into a private
 * m_ field and then calls OnPropertyChanged with its own name, so a bound view refreshes per
 * field. Next to vWorkTaskDetail in this document it keeps only the Local forms of the dispatch,
 * arrival and complete times, drops the item, service-code and contract fields, and adds
 * FirstRemark. Nothing here derives, validates or links values; the code that fills an instance
 * supplies all of them.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// No constructor is declared, so ints start at 0, the bool at false, and strings and nullable
    /// dates at null until assigned.
    /// </summary>
    public class vWorkTaskInfo : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Null while nothing is subscribed; OnPropertyChanged tests it before invoking so that
        /// assignments with no listeners do not throw.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// All setters call this after writing their field, so handlers see the updated value; a
        /// subclass overriding it must call the base to keep notifications going.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
           if (PropertyChanged != null)
               PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }


        #region Properties

        /// <summary>
        /// WorkOrderID is declared first here; declaration order has no effect on binding, which
        /// matches on the name string passed in each setter.
        /// </summary>
        private int m_WorkOrderID;
        public int WorkOrderID
        {
            get { return this.m_WorkOrderID; }
            set {
                this.m_WorkOrderID = value;
                OnPropertyChanged("WorkOrderID");
            }
        }
        private int m_StoreID;
        public int StoreID
        {
            get { return this.m_StoreID; }
            set {
                this.m_StoreID = value;
                OnPropertyChanged("StoreID");
            }
        }
        private string m_StoreName;
        public string StoreName
        {
            get { return this.m_StoreName; }
            set {
                this.m_StoreName = value;
                OnPropertyChanged("StoreName");
            }
        }
        private string m_Suite;
        public string Suite
        {
            get { return this.m_Suite; }
            set {
                this.m_Suite = value;
                OnPropertyChanged("Suite");
            }
        }
        private string m_Address;
        public string Address
        {
            get { return this.m_Address; }
            set {
                this.m_Address = value;
                OnPropertyChanged("Address");
            }
        }
        private string m_City;
        public string City
        {
            get { return this.m_City; }
            set {
                this.m_City = value;
                OnPropertyChanged("City");
            }
        }
        private string m_Province;
        public string Province
        {
            get { return this.m_Province; }
            set {
                this.m_Province = value;
                OnPropertyChanged("Province");
            }
        }
        private string m_Country;
        public string Country
        {
            get { return this.m_Country; }
            set {
                this.m_Country = value;
                OnPropertyChanged("Country");
            }
        }
        private string m_Postal;
        public string Postal
        {
            get { return this.m_Postal; }
            set {
                this.m_Postal = value;
                OnPropertyChanged("Postal");
            }
        }
        private string m_Phone;
        public string Phone
        {
            get { return this.m_Phone; }
            set {
                this.m_Phone = value;
                OnPropertyChanged("Phone");
            }
        }
        private string m_ContactPhone;
        public string ContactPhone
        {
            get { return this.m_ContactPhone; }
            set {
                this.m_ContactPhone = value;
                OnPropertyChanged("ContactPhone");
            }
        }
        private string m_Contact;
        public string Contact
        {
            get { return this.m_Contact; }
            set {
                this.m_Contact = value;
                OnPropertyChanged("Contact");
            }
        }
        private string m_AltContactPhone;
        public string AltContactPhone
        {
            get { return this.m_AltContactPhone; }
            set {
                this.m_AltContactPhone = value;
                OnPropertyChanged("AltContactPhone");
            }
        }
        private string m_AltContact;
        public string AltContact
        {
            get { return this.m_AltContact; }
            set {
                this.m_AltContact = value;
                OnPropertyChanged("AltContact");
            }
        }
        private string m_WOStatus;
        public string WOStatus
        {
            get { return this.m_WOStatus; }
            set {
                this.m_WOStatus = value;
                OnPropertyChanged("WOStatus");
            }
        }
        /// <summary>
        /// TimeZone is kept as text only; the Local date fields below are stored as given and are
        /// not computed from it.
        /// </summary>
        private string m_TimeZone;
        public string TimeZone
        {
            get { return this.m_TimeZone; }
            set {
                this.m_TimeZone = value;
                OnPropertyChanged("TimeZone");
            }
        }
        private string m_ProblemDescription;
        public string ProblemDescription
        {
            get { return this.m_ProblemDescription; }
            set {
                this.m_ProblemDescription = value;
                OnPropertyChanged("ProblemDescription");
            }
        }
        private int m_Severity;
        public int Severity
        {
            get { return this.m_Severity; }
            set {
                this.m_Severity = value;
                OnPropertyChanged("Severity");
            }
        }
        /// <summary>
        /// Eta and EtaLocal are separate nullable fields; setting one leaves the other unchanged
        /// and each raises its own notification.
        /// </summary>
        private DateTime? m_Eta;
        public DateTime? Eta
        {
            get { return this.m_Eta; }
            set {
                this.m_Eta = value;
                OnPropertyChanged("Eta");
            }
        }
        private DateTime? m_EtaLocal;
        public DateTime? EtaLocal
        {
            get { return this.m_EtaLocal; }
            set {
                this.m_EtaLocal = value;
                OnPropertyChanged("EtaLocal");
            }
        }
        private DateTime? m_ResolveTime;
        public DateTime? ResolveTime
        {
            get { return this.m_ResolveTime; }
            set {
                this.m_ResolveTime = value;
                OnPropertyChanged("ResolveTime");
            }
        }
        private DateTime? m_ResolveTimeLocal;
        public DateTime? ResolveTimeLocal
        {
            get { return this.m_ResolveTimeLocal; }
            set {
                this.m_ResolveTimeLocal = value;
                OnPropertyChanged("ResolveTimeLocal");
            }
        }
        private string m_PrimaryReferenceNumber;
        public string PrimaryReferenceNumber
        {
            get { return this.m_PrimaryReferenceNumber; }
            set {
                this.m_PrimaryReferenceNumber = value;
                OnPropertyChanged("PrimaryReferenceNumber");
            }
        }
        private string m_SecondaryReferenceNumber;
        public string SecondaryReferenceNumber
        {
            get { return this.m_SecondaryReferenceNumber; }
            set {
                this.m_SecondaryReferenceNumber = value;
                OnPropertyChanged("SecondaryReferenceNumber");
            }
        }
        private string m_SiteID;
        public string SiteID
        {
            get { return this.m_SiteID; }
            set {
                this.m_SiteID = value;
                OnPropertyChanged("SiteID");
            }
        }
        private int m_CustomerID;
        public int CustomerID
        {
            get { return this.m_CustomerID; }
            set {
                this.m_CustomerID = value;
                OnPropertyChanged("CustomerID");
            }
        }
        private string m_AccountNumber;
        public string AccountNumber
        {
            get { return this.m_AccountNumber; }
            set {
                this.m_AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }
        private int m_LineNumber;
        public int LineNumber
        {
            get { return this.m_LineNumber; }
            set {
                this.m_LineNumber = value;
                OnPropertyChanged("LineNumber");
            }
        }
        private string m_Status;
        public string Status
        {
            get { return this.m_Status; }
            set {
                this.m_Status = value;
                OnPropertyChanged("Status");
            }
        }
        private string m_ProgressStatus;
        public string ProgressStatus
        {
            get { return this.m_ProgressStatus; }
            set {
                this.m_ProgressStatus = value;
                OnPropertyChanged("ProgressStatus");
            }
        }
        private int m_TechnicianID;
        public int TechnicianID
        {
            get { return this.m_TechnicianID; }
            set {
                this.m_TechnicianID = value;
                OnPropertyChanged("TechnicianID");
            }
        }
        /// <summary>
        /// Both CreatedTime and CreatedTimeLocal are kept, whereas dispatch, arrival and completion
        /// below have only their Local forms here.
        /// </summary>
        private DateTime? m_CreatedTime;
        public DateTime? CreatedTime
        {
            get { return this.m_CreatedTime; }
            set {
                this.m_CreatedTime = value;
                OnPropertyChanged("CreatedTime");
            }
        }
        private DateTime? m_CreatedTimeLocal;
        public DateTime? CreatedTimeLocal
        {
            get { return this.m_CreatedTimeLocal; }
            set {
                this.m_CreatedTimeLocal = value;
                OnPropertyChanged("CreatedTimeLocal");
            }
        }
        /// <summary>
        /// Only the Local value exists for dispatch in this type, so code that needs the plain
        /// DispatchTime must use vWorkTaskDetail or another source.
        /// </summary>
        private DateTime? m_DispatchTimeLocal;
        public DateTime? DispatchTimeLocal
        {
            get { return this.m_DispatchTimeLocal; }
            set {
                this.m_DispatchTimeLocal = value;
                OnPropertyChanged("DispatchTimeLocal");
            }
        }
        private DateTime? m_ArrivalTimeLocal;
        public DateTime? ArrivalTimeLocal
        {
            get { return this.m_ArrivalTimeLocal; }
            set {
                this.m_ArrivalTimeLocal = value;
                OnPropertyChanged("ArrivalTimeLocal");
            }
        }
        private DateTime? m_CompleteTimeLocal;
        public DateTime? CompleteTimeLocal
        {
            get { return this.m_CompleteTimeLocal; }
            set {
                this.m_CompleteTimeLocal = value;
                OnPropertyChanged("CompleteTimeLocal");
            }
        }
        private int m_SoftwareID;
        public int SoftwareID
        {
            get { return this.m_SoftwareID; }
            set {
                this.m_SoftwareID = value;
                OnPropertyChanged("SoftwareID");
            }
        }
        /// <summary>
        /// A bool defaulting to false; assigning the same value again still raises PropertyChanged,
        /// as with every setter here.
        /// </summary>
        private bool m_TechRequestedOwnership;
        public bool TechRequestedOwnership
        {
            get { return this.m_TechRequestedOwnership; }
            set {
                this.m_TechRequestedOwnership = value;
                OnPropertyChanged("TechRequestedOwnership");
            }
        }
        /// <summary>
        /// TechnicianUserName is stored next to TechnicianID but not derived from it, so the caller
        /// keeps the two consistent.
        /// </summary>
        private string m_TechnicianUserName;
        public string TechnicianUserName
        {
            get { return this.m_TechnicianUserName; }
            set {
                this.m_TechnicianUserName = value;
                OnPropertyChanged("TechnicianUserName");
            }
        }
        private string m_SoftwareName;
        public string SoftwareName
        {
            get { return this.m_SoftwareName; }
            set {
                this.m_SoftwareName = value;
                OnPropertyChanged("SoftwareName");
            }
        }
        /// <summary>
        /// The work order's first remark, shown on the task card after the problem.
        /// </summary>
        private string m_FirstRemark;
        /// <summary>
        /// FirstRemark has no counterpart in vWorkTaskDetail; null or empty is accepted and stored
        /// unchanged.
        /// </summary>
        public string FirstRemark
        {
            get { return this.m_FirstRemark; }
            // The literal "FirstRemark" must stay equal to the property name or bound views stop
            // receiving updates for it.
            set {
                this.m_FirstRemark = value;
                OnPropertyChanged("FirstRemark");
            }
        }
        #endregion        
    }
}
