/*
 * Models a contract as one header row plus twelve child-row lists and a store row, and loads,
 * saves and prices them together. Loading fills all lists from one DbListGroup: from per-contract
 * queries, from one batched query group for many IDs, or by splitting rows fetched per contract
 * group. Saving stamps each child row with ContractId, assigns row IDs where needed and queues the
 * lists into the group that the base class uploads. Calculate prices a revision from items up to
 * sections, then adds taxes, totals and scheduled payments, and finally raises Calculated.
 * CheckSanity re-verifies the totals afterwards.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Data;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace evlalin {
    /// <summary>
    /// The header row is an eContract exposed through the base class as Header. Every child list is
    /// tied to that contract by ContractID and, for most lists, also grouped by RevisionNumber.
    /// </summary>
    public class Contract : AccessObject<eContract> {
        /// <summary>
        /// Returned by ResourceDescriptorPrefix, so every contract descriptor starts with this
        /// text.
        /// </summary>
        public const string ContractDescriptorPrefix = "CONTRACT";

        /// <summary>
        /// Builds a slash-separated storage path from both numbers. Contract 42 with attachment 3
        /// gives "crc2/attachments/contracts/42/3".
        /// </summary>
        public static string GetContractAttachmentPath(int contractId, int attachmentNumber) {
            return string.Format("crc2/attachments/contracts/{0}/{1}", contractId, attachmentNumber);
        }

        /// <summary>
        /// Saves several contracts in one upload. Each contract first prepares its own list group.
        /// These groups are merged under index prefixes and sent once. Only after the upload has
        /// succeeded are local changes accepted and the post-upload steps run.
        /// </summary>
        public static async Task SaveMultipleContracts(IEnumerable<Contract> contracts) {
            if(contracts == null) {
                throw new ArgumentNullException("contracts");
            }
            // A null element would fail later, inside SavePrepareUpload, so it is rejected before
            // any contract is touched.
            if(contracts.Any(c => c == null)) {
                throw new ArgumentException("Given enumerable of contracts cannot be null.");
            }
            // Duplicates are found by Distinct, which uses the type's default equality. Saving the
            // same contract twice would put its rows into two subgroups of the same upload.
            if(contracts.Count() != contracts.Distinct().Count()) {
                throw new ArgumentException("Given enumerable of contracts must not contain any duplicates.");
            }
            // An empty input returns here, before FirstOrFail below has a chance to run on an
            // empty sequence.
            if(contracts.Count() == 0) {
                return;
            }
            // Each contract's prepared group is collected in input order, so index k in the next
            // loop matches the order of the contracts.
            var listGroups = new List<DbListGroup>();
            int k = 0;
            foreach(var contract in contracts) {
                // The false argument is passed through to SavePrepareUpload. Each call is awaited
                // in turn, so contracts are prepared one at a time.
                listGroups.Add(await contract.SavePrepareUpload(false));
                ++k;
            }
            // The combined group is built with the first contract's Access object and has CSV
            // optimizations turned on for the bulk upload.
            var dbListGroup = new DbListGroup(contracts.FirstOrFail().Access) {
                UseCsvOptimizations = true,
            };
            k = 0;
            foreach(var dbListGroup2 in listGroups) {
                // Each subgroup gets the prefix "0:", "1:" and so on, so response keys stay apart
                // even when two contracts use the same table.
                dbListGroup.AddSubGroupWithPrefix(dbListGroup2, string.Format("{0}:", k));
                ++k;
            }
            // If this throws, the method stops here. No contract has its changes accepted and no
            // post-upload step runs, so the pending changes stay in place.
            await dbListGroup.Upload();
            // Every contract's lists are accepted before any SavePostUpload runs, so each
            // post-upload step sees all contracts as saved.
            foreach(var contract in contracts) {
                contract.AcceptChangesToConstituentLists();
            }
            foreach(var contract in contracts) {
                await contract.SavePostUpload();
            }
        }

        /// <summary>
        /// Loads many contracts through one QueryGroup round trip. Each contract's queries are
        /// keyed by the prefix "id:", and each contract then reads back its own subgroup. The
        /// returned array follows the order of the distinct IDs.
        /// </summary>
        public static async Task<Contract[]> LoadMultipleContracts(Access access, IEnumerable<int> contractIdsEnumerable) {
            if(access == null) {
                throw new ArgumentNullException("access");
            }
            // Duplicate IDs are removed first, so asking for 7, 7, 9 returns two contracts. A null
            // enumerable makes Distinct throw ArgumentNullException.
            int[] contractIds = contractIdsEnumerable.Distinct().ToArray();
            // An empty ID list returns an empty array without querying the database.
            if(contractIds.Length == 0) {
                return new Contract[0];
            }
            // One call sends the queries for every ID. GetLoadQueriesForMultipleContracts has
            // already given each of them the "id:" prefix.
            DbListGroup listGroup = await access.QueryGroup(GetLoadQueriesForMultipleContracts(contractIds));
            var contracts = new Contract[contractIds.Length];
            for(int k = 0; k < contracts.Length; ++k) {
                int id = contractIds[k];
                contracts[k] = new Contract(access);
                // The contract is marked as not new before LoadImpl, so it is treated as an
                // existing row from then on. The header object is then created, because
                // LoadHeaderImpl copies into it.
                contracts[k].New = false;
                contracts[k].InstantiateHeaderObjectIfNull();
                // The subgroup prefix "id:" must match the one added in
                // GetLoadQueriesForMultipleContracts. Contract 12 reads the subgroup "12:".
                await contracts[k].LoadImpl(id, listGroup.GetSubGroupByPrefix(string.Format("{0}:", id)));
                // Binding happens only after every list has been replaced by LoadImpl, so the
                // change group tracks the loaded lists and not the empty ones they replaced.
                contracts[k].BindToChangeGroup();
            }
            return contracts;
        }

        /// <summary>
        /// Loads every contract in a contract group. It runs one query per table, each joined
        /// through eContractGroupDetail, and then splits the rows into one DbListGroup per contract
        /// in memory. Contracts come back in the order of the header rows.
        /// </summary>
        public static async Task<Contract[]> LoadMultipleContractsFromContractGroupID(Access access, int contractGroupID) {

            // Builds a SELECT from the type's name, so the type T must share its name with its
            // table and have a ContractID column for the join. The group ID is passed to ReadBase
            // as parameter {0}.
            async Task<DbList<T>> fetch<T>() where T : class, new() {
                string TableName = typeof(T).Name;
                string sql = "SELECT [" + TableName + "].* \r\n" +
                             "                       FROM [" + TableName + "] \r\n" +
                             "                       JOIN [eContractGroupDetail] \r\n" +
                             "                         ON [" + TableName + "].[ContractID] = [eContractGroupDetail].[ContractID] \r\n" +
                             "                       WHERE [ContractGroupID] = {0}";
                return await access.ReadBase<T>(sql, contractGroupID);
            }

            // Stores have no ContractID column, so they are reached through eContract's StoreID.
            // Any store used by a contract in the group is returned.
            async Task<DbList<eStore>> fetchStores() {
                string sql = "SELECT [eStore].* \r\n" +
                             "                      FROM [eStore] \r\n" +
                             "                      JOIN [eContract] ON [eContract].[StoreID] = [eStore].[StoreID]\r\n" +
                             "                      JOIN [eContractGroupDetail] ON [eContract].[ContractID] = [eContractGroupDetail].[ContractID] \r\n" +
                             "                      WHERE [ContractGroupID] = {0}";
                return await access.ReadBase<eStore>(sql, contractGroupID);
            }

            // Copies the matching rows, as the same object references, into a new list and adds
            // that list to the group. AcceptChanges runs before the list is returned, so the
            // copied rows count as loaded rather than as freshly added.
            DbList<T> addFiltered<T>(DbListGroup group, IEnumerable<T> all, Func<T, bool> predicate) where T : class, new() {
                var list = new DbList<T>();
                foreach(var row in all.Where(predicate)) {
                    list.Add(row);
                }
                list.AcceptChanges();
                group.Add(list);
                return list;
            }

            // Assembles the per-contract group that LoadImpl expects, with one list per table, in
            // the same shape that the per-contract load queries produce.
            DbListGroup CreateDbListGroup(
                int contractID,
                IEnumerable<eContract> allContracts,
                IEnumerable<eContractRevision> allRevisions,
                IEnumerable<eContractSection> allSections,
                IEnumerable<eContractItem> allItems,
                IEnumerable<eContractMetaSection> allMetaSections,
                IEnumerable<eContractMetaItem> allMetaItems,
                IEnumerable<eContractTax> allTaxes,
                IEnumerable<eContractPeriod> allPeriods,
                IEnumerable<eContractRemark> allRemarks,
                IEnumerable<eContractAttachment> allAttachments,
                IEnumerable<eContractLink> allLinks,
                IEnumerable<eContractScheduledPayment> allScheduledPayments,
                IEnumerable<eContractPayment> allPayments,
                IEnumerable<eStore> allStores) {
                var group = new DbListGroup(access);
                // The header list is kept because the store filter below reads its StoreID.
                // Element 0 exists here because contractID was taken from one of these header
                // rows.
                var contractsList = addFiltered(group, allContracts, c => c.ContractID == contractID);
                addFiltered(group, allRevisions, c => c.ContractID == contractID);
                addFiltered(group, allSections, c => c.ContractID == contractID);
                addFiltered(group, allItems, c => c.ContractID == contractID);
                addFiltered(group, allMetaSections, c => c.ContractID == contractID);
                addFiltered(group, allMetaItems, c => c.ContractID == contractID);
                addFiltered(group, allTaxes, c => c.ContractID == contractID);
                addFiltered(group, allPeriods, c => c.ContractID == contractID);
                addFiltered(group, allRemarks, c => c.ContractID == contractID);
                addFiltered(group, allAttachments, c => c.ContractID == contractID);
                addFiltered(group, allLinks, c => c.ContractID == contractID);
                addFiltered(group, allScheduledPayments, c => c.ContractID == contractID);
                addFiltered(group, allPayments, c => c.ContractID == contractID);
                // Only the store whose StoreID matches the contract's header is included. A
                // contract with StoreID -1 gets an empty store list, and LoadStoreImpl then sets
                // Store to null.
                addFiltered(group, allStores, c => c.StoreID == contractsList[0].StoreID);
                return group;
            }

            // The check runs only after the local functions are declared, but before any of them
            // is called, so a null access never reaches a query.
            if(access == null) {
                throw new ArgumentNullException("access");
            }
            // The fourteen fetches are awaited one after another. The header list decides how many
            // contracts are built, so a group with no detail rows yields an empty array.
            var contractHeaders = await fetch<eContract>();
            var revisions = await fetch<eContractRevision>();
            var sections = await fetch<eContractSection>();
            var items = await fetch<eContractItem>();
            var metaSections = await fetch<eContractMetaSection>();
            var metaItems = await fetch<eContractMetaItem>();
            var taxes = await fetch<eContractTax>();
            var periods = await fetch<eContractPeriod>();
            var remarks = await fetch<eContractRemark>();
            var attachments = await fetch<eContractAttachment>();
            var links = await fetch<eContractLink>();
            var scheduledPayments = await fetch<eContractScheduledPayment>();
            var payments = await fetch<eContractPayment>();
            var stores = await fetchStores();
            // One contract per header row. The other lists are filtered by that header's
            // ContractID, so rows that belong to no header in the group are never used.
            var contracts = new Contract[contractHeaders.Count];
            for(int k = 0; k < contractHeaders.Count; ++k) {
                int contractId = contractHeaders[k].ContractID;
                contracts[k] = new Contract(access);
                contracts[k].New = false;
                contracts[k].InstantiateHeaderObjectIfNull();
                // CreateDbListGroup is rebuilt for each contract and filters all fourteen bulk
                // lists every time. Work therefore grows with the number of contracts times the
                // number of rows.
                await contracts[k].LoadImpl(contractId, CreateDbListGroup(
                    contractId,
                    contractHeaders,
                    revisions,
                    sections,
                    items,
                    metaSections,
                    metaItems,
                    taxes,
                    periods,
                    remarks,
                    attachments,
                    links,
                    scheduledPayments,
                    payments,
                    stores
                ));
                contracts[k].BindToChangeGroup();
            }
            return contracts;
        }

        /// <summary>
        /// Joins the query arrays for every ID into one flat array. Each query's response keys get
        /// the contract's "id:" prefix, which LoadMultipleContracts later uses to find that
        /// contract's subgroup.
        /// </summary>
        private static Query[][] GetLoadQueriesForMultipleContracts(int[] contractIds) {
            var queries = new List<Query[]>();
            foreach(int contractId in contractIds) {
                // PrependResponseKeys is applied to each Query[] entry that GetLoadQueriesImpl
                // returns for this ID, so every contract adds two prefixed entries.
                queries.AddRange(GetLoadQueriesImpl(contractId).Select(q => q.PrependResponseKeys($"{contractId}:")));
            }
            return queries.ToArray();
        }

        /// <summary>
        /// Returns two query entries. The first is one multi-query over the header and the twelve
        /// child tables, filtered by ContractID. The second fetches the contract's store through a
        /// subquery on eContract.
        /// </summary>
        private static Query[][] GetLoadQueriesImpl(int id) {
            return new Query[][] {
                Query.NewMulti<eContract, eContractRevision, eContractSection, eContractItem, eContractMetaSection, eContractMetaItem, eContractTax, eContractPeriod, eContractRemark, eContractAttachment, eContractLink, eContractScheduledPayment, eContractPayment>("WHERE [ContractID] = {0}", id),
                Query.New<eStore>("WHERE [StoreID] IN (SELECT [StoreID] FROM [eContract] WHERE [ContractID] = {0})", id),
            };
        }

        /// <summary>
        /// The caches below are filled on demand by the loaders set up in the constructor, and each
        /// is keyed by the ID of its row. They belong to this contract instance and are not shared
        /// between contracts.
        /// </summary>
        public readonly AsyncCache<int, vCustomerStore> CustomerStoreCache;
        public readonly AsyncCache<int, eTaxCode> TaxCodeCache;
        public readonly AsyncCache<int, eTax> TaxCache;
        public readonly AsyncCache<int, IReadOnlyList<eTax>> TaxByTaxCodeCache;
        public readonly AsyncCache<int, ContractPricingScheme> ContractPricingSchemeCache;

        /// <summary>
        /// ContractId starts at -1, which is the same value UnloadImpl writes back when the
        /// contract is cleared.
        /// </summary>
        public Contract(Access access)
            : base(access) {
            ContractId = -1;
            // Fetches a single vCustomerStore row by StoreID through the instance's Access.
            CustomerStoreCache = new AsyncCache<int, vCustomerStore>(async storeId => {
                return await Access.Query<vCustomerStore>().Where(store => store.StoreID == storeId).FetchOne("*", false);
            });
            TaxCodeCache = new AsyncCache<int, eTaxCode>(async taxCodeId => {
                return await Access.Query<eTaxCode>().Where(taxCode => taxCode.TaxCodeID == taxCodeId).FetchOne("*", false);
            });
            TaxCache = new AsyncCache<int, eTax>(async taxId => {
                return await Access.Query<eTax>().Where(tax => tax.TaxID == taxId).FetchOne("*", false);
            });
            // Returns every eTax linked to the tax code through eTaxCodeDetail.
            // CalculateRevisionTaxes intersects these lists to find the taxes shared by a location
            // and an item or section.
            TaxByTaxCodeCache = new AsyncCache<int, IReadOnlyList<eTax>>(async taxCodeId => {
                string query = "SELECT [eTax].* \r\n" +
                               "                          FROM [eTax] \r\n" +
                               "                          JOIN [eTaxCodeDetail]  \r\n" +
                               "                            ON [eTax].[TaxID] = [eTaxCodeDetail].[TaxID]\r\n" +
                               "                          WHERE [eTaxCodeDetail].[TaxCodeID] = {0}";
                var taxes = await Access.ReadBase<eTax>(query, taxCodeId);
                return taxes;
            });
            // A pricing scheme ID of zero or less produces null without any query. With
            // CreateImpl's default of -1, a new contract therefore prices with no scheme.
            ContractPricingSchemeCache = new AsyncCache<int, ContractPricingScheme>(async contractPricingSchemeId => {
                if(contractPricingSchemeId > 0) {
                    var scheme = new ContractPricingScheme(access);
                    await scheme.Load(contractPricingSchemeId);
                    return scheme;
                }
                return null;
            });
        }

        public override int Id {
            get {
                return ContractId;
            }
            protected set {
                ContractId = value;
            }
        }

        public int ContractId { get; private set; }

        public override string IdName {
            get {
                return "ContractID";
            }
        }

        public override string ResourceDescriptorPrefix {
            get {
                return ContractDescriptorPrefix;
            }
        }

        protected override string ObjectName {
            get {
                return "Contract";
            }
        }

        /// <summary>
        /// Converts between the enum and the header's text Status column. The property name used in
        /// error messages is read from the accessor's own method name, so it reads
        /// "ContractStatus".
        /// </summary>
        public ContractStatus ContractStatus {
            get {
                if(Header == null) {
                    throw new InvalidOperationException(string.Format("Cannot get property `{0}' without having loaded header information.", System.Reflection.MethodInfo.GetCurrentMethod().Name.Replace("get_", "")));
                }
                return EnumPropertyHelper.ParseOrThrow<ContractStatus>(Header.Status, System.Reflection.MethodInfo.GetCurrentMethod().Name.Replace("get_", ""));
            }
            set {
                if(Header == null) {
                    throw new InvalidOperationException(string.Format("Cannot set property `{0}' without having loaded header information.", System.Reflection.MethodInfo.GetCurrentMethod().Name.Replace("set_", "")));
                }
                Header.Status = EnumPropertyHelper.TrySet(value, System.Reflection.MethodInfo.GetCurrentMethod().Name.Replace("set_", ""));
            }
        }

        /// <summary>
        /// The setter stores no override when the value is blank or matches the contract ID,
        /// ignoring case. With ContractID 1234, setting "1234" clears OverrideContractNumber, while
        /// setting "A-77" stores it. The getter passes the override and the ID formatted with "D"
        /// to StringTools.CoalesceWhiteSpace.
        /// </summary>
        public string DisplayContractNumber {
            get {
                if(Header == null) {
                    throw new InvalidOperationException(string.Format("Cannot get property `{0}' without having loaded header information.", System.Reflection.MethodInfo.GetCurrentMethod().Name.Replace("get_", "")));
                }
                return StringTools.CoalesceWhiteSpace(Header.OverrideContractNumber, Header.ContractID.ToString("D"));
            }
            set {
                if(Header == null) {
                    throw new InvalidOperationException(string.Format("Cannot set property `{0}' without having loaded header information.", System.Reflection.MethodInfo.GetCurrentMethod().Name.Replace("set_", "")));
                }
                if(string.IsNullOrWhiteSpace(value) || Header.ContractID.ToString().Equals(value, StringComparison.OrdinalIgnoreCase)) {
                    Header.OverrideContractNumber = null;
                } else {
                    Header.OverrideContractNumber = value;
                }
            }
        }

        /// <summary>
        /// Read-only. With ContractID 1234, it returns "1234" when the override is blank and "A-77
        /// (1234)" when the override is "A-77".
        /// </summary>
        public string DisplayContractNumberWithContractId {
            get {
                if(Header == null) {
                    throw new InvalidOperationException(string.Format("Cannot get property `{0}' without having loaded header information.", System.Reflection.MethodInfo.GetCurrentMethod().Name.Replace("get_", "")));
                }
                if(string.IsNullOrWhiteSpace(Header.OverrideContractNumber)) {
                    return Header.ContractID.ToString("D");
                }
                return string.Format("{0} ({1:D})", Header.OverrideContractNumber, Header.ContractID);
            }
        }

        /// <summary>
        /// Store is null when no store row was loaded, and then null is passed as the zone.
        /// TimeZoneInfo.Local is used whenever Tz returns null.
        /// </summary>
        public TimeZoneInfo TimeZone {
            get {
                return Tz.Instance.GetInfo(Store?.TimeZone) ?? TimeZoneInfo.Local;
            }
        }

        public DbList<eContractRevision> Revisions { get; private set; }
        public DbList<eContractSection> Sections { get; private set; }
        public DbList<eContractItem> Items { get; private set; }
        public DbList<eContractMetaSection> MetaSections { get; private set; }
        public DbList<eContractMetaItem> MetaItems { get; private set; }
        public DbList<eContractTax> Taxes { get; private set; }
        public DbList<eContractRemark> Remarks { get; private set; }
        public DbList<eContractPeriod> Periods { get; private set; }
        public DbList<eContractAttachment> Attachments { get; private set; }
        public DbList<eContractLink> Links { get; private set; }
        public DbList<eContractScheduledPayment> ScheduledPayments { get; private set; }
        public DbList<eContractPayment> Payments { get; private set; }
        public eStore Store { get; private set; }

        /// <summary>
        /// Fills default values for a new contract and creates empty lists for every child table.
        /// It also creates revision 0, so Calculate and GetCurrentRevision have a revision to work
        /// with.
        /// </summary>
        protected override void CreateImpl() {
            Header.ContractID = ContractId;
            // StoreID -1 means no store is chosen yet, so Store stays unset until LoadStore finds
            // a matching row.
            Header.StoreID = -1;
            Header.Status = ContractStatus.Quote.ToString();
            Header.CreatingUserID = Access.UserId;
            Header.CreatedTime = DateTime.UtcNow;
            Header.Contact = "";
            Header.Email = "";
            Header.AutoRenew = false;
            Header.CurrentRevisionNumber = 0;

            // Every list is replaced with an empty one, so the save and calculate code paths find
            // lists rather than null.
            Revisions = new DbList<eContractRevision>();
            Sections = new DbList<eContractSection>();
            Items = new DbList<eContractItem>();
            MetaSections = new DbList<eContractMetaSection>();
            MetaItems = new DbList<eContractMetaItem>();
            Taxes = new DbList<eContractTax>();
            Periods = new DbList<eContractPeriod>();
            Remarks = new DbList<eContractRemark>();
            Attachments = new DbList<eContractAttachment>();
            Links = new DbList<eContractLink>();
            ScheduledPayments = new DbList<eContractScheduledPayment>();
            Payments = new DbList<eContractPayment>();
            // The default revision's date ranges are built from the date 31 days after the current
            // UTC time, using MonthStart and MonthEnd. They are then marked as Local kind. A
            // pricing scheme ID of -1 makes ShouldCalculate false.
            Revisions.Add(new eContractRevision {
                ContractType = ContractType.HardwareSoftware.ToString(),
                BillingSchedule = ContractBillingSchedule.None.ToString(),
                RevisionNumber = 0,
                CreatingUserID = Access.UserId,
                CreatedTime = DateTime.UtcNow,
                SoftwareCoverageID = -1,
                HardwareCoverageID = -1,
                ServiceTypeID = -1,
                PaymentMethod = ContractPaymentMethod.Invoice.ToString(),
                HWContractStartDate = DateTime.SpecifyKind(DateTime.UtcNow.AddDays(31).MonthStart().Date, DateTimeKind.Local),
                HWContractEndDate = DateTime.SpecifyKind(DateTime.UtcNow.AddDays(31).MonthEnd().Date, DateTimeKind.Local),
                SWContractStartDate = DateTime.SpecifyKind(DateTime.UtcNow.AddDays(31).MonthStart().Date, DateTimeKind.Local),
                SWContractEndDate = DateTime.SpecifyKind(DateTime.UtcNow.AddDays(31).MonthEnd().Date, DateTimeKind.Local),
                SWWarrantyStartDate = null,
                HWWarrantyStartDate = null,
                Taxes = 0m,
                Discount = 0m,
                TotalDiscount = 0m,
                TotalBeforeDiscount = 0m,
                TotalBeforeTax = 0m,
                Total = 0m,
                ContractID = ContractId,
                ContractPricingSchemeID = -1
            });
        }

        /// <summary>
        /// Clears the ID and all twelve child lists. Store and Header are left as they are. The
        /// null lists are skipped later by AcceptChangesToConstituentLists and by each Save step.
        /// </summary>
        protected override void UnloadImpl() {
            ContractId = -1;
            Revisions = null;
            Sections = null;
            Items = null;
            MetaSections = null;
            MetaItems = null;
            Taxes = null;
            Periods = null;
            Remarks = null;
            Attachments = null;
            Links = null;
            ScheduledPayments = null;
            Payments = null;
        }

        protected override Query[][] GetLoadQueries(int id) {
            return Contract.GetLoadQueriesImpl(id);
        }

        /// <summary>
        /// Header goes first, so a group with no header row fails before any list is replaced. Each
        /// list step detaches the old list before taking the new one from the group. All the work
        /// is synchronous, so an already completed task is returned.
        /// </summary>
        protected override Task LoadImpl(int contractId, DbListGroup listGroup) {
            ContractId = contractId;
            // Sets up the header and store that the list steps below load alongside.
            LoadHeaderImpl(listGroup);
            LoadStoreImpl(listGroup);
            LoadRevisionsImpl(listGroup);
            LoadSectionsImpl(listGroup);
            LoadItemsImpl(listGroup);
            LoadMetaSectionsImpl(listGroup);
            LoadMetaItemsImpl(listGroup);
            LoadTaxesImpl(listGroup);
            LoadPeriodsImpl(listGroup);
            LoadRemarksImpl(listGroup);
            LoadAttachmentsImpl(listGroup);
            LoadLinksImpl(listGroup);
            LoadScheduledPaymentsImpl(listGroup);
            LoadPaymentsImpl(listGroup);
            return Task.FromResult(0);
        }

        /// <summary>
        /// Queues each child list into the group passed in. Items, meta-items and remarks are
        /// awaited because they may request new row IDs first. The header is queued separately
        /// through the SaveHeader override.
        /// </summary>
        protected override async Task SaveImpl(DbListGroup listGroup) {
            SaveRevisionsImpl(listGroup);
            SaveSectionsImpl(listGroup);
            await SaveItemsImpl(listGroup);
            SaveMetaSectionsImpl(listGroup);
            await SaveMetaItemsImpl(listGroup);
            SaveTaxesImpl(listGroup);
            SavePeriodsImpl(listGroup);
            await SaveRemarksImpl(listGroup);
            SaveAttachmentsImpl(listGroup);
            SaveLinksImpl(listGroup);
            SaveScheduledPaymentsImpl(listGroup);
            SavePaymentsImpl(listGroup);
        }

        /// <summary>
        /// Attaches the twelve child lists to the change group, so edits to any of them are
        /// tracked. It must run after the lists are loaded, as LoadMultipleContracts does.
        /// </summary>
        protected override void BindToChangeGroupImpl() {
            AttachToChangeGroup(Revisions);
            AttachToChangeGroup(Sections);
            AttachToChangeGroup(Items);
            AttachToChangeGroup(MetaSections);
            AttachToChangeGroup(MetaItems);
            AttachToChangeGroup(Taxes);
            AttachToChangeGroup(Periods);
            AttachToChangeGroup(Remarks);
            AttachToChangeGroup(Attachments);
            AttachToChangeGroup(Links);
            AttachToChangeGroup(ScheduledPayments);
            AttachToChangeGroup(Payments);
        }

        /// <summary>
        /// Reloads only the store row through a one-query group and replaces Store with the result.
        /// AssertLoaded guards this, so the ContractId used in the query belongs to a loaded
        /// contract.
        /// </summary>
        public async Task LoadStore() {
            AssertLoaded();
            LoadStoreImpl(await Access.QueryGroup(new[] {
                Query.New<eStore>("WHERE [StoreID] IN (SELECT [StoreID] FROM [eContract] WHERE [ContractID] = {0})", ContractId)
            }));
        }

        /// <summary>
        /// Called only after a successful bulk upload in SaveMultipleContracts. The
        /// null-conditional calls skip lists that UnloadImpl has cleared.
        /// </summary>
        private void AcceptChangesToConstituentLists() {
            Revisions?.AcceptChanges();
            Sections?.AcceptChanges();
            Items?.AcceptChanges();
            MetaSections?.AcceptChanges();
            MetaItems?.AcceptChanges();
            Taxes?.AcceptChanges();
            Remarks?.AcceptChanges();
            Periods?.AcceptChanges();
            Attachments?.AcceptChanges();
            Links?.AcceptChanges();
            ScheduledPayments?.AcceptChanges();
            Payments?.AcceptChanges();
        }

        /// <summary>
        /// Detaches the old header, copies the loaded row's members into the existing Header object
        /// and leaves the reference unchanged. FirstOrFail receives an exception naming the ID, for
        /// when the group holds no eContract row.
        /// </summary>
        private void LoadHeaderImpl(DbListGroup listGroup) {
            ReleaseFromChangeGroup(Header);
            var header = listGroup.Get<eContract>().FirstOrFail(new InvalidOperationException(string.Format("no such Contract `{0}'", ContractId)));
            InstantiateHeaderObjectIfNull();
            Copy.CopyMembers(header, Header);
        }

        /// <summary>
        /// Takes the first store row or null. The query finds at most the stores matching the
        /// contract's StoreID.
        /// </summary>
        private void LoadStoreImpl(DbListGroup listGroup) {
            Store = listGroup.Get<eStore>().FirstOrDefault();
        }

        /// <summary>
        /// Each Load*Impl below follows the same pattern. It releases the current list from the
        /// change group, then takes the group's list of that row type, so the old list's edits stop
        /// being tracked.
        /// </summary>
        private void LoadRevisionsImpl(DbListGroup listGroup) {
            ReleaseFromChangeGroup(Revisions);
            Revisions = listGroup.Get<eContractRevision>();
        }

        private void LoadSectionsImpl(DbListGroup listGroup) {
            ReleaseFromChangeGroup(Sections);
            Sections = listGroup.Get<eContractSection>();
        }

        private void LoadItemsImpl(DbListGroup listGroup) {
            ReleaseFromChangeGroup(Items);
            Items = listGroup.Get<eContractItem>();
        }

        private void LoadMetaSectionsImpl(DbListGroup listGroup) {
            ReleaseFromChangeGroup(MetaSections);
            MetaSections = listGroup.Get<eContractMetaSection>();
        }

        private void LoadMetaItemsImpl(DbListGroup listGroup) {
            ReleaseFromChangeGroup(MetaItems);
            MetaItems = listGroup.Get<eContractMetaItem>();
        }

        private void LoadTaxesImpl(DbListGroup listGroup) {
            ReleaseFromChangeGroup(Taxes);
            Taxes = listGroup.Get<eContractTax>();
        }

        private void LoadPeriodsImpl(DbListGroup listGroup) {
            ReleaseFromChangeGroup(Periods);
            Periods = listGroup.Get<eContractPeriod>();
        }

        private void LoadRemarksImpl(DbListGroup listGroup) {
            ReleaseFromChangeGroup(Remarks);
            Remarks = listGroup.Get<eContractRemark>();
        }

        private void LoadAttachmentsImpl(DbListGroup listGroup) {
            ReleaseFromChangeGroup(Attachments);
            Attachments = listGroup.Get<eContractAttachment>();
        }

        private void LoadLinksImpl(DbListGroup listGroup) {
            ReleaseFromChangeGroup(Links);
            Links = listGroup.Get<eContractLink>();
        }

        private void LoadPaymentsImpl(DbListGroup listGroup) {
            ReleaseFromChangeGroup(Payments);
            Payments = listGroup.Get<eContractPayment>();
        }

        private void LoadScheduledPaymentsImpl(DbListGroup listGroup) {
            ReleaseFromChangeGroup(ScheduledPayments);
            ScheduledPayments = listGroup.Get<eContractScheduledPayment>();
        }

        /// <summary>
        /// Does nothing when no header exists. Otherwise it makes Header.ContractID match
        /// ContractId before the base class queues the header.
        /// </summary>
        protected override void SaveHeader(DbListGroup listGroup) {
            if(Header == null) {
                return;
            }
            if(Header.ContractID != ContractId) {
                Header.ContractID = ContractId;
            }
            base.SaveHeader(listGroup);
        }

        /// <summary>
        /// Each Save*Impl below copies ContractId onto every row whose ContractID differs before
        /// queuing the list. Rows created under another ID, such as CreateImpl's revision made
        /// while ContractId held its value at that time, are rewritten. Rows that already match are
        /// left untouched.
        /// </summary>
        private void SaveRevisionsImpl(DbListGroup listGroup) {
            if(Revisions == null) {
                return;
            }
            foreach(var revision in Revisions) {
                if(revision.ContractID != ContractId) {
                    revision.ContractID = ContractId;
                }
            }
            listGroup.Add(Revisions);
        }

        private void SaveSectionsImpl(DbListGroup listGroup) {
            if(Sections == null) {
                return;
            }
            foreach(var section in Sections) {
                if(section.ContractID != ContractId) {
                    section.ContractID = ContractId;
                }
            }
            listGroup.Add(Sections);
        }

        private async Task SaveItemsImpl(DbListGroup listGroup) {
            if(Items == null) {
                return;
            }
            foreach(var item in Items) {
                if(item.ContractID != ContractId) {
                    item.ContractID = ContractId;
                }
            }
            // IdFetcher.Reassign receives the items, the ContractItemID column, an allocator that
            // asks createIDRetry for count IDs under that name, and id > 0 as the test for an
            // existing ID. The list is queued only after this finishes.
            await new IdFetcher<eContractItem>("ContractItemID").Reassign(Items, async count => await createIDRetry("ContractItemID", count: count), id => id > 0, false);
            listGroup.Add(Items);
        }

        private void SaveMetaSectionsImpl(DbListGroup listGroup) {
            if(MetaSections == null) {
                return;
            }
            foreach(var metaSection in MetaSections) {
                if(metaSection.ContractID != ContractId) {
                    metaSection.ContractID = ContractId;
                }
            }
            listGroup.Add(MetaSections);
        }

        private async Task SaveMetaItemsImpl(DbListGroup listGroup) {
            if(MetaItems == null) {
                return;
            }
            foreach(var metaItem in MetaItems) {
                if(metaItem.ContractID != ContractId) {
                    metaItem.ContractID = ContractId;
                }
            }
            // Meta-items also draw from the ContractItemID sequence, through an IdFetcher built
            // over the eContractMetaItem rows.
            await new IdFetcher<eContractMetaItem>("ContractItemID").Reassign(MetaItems, async count => await createIDRetry("ContractItemID", count: count), id => id > 0, false);
            listGroup.Add(MetaItems);
        }

        private void SaveTaxesImpl(DbListGroup listGroup) {
            if(Taxes == null) {
                return;
            }
            foreach(var tax in Taxes) {
                if(tax.ContractID != ContractId) {
                    tax.ContractID = ContractId;
                }
            }
            listGroup.Add(Taxes);
        }

        private void SavePeriodsImpl(DbListGroup listGroup) {
            if(Periods == null) {
                return;
            }
            foreach(var period in Periods) {
                if(period.ContractID != ContractId) {
                    period.ContractID = ContractId;
                }
            }
            listGroup.Add(Periods);
        }

        private async Task SaveRemarksImpl(DbListGroup listGroup) {
            if(Remarks == null) {
                return;
            }
            foreach(var remark in Remarks) {
                if(remark.ContractID != ContractId) {
                    remark.ContractID = ContractId;
                }
            }
            // Remark IDs come from their own ContractRemarkID sequence and use the same id > 0
            // test.
            await new IdFetcher<eContractRemark>("ContractRemarkID").Reassign(Remarks, async count => await createIDRetry("ContractRemarkID", count: count), id => id > 0, false);
            listGroup.Add(Remarks);
        }

        private void SaveAttachmentsImpl(DbListGroup listGroup) {
            if(Attachments == null) {
                return;
            }
            foreach(var attachment in Attachments) {
                if(attachment.ContractID != ContractId) {
                    attachment.ContractID = ContractId;
                }
            }
            listGroup.Add(Attachments);
        }

        private void SaveLinksImpl(DbListGroup listGroup) {
            if(Links == null) {
                return;
            }
            foreach(var link in Links) {
                if(link.ContractID != ContractId) {
                    link.ContractID = ContractId;
                }
            }
            listGroup.Add(Links);
        }

        private void SavePaymentsImpl(DbListGroup listGroup) {
            if(Payments == null) {
                return;
            }
            foreach(var payment in Payments) {
                if(payment.ContractID != ContractId) {
                    payment.ContractID = ContractId;
                }
            }
            listGroup.Add(Payments);
        }

        private void SaveScheduledPaymentsImpl(DbListGroup listGroup) {
            if(ScheduledPayments == null) {
                return;
            }
            foreach(var scheduledPayment in ScheduledPayments) {
                if(scheduledPayment.ContractID != ContractId) {
                    scheduledPayment.ContractID = ContractId;
                }
            }
            listGroup.Add(ScheduledPayments);
        }

        /// <summary>
        /// Asks Access.CreateID for count IDs under idName, with max as the upper bound passed
        /// through. Failed attempts are retried after a growing delay.
        /// </summary>
        private async Task<int> createIDRetry(string idName, int max = int.MaxValue, int count = 1) {
            int MAX_RETRY = 5;
            int index = 0;
            // The counter is raised before each attempt. Attempts 1 to 4 wait 5, 10, 15 and 20
            // seconds after a failure, 50 seconds in all. The exception from attempt 5 is thrown
            // again.
            while(index <= MAX_RETRY) {
                ++index;
                try {
                    return await Access.CreateID(idName, max, count);
                } catch(Exception e) {
                    if(index == MAX_RETRY) {
                        throw e;
                    } else {
                        await Task.Delay(TimeSpan.FromSeconds(index * 5));
                    }
                }
            }
            throw new Exception($"Could not Create ID {idName}");
        }

        /// <summary>
        /// Raised only by Calculate, after the chosen revision and its scheduled payments have been
        /// updated.
        /// </summary>
        public event EventHandler Calculated;

        /// <summary>
        /// True when the current revision has a pricing scheme ID above zero. GetCurrentRevision
        /// throws rather than returning null when no revisions exist.
        /// </summary>
        public bool ShouldCalculate {
            get {
                return GetCurrentRevision()?.Revision?.ContractPricingSchemeID > 0;
            }
        }

        private void OnCalculated() {
            Calculated?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Recalculates one revision and then raises Calculated.
        /// </summary>
        public async Task Calculate() {
            // Picks the revision numbered Header.CurrentRevisionNumber. If none has that number,
            // it picks the highest-numbered revision. With revisions 0 and 2 and a current number
            // of 1, revision 2 is calculated.
            var revision = Revisions.FirstOrDefault(r => r.RevisionNumber == Header.CurrentRevisionNumber) ?? Revisions.OrderBy(r => r.RevisionNumber).LastOrDefault();
            if(revision == null) {
                throw new InvalidOperationException("No revisions are present within the contract and therefore cannot be calculated.");
            }
            await CalculateRevision(revision);
            OnCalculated();
        }

        /// <summary>
        /// Calculates the given revision.
        /// </summary>
        /// <exception cref="InvalidOperationException">Thrown when a section's pricing type is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="revision" /> is null.</exception>
        private async Task CalculateRevision(eContractRevision revision) {
            if(revision == null) {
                throw new ArgumentNullException("revision");
            }
            // Both queries are deferred, so each later use reads Sections and Taxes again. Sums
            // taken after the tax step therefore include the tax rows added or removed there.
            var sections = Sections.Where(section => section.RevisionNumber == revision.RevisionNumber);
            var contractTaxes = Taxes.Where(tax => tax.RevisionNumber == revision.RevisionNumber);
            // Resolves the pricing scheme once per revision. An ID of zero or less yields null.
            var pricingScheme = await ContractPricingSchemeCache.GetAsync(revision.ContractPricingSchemeID);
            foreach(var section in sections) {
                // First pass: each section's share of the revision discount is reset to zero, so
                // every section total is computed without stale prorations.
                section.ProratedDiscount = 0m;
                CalculateSection(section, revision, pricingScheme);
            }
            // Caps the revision discount at the sum of section totals. With sections of 60 and 40,
            // a discount of 150 is reduced to 100.
            revision.Discount = Math.Min(revision.Discount, sections.Sum(s => s.Total));
            if(revision.Discount > 0m) {
                // CurrencyTools.Distribute receives the capped discount, keyed by each section's
                // Total, and sets each section's ProratedDiscount through the callback.
                CurrencyTools.Distribute(revision.Discount, sections, section => section.Total, (section, amount) => {
                    section.ProratedDiscount = amount;
                });
            }
            // Second pass: sections are recalculated with their new prorated discount, which the
            // item prices then absorb.
            foreach(var section in sections) {
                CalculateSection(section, revision, pricingScheme);
            }
            // Taxes are computed from the item prices and section totals after both passes, so
            // discounts lower the taxable amounts.
            await CalculateRevisionTaxes(revision);
            revision.TotalDiscount = sections.Sum(section => section.TotalDiscount);
            revision.TotalBeforeDiscount = sections.Sum(section => section.TotalBeforeDiscount);
            revision.TotalBeforeTax = sections.Sum(section => section.Total);
            // Revision totals are sums over the section and tax rows of this revision. Total
            // equals TotalBeforeTax plus Taxes, which CheckSanity verifies.
            revision.Taxes = contractTaxes.Sum(tax => tax.TaxAmount);
            revision.Total = revision.TotalBeforeTax + revision.Taxes;
            UpdateScheduledPayments(revision);
        }

        /// <summary>
        /// Rebuilds scheduled payments without repricing. It picks the revision the same way
        /// Calculate does and does not raise Calculated.
        /// </summary>
        public void UpdateScheduledPayments() {
            var revision = Revisions.FirstOrDefault(r => r.RevisionNumber == Header.CurrentRevisionNumber) ?? Revisions.OrderBy(r => r.RevisionNumber).LastOrDefault();
            if(revision == null) {
                throw new InvalidOperationException("No revisions are present within the contract and therefore cannot be calculated.");
            }
            UpdateScheduledPayments(revision);
        }

        private void UpdateScheduledPayments(eContractRevision revision) {
            if(revision == null) {
                throw new ArgumentNullException("revision");
            }
            // SubList gives this revision's scheduled-payment rows, and the code below clears them
            // or applies changes to them.
            var revisionPayments = ScheduledPayments.SubList(sp => sp.RevisionNumber == revision.RevisionNumber);
            // All payments are dropped when neither the hardware nor the software start date is
            // set, or when neither end date is set.
            if(revision.HWContractStartDate == null && revision.SWContractStartDate == null
            || revision.HWContractEndDate == null && revision.SWContractEndDate == null) {
                revisionPayments.Clear();
                return;
            }
            // Uses the earlier start date. A lifted comparison with a null side is false, so a
            // null SW date picks HW and a null HW date picks SW. The check above ensures that at
            // least one of them is present.
            var startDate = revision.HWContractStartDate < revision.SWContractStartDate || revision.SWContractStartDate == null ? (DateTime)revision.HWContractStartDate : (DateTime)revision.SWContractStartDate;
            // Likewise uses the later end date, and HW when SW is null.
            var endDate = revision.HWContractEndDate > revision.SWContractEndDate || revision.SWContractEndDate == null ? (DateTime)revision.HWContractEndDate : (DateTime)revision.SWContractEndDate;
            // An unparsable BillingSchedule falls back to None, and
            // ContractTools.GetScheduledPaymentDates receives None.
            if(!Enum.TryParse(revision.BillingSchedule, out ContractBillingSchedule schedule)) {
                schedule = ContractBillingSchedule.None;
            }
            var paymentDates = ContractTools.GetScheduledPaymentDates(schedule, startDate, endDate, revision.ContractID);
            // Each payment's amount is the total divided by the number of dates and rounded up to
            // the cent. A total of 100 over 3 dates gives 33.34 each. The payment falls due 86399
            // seconds after the date, which is 23:59:59 that day in the contract's time zone, and
            // is converted to UTC. MinimalChangeApplier.ApplyDefault applies these rows to the
            // existing list.
            MinimalChangeApplier<eContractScheduledPayment>.ApplyDefault(revisionPayments, paymentDates.Select((date, i) => new eContractScheduledPayment {
                ContractID = revision.ContractID,
                RevisionNumber = revision.RevisionNumber,
                ScheduledPaymentNumber = i + 1,
                ScheduledDate = date,
                Amount = Math.Ceiling(100m * (revision.Total / paymentDates.Count())) / 100m,
                DueTimeLocal = date.AddSeconds(86399),
                DueTime = TimeZoneInfo.ConvertTimeToUtc(date.AddSeconds(86399), TimeZone),
            }));
        }

        /// <summary>
        /// Recomputes this revision's tax rows. It finds the taxes shared by the revision's tax
        /// code and each item's or section's tax code, adds prices to each shared tax's taxable
        /// amount, drops unused rows and rounds each tax amount.
        /// </summary>
        private async Task CalculateRevisionTaxes(eContractRevision revision) {
            if(revision == null) {
                throw new ArgumentNullException("revision");
            }
            var contractTaxes = Taxes.SubList(tax => tax.RevisionNumber == revision.RevisionNumber);
            // Existing rows are reset to zero rather than removed, so rows that still apply keep
            // their identity.
            foreach(var tax in contractTaxes) {
                tax.TaxableAmount = 0.0M;
                tax.TaxAmount = 0.0M;
            }
            // The revision's tax code supplies the location taxes. Only taxes present in this list
            // can appear on the revision.
            var locationTaxes = await TaxByTaxCodeCache.GetAsync(revision.TaxCodeID);
            var sections = Sections.Where(section => section.RevisionNumber == revision.RevisionNumber);
            foreach(var section in sections) {
                // An unparsable pricing type counts as PerItem here, whereas CalculateSection
                // throws for the same input.
                if(!Enum.TryParse(section.PricingType, out ContractSectionPricingType sectionPricingType)) {
                    sectionPricingType = ContractSectionPricingType.PerItem;
                }
                switch(sectionPricingType) {
                    case ContractSectionPricingType.PerItem:
                        var items = Items.Where(item => item.RevisionNumber == section.RevisionNumber && item.SectionNumber == section.SectionNumber);
                        foreach(var item in items) {
                            var itemTaxes = await TaxByTaxCodeCache.GetAsync(item.TaxCodeID);
                            // The intersection uses primary-key equality, so the same eTax loaded
                            // under two tax codes is matched as one.
                            foreach(var tax in locationTaxes.Intersect(itemTaxes, new PrimaryKeyEqualityComparer<eTax>())) {
                                // At most one row is kept per TaxID within the revision. New rows
                                // leave ContractID unset until SaveTaxesImpl stamps it.
                                var contractTax = contractTaxes.FirstOrDefault(ct => ct.TaxID == tax.TaxID);
                                if(contractTax == null) {
                                    contractTax = new eContractTax {
                                        RevisionNumber = revision.RevisionNumber,
                                        TaxID = tax.TaxID,
                                        TaxRate = tax.TaxRate,
                                        TaxableAmount = 0.0M,
                                        TaxAmount = 0.0M,
                                    };
                                    contractTaxes.Add(contractTax);
                                }
                                contractTax.TaxRate = tax.TaxRate;
                                // Per-item taxable amounts use the item's final Price, after its
                                // own and prorated discounts.
                                contractTax.TaxableAmount += item.Price;
                            }
                        }
                        break;
                    case ContractSectionPricingType.PerSection:
                        var sectionTaxes = await TaxByTaxCodeCache.GetAsync(section.TaxCodeID);
                        foreach(var tax in locationTaxes.Intersect(sectionTaxes, new PrimaryKeyEqualityComparer<eTax>())) {
                            var contractTax = contractTaxes.FirstOrDefault(ct => ct.TaxID == tax.TaxID);
                            if(contractTax == null) {
                                contractTax = new eContractTax {
                                    RevisionNumber = revision.RevisionNumber,
                                    TaxID = tax.TaxID,
                                    TaxRate = tax.TaxRate,
                                    TaxableAmount = 0.0M,
                                    TaxAmount = 0.0M,
                                };
                                contractTaxes.Add(contractTax);
                            }
                            contractTax.TaxRate = tax.TaxRate;
                            // Per-section pricing taxes the section's Total, after section
                            // discounts.
                            contractTax.TaxableAmount += section.Total;
                        }
                        break;
                    default:
                        throw new InvalidOperationException($"Unknown pricing type: `{sectionPricingType}'.");
                }
            }
            // Rows that no item or section touched still have a taxable amount of zero and are
            // removed.
            contractTaxes.RemoveIf(ct => ct.TaxableAmount == 0.0M);
            foreach(var tax in contractTaxes) {
                // Rounds to cents, with halves rounded away from zero. A taxable 200.00 at a rate
                // of 0.075 gives 15.00. The rate is converted to decimal before multiplying.
                tax.TaxAmount = Math.Round(tax.TaxableAmount * (decimal)tax.TaxRate, 2, MidpointRounding.AwayFromZero);
            }
        }

        /// <summary>
        /// Dispatches on the section's pricing type and throws for a pricing type that does not
        /// parse.
        /// </summary>
        private void CalculateSection(eContractSection section, eContractRevision revision, ContractPricingScheme pricingScheme) {
            if(section == null) {
                throw new ArgumentNullException("section");
            }
            if(!Enum.TryParse(section.PricingType, out ContractSectionPricingType sectionPricingType)) {
                throw new InvalidOperationException("Invalid pricing type (given: " + section.PricingType + ") for section " + section.SectionName + ".");
            }
            switch(sectionPricingType) {
                case ContractSectionPricingType.PerItem:
                    CalculateSectionWithPerItemPricing(section, revision, pricingScheme);
                    break;
                case ContractSectionPricingType.PerSection:
                    CalculateSectionWithPerSectionPricing(section);
                    break;
                default:
                    throw new InvalidOperationException($"Unprogrammed pricing type (given: {sectionPricingType}) for section {section.SectionName}.");
            }
        }

        /// <summary>
        /// Per-section pricing keeps TotalBeforeDiscount as entered. Discount is held between 0 and
        /// what remains after the prorated share. For 100 before discount, 30 prorated and a
        /// discount of 90, the discount becomes 70 and Total becomes 0.
        /// </summary>
        private void CalculateSectionWithPerSectionPricing(eContractSection section) {
            if(section == null) {
                throw new ArgumentNullException("section");
            }
            section.Discount = Math.Max(0m, Math.Min(section.Discount, section.TotalBeforeDiscount - section.ProratedDiscount));
            section.TotalDiscount = section.Discount + section.ProratedDiscount;
            section.Total = section.TotalBeforeDiscount - section.TotalDiscount;

            // Items in a per-section section carry no price, so all their money fields are zeroed.
            // Their tax then comes from the section rather than from the items.
            var items = Items.Where(item => item.RevisionNumber == section.RevisionNumber && item.SectionNumber == section.SectionNumber);
            foreach(var item in items) {
                item.PriceBeforeDiscount = 0m;
                item.Discount = 0m;
                item.ProratedDiscount = 0m;
                item.Price = 0m;
            }
        }

        /// <summary>
        /// Prices items in two passes, as CalculateRevision does for sections. The first pass gets
        /// undiscounted prices, the section's own and prorated discounts are spread over the items,
        /// and the second pass prices the items again with those discounts.
        /// </summary>
        private void CalculateSectionWithPerItemPricing(eContractSection section, eContractRevision revision, ContractPricingScheme pricingScheme) {
            if(section == null) {
                throw new ArgumentNullException("section");
            }
            var items = Items.Where(item => item.RevisionNumber == section.RevisionNumber && item.SectionNumber == section.SectionNumber);
            // Resetting ProratedDiscount means the first pass's prices reflect only each item's
            // own discount.
            foreach(var item in items) {
                item.ProratedDiscount = 0m;
                CalculateItem(item, revision, pricingScheme);
            }
            // The section's own discount is capped at the item prices left after the section's
            // prorated share. It is never negative.
            section.Discount = Math.Max(0m, Math.Min(section.Discount, items.Sum(item => item.Price) - section.ProratedDiscount));
            // The section's own discount and its share of the revision discount are spread
            // together across items by price, as item ProratedDiscount.
            if(section.Discount + section.ProratedDiscount > 0.0m) {
                CurrencyTools.Distribute(section.Discount + section.ProratedDiscount, items, item => item.Price, (item, amount) => {
                    item.ProratedDiscount = amount;
                });
            }
            foreach(var item in items) {
                CalculateItem(item, revision, pricingScheme);
            }
            // Section totals are rebuilt from the item rows, so they satisfy the PerItem checks in
            // CheckSanity.
            section.TotalDiscount = items.Sum(item => item.Discount + item.ProratedDiscount);
            section.TotalBeforeDiscount = items.Sum(item => item.PriceBeforeDiscount);
            section.Total = items.Sum(item => item.Price);
        }

        /// <summary>
        /// Optionally recomputes the undiscounted price, then clamps the item's own discount and
        /// derives Price from it.
        /// </summary>
        private void CalculateItem(eContractItem item, eContractRevision revision, ContractPricingScheme pricingScheme) {
            if(item == null) {
                throw new ArgumentNullException("item");
            }
            if(shouldCalculateItemPrice(item, revision, pricingScheme)) {
                // For a per-annum price of 120, quantity 2 and a year proportion of 0.5, the
                // result is 120.00. It is rounded to cents with halves away from zero.
                item.PriceBeforeDiscount = Math.Round(item.PricePerAnnum * (decimal)item.Quantity * ContractTools.GetYearProportion(item), 2, MidpointRounding.AwayFromZero);
            }
            // The discount is held between 0 and the price left after the prorated share. For 50
            // before discount, 10 prorated and a discount of 45, it becomes 40 and Price becomes
            // 0.
            item.Discount = Math.Max(0m, Math.Min(item.Discount, item.PriceBeforeDiscount - item.ProratedDiscount));
            item.Price = item.PriceBeforeDiscount - item.Discount - item.ProratedDiscount;
        }

        /// <summary>
        /// Decides whether PriceBeforeDiscount is recomputed. The checks run in order, so a manual
        /// price, scheme ID 0 or product type 0 always keep the stored value.
        /// </summary>
        private bool shouldCalculateItemPrice(eContractItem item, eContractRevision revision, ContractPricingScheme pricingScheme) {
            if(item.ManualPrice) {
                return false;
            }
            if(revision.ContractPricingSchemeID == 0) {
                return false;
            }
            if(item.ProductTypeID == 0) {
                return false;
            }
            // A zero price is always filled in, even when the scheme is null or has no detail for
            // the product type. With scheme ID -1 and a nonzero product type, the price is
            // computed.
            if(item.PriceBeforeDiscount == 0m) {
                return true;
            }
            // A price that is already set is recomputed only when the scheme has a detail for the
            // item's product type.
            if(pricingScheme == null || pricingScheme.GetDetailForProductType(item.ProductTypeID) == null) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Feeds each invariant to Sanity.Check. For every revision it checks that amounts are
        /// non-negative, rounded to cents and consistent between revision, section, item and tax
        /// totals.
        /// </summary>
        public void CheckSanity() {
            var sanity = new Sanity(this);
            foreach(var revision in Revisions) {
                sanity.Check(() => revision.Taxes >= 0m);
                sanity.Check(() => revision.Taxes == Math.Round(revision.Taxes, 2, MidpointRounding.AwayFromZero));
                sanity.Check(() => revision.Taxes == Taxes.Where(t => t.RevisionNumber == revision.RevisionNumber).Sum(t => t.TaxAmount));
                sanity.Check(() => revision.Discount >= 0m);
                sanity.Check(() => revision.Discount == Math.Round(revision.Discount, 2, MidpointRounding.AwayFromZero));
                sanity.Check(() => revision.TotalDiscount >= 0m);
                sanity.Check(() => revision.TotalDiscount == Math.Round(revision.TotalDiscount, 2, MidpointRounding.AwayFromZero));
                sanity.Check(() => revision.TotalDiscount == Sections.Where(s => s.RevisionNumber == revision.RevisionNumber).Sum(s => s.TotalDiscount));
                sanity.Check(() => revision.TotalBeforeDiscount >= 0m);
                sanity.Check(() => revision.TotalBeforeDiscount == Math.Round(revision.TotalBeforeDiscount, 2, MidpointRounding.AwayFromZero));
                sanity.Check(() => revision.TotalBeforeDiscount == Sections.Where(s => s.RevisionNumber == revision.RevisionNumber).Sum(s => s.TotalBeforeDiscount));
                sanity.Check(() => revision.TotalBeforeTax >= 0m);
                sanity.Check(() => revision.TotalBeforeTax == Math.Round(revision.TotalBeforeTax, 2, MidpointRounding.AwayFromZero));
                sanity.Check(() => revision.TotalBeforeTax == revision.TotalBeforeDiscount - revision.TotalDiscount);
                sanity.Check(() => revision.TotalBeforeTax == Sections.Where(s => s.RevisionNumber == revision.RevisionNumber).Sum(s => s.Total));
                sanity.Check(() => revision.Total >= 0m);
                sanity.Check(() => revision.Total == Math.Round(revision.Total, 2, MidpointRounding.AwayFromZero));
                sanity.Check(() => revision.Total == revision.TotalBeforeTax + revision.Taxes);
                sanity.Check(() => revision.Total == revision.TotalBeforeDiscount - revision.TotalDiscount + revision.Taxes);
                sanity.Check(() => revision.Total == Sections.Where(s => s.RevisionNumber == revision.RevisionNumber).Sum(s => s.Total) + Taxes.Where(t => t.RevisionNumber == revision.RevisionNumber).Sum(t => t.TaxAmount));
                foreach(var section in Sections.Where(s => s.RevisionNumber == revision.RevisionNumber)) {
                    Func<eContractItem, bool> itemPredicate = i => i.RevisionNumber == revision.RevisionNumber && i.SectionNumber == section.SectionNumber;
                    sanity.Check(() => section.Discount >= 0m);
                    sanity.Check(() => section.Discount == Math.Round(section.Discount, 2, MidpointRounding.AwayFromZero));
                    sanity.Check(() => section.ProratedDiscount >= 0m);
                    sanity.Check(() => section.ProratedDiscount == Math.Round(section.ProratedDiscount, 2, MidpointRounding.AwayFromZero));
                    sanity.Check(() => section.TotalDiscount >= 0m);
                    sanity.Check(() => section.TotalDiscount == Math.Round(section.TotalDiscount, 2, MidpointRounding.AwayFromZero));
                    sanity.Check(() => section.TotalBeforeDiscount >= 0m);
                    sanity.Check(() => section.TotalBeforeDiscount == Math.Round(section.TotalBeforeDiscount, 2, MidpointRounding.AwayFromZero));
                    sanity.Check(() => section.Total >= 0m);
                    sanity.Check(() => section.Total == section.TotalBeforeDiscount - section.TotalDiscount);
                    sanity.Check(() => section.Total == Math.Round(section.Total, 2, MidpointRounding.AwayFromZero));
                    // Item-level checks apply only to sections whose PricingType is exactly the
                    // text "PerItem". Other sections skip the items and are checked against their
                    // own discount fields.
                    if(section.PricingType == ContractSectionPricingType.PerItem.ToString()) {
                        sanity.Check(() => section.TotalDiscount == Items.Where(itemPredicate).Sum(i => i.Discount + i.ProratedDiscount));
                        sanity.Check(() => section.TotalBeforeDiscount == Items.Where(itemPredicate).Sum(i => i.PriceBeforeDiscount));
                        sanity.Check(() => section.Total == Items.Where(itemPredicate).Sum(i => i.Price));
                        foreach(var item in Items.Where(itemPredicate)) {
                            sanity.Check(() => item.Discount >= 0m);
                            sanity.Check(() => item.Discount == Math.Round(item.Discount, 2, MidpointRounding.AwayFromZero));
                            sanity.Check(() => item.Price >= 0m);
                            sanity.Check(() => item.Price == Math.Round(item.Price, 2, MidpointRounding.AwayFromZero));
                            sanity.Check(() => item.PriceBeforeDiscount >= 0m);
                            sanity.Check(() => item.PriceBeforeDiscount == Math.Round(item.PriceBeforeDiscount, 2, MidpointRounding.AwayFromZero));
                            sanity.Check(() => item.PricePerAnnum >= 0m);
                            sanity.Check(() => item.PricePerAnnum == Math.Round(item.PricePerAnnum, 2, MidpointRounding.AwayFromZero));
                            sanity.Check(() => item.ProratedDiscount >= 0m);
                            sanity.Check(() => item.ProratedDiscount == Math.Round(item.ProratedDiscount, 2, MidpointRounding.AwayFromZero));
                            sanity.Check(() => item.Price == item.PriceBeforeDiscount - item.Discount - item.ProratedDiscount);
                            sanity.Check(() => item.Quantity > 0);
                            sanity.Check(() => item.WarrantyStartDate == null ? true : item.WarrantyStartDate == item.WarrantyStartDate.Value.Date);
                            sanity.Check(() => item.WarrantyEndDate == null ? true : item.WarrantyEndDate == item.WarrantyEndDate.Value.Date);
                            sanity.Check(() => item.ContractStartDate == null ? true : item.ContractStartDate == item.ContractStartDate.Value.Date);
                            sanity.Check(() => item.ContractEndDate == null ? true : item.ContractEndDate == item.ContractEndDate.Value.Date);
                        }
                        continue;
                    }
                    // For non-PerItem sections, the total discount must equal the own discount
                    // plus the prorated share, as CalculateSectionWithPerSectionPricing sets it.
                    sanity.Check(() => section.TotalDiscount == section.Discount + section.ProratedDiscount);
                    sanity.Check(() => section.Total == section.TotalBeforeDiscount - section.TotalDiscount);
                }
            }
        }

        /// <summary>
        /// Wraps the highest-numbered revision, regardless of Header.CurrentRevisionNumber, which
        /// Calculate prefers.
        /// </summary>
        public ContractRevision GetCurrentRevision() {
            var contract = this;
            // The selector is cast to int?, so the result can be null, which the check below
            // handles when there are no revisions.
            var revisionNumber = Revisions.MaxOrDefault(revision => (int?)revision.RevisionNumber);
            if(revisionNumber == null) {
                throw new InvalidOperationException("No revisions present on this contract.");
            }
            return new ContractRevision(contract, (int)revisionNumber);
        }
    }
}
