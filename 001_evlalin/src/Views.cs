/*
 * Holds records as flat sets of private fields, each exposed through a read/write property whose
 * setter stores the value and then calls its class's own OnPropertyChanged with the property's
 * name as a string literal. OnPropertyChanged raises the standard PropertyChanged event only when
 * a handler is attached, passing the instance and a new PropertyChangedEventArgs, so a subscriber
 * learns which property was just written and can read the new value back. The classes share no
 * base type and no state; each repeats the same event plumbing. No setter validates, converts or
 * compares its input, and none touches another field, so related values stay matched only if the
 * caller sets each of them.
 */
using System;


namespace evlalin
{
    /// <summary>
    /// Carries a line's identifiers, status text, timestamps and lookup names side by side. Each ID
    /// and its descriptive partner (ItemID and ItemName, SoftwareID and SoftwareName, BarrierCodeID
    /// with BarrierCode and BarrierDescription) is an independent field, so nothing in the class
    /// keeps them matched.
    /// </summary>
    public class vSlaWorkOrderLine : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// Value-type fields start at their defaults, so until a setter runs every int reads 0,
        /// every bool false and ReturnTravel 0.0; a 0 read here cannot be told apart from an ID
        /// explicitly set to 0.
        /// </summary>
        private int m_WorkOrderID;
        private int m_LineNumber;
        /// <summary>
        /// String fields start as null rather than empty, so code reading Status or any other text
        /// property on a fresh instance must allow for null.
        /// </summary>
        private string m_Status;
        private string m_ProgressStatus;
        /// <summary>
        /// The int keys are plain numbers: the class never looks them up, so a value that refers to
        /// no existing record is stored just the same.
        /// </summary>
        private int m_TechnicianID;
        private int m_CreatingUserID;
        private int m_ItemID;
        private int m_ServiceTypeID;
        private bool m_ManualServiceType;
        /// <summary>
        /// Time fields are nullable, so an unset time reads as null rather than DateTime.MinValue;
        /// HasValue tells whether one was assigned.
        /// </summary>
        private DateTime? m_CreatedTime;
        /// <summary>
        /// Each Local field is separate storage: setting CreatedTime leaves CreatedTimeLocal
        /// untouched and no time zone conversion happens in this class, so both must be assigned to
        /// keep them in step. The same holds for the Dispatch, Arrival and Complete pairs.
        /// </summary>
        private DateTime? m_CreatedTimeLocal;
        private int m_SoftwareID;
        private string m_BillableReason;
        private string m_ScopeApplicability;
        private int m_SCMajorID;
        private int m_SCMinorID;
        private int m_BarrierCodeID;
        private DateTime? m_DispatchTime;
        private DateTime? m_DispatchTimeLocal;
        private DateTime? m_ArrivalTime;
        private DateTime? m_ArrivalTimeLocal;
        private DateTime? m_CompleteTime;
        private DateTime? m_CompleteTimeLocal;
        /// <summary>
        /// The only double here, so it is binary floating point and sums of many values can carry
        /// rounding error, unlike the decimal amounts in the stock classes.
        /// </summary>
        private double m_ReturnTravel;
        private int m_ClosingRemarkID;
        private int m_ContractID;
        private int m_ContractItemID;
        /// <summary>
        /// Free text; the setter accepts any string, so nothing limits it to a fixed set of values.
        /// </summary>
        private string m_HardwareOrSoftware;
        private bool m_TechRequestedOwnership;
        private int m_DelayedAssignmentID;
        private int m_ServiceTaskID;
        /// <summary>
        /// Any length is stored as given, including empty or null.
        /// </summary>
        private string m_ServiceTaskMemo;
        private string m_BarrierDescription;
        private string m_BarrierCode;
        private string m_SoftwareName;
        private string m_ItemName;


        /// <summary>
        /// Null while nobody is subscribed; handlers added with += run synchronously, in
        /// subscription order, on whatever thread calls the setter.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Skips raising when the event field is null, so a setter on an object with no subscribers
        /// does not throw; otherwise invokes every attached handler with this instance as sender
        /// and the given name. The name is passed through unchecked, so a misspelt string reaches
        /// handlers as written. Being protected virtual, a subclass can override it to intercept
        /// notifications.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Every property in this class follows the same two steps: store into the backing field,
        /// then announce. The order matters: a handler that reads the property back during the
        /// event sees the new value, whereas announcing first would hand it the old one.
        /// </summary>
        public int WorkOrderID
        {
            get
            {
                return m_WorkOrderID;
            }
            set
            {
                this.m_WorkOrderID = value;
                // The literal must equal the property's name exactly; if the property is renamed
                // without updating the string, listeners that filter on the name stop seeing this
                // change. The event fires on every assignment, even one that writes the same
                // value: setting WorkOrderID to 5 twice raises twice.
                OnPropertyChanged("WorkOrderID");
            }
        }

        /// <summary>
        /// Any int is accepted, zero and negatives included; no ordering or uniqueness among lines
        /// is enforced here.
        /// </summary>
        public int LineNumber
        {
            get
            {
                return m_LineNumber;
            }
            set
            {
                this.m_LineNumber = value;
                OnPropertyChanged("LineNumber");
            }
        }

        /// <summary>
        /// Free text: null, empty and any spelling are stored verbatim, and no transition between
        /// values is checked; ProgressStatus behaves the same way.
        /// </summary>
        public string Status
        {
            get
            {
                return m_Status;
            }
            set
            {
                this.m_Status = value;
                OnPropertyChanged("Status");
            }
        }

        public string ProgressStatus
        {
            get
            {
                return m_ProgressStatus;
            }
            set
            {
                this.m_ProgressStatus = value;
                OnPropertyChanged("ProgressStatus");
            }
        }

        public int TechnicianID
        {
            get
            {
                return m_TechnicianID;
            }
            set
            {
                this.m_TechnicianID = value;
                OnPropertyChanged("TechnicianID");
            }
        }

        public int CreatingUserID
        {
            get
            {
                return m_CreatingUserID;
            }
            set
            {
                this.m_CreatingUserID = value;
                OnPropertyChanged("CreatingUserID");
            }
        }

        public int ItemID
        {
            get
            {
                return m_ItemID;
            }
            set
            {
                this.m_ItemID = value;
                OnPropertyChanged("ItemID");
            }
        }

        public int ServiceTypeID
        {
            get
            {
                return m_ServiceTypeID;
            }
            set
            {
                this.m_ServiceTypeID = value;
                OnPropertyChanged("ServiceTypeID");
            }
        }

        /// <summary>
        /// A flag stored beside ServiceTypeID; setting either one leaves the other unchanged and
        /// raises only its own name.
        /// </summary>
        public bool ManualServiceType
        {
            get
            {
                return m_ManualServiceType;
            }
            set
            {
                this.m_ManualServiceType = value;
                OnPropertyChanged("ManualServiceType");
            }
        }

        /// <summary>
        /// Assigning null clears the time and still raises the event, so handlers must cope with a
        /// null value.
        /// </summary>
        public DateTime? CreatedTime
        {
            get
            {
                return m_CreatedTime;
            }
            set
            {
                this.m_CreatedTime = value;
                OnPropertyChanged("CreatedTime");
            }
        }

        public DateTime? CreatedTimeLocal
        {
            get
            {
                return m_CreatedTimeLocal;
            }
            set
            {
                this.m_CreatedTimeLocal = value;
                OnPropertyChanged("CreatedTimeLocal");
            }
        }

        public int SoftwareID
        {
            get
            {
                return m_SoftwareID;
            }
            set
            {
                this.m_SoftwareID = value;
                OnPropertyChanged("SoftwareID");
            }
        }

        public string BillableReason
        {
            get
            {
                return m_BillableReason;
            }
            set
            {
                this.m_BillableReason = value;
                OnPropertyChanged("BillableReason");
            }
        }

        public string ScopeApplicability
        {
            get
            {
                return m_ScopeApplicability;
            }
            set
            {
                this.m_ScopeApplicability = value;
                OnPropertyChanged("ScopeApplicability");
            }
        }

        public int SCMajorID
        {
            get
            {
                return m_SCMajorID;
            }
            set
            {
                this.m_SCMajorID = value;
                OnPropertyChanged("SCMajorID");
            }
        }

        public int SCMinorID
        {
            get
            {
                return m_SCMinorID;
            }
            set
            {
                this.m_SCMinorID = value;
                OnPropertyChanged("SCMinorID");
            }
        }

        public int BarrierCodeID
        {
            get
            {
                return m_BarrierCodeID;
            }
            set
            {
                this.m_BarrierCodeID = value;
                OnPropertyChanged("BarrierCodeID");
            }
        }

        /// <summary>
        /// No ordering among DispatchTime, ArrivalTime and CompleteTime is checked; each setter
        /// accepts any value on its own, including one earlier than the others.
        /// </summary>
        public DateTime? DispatchTime
        {
            get
            {
                return m_DispatchTime;
            }
            set
            {
                this.m_DispatchTime = value;
                OnPropertyChanged("DispatchTime");
            }
        }

        public DateTime? DispatchTimeLocal
        {
            get
            {
                return m_DispatchTimeLocal;
            }
            set
            {
                this.m_DispatchTimeLocal = value;
                OnPropertyChanged("DispatchTimeLocal");
            }
        }

        public DateTime? ArrivalTime
        {
            get
            {
                return m_ArrivalTime;
            }
            set
            {
                this.m_ArrivalTime = value;
                OnPropertyChanged("ArrivalTime");
            }
        }

        public DateTime? ArrivalTimeLocal
        {
            get
            {
                return m_ArrivalTimeLocal;
            }
            set
            {
                this.m_ArrivalTimeLocal = value;
                OnPropertyChanged("ArrivalTimeLocal");
            }
        }

        public DateTime? CompleteTime
        {
            get
            {
                return m_CompleteTime;
            }
            set
            {
                this.m_CompleteTime = value;
                OnPropertyChanged("CompleteTime");
            }
        }

        public DateTime? CompleteTimeLocal
        {
            get
            {
                return m_CompleteTimeLocal;
            }
            set
            {
                this.m_CompleteTimeLocal = value;
                OnPropertyChanged("CompleteTimeLocal");
            }
        }

        /// <summary>
        /// Stored exactly as given, with no range check, so negative values are accepted.
        /// </summary>
        public double ReturnTravel
        {
            get
            {
                return m_ReturnTravel;
            }
            set
            {
                this.m_ReturnTravel = value;
                OnPropertyChanged("ReturnTravel");
            }
        }

        public int ClosingRemarkID
        {
            get
            {
                return m_ClosingRemarkID;
            }
            set
            {
                this.m_ClosingRemarkID = value;
                OnPropertyChanged("ClosingRemarkID");
            }
        }

        public int ContractID
        {
            get
            {
                return m_ContractID;
            }
            set
            {
                this.m_ContractID = value;
                OnPropertyChanged("ContractID");
            }
        }

        public int ContractItemID
        {
            get
            {
                return m_ContractItemID;
            }
            set
            {
                this.m_ContractItemID = value;
                OnPropertyChanged("ContractItemID");
            }
        }

        public string HardwareOrSoftware
        {
            get
            {
                return m_HardwareOrSoftware;
            }
            set
            {
                this.m_HardwareOrSoftware = value;
                OnPropertyChanged("HardwareOrSoftware");
            }
        }

        public bool TechRequestedOwnership
        {
            get
            {
                return m_TechRequestedOwnership;
            }
            set
            {
                this.m_TechRequestedOwnership = value;
                OnPropertyChanged("TechRequestedOwnership");
            }
        }

        public int DelayedAssignmentID
        {
            get
            {
                return m_DelayedAssignmentID;
            }
            set
            {
                this.m_DelayedAssignmentID = value;
                OnPropertyChanged("DelayedAssignmentID");
            }
        }

        public int ServiceTaskID
        {
            get
            {
                return m_ServiceTaskID;
            }
            set
            {
                this.m_ServiceTaskID = value;
                OnPropertyChanged("ServiceTaskID");
            }
        }

        public string ServiceTaskMemo
        {
            get
            {
                return m_ServiceTaskMemo;
            }
            set
            {
                this.m_ServiceTaskMemo = value;
                OnPropertyChanged("ServiceTaskMemo");
            }
        }

        public string BarrierDescription
        {
            get
            {
                return m_BarrierDescription;
            }
            set
            {
                this.m_BarrierDescription = value;
                OnPropertyChanged("BarrierDescription");
            }
        }

        /// <summary>
        /// Independent of BarrierCodeID; assigning one raises only its own name, so a listener
        /// watching BarrierCodeID is not told when BarrierCode or BarrierDescription changes.
        /// </summary>
        public string BarrierCode
        {
            get
            {
                return m_BarrierCode;
            }
            set
            {
                this.m_BarrierCode = value;
                OnPropertyChanged("BarrierCode");
            }
        }

        public string SoftwareName
        {
            get
            {
                return m_SoftwareName;
            }
            set
            {
                this.m_SoftwareName = value;
                OnPropertyChanged("SoftwareName");
            }
        }

        public string ItemName
        {
            get
            {
                return m_ItemName;
            }
            set
            {
                this.m_ItemName = value;
                OnPropertyChanged("ItemName");
            }
        }
    }

    /// <summary>
    /// Pairs a group's ID and name with one software entry's ID and name. Equals and GetHashCode
    /// are not overridden, so they keep the reference-based defaults from object and two instances
    /// holding identical values are not equal.
    /// </summary>
    public class vSoftwareGroupDetail : System.ComponentModel.INotifyPropertyChanged
    {

        private int m_SoftwareGroupID;
        private int m_SoftwareID;
        private string m_SoftwareGroup;
        private string m_SoftwareName;


        /// <summary>
        /// Each instance has its own invocation list; subscribing to one object observes only that
        /// object's changes.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// A separate copy of the same raising logic; because the classes share no base type, any
        /// change to how notifications are raised must be repeated in each class.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Changing SoftwareGroupID announces only SoftwareGroupID; SoftwareGroup keeps its old
        /// text and raises nothing until it is assigned too.
        /// </summary>
        public int SoftwareGroupID
        {
            get
            {
                return m_SoftwareGroupID;
            }
            set
            {
                this.m_SoftwareGroupID = value;
                OnPropertyChanged("SoftwareGroupID");
            }
        }

        public int SoftwareID
        {
            get
            {
                return m_SoftwareID;
            }
            set
            {
                this.m_SoftwareID = value;
                OnPropertyChanged("SoftwareID");
            }
        }

        public string SoftwareGroup
        {
            get
            {
                return m_SoftwareGroup;
            }
            set
            {
                this.m_SoftwareGroup = value;
                OnPropertyChanged("SoftwareGroup");
            }
        }

        public string SoftwareName
        {
            get
            {
                return m_SoftwareName;
            }
            set
            {
                this.m_SoftwareName = value;
                OnPropertyChanged("SoftwareName");
            }
        }
    }

    /// <summary>
    /// Holds one stock item's descriptive text, price figures and category. The money amounts are
    /// decimal, which keeps base-ten values such as 19.99 exact, and no amount is derived from
    /// another.
    /// </summary>
    public class vStockItem : System.ComponentModel.INotifyPropertyChanged
    {

        private int m_StockItemID;
        private string m_ItemName;
        private string m_ItemShortName;
        private string m_PartNumber;
        private string m_Source;
        private string m_Manufacturer;
        private string m_Status;
        private decimal m_UnitPrice;
        /// <summary>
        /// UnitCostUSD and UnitCostCAD are stored separately with no exchange rate applied: setting
        /// UnitCostUSD to 10 on a fresh instance leaves UnitCostCAD at 0.
        /// </summary>
        private decimal m_UnitCostUSD;
        /// <summary>
        /// Not refreshed by the cost setters; it changes only when assigned directly, so it
        /// reflects whatever the caller last wrote.
        /// </summary>
        private DateTime? m_CostLastUpdate;
        private decimal m_UnitCostCAD;
        private decimal m_MSRP;
        private int m_SupplierID;
        private string m_ItemType;
        /// <summary>
        /// A flag only; this class holds no serial number.
        /// </summary>
        private bool m_Serialized;
        private decimal m_SwapPrice;
        private decimal m_ReplacementPrice;
        /// <summary>
        /// A plain string; no path is resolved and no file is opened here.
        /// </summary>
        private string m_ImageFileName;
        private bool m_Consumable;
        private int m_CategoryID;
        private string m_CategoryName;


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Names reach handlers exactly as the literals in the setters; PropertyChangedEventArgs
        /// does not check them against the class's members.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public int StockItemID
        {
            get
            {
                return m_StockItemID;
            }
            set
            {
                this.m_StockItemID = value;
                OnPropertyChanged("StockItemID");
            }
        }

        public string ItemName
        {
            get
            {
                return m_ItemName;
            }
            set
            {
                this.m_ItemName = value;
                OnPropertyChanged("ItemName");
            }
        }

        public string ItemShortName
        {
            get
            {
                return m_ItemShortName;
            }
            set
            {
                this.m_ItemShortName = value;
                OnPropertyChanged("ItemShortName");
            }
        }

        public string PartNumber
        {
            get
            {
                return m_PartNumber;
            }
            set
            {
                this.m_PartNumber = value;
                OnPropertyChanged("PartNumber");
            }
        }

        public string Source
        {
            get
            {
                return m_Source;
            }
            set
            {
                this.m_Source = value;
                OnPropertyChanged("Source");
            }
        }

        public string Manufacturer
        {
            get
            {
                return m_Manufacturer;
            }
            set
            {
                this.m_Manufacturer = value;
                OnPropertyChanged("Manufacturer");
            }
        }

        public string Status
        {
            get
            {
                return m_Status;
            }
            set
            {
                this.m_Status = value;
                OnPropertyChanged("Status");
            }
        }

        /// <summary>
        /// Accepts any decimal, zero and negatives included; no relation to MSRP, SwapPrice or
        /// ReplacementPrice is enforced.
        /// </summary>
        public decimal UnitPrice
        {
            get
            {
                return m_UnitPrice;
            }
            set
            {
                this.m_UnitPrice = value;
                OnPropertyChanged("UnitPrice");
            }
        }

        public decimal UnitCostUSD
        {
            get
            {
                return m_UnitCostUSD;
            }
            set
            {
                this.m_UnitCostUSD = value;
                OnPropertyChanged("UnitCostUSD");
            }
        }

        public DateTime? CostLastUpdate
        {
            get
            {
                return m_CostLastUpdate;
            }
            set
            {
                this.m_CostLastUpdate = value;
                OnPropertyChanged("CostLastUpdate");
            }
        }

        public decimal UnitCostCAD
        {
            get
            {
                return m_UnitCostCAD;
            }
            set
            {
                this.m_UnitCostCAD = value;
                OnPropertyChanged("UnitCostCAD");
            }
        }

        public decimal MSRP
        {
            get
            {
                return m_MSRP;
            }
            set
            {
                this.m_MSRP = value;
                OnPropertyChanged("MSRP");
            }
        }

        public int SupplierID
        {
            get
            {
                return m_SupplierID;
            }
            set
            {
                this.m_SupplierID = value;
                OnPropertyChanged("SupplierID");
            }
        }

        public string ItemType
        {
            get
            {
                return m_ItemType;
            }
            set
            {
                this.m_ItemType = value;
                OnPropertyChanged("ItemType");
            }
        }

        public bool Serialized
        {
            get
            {
                return m_Serialized;
            }
            set
            {
                this.m_Serialized = value;
                OnPropertyChanged("Serialized");
            }
        }

        public decimal SwapPrice
        {
            get
            {
                return m_SwapPrice;
            }
            set
            {
                this.m_SwapPrice = value;
                OnPropertyChanged("SwapPrice");
            }
        }

        public decimal ReplacementPrice
        {
            get
            {
                return m_ReplacementPrice;
            }
            set
            {
                this.m_ReplacementPrice = value;
                OnPropertyChanged("ReplacementPrice");
            }
        }

        public string ImageFileName
        {
            get
            {
                return m_ImageFileName;
            }
            set
            {
                this.m_ImageFileName = value;
                OnPropertyChanged("ImageFileName");
            }
        }

        public bool Consumable
        {
            get
            {
                return m_Consumable;
            }
            set
            {
                this.m_Consumable = value;
                OnPropertyChanged("Consumable");
            }
        }

        /// <summary>
        /// CategoryID and CategoryName are set and announced separately; after CategoryID changes,
        /// CategoryName keeps its old text until it is assigned as well.
        /// </summary>
        public int CategoryID
        {
            get
            {
                return m_CategoryID;
            }
            set
            {
                this.m_CategoryID = value;
                OnPropertyChanged("CategoryID");
            }
        }

        public string CategoryName
        {
            get
            {
                return m_CategoryName;
            }
            set
            {
                this.m_CategoryName = value;
                OnPropertyChanged("CategoryName");
            }
        }
    }

    /// <summary>
    /// Repeats most of vStockItem's fields under the same names and types, and adds a
    /// supplier-specific cost plus the supplier's name, vendor code, contact details and currency
    /// code. The two classes are unrelated types, so one cannot be passed where the other is
    /// expected and a field added to one does not appear in the other.
    /// </summary>
    public class vStockItemSupplier : System.ComponentModel.INotifyPropertyChanged
    {

        private int m_StockItemID;
        private int m_SupplierID;
        /// <summary>
        /// A separate amount from UnitCostUSD and UnitCostCAD; nothing here chooses among them by
        /// CurrencyCode or converts between them.
        /// </summary>
        private decimal m_UnitCost;
        private string m_ItemName;
        private string m_ItemShortName;
        private string m_PartNumber;
        private string m_Source;
        private string m_Manufacturer;
        private string m_Status;
        private decimal m_UnitPrice;
        private decimal m_UnitCostUSD;
        private DateTime? m_CostLastUpdate;
        private decimal m_UnitCostCAD;
        private decimal m_MSRP;
        private string m_ItemType;
        private bool m_Serialized;
        private string m_SupplierName;
        private string m_VendorCode;
        private decimal m_SwapPrice;
        private decimal m_ReplacementPrice;
        private string m_Address;
        private string m_City;
        private string m_Province;
        private string m_Phone;
        /// <summary>
        /// Free text with no format or length check.
        /// </summary>
        private string m_CurrencyCode;


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Because this is virtual, an override that does not call the base version stops
        /// PropertyChanged from being raised for every property of the class.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public int StockItemID
        {
            get
            {
                return m_StockItemID;
            }
            set
            {
                this.m_StockItemID = value;
                OnPropertyChanged("StockItemID");
            }
        }

        public int SupplierID
        {
            get
            {
                return m_SupplierID;
            }
            set
            {
                this.m_SupplierID = value;
                OnPropertyChanged("SupplierID");
            }
        }

        public decimal UnitCost
        {
            get
            {
                return m_UnitCost;
            }
            set
            {
                this.m_UnitCost = value;
                OnPropertyChanged("UnitCost");
            }
        }

        public string ItemName
        {
            get
            {
                return m_ItemName;
            }
            set
            {
                this.m_ItemName = value;
                OnPropertyChanged("ItemName");
            }
        }

        public string ItemShortName
        {
            get
            {
                return m_ItemShortName;
            }
            set
            {
                this.m_ItemShortName = value;
                OnPropertyChanged("ItemShortName");
            }
        }

        public string PartNumber
        {
            get
            {
                return m_PartNumber;
            }
            set
            {
                this.m_PartNumber = value;
                OnPropertyChanged("PartNumber");
            }
        }

        public string Source
        {
            get
            {
                return m_Source;
            }
            set
            {
                this.m_Source = value;
                OnPropertyChanged("Source");
            }
        }

        public string Manufacturer
        {
            get
            {
                return m_Manufacturer;
            }
            set
            {
                this.m_Manufacturer = value;
                OnPropertyChanged("Manufacturer");
            }
        }

        public string Status
        {
            get
            {
                return m_Status;
            }
            set
            {
                this.m_Status = value;
                OnPropertyChanged("Status");
            }
        }

        public decimal UnitPrice
        {
            get
            {
                return m_UnitPrice;
            }
            set
            {
                this.m_UnitPrice = value;
                OnPropertyChanged("UnitPrice");
            }
        }

        public decimal UnitCostUSD
        {
            get
            {
                return m_UnitCostUSD;
            }
            set
            {
                this.m_UnitCostUSD = value;
                OnPropertyChanged("UnitCostUSD");
            }
        }

        public DateTime? CostLastUpdate
        {
            get
            {
                return m_CostLastUpdate;
            }
            set
            {
                this.m_CostLastUpdate = value;
                OnPropertyChanged("CostLastUpdate");
            }
        }

        public decimal UnitCostCAD
        {
            get
            {
                return m_UnitCostCAD;
            }
            set
            {
                this.m_UnitCostCAD = value;
                OnPropertyChanged("UnitCostCAD");
            }
        }

        public decimal MSRP
        {
            get
            {
                return m_MSRP;
            }
            set
            {
                this.m_MSRP = value;
                OnPropertyChanged("MSRP");
            }
        }

        public string ItemType
        {
            get
            {
                return m_ItemType;
            }
            set
            {
                this.m_ItemType = value;
                OnPropertyChanged("ItemType");
            }
        }

        public bool Serialized
        {
            get
            {
                return m_Serialized;
            }
            set
            {
                this.m_Serialized = value;
                OnPropertyChanged("Serialized");
            }
        }

        public string SupplierName
        {
            get
            {
                return m_SupplierName;
            }
            set
            {
                this.m_SupplierName = value;
                OnPropertyChanged("SupplierName");
            }
        }

        public string VendorCode
        {
            get
            {
                return m_VendorCode;
            }
            set
            {
                this.m_VendorCode = value;
                OnPropertyChanged("VendorCode");
            }
        }

        public decimal SwapPrice
        {
            get
            {
                return m_SwapPrice;
            }
            set
            {
                this.m_SwapPrice = value;
                OnPropertyChanged("SwapPrice");
            }
        }

        public decimal ReplacementPrice
        {
            get
            {
                return m_ReplacementPrice;
            }
            set
            {
                this.m_ReplacementPrice = value;
                OnPropertyChanged("ReplacementPrice");
            }
        }

        /// <summary>
        /// Address, City, Province and Phone are independent strings; none is parsed or checked.
        /// </summary>
        public string Address
        {
            get
            {
                return m_Address;
            }
            set
            {
                this.m_Address = value;
                OnPropertyChanged("Address");
            }
        }

        public string City
        {
            get
            {
                return m_City;
            }
            set
            {
                this.m_City = value;
                OnPropertyChanged("City");
            }
        }

        public string Province
        {
            get
            {
                return m_Province;
            }
            set
            {
                this.m_Province = value;
                OnPropertyChanged("Province");
            }
        }

        public string Phone
        {
            get
            {
                return m_Phone;
            }
            set
            {
                this.m_Phone = value;
                OnPropertyChanged("Phone");
            }
        }

        public string CurrencyCode
        {
            get
            {
                return m_CurrencyCode;
            }
            set
            {
                this.m_CurrencyCode = value;
                OnPropertyChanged("CurrencyCode");
            }
        }
    }

    /// <summary>
    /// Records a request for a quantity of one stock item, with the requesting user, entry time and
    /// status, plus copies of the item's name, short name and part number that are set
    /// independently of StockItemID.
    /// </summary>
    public class vStockRequest : System.ComponentModel.INotifyPropertyChanged
    {

        private int m_StockRequestID;
        private int m_StockItemID;
        /// <summary>
        /// An int, so any value from int.MinValue to int.MaxValue is accepted, zero and negatives
        /// included.
        /// </summary>
        private int m_Qty;
        /// <summary>
        /// Null until assigned; nothing in the class stamps the current time on creation, so a new
        /// request has no entry time unless the caller sets one.
        /// </summary>
        private DateTime? m_EnterTime;
        private string m_Status;
        private int m_RequestUserID;
        private string m_ItemName;
        private string m_ItemShortName;
        private string m_PartNumber;


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Handlers run inside the setter, so a handler that sets another property of the same
        /// object triggers a nested notification before the first setter returns.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public int StockRequestID
        {
            get
            {
                return m_StockRequestID;
            }
            set
            {
                this.m_StockRequestID = value;
                OnPropertyChanged("StockRequestID");
            }
        }

        public int StockItemID
        {
            get
            {
                return m_StockItemID;
            }
            set
            {
                this.m_StockItemID = value;
                OnPropertyChanged("StockItemID");
            }
        }

        public int Qty
        {
            get
            {
                return m_Qty;
            }
            set
            {
                this.m_Qty = value;
                OnPropertyChanged("Qty");
            }
        }

        public DateTime? EnterTime
        {
            get
            {
                return m_EnterTime;
            }
            set
            {
                this.m_EnterTime = value;
                OnPropertyChanged("EnterTime");
            }
        }

        public string Status
        {
            get
            {
                return m_Status;
            }
            set
            {
                this.m_Status = value;
                OnPropertyChanged("Status");
            }
        }

        public int RequestUserID
        {
            get
            {
                return m_RequestUserID;
            }
            set
            {
                this.m_RequestUserID = value;
                OnPropertyChanged("RequestUserID");
            }
        }

        public string ItemName
        {
            get
            {
                return m_ItemName;
            }
            set
            {
                this.m_ItemName = value;
                OnPropertyChanged("ItemName");
            }
        }

        public string ItemShortName
        {
            get
            {
                return m_ItemShortName;
            }
            set
            {
                this.m_ItemShortName = value;
                OnPropertyChanged("ItemShortName");
            }
        }

        public string PartNumber
        {
            get
            {
                return m_PartNumber;
            }
            set
            {
                this.m_PartNumber = value;
                OnPropertyChanged("PartNumber");
            }
        }
    }

    /// <summary>
    /// Describes a movement of stock between two warehouses, identified both by ID and by name,
    /// with the item, quantity, serial number, work order, carrier and waybill details and the user
    /// involved.
    /// </summary>
    public class vStockTransfer : System.ComponentModel.INotifyPropertyChanged
    {

        private int m_StockTransferID;
        /// <summary>
        /// Nothing compares source and destination IDs, so the same warehouse may be stored on both
        /// sides; the matching name fields are filled independently.
        /// </summary>
        private int m_SourceWarehouseID;
        private int m_DestinationWarehouseID;
        private DateTime? m_TransferTime;
        private int m_StockItemID;
        /// <summary>
        /// Kept beside Qty and Serialized with no cross-check between the three; each is stored as
        /// given.
        /// </summary>
        private string m_SerialNumber;
        private int m_Qty;
        /// <summary>
        /// An int cannot be null, so a transfer with no work order assigned reads 0 here.
        /// </summary>
        private int m_WorkOrderID;
        private string m_Reference;
        private int m_UserID;
        private int m_CarrierID;
        private string m_WaybillNumber;
        private string m_Remark;
        private string m_SourceWarehouseName;
        private string m_DestinationWarehouseName;
        private string m_CarrierName;
        private string m_ItemName;
        private string m_PartNumber;
        private bool m_Serialized;
        private string m_UserName;


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Runs after the field write, so if a handler throws, the exception leaves the setter
        /// while the field already holds the new value.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public int StockTransferID
        {
            get
            {
                return m_StockTransferID;
            }
            set
            {
                this.m_StockTransferID = value;
                OnPropertyChanged("StockTransferID");
            }
        }

        public int SourceWarehouseID
        {
            get
            {
                return m_SourceWarehouseID;
            }
            set
            {
                this.m_SourceWarehouseID = value;
                OnPropertyChanged("SourceWarehouseID");
            }
        }

        public int DestinationWarehouseID
        {
            get
            {
                return m_DestinationWarehouseID;
            }
            set
            {
                this.m_DestinationWarehouseID = value;
                OnPropertyChanged("DestinationWarehouseID");
            }
        }

        public DateTime? TransferTime
        {
            get
            {
                return m_TransferTime;
            }
            set
            {
                this.m_TransferTime = value;
                OnPropertyChanged("TransferTime");
            }
        }

        public int StockItemID
        {
            get
            {
                return m_StockItemID;
            }
            set
            {
                this.m_StockItemID = value;
                OnPropertyChanged("StockItemID");
            }
        }

        public string SerialNumber
        {
            get
            {
                return m_SerialNumber;
            }
            set
            {
                this.m_SerialNumber = value;
                OnPropertyChanged("SerialNumber");
            }
        }

        public int Qty
        {
            get
            {
                return m_Qty;
            }
            set
            {
                this.m_Qty = value;
                OnPropertyChanged("Qty");
            }
        }

        public int WorkOrderID
        {
            get
            {
                return m_WorkOrderID;
            }
            set
            {
                this.m_WorkOrderID = value;
                OnPropertyChanged("WorkOrderID");
            }
        }

        public string Reference
        {
            get
            {
                return m_Reference;
            }
            set
            {
                this.m_Reference = value;
                OnPropertyChanged("Reference");
            }
        }

        public int UserID
        {
            get
            {
                return m_UserID;
            }
            set
            {
                this.m_UserID = value;
                OnPropertyChanged("UserID");
            }
        }

        public int CarrierID
        {
            get
            {
                return m_CarrierID;
            }
            set
            {
                this.m_CarrierID = value;
                OnPropertyChanged("CarrierID");
            }
        }

        public string WaybillNumber
        {
            get
            {
                return m_WaybillNumber;
            }
            set
            {
                this.m_WaybillNumber = value;
                OnPropertyChanged("WaybillNumber");
            }
        }

        public string Remark
        {
            get
            {
                return m_Remark;
            }
            set
            {
                this.m_Remark = value;
                OnPropertyChanged("Remark");
            }
        }

        public string SourceWarehouseName
        {
            get
            {
                return m_SourceWarehouseName;
            }
            set
            {
                this.m_SourceWarehouseName = value;
                OnPropertyChanged("SourceWarehouseName");
            }
        }

        public string DestinationWarehouseName
        {
            get
            {
                return m_DestinationWarehouseName;
            }
            set
            {
                this.m_DestinationWarehouseName = value;
                OnPropertyChanged("DestinationWarehouseName");
            }
        }

        public string CarrierName
        {
            get
            {
                return m_CarrierName;
            }
            set
            {
                this.m_CarrierName = value;
                OnPropertyChanged("CarrierName");
            }
        }

        public string ItemName
        {
            get
            {
                return m_ItemName;
            }
            set
            {
                this.m_ItemName = value;
                OnPropertyChanged("ItemName");
            }
        }

        public string PartNumber
        {
            get
            {
                return m_PartNumber;
            }
            set
            {
                this.m_PartNumber = value;
                OnPropertyChanged("PartNumber");
            }
        }

        public bool Serialized
        {
            get
            {
                return m_Serialized;
            }
            set
            {
                this.m_Serialized = value;
                OnPropertyChanged("Serialized");
            }
        }

        public string UserName
        {
            get
            {
                return m_UserName;
            }
            set
            {
                this.m_UserName = value;
                OnPropertyChanged("UserName");
            }
        }
    }

    /// <summary>
    /// Four int keys and nothing else; all default to 0, so an instance whose setters were never
    /// called reads 0 for every key.
    /// </summary>
    public class vStoreCustomerCallBlockAccount : System.ComponentModel.INotifyPropertyChanged
    {

        private int m_StoreID;
        private int m_CustomerID;
        private int m_StoreCallBlockAccountID;
        private int m_CallBlockAccountID;


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The sender passed is this instance, so one handler shared across many objects can tell
        /// them apart by its sender argument.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public int StoreID
        {
            get
            {
                return m_StoreID;
            }
            set
            {
                this.m_StoreID = value;
                OnPropertyChanged("StoreID");
            }
        }

        public int CustomerID
        {
            get
            {
                return m_CustomerID;
            }
            set
            {
                this.m_CustomerID = value;
                OnPropertyChanged("CustomerID");
            }
        }

        /// <summary>
        /// A field separate from CallBlockAccountID; assigning one leaves the other unchanged and
        /// raises only its own name.
        /// </summary>
        public int StoreCallBlockAccountID
        {
            get
            {
                return m_StoreCallBlockAccountID;
            }
            set
            {
                this.m_StoreCallBlockAccountID = value;
                OnPropertyChanged("StoreCallBlockAccountID");
            }
        }

        public int CallBlockAccountID
        {
            get
            {
                return m_CallBlockAccountID;
            }
            set
            {
                this.m_CallBlockAccountID = value;
                OnPropertyChanged("CallBlockAccountID");
            }
        }
    }

    /// <summary>
    /// Holds a store's identifiers, status, location, contact details, creation time and two
    /// account numbers as plain values.
    /// </summary>
    public class vStoreInfo : System.ComponentModel.INotifyPropertyChanged
    {

        private int m_StoreID;
        private int m_CustomerID;
        private string m_StoreName;
        private string m_Status;
        private string m_City;
        private string m_Province;
        private string m_Country;
        private string m_Contact;
        private string m_Phone;
        private string m_Email;
        private DateTime? m_CreateTime;
        /// <summary>
        /// Strings, so leading zeros and any non-digit characters are kept exactly as given.
        /// </summary>
        private string m_AccountNumber;
        private string m_ChargeAccountNumber;


        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Unlike the other classes, the parameter carries CallerMemberName: a caller that omits
        /// the argument gets the calling member's name filled in by the compiler, so a call with no
        /// argument from Email's setter would pass "Email".
        /// </summary>
        protected virtual void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        public int StoreID
        {
            get
            {
                return m_StoreID;
            }
            set
            {
                this.m_StoreID = value;
                // An explicit argument replaces the CallerMemberName default, so renaming the
                // property still requires updating this literal; the result matches only while the
                // literal equals the property name.
                OnPropertyChanged("StoreID");
            }
        }

        public int CustomerID
        {
            get
            {
                return m_CustomerID;
            }
            set
            {
                this.m_CustomerID = value;
                OnPropertyChanged("CustomerID");
            }
        }

        public string StoreName
        {
            get
            {
                return m_StoreName;
            }
            set
            {
                this.m_StoreName = value;
                OnPropertyChanged("StoreName");
            }
        }

        public string Status
        {
            get
            {
                return m_Status;
            }
            set
            {
                this.m_Status = value;
                OnPropertyChanged("Status");
            }
        }

        public string City
        {
            get
            {
                return m_City;
            }
            set
            {
                this.m_City = value;
                OnPropertyChanged("City");
            }
        }

        public string Province
        {
            get
            {
                return m_Province;
            }
            set
            {
                this.m_Province = value;
                OnPropertyChanged("Province");
            }
        }

        public string Country
        {
            get
            {
                return m_Country;
            }
            set
            {
                this.m_Country = value;
                OnPropertyChanged("Country");
            }
        }

        public string Contact
        {
            get
            {
                return m_Contact;
            }
            set
            {
                this.m_Contact = value;
                OnPropertyChanged("Contact");
            }
        }

        public string Phone
        {
            get
            {
                return m_Phone;
            }
            set
            {
                this.m_Phone = value;
                OnPropertyChanged("Phone");
            }
        }

        /// <summary>
        /// Stored verbatim; no address format is checked.
        /// </summary>
        public string Email
        {
            get
            {
                return m_Email;
            }
            set
            {
                this.m_Email = value;
                OnPropertyChanged("Email");
            }
        }

        /// <summary>
        /// Null until assigned; it is not filled in when the object is built.
        /// </summary>
        public DateTime? CreateTime
        {
            get
            {
                return m_CreateTime;
            }
            set
            {
                this.m_CreateTime = value;
                OnPropertyChanged("CreateTime");
            }
        }

        public string AccountNumber
        {
            get
            {
                return m_AccountNumber;
            }
            set
            {
                this.m_AccountNumber = value;
                OnPropertyChanged("AccountNumber");
            }
        }

        /// <summary>
        /// Independent of AccountNumber; setting one leaves the other unchanged and raises only its
        /// own name.
        /// </summary>
        public string ChargeAccountNumber
        {
            get
            {
                return m_ChargeAccountNumber;
            }
            set
            {
                this.m_ChargeAccountNumber = value;
                OnPropertyChanged("ChargeAccountNumber");
            }
        }
    }
}
