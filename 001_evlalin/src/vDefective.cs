/*
 * Holds one defective record's values: IDs for the stock item, user, work order, source warehouse
 * and return, plus a quantity, serial number, entry time, line and action numbers, and defect and
 * status text. Four more properties hold stock item and user names that the summaries mark as
 * custom columns from other tables. Each setter stores its value and then raises PropertyChanged
 * with its own name. Nothing keeps the name fields in step with StockItemID or UserID, and no
 * value is checked.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class vDefective : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The ?. form reads the delegate once, so raising with no subscribers or during a
            // concurrent unsubscribe does not throw.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    
        /// <summary>
        /// Maps to defective.DefectiveID
        /// </summary>
        private int m_DefectiveID;
        /// <summary>
        /// Reads 0 until assigned and carries no PrimaryKey attribute.
        /// </summary>
        public int DefectiveID
        {
            get
            {
                return m_DefectiveID;
            }
            set
            {
                m_DefectiveID = value;
                OnPropertyChanged("DefectiveID");
            }
        }

        /// <summary>
        /// Maps to defective.StockItemID
        /// </summary>
        private int m_StockItemID;
        /// <summary>
        /// Changing StockItemID does not update ItemName, ItemShortName or PartNumber. For example,
        /// moving from item 10 to item 11 leaves item 10's names in place until they are assigned.
        /// </summary>
        public int StockItemID
        {
            get
            {
                return m_StockItemID;
            }
            set
            {
                m_StockItemID = value;
                OnPropertyChanged("StockItemID");
            }
        }

        /// <summary>
        /// Maps to defective.Quantity
        /// </summary>
        private int m_Quantity;
        /// <summary>
        /// A plain int, so zero and negative quantities are stored as given.
        /// </summary>
        public int Quantity
        {
            get
            {
                return m_Quantity;
            }
            set
            {
                m_Quantity = value;
                OnPropertyChanged("Quantity");
            }
        }

        /// <summary>
        /// Maps to defective.SerialNumber
        /// </summary>
        private string m_SerialNumber;
        /// <summary>
        /// Kept separate from Quantity; the class does not require a serial number when Quantity is
        /// 1, nor forbid one when it is larger.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                return m_SerialNumber;
            }
            set
            {
                m_SerialNumber = value;
                OnPropertyChanged("SerialNumber");
            }
        }

        /// <summary>
        /// Maps to defective.EnterTime
        /// </summary>
        private DateTime? m_EnterTime;
        /// <summary>
        /// Nullable, so an unknown entry time is null. The setter does not stamp the current time;
        /// the caller supplies it.
        /// </summary>
        public DateTime? EnterTime
        {
            get
            {
                return m_EnterTime;
            }
            set
            {
                m_EnterTime = value;
                OnPropertyChanged("EnterTime");
            }
        }

        /// <summary>
        /// Maps to defective.UserID
        /// </summary>
        private int m_UserID;
        /// <summary>
        /// UserName further down is not refreshed when this ID changes.
        /// </summary>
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

        /// <summary>
        /// Maps to defective.WorkOrderID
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
                OnPropertyChanged("WorkOrderID");
            }
        }

        /// <summary>
        /// Maps to defective.LineNumber
        /// </summary>
        private int m_LineNumber;
        /// <summary>
        /// WorkOrderID, LineNumber and ActionNumber are independent ints; the class does not check
        /// that the line or action exists on the work order.
        /// </summary>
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

        /// <summary>
        /// Maps to defective.ActionNumber
        /// </summary>
        private int m_ActionNumber;
        public int ActionNumber
        {
            get
            {
                return m_ActionNumber;
            }
            set
            {
                m_ActionNumber = value;
                OnPropertyChanged("ActionNumber");
            }
        }

        /// <summary>
        /// Maps to defective.Defect
        /// </summary>
        private string m_Defect;
        /// <summary>
        /// Free text with no length or content rule.
        /// </summary>
        public string Defect
        {
            get
            {
                return m_Defect;
            }
            set
            {
                m_Defect = value;
                OnPropertyChanged("Defect");
            }
        }

        /// <summary>
        /// Maps to defective.Status
        /// </summary>
        private string m_Status;
        /// <summary>
        /// Any string is accepted, including null; there is no list of allowed statuses.
        /// </summary>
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
        /// Maps to defective.SourceWarehouseID
        /// </summary>
        private int m_SourceWarehouseID;
        public int SourceWarehouseID
        {
            get
            {
                return m_SourceWarehouseID;
            }
            set
            {
                m_SourceWarehouseID = value;
                OnPropertyChanged("SourceWarehouseID");
            }
        }

        /// <summary>
        /// Maps to defective.DefectiveReturnID
        /// </summary>
        private int m_DefectiveReturnID;
        /// <summary>
        /// Reads 0 until set; the class does not say whether 0 means no return.
        /// </summary>
        public int DefectiveReturnID
        {
            get
            {
                return m_DefectiveReturnID;
            }
            set
            {
                m_DefectiveReturnID = value;
                OnPropertyChanged("DefectiveReturnID");
            }
        }

        /// <summary>
        /// Maps to stockitem.ItemName (Custom Column)
        /// </summary>
        private string m_ItemName;
        /// <summary>
        /// Its summary marks it as a custom column from stockitem. It still has a setter and raises
        /// a notification like the table's own columns.
        /// </summary>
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

        /// <summary>
        /// Maps to stockitem.ItemShortName (Custom Column)
        /// </summary>
        private string m_ItemShortName;
        public string ItemShortName
        {
            get
            {
                return m_ItemShortName;
            }
            set
            {
                m_ItemShortName = value;
                OnPropertyChanged("ItemShortName");
            }
        }

        /// <summary>
        /// Maps to stockitem.PartNumber (Custom Column)
        /// </summary>
        private string m_PartNumber;
        /// <summary>
        /// PartNumber, ItemName and ItemShortName are set one by one, and each raises only its own
        /// name.
        /// </summary>
        public string PartNumber
        {
            get
            {
                return m_PartNumber;
            }
            set
            {
                m_PartNumber = value;
                OnPropertyChanged("PartNumber");
            }
        }

        /// <summary>
        /// Maps to vuser.UserName (Custom Column)
        /// </summary>
        private string m_UserName;
        /// <summary>
        /// Its summary ties it to vuser.UserName. It is a stored string, so a later change to
        /// UserID leaves it as it was.
        /// </summary>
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
    }
}
