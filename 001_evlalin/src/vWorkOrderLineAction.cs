/*
 * Holds one flat set of action values (work order, line and action numbers, stock item and
 * inventory references, quantity, serial number, flags, item text and a decimal price) as
 * properties that raise PropertyChanged on every assignment. Each setter stores the value in its
 * backing field and then calls OnPropertyChanged with the property name as a literal string. The
 * event is raised only when a handler is attached. No setter validates input, compares old and new
 * values, or updates another property.
 */
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// With no constructor, a new instance starts with ints at 0, IsReplacement false, UnitPrice 0
    /// and every string null.
    /// </summary>
    public class vWorkOrderLineAction : INotifyPropertyChanged
    {
        private int m_WorkOrderID;
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Protected and virtual so a subclass can change how notifications go out. The null check
        /// means nothing is raised when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public int WorkOrderID
        {
            get { return m_WorkOrderID; }
            // The field is stored before the event is raised, so a handler sees the new value.
            // Reassigning an equal value still raises it.
            set { m_WorkOrderID = value; OnPropertyChanged("WorkOrderID"); }
        }

        private int m_LineNumber;
        public int LineNumber
        {
            get { return m_LineNumber; }
            set { m_LineNumber = value; OnPropertyChanged("LineNumber"); }
        }

        /// <summary>
        /// ActionNumber, LineNumber and WorkOrderID are independent ints. No combined identity or
        /// ordering among them is enforced here.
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
        /// An int with no range check, so zero and negative quantities are stored as given. Nothing
        /// multiplies it by UnitPrice or derives any total.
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
        /// Independent of SerialNumber and InventoryTxID. Setting it does not require either to be
        /// filled.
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

        /// <summary>
        /// ItemName and the item text fields after it are stored beside StockItemID, not looked up
        /// from it, so reassigning the ID leaves them as they were.
        /// </summary>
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

        private string m_Manufacturer;
        public string Manufacturer
        {
            get { return m_Manufacturer; }
            set { m_Manufacturer = value; OnPropertyChanged("Manufacturer"); }
        }

        private string m_ItemType;
        public string ItemType
        {
            get { return m_ItemType; }
            set { m_ItemType = value; OnPropertyChanged("ItemType"); }
        }

        /// <summary>
        /// A decimal, so base-ten amounts such as 0.1 are held exactly. No rounding, currency or
        /// sign rule is applied.
        /// </summary>
        private decimal m_UnitPrice;
        public decimal UnitPrice
        {
            get { return m_UnitPrice; }
            set { m_UnitPrice = value; OnPropertyChanged("UnitPrice"); }
        }
    }
}
