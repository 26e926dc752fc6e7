/*
 * Manages one work order record together with its child rows: lines, line actions, taxes, items,
 * remarks, delayed assignments, alerts and tags. A single multi-table query keyed by WorkOrderID
 * loads them all, and the load hooks take each table out of the resulting DbListGroup by row type
 * and attach it to the change group. Before handing off to the base save, Save derives line and
 * order statuses and their timestamps and appends system remarks. The save hooks then stamp this
 * order's ID onto every child row, fill the local-time columns from the UTC ones, and swap
 * temporary remark and delayed-assignment IDs for real ones before queuing the lists. Paging
 * technicians, rescinding or acknowledging pages, and call-block preauthorizations write to the
 * database straight away instead of waiting for Save.
 */
using Copy=System.Copy;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using evlalin.WorkOrders.Progression;

namespace evlalin
{
    /// <summary>
    /// Header is the eWorkOrder row for this order. WorkOrderId is -1 whenever nothing is loaded,
    /// and the child lists are null until Create or a load assigns them.
    /// </summary>
    public class WorkOrder : AccessObject<eWorkOrder>
    {
        /// <summary>
        /// Each cache's fetch lambda, set in the constructor, runs a query through this work
        /// order's Access for the single row whose ID equals the key.
        /// </summary>
        public readonly AsyncCache<int, eProblem> ProblemCache;
        public readonly AsyncCache<int, eItem> ItemCache;
        public readonly AsyncCache<int, eStockItem> StockItemCache;

        /// <summary>
        /// FormatReferenceNumber shows this text for the reference number -2 and the next one for
        /// -1. DeformatReferenceNumber maps both back, ignoring case.
        /// </summary>
        public const string NOT_ACQUIRED_ID_TEXT = "Not Yet Acquired";
        public const string NOT_LOADED_ID_TEXT = "Not Yet Loaded";

        /// <summary>
        /// Returned by the ResourceDescriptorPrefix override.
        /// </summary>
        public const string WorkOrderDescriptorPrefix = "WO";

        // ReSharper disable once InconsistentNaming
        private System.Data.DbList<eWorkOrderTag> _TagsList;

        // ReSharper disable once InconsistentNaming
        private WorkOrderTagsCollection _Tags;

        //***** STATICS *****\\
        
        public static string GetWorkOrderRemarkAttachmentPath(int workOrderRemarkId)
        {
            // The path is built from the ID with no check, so 42 gives
            // "crc2/attachments/workorderremarks/42".
            return $"crc2/attachments/workorderremarks/{workOrderRemarkId}";
        }

        public static string FormatReferenceNumber(int referenceNumber)
        {
            // Only -2 and -1 get text. Every other value, zero included, is formatted with D8,
            // which pads to at least eight digits. For example, 1234 becomes "00001234", -5
            // becomes "-00000005", and a nine-digit number is shown unchanged.
            switch (referenceNumber)
            {
                case -2:
                    return NOT_ACQUIRED_ID_TEXT;
                case -1:
                    return NOT_LOADED_ID_TEXT;
                default:
                    return $"{referenceNumber:D8}";
            }
        }

        /// <summary>
        /// This is the inverse of FormatReferenceNumber for the two texts and for positive numbers
        /// only.
        /// </summary>
        public static int DeformatReferenceNumber(string str)
        {
            if ( string.Compare(str, NOT_ACQUIRED_ID_TEXT, StringComparison.OrdinalIgnoreCase) == 0 ) return -2;
            if ( string.Compare(str, NOT_LOADED_ID_TEXT, StringComparison.OrdinalIgnoreCase) == 0 ) return -1;
            // The parse uses NumberStyles.Number with the invariant culture, so "00001234" gives
            // 1234 and "1,234" also gives 1234. Zero, negative numbers, null and any unparseable
            // text fall through to the ArgumentException, so "0" throws even though
            // FormatReferenceNumber would produce "00000000" for it.
            if ( int.TryParse(str, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out int result) && result > 0 ) return result;
            throw new ArgumentException(string.Format("cannot de-format `{0}' as work order reference number", str));
        }

        /// <summary>
        /// StoreID -1 marks an order with no store. AddDefaultRemarks skips such orders, and
        /// AddCallBlockPreauthorization rejects them.
        /// </summary>
        public static WorkOrder CreateWithoutStore(Access access)
        {
            if (access == null) throw new ArgumentNullException(nameof(access));

            WorkOrder workOrder = new WorkOrder(access);
            workOrder.Create();

            workOrder.Header.StoreID = -1;
            workOrder.Header.Status = WorkOrderStatus.Open.ToString();
            // The initial severity and the current severity both start at 3.
            workOrder.Header.InitialSeverity = workOrder.Header.Severity = 3;

            return workOrder;
        }
        /// <summary>
        /// Copies the store's address, contact, tax, SLA, time zone and territory into the header.
        /// The header's TimeZone then controls LocalTimeZone and every local-time column written at
        /// save.
        /// </summary>
        public static WorkOrder CreateFromStore(Access access, vCustomerStore store)
        {
            if (access == null) throw new ArgumentNullException(nameof(access));
            if (store == null) throw new ArgumentNullException(nameof(store));

            WorkOrder workOrder = new WorkOrder(access);
            workOrder.Create();

            workOrder.Header.StoreID = store.StoreID;
            workOrder.Header.StoreName = store.StoreName;
            workOrder.Header.Suite = store.Suite;
            workOrder.Header.Address = store.Address;
            workOrder.Header.City = store.City;
            workOrder.Header.Province = store.Province;
            workOrder.Header.Country = store.Country;
            workOrder.Header.Postal = store.Postal;
            workOrder.Header.Phone = store.Phone;
            // ContactPhone is seeded from the store's main phone, not from a separate contact
            // number.
            workOrder.Header.ContactPhone = store.Phone;
            workOrder.Header.Fax = store.Fax;
            workOrder.Header.Email = store.Email;
            workOrder.Header.TaxCodeID = store.TaxCodeID;
            workOrder.Header.SlaID = store.SlaID;
            workOrder.Header.SlaZoneID = store.SlaZoneID;
            workOrder.Header.TimeZone = store.TimeZone;
            workOrder.Header.TerritoryID = store.TerritoryID;
            workOrder.Header.Status = WorkOrderStatus.Open.ToString();
            workOrder.Header.InitialSeverity = workOrder.Header.Severity = 3;
            return workOrder;
        }

        //***** OBJECT *****\\

        public int WorkOrderId { get; private set; }

        /// <summary>
        /// Each list is null until Create or a load assigns it. The Save*Impl methods skip a list
        /// that is null.
        /// </summary>
        public System.Data.DbList<eWorkOrderLine> Lines { get; private set; }
        public System.Data.DbList<eWorkOrderLineAction> LineActions { get; private set; }
        public System.Data.DbList<eWorkOrderTax> Taxes { get; private set; }
        public System.Data.DbList<eWorkOrderItem> Items { get; private set; }
        public System.Data.DbList<eWorkOrderRemark> Remarks { get; private set; }
        public System.Data.DbList<eWorkOrderDelayedAssignment> DelayedAssignments { get; private set; }
        public System.Data.DbList<eWorkOrderAlert> Alerts { get; private set; }

        /// <summary>
        /// The tag collection is built lazily from the private tag list. Every place that replaces
        /// the list also resets this cache to null, so the next read rebuilds it from the new list.
        /// The read throws if the list is null, which is the case after Unload or before the header
        /// is loaded.
        /// </summary>
        public WorkOrderTagsCollection Tags
        {
            get
            {
                if ( _Tags == null ) LoadWorkOrderTagsCollection();
                return _Tags;
            }
        }

        /// <summary>
        /// WorkOrderId starts at -1, which FormatReferenceNumber shows as NOT_LOADED_ID_TEXT.
        /// </summary>
        public WorkOrder( Access access ) : base(access)
        {
            WorkOrderId = -1;
            // The lambdas capture this, so each lookup runs through the work order's Access at the
            // time it executes.
            ProblemCache = new AsyncCache<int, eProblem>(async id => await this.Access.Query<eProblem>().Where(problem => problem.ProblemID == id).FetchOne());
            ItemCache = new AsyncCache<int, eItem>(async id => await this.Access.Query<eItem>().Where(item => item.ItemID == id).FetchOne());
            StockItemCache = new AsyncCache<int, eStockItem>(async id => await this.Access.Query<eStockItem>().Where(stockItem => stockItem.StockItemID == id).FetchOne());
        }

        /// <summary>
        /// Gets the work order ID as a string with 0-padding applied per `WorkOrder.FormatReferenceNumber'.
        /// </summary>
        public string WorkOrderIdAsString => WorkOrder.FormatReferenceNumber(WorkOrderId);


        /// <summary>
        /// This must be the same column name used in the WHERE clause of GetLoadQueries and
        /// LoadHeader.
        /// </summary>
        public override string IdName => "WorkOrderID";
        public override int Id
        {
            get => WorkOrderId;
            protected set => WorkOrderId = value;
        }

        public override string ResourceDescriptorPrefix => WorkOrderDescriptorPrefix;
        protected override string ObjectName => "Work Order";


        /// <summary>
        /// If GetTimeZone returns null for the header's TimeZone, for example when the text is
        /// empty or unknown, the getter falls back to the machine's local zone. Setting null stores
        /// an empty string, so later reads hit that fallback.
        /// </summary>
        public TimeZoneInfo LocalTimeZone
        {
            get
            {
                AssertLoaded();
                var timeZone = TimeZones.GetTimeZone(this.Header.TimeZone);
                return timeZone ?? TimeZoneInfo.Local;
            }
            set
            {
                AssertLoaded();
                if (value == null)
                {
                    this.Header.TimeZone = string.Empty;
                    return;
                }

                this.Header.TimeZone = value.Id;
            }
        }

        /// <summary>
        /// Gives the current wall-clock time in the work order's zone.
        /// </summary>
        public DateTime LocalTime
        {
            get
            {
                AssertLoaded();
                return TimeZoneInfo.ConvertTimeFromUtc(DateTime.UtcNow, LocalTimeZone);
            }
        }

        /// <summary>
        /// The input is treated as UTC whatever its Kind, so 15:00 converts to 10:00 in a zone five
        /// hours behind UTC. The result is marked Unspecified, so it is stored as a plain
        /// wall-clock value. Null stays null. The call goes through LocalTimeZone, which runs
        /// AssertLoaded.
        /// </summary>
        public DateTime? ToLocal(DateTime? dateTime)
        {
            if (dateTime.HasValue == false)
            {
                return null;
            }

            return DateTime.SpecifyKind(TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(dateTime.Value, DateTimeKind.Utc), LocalTimeZone), DateTimeKind.Unspecified);
        }
        
        //*** Header Wrappers ***\\
        public WorkOrderStatus WorkOrderStatus
        {
            get
            {
                if ( Header == null ) throw new InvalidOperationException("Cannot get property `WorkOrderStatus' without having loaded header information.");
                return EnumPropertyHelper.ParseOrThrow<WorkOrderStatus>(Header.Status, nameof(WorkOrderStatus));
            }
            set
            {
                if ( Header == null ) throw new InvalidOperationException("Cannot set property `WorkOrderStatus' without having loaded header information.");
                Header.Status = EnumPropertyHelper.TrySet(value, nameof(WorkOrderStatus));
            }
        }
        public WorkOrderType WorkOrderType
        {
            get
            {
                if ( Header == null ) throw new InvalidOperationException("Cannot get property `WorkOrderType' without having loaded header information.");
                // Unlike the status, the type is read with ParseOrNull. When that yields null, the
                // property returns the zero value of WorkOrderType.
                return EnumPropertyHelper.ParseOrNull<WorkOrderType>(Header.WorkOrderType, nameof(WorkOrderType)).GetValueOrDefault();
            }
            set
            {
                if ( Header == null ) throw new InvalidOperationException("Cannot set property `WorkOrderType' without having loaded header information.");
                Header.WorkOrderType = EnumPropertyHelper.TrySet(value, nameof(WorkOrderType));
            }
        }
        
        //*** Table Loading/Saving ***\\

        protected override void CreateImpl()
        {
            // Fill in properties with defaults..
            Header.CreatedTime = DateTime.UtcNow;
            // The creating user is whoever Access is signed in as, and the type starts as
            // Uncategorized.
            Header.CreatingUserID = this.Access.UserId;
            Header.Status = WorkOrderStatus.Open.ToString();
            Header.WorkOrderType = WorkOrderType.Uncategorized.ToString();

            // A new order gets empty lists, not null ones, so status derivation, line creation,
            // AddRemark and all Save*Impl methods work on it before any load.
            Remarks = new System.Data.DbList<eWorkOrderRemark>();
            Lines = new System.Data.DbList<eWorkOrderLine>();
            LineActions = new System.Data.DbList<eWorkOrderLineAction>();
            DelayedAssignments = new System.Data.DbList<eWorkOrderDelayedAssignment>();
            Alerts = new System.Data.DbList<eWorkOrderAlert>();
            Taxes = new System.Data.DbList<eWorkOrderTax>();
            Items = new System.Data.DbList<eWorkOrderItem>();

            _TagsList = new System.Data.DbList<eWorkOrderTag>();
            _Tags = null; // Because it is otherwise assigned a reference to the old value of `_TagsList'.
        }

        protected override void UnloadImpl()
        {
            // Resetting the ID to -1 and nulling every list returns the object to the unloaded
            // state. Tags then throw until the next load.
            WorkOrderId = -1;

            Remarks = null;
            Lines = null;
            LineActions = null;
            DelayedAssignments = null;
            Alerts = null;
            Taxes = null;
            Items = null;

            _TagsList = null;
            _Tags = null;
        }

        /// <summary>
        /// One batch fetches the header and all eight child tables filtered by the same
        /// WorkOrderID. LoadImpl then picks each table out of the group by row type.
        /// </summary>
        protected override Query[][] GetLoadQueries(int id)
        {
            return new[]
            {
                Query.NewMulti<eWorkOrder, eWorkOrderTag, eWorkOrderRemark, eWorkOrderLine, eWorkOrderLineAction, eWorkOrderTax, eWorkOrderItem, eWorkOrderDelayedAssignment, eWorkOrderAlert>("WHERE [WorkOrderID] = {0}", id)
            };
        }

        protected override Task LoadImpl(int workOrderId, evlalin.DbListGroup listGroup)
        {
            // The ID is set first so the "no such Work Order" error raised from LoadHeaderImpl
            // names it.
            WorkOrderId = workOrderId;

            // The header loads first. If the order does not exist, FirstOrFail throws before any
            // child list is replaced.
            LoadHeaderImpl(listGroup);
            LoadRemarksImpl(listGroup);
            LoadLinesImpl(listGroup);
            LoadLineActionsImpl(listGroup);
            LoadDelayedAssignmentsImpl(listGroup);
            LoadAlertsImpl(listGroup);
            LoadTaxesImpl(listGroup);
            LoadItemsImpl(listGroup);

            return Task.CompletedTask;
        }

        public override async Task Save()
        {
            // Statuses and timestamps are derived first so that the header and lines written below
            // carry them. Default remarks are added only to a new order, and technician-change
            // remarks are added on every save. Both go into Remarks before the base save, so they
            // are saved together with the order.
            SetStatusFromState();

            if (this.New)
            {
                await AddDefaultRemarks();
            }

            await AddLineChangeRemarks();
            await base.Save();
        }
        
        public override async Task SaveWithoutChangeTracking()
        {
            // This follows the same preparation steps as Save and differs only in the base method
            // it finishes with.
            SetStatusFromState();

            if (this.New)
            {
                await AddDefaultRemarks();
            }

            await AddLineChangeRemarks();
            await base.SaveWithoutChangeTracking();
        }

        protected override async Task SaveImpl(evlalin.DbListGroup listGroup)
        {
            // Remarks and delayed assignments are processed before Lines because their ID fetchers
            // are connected to the lines' ClosingRemarkID and DelayedAssignmentID columns. The
            // inventory manager runs last, on the same list group, after every list has been
            // added.
            await SaveRemarksImpl(listGroup);
            await SaveDelayedAssignmentsImpl(listGroup);
            SaveAlertsImpl(listGroup);
            SaveLinesImpl(listGroup);
            SaveLineActionsImpl(listGroup);
            SaveTaxesImpl(listGroup);
            SaveItemsImpl(listGroup);

            await new DelayedEffectInventoryManager(this.Access, listGroup).ConsumeAndReverseConsumeAsNecessary(this);
        }

        protected override void BindToChangeGroupImpl()
        {
            // Every child list is attached, including the private tag list that the Tags
            // collection is built from.
            this.AttachToChangeGroup(Remarks);
            this.AttachToChangeGroup(Lines);
            this.AttachToChangeGroup(LineActions);
            this.AttachToChangeGroup(DelayedAssignments);
            this.AttachToChangeGroup(Alerts);
            this.AttachToChangeGroup(Taxes);
            this.AttachToChangeGroup(Items);
            this.AttachToChangeGroup(_TagsList);
        }

        /// <summary>
        /// Load the work order header information only.
        /// </summary>
        /// <returns></returns>
        public async Task LoadHeader(int workOrderId)
        {
            AssertUnloadedOrLoadedWith(workOrderId);
            AssertNotNew();

            WorkOrderId = workOrderId;
            // Only the header and tags are fetched. The other child lists keep whatever they held
            // before, which is null if they were never loaded, and the Save*Impl methods skip
            // lists that are null.
            LoadHeaderImpl(await this.Access.QueryGroup(Query.NewMulti<eWorkOrder, eWorkOrderTag>("WHERE [WorkOrderID] = {0}", WorkOrderId)));
            BindToChangeGroup();
        }

        public void SetStatusOfLineFromState( eWorkOrderLine line )
        {
            if ( line == null ) throw new ArgumentNullException(nameof(line));
            // A line is Closed exactly when it has a CompleteTime. Clearing CompleteTime reopens
            // it on the next save.
            line.Status = line.CompleteTime == null ? WorkOrderLineStatus.Open.ToString() : WorkOrderLineStatus.Closed.ToString();
        }

        public void SetStatusFromState()
        {
            // Recalculate line statuses..
            foreach ( eWorkOrderLine line in Lines )
            {
                SetStatusOfLineFromState(line);
            }

            // A Canceled order keeps its status whatever its lines say. Otherwise the status
            // follows the lines. If there are no lines or any line is still open, the order
            // becomes Open, unless it is Pending. If every line is closed, it becomes Closed,
            // unless it is already Billed. So two lines with one completed leave the order Open,
            // completing both moves it to Closed, and reopening a line on a Billed order turns it
            // back to Open.
            if (this.WorkOrderStatus != WorkOrderStatus.Canceled)
            {
                // Recalculate work order status from lines..
                if (this.Lines.Count == 0 || Lines.Any(line => line.Status != WorkOrderLineStatus.Closed.ToString()))
                {
                    // Pending survives only while lines are open. A Pending order whose lines are
                    // all closed becomes Closed.
                    if ( this.WorkOrderStatus != WorkOrderStatus.Pending )
                    {
                        this.WorkOrderStatus = WorkOrderStatus.Open;
                    }
                }
                else
                {
                    if ( this.WorkOrderStatus != WorkOrderStatus.Billed )
                    {
                        this.WorkOrderStatus = WorkOrderStatus.Closed;
                    }
                }
            }

            // Timestamps follow the status: moving back to Pending or Open clears closed, billed
            // and canceled times, and existing ClosedTime, BilledTime and CanceledTime are kept
            // rather than overwritten on each save.
            switch ( this.WorkOrderStatus )
            {
                case WorkOrderStatus.Pending:
                case WorkOrderStatus.Open:
                    this.Header.CanceledTime = null;
                    this.Header.ClosedTime = null;
                    this.Header.BilledTime = null;
                    break;
                case WorkOrderStatus.Closed:
                    this.Header.CanceledTime = null;
                    if ( this.Header.ClosedTime == null )
                    {
                        this.Header.ClosedTime = DateTime.UtcNow;
                    }
                    this.Header.BilledTime = null;
                    break;
                case WorkOrderStatus.Billed:
                    this.Header.CanceledTime = null;
                    if ( this.Header.ClosedTime == null )
                    {
                        this.Header.ClosedTime = DateTime.UtcNow;
                    }

                    if ( this.Header.BilledTime == null )
                    {
                        this.Header.BilledTime = DateTime.UtcNow;
                    }
                    break;
                case WorkOrderStatus.Canceled:
                    if ( this.Header.CanceledTime == null )
                    {
                        this.Header.CanceledTime = DateTime.UtcNow;
                    }
                    break;
            }
        }

        /// <summary>
        /// This is evaluated lazily. Each line is wrapped through GetLine by its line number, so
        /// each enumeration creates new wrappers.
        /// </summary>
        public IEnumerable<WorkOrderLine> GetAllLines() => Lines.Select(line => GetLine(line.LineNumber));
        public WorkOrderLine GetLine(eWorkOrderLine line)
        {
            if ( line == null ) throw new ArgumentNullException(nameof(line));
            return GetLine(line.LineNumber);
        }
        /// <summary>
        /// This only checks that the number exists, then returns a new wrapper holding the number
        /// and this work order. Duplicate line numbers are not detected.
        /// </summary>
        public WorkOrderLine GetLine(int lineNumber)
        {
            if ( Lines.Any(line => line.LineNumber == lineNumber) == false ) throw new ArgumentException($"No such line with line number `{lineNumber}'");
            return new WorkOrderLine(this, lineNumber);
        }

        private async Task AddDefaultRemarks()
        {
            // Orders without a real store are skipped, including the StoreID -1 set by
            // CreateWithoutStore.
            if ( Header.StoreID <= 0 )
            {
                return;
            }

            var store = await this.Access.Query<eStore>().Where(s => s.StoreID == this.Header.StoreID).FetchOne();

            var customerDefaultRemarks = await this.Access.Query<eCustomerDefaultWorkOrderRemark>().Where(r => r.CustomerID == store.CustomerID).Fetch();
            var storeDefaultRemarks = await this.Access.Query<eStoreDefaultWorkOrderRemark>().Where(r => r.StoreID == store.StoreID).Fetch();

            // Customer-level defaults are added before store-level ones, so they come first in
            // Remarks. Each default is credited to "System" and keeps its review and importance
            // flags.
            foreach (eCustomerDefaultWorkOrderRemark remark in customerDefaultRemarks)
            {
                await AddRemark(remark.RemarkType, remark.Content, null, "System", remark.ManagerReviewRequested, remark.IsImportant);
            }
            foreach (eStoreDefaultWorkOrderRemark remark in storeDefaultRemarks)
            {
                await AddRemark(remark.RemarkType, remark.Content, null, "System", remark.ManagerReviewRequested, remark.IsImportant);
            }
        }

        private async Task AddLineChangeRemarks()
        {
            foreach (var line in this.Lines)
            {
                System.Data.DbItem<eWorkOrderLine> item;
                // Only lines whose technician changed from a stored value produce a remark; new
                // lines (state Added) are skipped here, unlike in SaveLinesImpl.
                if (line.TechnicianID > 0
                    && this.Lines.ItemsStates.TryGetValue(line, out item)
                    && item.State == System.Data.ItemState.Modified
                    && item.Original?.TechnicianID != line.TechnicianID
                   )
                {
                    // The filter asks for the old technician ID (0 if there is no original) and
                    // the new one.
                    var userFilter = CRCUtil.FormatIDFilter("UserID", new List<int> {item.Original?.TechnicianID ?? 0, line.TechnicianID});
                    var users = await this.Access.Read<eUser>("*", userFilter);
                    // If fewer than two users come back, the whole method returns, not just this
                    // iteration. Lines later in the list get no remark on this save.
                    if (users.Count < 2)
                    {
                        return;
                    }
                    var originalTech = users.Where(m => m.UserID == item.Original?.TechnicianID).FirstOrDefault();
                    var newTech = users.Where(m => m.UserID == line.TechnicianID).FirstOrDefault();
                    var message =
                        $"Technician on Line: {line.LineNumber} has changed from: {originalTech?.UserName} " +
                        $"to: {newTech?.UserName}";
                    // The change is logged as an Internal remark by "System". It gets a temporary
                    // negative ID that SaveRemarksImpl replaces.
                    await AddRemark(WorkOrderRemarkType.Internal, message, null, "System");
                }
            }
        }

        private void LoadWorkOrderTagsCollection()
        {
            if ( _TagsList == null) throw new InvalidOperationException("Header information not loaded for WorkOrder object");
            // The collection is built over the current tag list and the order's ID. Tags caches
            // the result until the list is replaced.
            _Tags = WorkOrderTagsCollection.LoadFromDbList(WorkOrderId, _TagsList);
        }


        //***** LOADING FUNCTIONS *****\\

        private void LoadHeaderImpl(DbListGroup listGroup)
        {
            // The old header and tag list are released from the change group before they are
            // overwritten. BindToChangeGroup attaches the new ones afterwards.
            ReleaseFromChangeGroup(Header);
            ReleaseFromChangeGroup(_TagsList);

            // FirstOrFail throws the given ArgumentException when no header row came back for this
            // ID.
            var workOrder = listGroup?.Get<eWorkOrder>().FirstOrFail(new ArgumentException($"no such Work Order `{WorkOrderId}'"));

            InstantiateHeaderObjectIfNull();
            // Members are copied into the existing Header object rather than replacing it, so code
            // holding the Header reference sees the loaded values.
            Copy.CopyMembers(workOrder, Header);

            _TagsList = listGroup?.Get<eWorkOrderTag>();

            // The tag list was just replaced, so the cached collection is cleared.
            _Tags = null; // Because it is otherwise assigned a reference to the old value of `_TagsList'.
        }

        private void LoadDelayedAssignmentsImpl( evlalin.DbListGroup listGroup )
        {
            // Each of these loaders follows the same pattern: release the old list from the change
            // group, then take the matching table from the group. A null group leaves the list
            // null.
            ReleaseFromChangeGroup( DelayedAssignments );
            DelayedAssignments = listGroup?.Get<eWorkOrderDelayedAssignment>();
        }

        private void LoadAlertsImpl( evlalin.DbListGroup listGroup )
        {
            ReleaseFromChangeGroup( Alerts );
            Alerts = listGroup?.Get<eWorkOrderAlert>();
        }

        private void LoadRemarksImpl( evlalin.DbListGroup listGroup )
        {
            ReleaseFromChangeGroup( Remarks );
            Remarks = listGroup?.Get<eWorkOrderRemark>();
        }

        private void LoadLinesImpl( evlalin.DbListGroup listGroup )
        {
            ReleaseFromChangeGroup( Lines );
            // Lines replaced here are what status derivation, line lookups and SaveLinesImpl work
            // on.
            Lines = listGroup?.Get<eWorkOrderLine>();
        }

        private void LoadLineActionsImpl( evlalin.DbListGroup listGroup )
        {
            ReleaseFromChangeGroup( LineActions );
            LineActions = listGroup?.Get<eWorkOrderLineAction>();
        }

        private void LoadTaxesImpl( evlalin.DbListGroup listGroup )
        {
            ReleaseFromChangeGroup( Taxes );
            Taxes = listGroup?.Get<eWorkOrderTax>();
        }

        private void LoadItemsImpl( evlalin.DbListGroup listGroup )
        {
            ReleaseFromChangeGroup( Items );
            Items = listGroup?.Get<eWorkOrderItem>();
        }

        //***** SAVING FUNCTIONS *****\\

        protected override void SaveHeader( evlalin.DbListGroup listGroup )
        {
            // Without a header nothing is written, and the tag list is not queued either.
            if ( Header == null ) return;

            // Ensure these tables refer back to this work order
            if ( Header.WorkOrderID != WorkOrderId )
            {
                // The header is stamped with the in-memory ID only when the two differ, so an
                // unchanged header is left untouched.
                Header.WorkOrderID = WorkOrderId;
            }

            //*** Compute local times ***\\
            if ( Header.CreatedTimeLocal != ToLocal(Header.CreatedTime) )
            {
                // Each *Local column is recomputed from its UTC counterpart with the order's
                // current zone and assigned only when it differs. A time-zone change therefore
                // rewrites every local column on the next save.
                Header.CreatedTimeLocal = ToLocal(Header.CreatedTime);
            }
            if ( Header.ClosedTimeLocal != ToLocal(Header.ClosedTime) )
            {
                Header.ClosedTimeLocal = ToLocal(Header.ClosedTime);
            }
            if ( Header.BilledTimeLocal != ToLocal(Header.BilledTime) )
            {
                Header.BilledTimeLocal = ToLocal(Header.BilledTime);
            }
            if ( Header.CanceledTimeLocal != ToLocal(Header.CanceledTime) )
            {
                Header.CanceledTimeLocal = ToLocal(Header.CanceledTime);
            }
            if ( Header.EtaLocal != ToLocal(Header.Eta) )
            {
                Header.EtaLocal = ToLocal(Header.Eta);
            }
            if ( Header.ResolveTimeLocal != ToLocal(Header.ResolveTime) )
            {
                Header.ResolveTimeLocal = ToLocal(Header.ResolveTime);
            }

            // The tracked changes are searched for an edit to Eta, and its old value is parsed
            // from text with the current culture. For example, if Eta moved from 14:00 to 16:00,
            // PrevEta becomes 14:00 and PrevEtaLocal becomes its local form. An unparseable old
            // value leaves both untouched.
            var fromEta = ChangeGroup.GetChanges().Item2?.Where(m => m.PropertyName == "Eta").FirstOrDefault();
            if (fromEta != null)
            {
                DateTime val = DateTime.MinValue;
                DateTime.TryParse(fromEta.OldValue, out val);

                if (val != DateTime.MinValue)
                {
                    //Eta has changed, so keep the original Eta and its local version
                    Header.PrevEta = val;
                    Header.PrevEtaLocal = ToLocal(val);
                }
            }

            // The values copied from the lines are filled in before the base header save so they
            // are written with it.
            FillLineDependentHeaderValues();
            base.SaveHeader(listGroup);

            // Tags are stamped with the order's ID after the header is saved, then queued as one
            // list.
            foreach ( eWorkOrderTag tag in _TagsList )
            {
                if ( tag.WorkOrderID != WorkOrderId )
                {
                    tag.WorkOrderID = WorkOrderId;
                }
            }

            listGroup.Add( _TagsList );
        }
        private void FillLineDependentHeaderValues()
        {
            eWorkOrderLine mainLine = Lines.OrderBy( line => line.CompleteTime == null ? 0 : 1 ).ThenBy( line => line.CompleteTime ).ThenBy( line => line.LineNumber ).LastOrDefault();

            if ( Header.LineDispatchTime != mainLine?.DispatchTime ) Header.LineDispatchTime = mainLine?.DispatchTime;
            if ( Header.LineDispatchTimeLocal != ToLocal( Header.LineDispatchTime ) ) Header.LineDispatchTimeLocal = ToLocal( Header.LineDispatchTime );

            if ( Header.LineArrivalTime != mainLine?.ArrivalTime ) Header.LineArrivalTime = mainLine?.ArrivalTime;
            if ( Header.LineArrivalTimeLocal != ToLocal( Header.LineArrivalTime ) ) Header.LineArrivalTimeLocal = ToLocal( Header.LineArrivalTime );

            if ( Header.LineCompleteTime != mainLine?.CompleteTime ) Header.LineCompleteTime = mainLine?.CompleteTime;
            if ( Header.LineCompleteTimeLocal != ToLocal( Header.LineCompleteTime ) ) Header.LineCompleteTimeLocal = ToLocal( Header.LineCompleteTime );

            // The completing technician is recorded only when the main line is Closed. Otherwise a
            // recorded ID is reset to 0.
            if ( mainLine == null || mainLine.Status != WorkOrderLineStatus.Closed.ToString() )
            {
                if ( Header.LineCompleteTechnicianID > 0 ) Header.LineCompleteTechnicianID = 0;
            }
            else
            {
                if ( Header.LineCompleteTechnicianID != mainLine.TechnicianID ) Header.LineCompleteTechnicianID = mainLine.TechnicianID;
            }
        }

        private void FillRemarkDependentHeaderValues()
        {
            // The earliest and latest remarks by Time set the header's first and last remark IDs.
            // With no remarks, both header fields keep their values. This runs after the ID
            // reassignment in SaveRemarksImpl, so it reads the reassigned IDs.
            eWorkOrderRemark firstRemark = Remarks.OrderBy( r => r.Time ).FirstOrDefault();
            eWorkOrderRemark lastRemark = Remarks.OrderBy( r => r.Time ).LastOrDefault();

            if ( firstRemark != null && Header.FirstRemarkID != firstRemark.WorkOrderRemarkID ) Header.FirstRemarkID = firstRemark.WorkOrderRemarkID;
            if ( lastRemark != null && Header.LastRemarkID != lastRemark.WorkOrderRemarkID ) Header.LastRemarkID = lastRemark.WorkOrderRemarkID;
        }

        private async Task SaveDelayedAssignmentsImpl( evlalin.DbListGroup listGroup )
        {
            // Each child-list saver follows the same pattern: skip a null list, stamp the order's
            // ID on each row where it differs, then add the list to the group.
            if ( DelayedAssignments == null ) return;

            foreach ( eWorkOrderDelayedAssignment delayedAssignment in DelayedAssignments )
            {
                if ( delayedAssignment.WorkOrderID != WorkOrderId )
                {
                    delayedAssignment.WorkOrderID = WorkOrderId;
                }
            }

            // The predicate id > 0 decides which IDs count as already assigned. The rest get IDs
            // from Access.CreateID, requested count at a time with int.MaxValue as the upper
            // bound. The fetcher is connected to Lines.DelayedAssignmentID so the lines'
            // references are handled along with the rows.
            await new IdFetcher<eWorkOrderDelayedAssignment>( nameof(eWorkOrderDelayedAssignment.DelayedAssignmentID) ).Connect(Lines, nameof(eWorkOrderLine.DelayedAssignmentID)).Reassign( DelayedAssignments,
                async count => await this.Access.CreateID(nameof(eWorkOrderDelayedAssignment.DelayedAssignmentID), int.MaxValue, count),
                id => id > 0 );
            listGroup.Add( DelayedAssignments );
        }

        private void SaveAlertsImpl( evlalin.DbListGroup listGroup )
        {
            if ( Alerts == null ) return;

            foreach ( eWorkOrderAlert alert in Alerts )
            {
                if ( alert.WorkOrderID != WorkOrderId )
                {
                    alert.WorkOrderID = WorkOrderId;
                }
            }

            listGroup.Add( Alerts );
        }

        private async Task SaveRemarksImpl( DbListGroup listGroup )
        {
            if ( Remarks == null ) return;

            foreach (eWorkOrderRemark remark in Remarks)
            {
                if ( remark.WorkOrderID != WorkOrderId )
                {
                    remark.WorkOrderID = WorkOrderId;
                }

                // Time.Value requires every remark to have a Time. AddRemark always sets it to the
                // current UTC time.
                if (remark.TimeLocal != ToLocal(remark.Time.Value))
                {
                    remark.TimeLocal = ToLocal(remark.Time.Value);
                }
            }

            // New remarks carry negative IDs from Unique.Negative, which fail id > 0 and so are
            // handed to CreateID. The fetcher is connected to Lines.ClosingRemarkID in the same
            // way as for delayed assignments.
            await new IdFetcher<eWorkOrderRemark>( nameof(eWorkOrderRemark.WorkOrderRemarkID) ).Connect(Lines,nameof(eWorkOrderLine.ClosingRemarkID)).Reassign( Remarks,
                async count => await this.Access.CreateID(nameof(eWorkOrderRemark.WorkOrderRemarkID), int.MaxValue, count),
                id => id > 0 );
            listGroup.Add( Remarks );
            FillRemarkDependentHeaderValues();
        }
        private void SaveLinesImpl( DbListGroup listGroup )
        {
            if ( Lines == null ) return;

            System.Data.DbList<eTechnicianAssignment> technicianAssignments = new System.Data.DbList<eTechnicianAssignment>();

            foreach ( eWorkOrderLine line in Lines )
            {
                if ( line.WorkOrderID != WorkOrderId )
                {
                    line.WorkOrderID = WorkOrderId;
                }

                // The line's local-time columns are recomputed from UTC only where they differ,
                // just as in SaveHeader.
                if ( line.CreatedTimeLocal != ToLocal( line.CreatedTime ) ) line.CreatedTimeLocal = ToLocal( line.CreatedTime );
                if ( line.DispatchTimeLocal != ToLocal( line.DispatchTime ) ) line.DispatchTimeLocal = ToLocal( line.DispatchTime );
                if ( line.ArrivalTimeLocal != ToLocal( line.ArrivalTime ) ) line.ArrivalTimeLocal = ToLocal( line.ArrivalTime );
                if ( line.CompleteTimeLocal != ToLocal( line.CompleteTime ) ) line.CompleteTimeLocal = ToLocal( line.CompleteTime );

                WorkOrderLine.SetProgressStatus( line );

                System.Data.DbItem<eWorkOrderLine> item;
                // An assignment row is queued for a line with a technician when the line is new,
                // or when its stored technician differs from the current one. Changing a line from
                // technician 5 to 8 queues one row with UserID 8, assigned by Access.UserId and
                // timestamped now.
                if ( line.TechnicianID > 0 && Lines.ItemsStates.TryGetValue( line, out item ) )
                {
                    if ( item.State == System.Data.ItemState.Added
                      || ( item.State == System.Data.ItemState.Modified && item.Original?.TechnicianID != line.TechnicianID ) )
                    {
                        technicianAssignments.Add(new eTechnicianAssignment
                                                  {
                                                      WorkOrderID = line.WorkOrderID,
                                                      AssigningUserID = Access.UserId,
                                                      GUID = TemporalGuidTools.CreateUID(),
                                                      Time = DateTime.UtcNow,
                                                      UserID = line.TechnicianID,
                                                  });
                    }
                }
            }

            listGroup.Add( Lines );

            // The assignment list is added to the group only when it holds at least one row.
            if ( technicianAssignments.Count > 0 )
            {
                listGroup.Add( technicianAssignments );
            }
        }

        private void SaveLineActionsImpl( DbListGroup listGroup )
        {
            // Line actions are stamped with the order's ID and queued, with no further derivation.
            if ( LineActions == null ) return;

            foreach ( eWorkOrderLineAction lineAction in LineActions )
            {
                if ( lineAction.WorkOrderID != WorkOrderId )
                {
                    lineAction.WorkOrderID = WorkOrderId;
                }
            }

            listGroup.Add( LineActions );
        }

        private void SaveTaxesImpl( DbListGroup listGroup )
        {
            // Taxes are stamped with the order's ID and queued.
            if ( Taxes == null ) return;

            foreach ( eWorkOrderTax tax in Taxes )
            {
                if ( tax.WorkOrderID != WorkOrderId )
                {
                    tax.WorkOrderID = WorkOrderId;
                }
            }

            listGroup.Add( Taxes );
        }

        private void SaveItemsImpl( DbListGroup listGroup )
        {
            // Items are stamped with the order's ID and queued. The inventory manager in SaveImpl
            // runs after them.
            if ( Items == null ) return;

            foreach ( eWorkOrderItem item in Items )
            {
                if ( item.WorkOrderID != WorkOrderId )
                {
                    item.WorkOrderID = WorkOrderId;
                }
            }

            listGroup.Add( Items );
        }

        protected override Task OnUploadAsync()
        {
            // Progress is worked out from this order's current state. When there is any, the
            // notification runs on a thread-pool task that is not awaited, so the returned task
            // completes without waiting for it.
            IEnumerable<WorkOrderProgress> progresses = WorkOrderProgression.GetWorkOrderProgress( this );

            if ( progresses.Any() )
            {
                Task.Run(async () =>
                {
                    await this.Access.NotifyOfWorkOrderProgress(this.WorkOrderId, progresses);
                });
            }

            return Task.CompletedTask;
        }

        //***** MANIPULATION FUNCTIONS *****\\

        public eWorkOrderLine CreateNewLine()
        {
            AssertLoaded();

            // AssertLoaded alone does not guarantee Lines, because LoadHeader leaves it untouched.
            if ( Lines == null ) throw new InvalidOperationException("`Lines' must be loaded before invoking `CreateLine'.");

            eWorkOrderLine newLine = new eWorkOrderLine()
            {
                WorkOrderID = this.WorkOrderId,
                Status = WorkOrderLineStatus.Open.ToString(),
                LineNumber = Unique.MostPositive(Lines.Select(l => l.LineNumber)),
                CreatedTime = System.DateTime.UtcNow,
                CreatingUserID = Access.UserId,
                SoftwareID = 0,
                TechnicianID = 0,
                BillableReason = "",
                ManualServiceType = false
            };

            // The line exists only in memory until the next Save.
            this.Lines.Add(newLine);
                
            return newLine;
        }

        public async Task Page(IEnumerable<int> technicianIds, DateTime? notBefore = null, PageType? notifyAckFailurePageType = null, string notifyAckFailurePageDescriptor = null)
        {
            // The failure type and the descriptor must be given together. A type without a
            // descriptor, or a descriptor without a type, throws. A descriptor that is given must
            // contain more than white space.
            if ( (notifyAckFailurePageType != null) != (notifyAckFailurePageDescriptor != null) ) throw new ArgumentException($"Iff `{nameof(notifyAckFailurePageType)}' is provided, then so too must `{nameof(notifyAckFailurePageDescriptor)}' be provided.");
            if ( notifyAckFailurePageDescriptor != null && string.IsNullOrWhiteSpace(notifyAckFailurePageDescriptor) ) throw new ArgumentException($"If `{nameof(notifyAckFailurePageDescriptor)}' is provided, it must be non-whitespace.");
            AssertLoaded();

            IEnumerable<int> ids = technicianIds;
            // An empty ID list returns without writing anything. Duplicate IDs are collapsed, so
            // [4, 4, 7] creates two requests.
            if ( ids.Distinct().Count() == 0 ) return;

            // ReSharper disable once SuspiciousTypeConversion.Global
            System.Data.DbList<eWorkOrderPageRequest> pageRequests = new System.Data.DbList<eWorkOrderPageRequest>();
            foreach ( var technicianId in ids.Distinct() )
            {
                pageRequests.Add(new eWorkOrderPageRequest
                {
                    WorkOrderID = WorkOrderId,
                    GUID = TemporalGuidTools.CreateUID(),
                    Status = WorkOrderPageRequestStatus.Pending.ToString(),
                    EntryTime = DateTime.UtcNow,
                    NotBefore = notBefore,
                    ReceiverID = technicianId,
                    SenderID = Access.UserId,
                    RescinderID = 0,
                    NotifyAckFailurePageType = notifyAckFailurePageType?.ToString(),
                    NotifyAckFailurePageDescriptor = notifyAckFailurePageDescriptor,
                });
            }

            // The requests are written at once, independently of Save. Each starts as Pending,
            // with no rescinder and a new GUID.
            await Access.Write( pageRequests );
        }
        public async Task<bool> RescindPage( string pageGuid )
        {
            // The rescind callback always reports success, so the update is written whenever the
            // request is found in a state that can be acted on.
            return await OperateOnPage( pageGuid, async pageRequest =>
                                          {
                                              // This only gives the async lambda something to
                                              // await. Nothing real is awaited.
                                              await Task.CompletedTask;

                                              pageRequest.Status = WorkOrderPageRequestStatus.Rescinded.ToString();
                                              pageRequest.RescinderID = Access.UserId;
                                              return true;
                                          } );
        }
        public async Task<bool> AcknowledgePage( string pageGuid )
        {
            // The acknowledgement row is inserted inside the callback. The request's Acknowledged
            // status is written afterwards by OperateOnPage.
            return await OperateOnPage( pageGuid, async pageRequest =>
                                          {
                                              pageRequest.Status = WorkOrderPageRequestStatus.Acknowledged.ToString();

                                              await Access.Insert(new eWorkOrderPageAcknowledgement
                                                                  {
                                                                      GUID = pageGuid,
                                                                      AcknowledgingUserID = Access.UserId,
                                                                      AcknowledgeTime = DateTime.UtcNow,
                                                                  });
                                              return true;
                                          } );
        }
        /// <returns>Whether the page was found pending or sent and the change was saved.</returns>
        private async Task<bool> OperateOnPage(string pageGuid, Func<eWorkOrderPageRequest, Task<bool>> callback)
        {
            // The lock name includes the page GUID, so only operations on the same page exclude
            // each other.
            var temporaryLock = new TemporaryResourceLock(this.Access, $"WorkOrderPageRequest:{pageGuid}");
            // Five attempts, 10 ms apart; if the lock is not acquired the operation is skipped.
            if ( await temporaryLock.AttemptToAcquire(5, TimeSpan.FromMilliseconds(10)) == false ) return false;
            var operated = false;
            await temporaryLock.OperateAsync(async () =>
                                             {
                                                 // The request must belong to this work order as well
                                                 // as match the GUID. Otherwise nothing happens and
                                                 // the result is false.
                                                 var request = await this.Access.Query<eWorkOrderPageRequest>().Where(pr => pr.WorkOrderID == WorkOrderId && pr.GUID == pageGuid).FetchOne();
                                                 if ( request == null ) return;
                                                 if ( Enum.TryParse(request.Status, out WorkOrderPageRequestStatus status) == false ) return;
                                                 // Only Pending or Sent requests can be acted on.
                                                 // Acknowledging or rescinding a page a second time
                                                 // returns false, and so does a status that cannot be
                                                 // parsed.
                                                 if ( status != WorkOrderPageRequestStatus.Pending && status != WorkOrderPageRequestStatus.Sent ) return;
                                                 // The change is written only when the callback
                                                 // returns true. The flag it sets becomes the
                                                 // method's result.
                                                 if ( await callback(request) ) { await this.Access.Update( request ); operated = true; }
                                             });
            return operated;
        }

        /// <summary>
        /// Adds a remark to the work order and, if the work order is loaded, then also to the WorkOrder's object graph.
        /// </summary>
        public async Task<eWorkOrderRemark> AddRemark( WorkOrderRemarkType remarkType, string content, int? userId = null, string userName = null, bool managerReviewRequested = false, bool isImportant = false )
        {
            // This overload passes the type's string form and leaves tagged false.
            return await AddRemark(remarkType.StringRepresentation, content, userId, userName, managerReviewRequested, isImportant);
        }

        /// <summary>
        /// Adds a remark to the work order and, if the work order is loaded, then also to the WorkOrder's object graph.
        /// </summary>
        public async Task<eWorkOrderRemark> AddRemark( string remarkType, string content, int? userId = null, string userName = null, bool managerReviewRequested = false, bool isImportant = false, bool tagged = false )
        {
            // Remarks may be null after LoadHeader even though the order counts as loaded.
            AssertLoaded();
            if ( Remarks == null ) throw new InvalidOperationException("`Remarks' must be loaded before invoking `AddRemark'.");

            if ( remarkType == null ) throw new ArgumentNullException(nameof(remarkType));
            if ( string.IsNullOrWhiteSpace(remarkType) ) throw new ArgumentException("`remarkType' may not be empty or entirely white-space.", nameof(remarkType));
            if ( content == null ) throw new ArgumentNullException(nameof(content));
            if ( string.IsNullOrWhiteSpace(content) ) throw new ArgumentException("`content' may not be empty or entirely white-space.", nameof(content));

            // With no userId given, the signed-in user is looked up. A missing user is acceptable
            // only when a userName is supplied.
            int actualUserId = userId ?? Access.UserId;
            eUser user = await this.Access.Query<eUser>().Where(u => u.UserID == actualUserId).FetchOne();

            if ( user == null && string.IsNullOrEmpty(userName) ) throw new ArgumentException("`userId' or `userName' must be provided or this WorkOrder's access client must have a valid `UserId' ");

            eWorkOrderRemark newRemark = new eWorkOrderRemark()
            {
                WorkOrderRemarkID = Unique.Negative(Remarks.Select(r => r.WorkOrderRemarkID)),
                Content = content,
                RemarkType = remarkType,
                Time = DateTime.UtcNow,
                UserID = user?.UserID ?? 0,
                UserName = userName ?? user.UserName,
                ManagerReviewRequested = managerReviewRequested,
                IsImportant = isImportant,
                Tagged = tagged
            };

            Remarks.Add(newRemark);

            return newRemark;
        }

        /// <summary>
        /// Remarks with the same Time are ordered by the absolute value of their ID. Unsaved
        /// remarks -1 and -2 therefore sort as 1 and 2.
        /// </summary>
        public IEnumerable<eWorkOrderRemark> GetRemarksInDisplayOrder() => Remarks.OrderBy(r => r.Time).ThenBy(r => Math.Abs(r.WorkOrderRemarkID));

        /// <summary>
        /// The new line copies the source line's technician, item, software, service, contract and
        /// ownership fields. Its status, times and completion data start fresh, and it gets a new
        /// line number. It takes WorkOrderID from the source line, but SaveLinesImpl overwrites
        /// that with this order's ID on save.
        /// </summary>
        public eWorkOrderLine AddLineFromSuspension(eWorkOrderLine line)
        {
            if ( line == null ) throw new ArgumentNullException(nameof(line));
            eWorkOrderLine newLine = new eWorkOrderLine
            {
                WorkOrderID = line.WorkOrderID,
                Status = WorkOrderLineStatus.Open.ToString(),
                CreatedTime = DateTime.UtcNow,
                CreatingUserID = this.Access.UserId,
                LineNumber = Unique.MostPositive(Lines.Select(l => l.LineNumber)),
                TechnicianID = line.TechnicianID,
                ItemID = line.ItemID,
                SoftwareID = line.SoftwareID,
                ServiceTaskID = line.ServiceTaskID,
                ServiceTaskMemo = line.ServiceTaskMemo,
                ContractID = line.ContractID,
                ContractItemID = line.ContractItemID,
                HardwareOrSoftware = line.HardwareOrSoftware,
                ManualServiceType = line.ManualServiceType,
                ScopeApplicability = line.ScopeApplicability,
                ServiceTypeID = line.ServiceTypeID,
                TechRequestedOwnership = line.TechRequestedOwnership,
                BillableReason = ""
            };

            Lines.Add( newLine );

            return newLine;
        }

        /// <summary>
        /// The order must be loaded, already saved and linked to a store. The preauthorization is
        /// inserted immediately with quantity 1 and Pending status, against the store's call-block
        /// account and with an ID from CreateID.
        /// </summary>
        public async Task AddCallBlockPreauthorization()
        {
            AssertLoaded();
            AssertNotNew();

            if (Header.StoreID <= 0)
            {
                throw new InvalidOperationException($"Work order must have store ({Header.StoreID} <= 0).");
            }

            var callBlockManager = new CallBlockManager(this.Access);
            var account = await callBlockManager.GetCallBlockAccount(Header.StoreID);
            await this.Access.Insert(new eCallBlockPreauthorization
            {
                CallBlockPreauthorizationID = await this.Access.CreateID(nameof(eCallBlockPreauthorization.CallBlockPreauthorizationID), int.MaxValue, 1),
                CallBlockAccountID = account.CallBlockAccountID,
                WorkOrderID = WorkOrderId,
                Qty = 1,
                Status = CallBlockPreauthorizationStatus.Pending.ToString(),
                RequestUserID = this.Access.UserId,
                RequestTime = DateTime.UtcNow,
            });
        }
    }
}
