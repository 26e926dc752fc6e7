/*
 * Holds a flat record combining action values with related status, user contact, branch, time zone
 * and paired nullable time values. Each property raises PropertyChanged on every assignment. Each
 * setter stores the value and then calls OnPropertyChanged with the property name as a literal
 * string, which raises the event only when a handler is attached. Its first seventeen properties
 * have the same names and types as those of vWorkOrderLineAction, but the two classes share no
 * base type or code, so a change to one is not reflected in the other. No setter validates,
 * compares old and new values, or touches another property.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// The class name is spelled vWorkorderLineActionInfo with a lower-case o, so code referring to
    /// it must use that exact casing. With no constructor, ints start at 0, the bool false, and
    /// strings and times null.
    /// </summary>
    public class vWorkorderLineActionInfo : INotifyPropertyChanged
    {
        private int m_WorkOrderID;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Every setter below calls this with its own property name as a literal, so renaming a
        /// property without updating the string leaves name-keyed listeners waiting on the old
        /// name.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public int WorkOrderID
        {
            get { return m_WorkOrderID; }
            // Assigns first and then notifies, so handlers read the new value. An unchanged value
            // still raises the event.
            set { m_WorkOrderID = value; OnPropertyChanged("WorkOrderID"); }
        }

        private int m_LineNumber;
        public int LineNumber
        {
            get { return m_LineNumber; }
            set { m_LineNumber = value; OnPropertyChanged("LineNumber"); }
        }

        /// <summary>
        /// ActionNumber, LineNumber and WorkOrderID are stored independently, with no combined key
        /// or check that they refer to each other.
        /// </summary>
        private int m_ActionNumber;
        public int ActionNumber
        {
            get { return m_ActionNumber; }
            set { m_ActionNumber = value; OnPropertyChanged("ActionNumber"); }
        }

        private int m_StockItemID;
        public int StockItemID
        {
            get { return m_StockItemID; }
            set { m_StockItemID = value; OnPropertyChanged("StockItemID"); }
        }

        private string m_ActionType;
        public string ActionType
        {
            get { return m_ActionType; }
            set { m_ActionType = value; OnPropertyChanged("ActionType"); }
        }

        /// <summary>
        /// An int with no range check, so zero and negative values are accepted.
        /// </summary>
        private int m_Quantity;
        public int Quantity
        {
            get { return m_Quantity; }
            set { m_Quantity = value; OnPropertyChanged("Quantity"); }
        }

        private string m_SerialNumber;
        public string SerialNumber
        {
            get { return m_SerialNumber; }
            set { m_SerialNumber = value; OnPropertyChanged("SerialNumber"); }
        }

        /// <summary>
        /// Defaults to false and is not tied to SerialNumber, InventoryTxID or Defect.
        /// </summary>
        private bool m_IsReplacement;
        public bool IsReplacement
        {
            get { return m_IsReplacement; }
            set { m_IsReplacement = value; OnPropertyChanged("IsReplacement"); }
        }

        private int m_InventoryTxID;
        public int InventoryTxID
        {
            get { return m_InventoryTxID; }
            set { m_InventoryTxID = value; OnPropertyChanged("InventoryTxID"); }
        }

        private string m_Defect;
        public string Defect
        {
            get { return m_Defect; }
            set { m_Defect = value; OnPropertyChanged("Defect"); }
        }

        private string m_Urgency;
        public string Urgency
        {
            get { return m_Urgency; }
            set { m_Urgency = value; OnPropertyChanged("Urgency"); }
        }

        /// <summary>
        /// UserID is only a number. UserName, Email and CellPhone are separate strings that stay
        /// unchanged when the ID is reassigned.
        /// </summary>
        private int m_UserID;
        public int UserID
        {
            get { return m_UserID; }
            set { m_UserID = value; OnPropertyChanged("UserID"); }
        }

        private int m_WarehouseID;
        public int WarehouseID
        {
            get { return m_WarehouseID; }
            set { m_WarehouseID = value; OnPropertyChanged("WarehouseID"); }
        }

        private string m_ItemName;
        public string ItemName
        {
            get { return m_ItemName; }
            set { m_ItemName = value; OnPropertyChanged("ItemName"); }
        }

        private string m_ItemShortName;
        public string ItemShortName
        {
            get { return m_ItemShortName; }
            set { m_ItemShortName = value; OnPropertyChanged("ItemShortName"); }
        }

        private string m_PartNumber;
        public string PartNumber
        {
            get { return m_PartNumber; }
            set { m_PartNumber = value; OnPropertyChanged("PartNumber"); }
        }

        private string m_StoreName;
        public string StoreName
        {
            get { return m_StoreName; }
            set { m_StoreName = value; OnPropertyChanged("StoreName"); }
        }

        /// <summary>
        /// Named "WoStatus" here, while vWorkOrderLine uses "WOStatus". Listeners matching on the
        /// notification string must use this class's casing. It is also independent of LineStatus.
        /// </summary>
        private string m_WoStatus;
        public string WoStatus
        {
            get { return m_WoStatus; }
            set { m_WoStatus = value; OnPropertyChanged("WoStatus"); }
        }

        private string m_LineStatus;
        public string LineStatus
        {
            get { return m_LineStatus; }
            set { m_LineStatus = value; OnPropertyChanged("LineStatus"); }
        }

        private string m_UserName;
        public string UserName
        {
            get { return m_UserName; }
            set { m_UserName = value; OnPropertyChanged("UserName"); }
        }

        /// <summary>
        /// Email and CellPhone are plain strings with no format check, so empty, null or malformed
        /// text is stored as given.
        /// </summary>
        private string m_Email;
        public string Email
        {
            get { return m_Email; }
            set { m_Email = value; OnPropertyChanged("Email"); }
        }

        private string m_CellPhone;
        public string CellPhone
        {
            get { return m_CellPhone; }
            set { m_CellPhone = value; OnPropertyChanged("CellPhone"); }
        }

        /// <summary>
        /// Nullable, so null means never assigned. Each Time field and its Local-suffixed partner
        /// are separate, and setting one does not change the other.
        /// </summary>
        private DateTime? m_CreatedTime;
        public DateTime? CreatedTime
        {
            get { return m_CreatedTime; }
            set { m_CreatedTime = value; OnPropertyChanged("CreatedTime"); }
        }

        private DateTime? m_CreatedTimeLocal;
        public DateTime? CreatedTimeLocal
        {
            get { return m_CreatedTimeLocal; }
            set { m_CreatedTimeLocal = value; OnPropertyChanged("CreatedTimeLocal"); }
        }

        /// <summary>
        /// DispatchTime, ArrivalTime and CompleteTime are not ordered or compared against each
        /// other or against CreatedTime. Any values are stored as given.
        /// </summary>
        private DateTime? m_DispatchTime;
        public DateTime? DispatchTime
        {
            get { return m_DispatchTime; }
            set { m_DispatchTime = value; OnPropertyChanged("DispatchTime"); }
        }

        private DateTime? m_DispatchTimeLocal;
        public DateTime? DispatchTimeLocal
        {
            get { return m_DispatchTimeLocal; }
            set { m_DispatchTimeLocal = value; OnPropertyChanged("DispatchTimeLocal"); }
        }

        private DateTime? m_ArrivalTime;
        public DateTime? ArrivalTime
        {
            get { return m_ArrivalTime; }
            set { m_ArrivalTime = value; OnPropertyChanged("ArrivalTime"); }
        }

        private DateTime? m_ArrivalTimeLocal;
        public DateTime? ArrivalTimeLocal
        {
            get { return m_ArrivalTimeLocal; }
            set { m_ArrivalTimeLocal = value; OnPropertyChanged("ArrivalTimeLocal"); }
        }

        private DateTime? m_CompleteTime;
        public DateTime? CompleteTime
        {
            get { return m_CompleteTime; }
            set { m_CompleteTime = value; OnPropertyChanged("CompleteTime"); }
        }

        private DateTime? m_CompleteTimeLocal;
        public DateTime? CompleteTimeLocal
        {
            get { return m_CompleteTimeLocal; }
            set { m_CompleteTimeLocal = value; OnPropertyChanged("CompleteTimeLocal"); }
        }

        private string m_BranchName;
        public string BranchName
        {
            get { return m_BranchName; }
            set { m_BranchName = value; OnPropertyChanged("BranchName"); }
        }

        /// <summary>
        /// A plain string. The class never uses it to convert between a Time property and its Local
        /// counterpart, so the caller sets both values and this name separately.
        /// </summary>
        private string m_TimeZone;
        public string TimeZone
        {
            get { return m_TimeZone; }
            set { m_TimeZone = value; OnPropertyChanged("TimeZone"); }
        }

        /// <summary>
        /// Separate from CreatedTime, and neither is copied into the other. WoCreatedTime and
        /// WoCreatedTimeLocal likewise change only through their own setters.
        /// </summary>
        private DateTime? m_WoCreatedTime;
        public DateTime? WoCreatedTime
        {
            get { return m_WoCreatedTime; }
            set { m_WoCreatedTime = value; OnPropertyChanged("WoCreatedTime"); }
        }

        private DateTime? m_WoCreatedTimeLocal;
        public DateTime? WoCreatedTimeLocal
        {
            get { return m_WoCreatedTimeLocal; }
            set { m_WoCreatedTimeLocal = value; OnPropertyChanged("WoCreatedTimeLocal"); }
        }
    }
}
