/*
 * Holds one billing batch record as public properties backed by private fields, and reports each
 * change through the INotifyPropertyChanged event. Every setter writes its field first and then
 * calls OnPropertyChanged with the property's own name. A handler that reads the property back
 * therefore already sees the new value. No setter compares old and new values or checks a range.
 * Assigning an unchanged value still raises the event, and any value, including null or a negative
 * number, is stored as given.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// Implementing INotifyPropertyChanged lets binding code and other subscribers refresh when a
    /// property is set. Nothing here derives one property from another, so WorkOrderCount and
    /// BillingTotal stay whatever the caller last assigned, whatever other fields hold.
    /// </summary>
    public class vBillingBatch : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with this instance as sender and the given name. When no handler
        /// is attached the event is null and the call does nothing. Subscribers match on the name
        /// string, so it must equal a property name exactly, and renaming a property means renaming
        /// its string too. Being protected virtual, a subclass may override it to change how
        /// notifications go out.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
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
                // Raised after the store on every assignment: setting BillingBatchID to 5 twice in
                // a row raises two events, both named BillingBatchID.
                OnPropertyChanged("BillingBatchID");
            }
        }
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
        private string m_Description;
        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                m_Description = value;
                OnPropertyChanged("Description");
            }
        }
        /// <summary>
        /// Nullable, so a batch can carry no cut-off date. On a new instance this reads null, while
        /// the int and decimal properties read 0, the strings read null and UseFlatRate reads
        /// false.
        /// </summary>
        private DateTime? m_CutOffDate;
        public DateTime? CutOffDate
        {
            get
            {
                return m_CutOffDate;
            }
            set
            {
                m_CutOffDate = value;
                OnPropertyChanged("CutOffDate");
            }
        }
        private int m_UserID;
        public int UserID
        {
            get
            {
                return m_UserID;
            }
            set
            {
                m_UserID = value;
                OnPropertyChanged("UserID");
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
        /// Nothing links ClosedTime to CreatedTime or CutOffDate, so a closed time earlier than the
        /// created time is stored without complaint.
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
        private int m_WorkOrderCount;
        public int WorkOrderCount
        {
            get
            {
                return m_WorkOrderCount;
            }
            set
            {
                m_WorkOrderCount = value;
                OnPropertyChanged("WorkOrderCount");
            }
        }
        /// <summary>
        /// Amounts and rates use decimal, which holds base-ten values such as 0.10 exactly, unlike
        /// double.
        /// </summary>
        private decimal m_BillingTotal;
        public decimal BillingTotal
        {
            get
            {
                return m_BillingTotal;
            }
            set
            {
                m_BillingTotal = value;
                OnPropertyChanged("BillingTotal");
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
        private decimal m_TravelRate;
        public decimal TravelRate
        {
            get
            {
                return m_TravelRate;
            }
            set
            {
                m_TravelRate = value;
                OnPropertyChanged("TravelRate");
            }
        }
        private decimal m_ReturnTravelRate;
        public decimal ReturnTravelRate
        {
            get
            {
                return m_ReturnTravelRate;
            }
            set
            {
                m_ReturnTravelRate = value;
                OnPropertyChanged("ReturnTravelRate");
            }
        }
        private decimal m_LaborRate;
        public decimal LaborRate
        {
            get
            {
                return m_LaborRate;
            }
            set
            {
                m_LaborRate = value;
                OnPropertyChanged("LaborRate");
            }
        }
        private decimal m_AfterHourLaborRate;
        public decimal AfterHourLaborRate
        {
            get
            {
                return m_AfterHourLaborRate;
            }
            set
            {
                m_AfterHourLaborRate = value;
                OnPropertyChanged("AfterHourLaborRate");
            }
        }
        /// <summary>
        /// These two minimums and the two rounding units below are plain ints with no check, so
        /// zero or negative values are kept exactly as set.
        /// </summary>
        private int m_MinLaborMinutes;
        public int MinLaborMinutes
        {
            get
            {
                return m_MinLaborMinutes;
            }
            set
            {
                m_MinLaborMinutes = value;
                OnPropertyChanged("MinLaborMinutes");
            }
        }
        private int m_MinTravelMinutes;
        public int MinTravelMinutes
        {
            get
            {
                return m_MinTravelMinutes;
            }
            set
            {
                m_MinTravelMinutes = value;
                OnPropertyChanged("MinTravelMinutes");
            }
        }
        private int m_TravelRoundingUnit;
        public int TravelRoundingUnit
        {
            get
            {
                return m_TravelRoundingUnit;
            }
            set
            {
                m_TravelRoundingUnit = value;
                OnPropertyChanged("TravelRoundingUnit");
            }
        }
        private int m_LaborRoundingUnit;
        public int LaborRoundingUnit
        {
            get
            {
                return m_LaborRoundingUnit;
            }
            set
            {
                m_LaborRoundingUnit = value;
                OnPropertyChanged("LaborRoundingUnit");
            }
        }
        private decimal m_FlatRate;
        public decimal FlatRate
        {
            get
            {
                return m_FlatRate;
            }
            set
            {
                m_FlatRate = value;
                OnPropertyChanged("FlatRate");
            }
        }
        /// <summary>
        /// UseFlatRate and FlatRate are independent fields. Setting one neither changes nor
        /// notifies the other, so each raises only its own event.
        /// </summary>
        private bool m_UseFlatRate;
        public bool UseFlatRate
        {
            get
            {
                return m_UseFlatRate;
            }
            set
            {
                m_UseFlatRate = value;
                OnPropertyChanged("UseFlatRate");
            }
        }
        /// <summary>
        /// Held as a separate string beside BillingGroupID. Changing the ID does not refresh this
        /// text, and the two can disagree if only one is assigned.
        /// </summary>
        private string m_BillingGroupDescription;
        public string BillingGroupDescription
        {
            get
            {
                return m_BillingGroupDescription;
            }
            set
            {
                m_BillingGroupDescription = value;
                OnPropertyChanged("BillingGroupDescription");
            }
        }
        private string m_ExportInterface;
        public string ExportInterface
        {
            get
            {
                return m_ExportInterface;
            }
            set
            {
                m_ExportInterface = value;
                OnPropertyChanged("ExportInterface");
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
                // Like every other setter here, it notifies once per assignment, so filling all 23
                // properties one by one raises 23 events.
                OnPropertyChanged("UserName");
            }
        }
    }
}
