/*
 * Holds one technician row: user identity and contact fields, status and type strings, dispatch
 * and location flags, warehouse and branch IDs, culture, timezone, a time clock number and a
 * nullable last-assigned time. Each property is a backing field plus a setter that stores the
 * value and then raises PropertyChanged with the property name. Setting several properties in a
 * row therefore produces one event per assignment, in that order. Nothing links the fields:
 * changing PrimaryWarehouseID, for example, leaves WarehouseName as it was.
 */
using System.ComponentModel;
using System;
namespace evlalin
{
    public class vTechnician: INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Skips the raise when no handler is attached, and builds a fresh PropertyChangedEventArgs
        /// on every call.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int m_UserID;
        public  int UserID
        {
            get {return m_UserID;}
            set {m_UserID = value; OnPropertyChanged("UserID");}
        }

        /// <summary>
        /// Status and UserStatus are separate strings with no link between them, and setting one
        /// raises only its own name.
        /// </summary>
        private string m_Status;
        public  string Status
        {
            get {return m_Status;}
            set {m_Status = value; OnPropertyChanged("Status");}
        }

        private string m_TechnicianType;
        public  string TechnicianType
        {
            get {return m_TechnicianType;}
            set {m_TechnicianType = value; OnPropertyChanged("TechnicianType");}
        }

        /// <summary>
        /// The bool flags start false until assigned, so a new instance reads as not third party,
        /// no multiple dispatch, no location reporting and not a sales person.
        /// </summary>
        private bool m_IsThirdParty;
        public  bool IsThirdParty
        {
            get {return m_IsThirdParty;}
            set {m_IsThirdParty = value; OnPropertyChanged("IsThirdParty");}
        }

        private bool m_AllowMultipleDispatch;
        public  bool AllowMultipleDispatch
        {
            get {return m_AllowMultipleDispatch;}
            set {m_AllowMultipleDispatch = value; OnPropertyChanged("AllowMultipleDispatch");}
        }

        private int m_SCTypeGroupID;
        public  int SCTypeGroupID
        {
            get {return m_SCTypeGroupID;}
            set {m_SCTypeGroupID = value; OnPropertyChanged("SCTypeGroupID");}
        }

        /// <summary>
        /// PrimaryWarehouseID and RepairWarehouseID are independent ints that default to 0. This
        /// class does not check that either one matches any warehouse.
        /// </summary>
        private int m_PrimaryWarehouseID;
        public  int PrimaryWarehouseID
        {
            get {return m_PrimaryWarehouseID;}
            set {m_PrimaryWarehouseID = value; OnPropertyChanged("PrimaryWarehouseID");}
        }

        private int m_RepairWarehouseID;
        public  int RepairWarehouseID
        {
            get {return m_RepairWarehouseID;}
            set {m_RepairWarehouseID = value; OnPropertyChanged("RepairWarehouseID");}
        }

        private bool m_ReportLocation;
        public  bool ReportLocation
        {
            get {return m_ReportLocation;}
            set {m_ReportLocation = value; OnPropertyChanged("ReportLocation");}
        }

        private string m_UserName;
        public  string UserName
        {
            get {return m_UserName;}
            set {m_UserName = value; OnPropertyChanged("UserName");}
        }

        private string m_Email;
        public  string Email
        {
            get {return m_Email;}
            set {m_Email = value; OnPropertyChanged("Email");}
        }

        private bool m_IsSalesPerson;
        public  bool IsSalesPerson
        {
            get {return m_IsSalesPerson;}
            set {m_IsSalesPerson = value; OnPropertyChanged("IsSalesPerson");}
        }

        /// <summary>
        /// CellPhone, Email and the other strings default to null, not to an empty string.
        /// </summary>
        private string m_CellPhone;
        public  string CellPhone
        {
            get {return m_CellPhone;}
            set {m_CellPhone = value; OnPropertyChanged("CellPhone");}
        }

        private int m_BranchID;
        public  int BranchID
        {
            get {return m_BranchID;}
            set {m_BranchID = value; OnPropertyChanged("BranchID");}
        }

        /// <summary>
        /// Culture and Timezone are kept as raw strings; nothing here parses or validates them.
        /// </summary>
        private string m_Culture;
        public  string Culture
        {
            get {return m_Culture;}
            set {m_Culture = value; OnPropertyChanged("Culture");}
        }

        private string m_Timezone;
        public  string Timezone
        {
            get {return m_Timezone;}
            set {m_Timezone = value; OnPropertyChanged("Timezone");}
        }

        private string m_UserStatus;
        public  string UserStatus
        {
            get {return m_UserStatus;}
            set {m_UserStatus = value; OnPropertyChanged("UserStatus");}
        }

        private string m_TimeClockNumber;
        public  string TimeClockNumber
        {
            get {return m_TimeClockNumber;}
            set {m_TimeClockNumber = value; OnPropertyChanged("TimeClockNumber");}
        }

        /// <summary>
        /// This is nullable, so an absent last-assigned time stays null rather than becoming
        /// DateTime.MinValue. Readers must handle the case where HasValue is false.
        /// </summary>
        private DateTime? m_LastAssigned;
        public  DateTime? LastAssigned
        {
            get {return m_LastAssigned;}
            set {m_LastAssigned = value; OnPropertyChanged("LastAssigned");}
        }

        private string m_WarehouseName;
        public  string WarehouseName
        {
            get {return m_WarehouseName;}
            set {m_WarehouseName = value; OnPropertyChanged("WarehouseName");}
        }
    }
}
