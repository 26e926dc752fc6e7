/*
 * Loads, edits, prices and saves one sales transaction: a header row plus lists of line details,
 * per-line taxes, eco fees and their taxes, sections, bundles and revisions, all tied together by
 * TxID and LineNumber. Create or Open must run first because they create the lists that every
 * other member reads. Edits go through the Add, Delete and Change methods, and CalculateTotal then
 * recomputes all money in a fixed order: fetch eco fee and tax lookups into private dictionaries,
 * rebuild eco fee rows, compute line totals, spread revision and then section discounts, compute
 * profit, per-line taxes and tax totals, and finally roll the sums up into bundles, sections and
 * the header. Save uploads the lists as one group. The remaining public members format bill-to,
 * branch, date and tax data for quotation output, and CheckSanity re-checks the arithmetic
 * identities that CalculateTotal produces.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Diagnostics.CodeAnalysis;
using System.Linq.Expressions;

namespace evlalin {
    /// <summary>
    /// The header, customer, store and SaaS data each sit in a DbList field that Open and Save use
    /// directly. Each also has a property that returns the single row in that list, or null.
    /// </summary>
    public class Transaction {
        /// <summary>
        /// Divides profit by revenue and rounds the decimal quotient to four places before
        /// converting it to double. Math.Round on decimal uses banker's rounding at midpoints.
        /// Example: profit 25 and revenue 80 give 0.3125; profit 1 and revenue 3 give 0.3333.
        /// LoadHeader and CheckSanity both call this, so the two agree exactly.
        /// </summary>
        public static double CalcMarginTo4(decimal profit, decimal revenue) {
            // A zero revenue returns 0 instead of letting the decimal division throw
            // DivideByZeroException.
            if(revenue == 0m) {
                return 0;
            }
            
            return (double) System.Math.Round(profit / revenue, 4);
        }
        
        // Describes the first transaction we are dealing with.

        public DbList<eTx> _Tx;
        /// <summary>
        /// Reads as null unless the list holds exactly one row, so an unloaded list and a list of
        /// zero or several rows look the same to callers. The setter always builds a new one-row
        /// list. Unlike the Customer, Store and TxSaas setters, it does not turn a null value into
        /// a null list.
        /// </summary>
        public eTx Tx {
            get {
                if(_Tx?.Count != 1) { return null; }
                return _Tx[0];
            }
            set {
                _Tx = new DbList<eTx>();
                _Tx.Add(value);
            }
        }

        /// <summary>
        /// Filled by Open from the TxID-filtered group query, and uploaded by Save alongside _Tx.
        /// </summary>
        public DbList<eTxSaas> _TxSaas;
        
        public DbList<eCustomer> _Customer;
        /// <summary>
        /// Uses the same one-row rule as Tx. Assigning null drops the list entirely, so the getter
        /// then returns null through the null-conditional Count check.
        /// </summary>
        public eCustomer Customer {
            get {
                if(_Customer?.Count != 1) { return null; }
                return _Customer[0];
            }
            set {
                if(value == null) {
                    _Customer = null;
                    return;
                }
                
                _Customer = new DbList<eCustomer>();
                _Customer.Add(value);
            }
        }

        /// <summary>
        /// Open loads this list through the StoreID on the eTx row. Save does not upload it, so
        /// edits to the store row stay in memory.
        /// </summary>
        public DbList<eStore> _Store;
        public eStore Store {
            get {
                if(_Store?.Count != 1) { return null; }
                return _Store[0];
            }
            set {
                if(value == null) {
                    _Store = null;
                    return;
                }
                
                _Store = new DbList<eStore>();
                _Store.Add(value);
            }
        }
        
        /// <summary>
        /// The single SaaS row for the transaction, passed to SaasScheme.Compute by CalculateSaas.
        /// Create leaves the list null, so this reads null until Open or a setter fills it.
        /// </summary>
        public eTxSaas TxSaas {
            get {
                if(_TxSaas?.Count != 1) { return null; }
                return _TxSaas[0];
            }
            set {
                if(value == null) {
                    _TxSaas = null;
                    return;
                }
                
                _TxSaas = new DbList<eTxSaas>();
                _TxSaas.Add(value);
            }
        }
        
        // The configuration associated with the first transaction.
        
        public Config Config { get; private set; }

        /// <summary>
        /// Rows keyed by revision number. DistributeRevisionDiscount reads RevisionDiscount from
        /// the row whose Revision matches a detail's Revision.
        /// </summary>
        public DbList<eTxRevision> Revisions { get; set; }
        /// <summary>
        /// The line items. Every per-line child list (taxes, eco fees, eco fee taxes) links back to
        /// a line only through LineNumber, so line numbers must stay unique within the transaction.
        /// </summary>
        public DbList<eTxDetail> Details { get; set; }
        /// <summary>
        /// One row per line and tax. CalculateDetailTaxes rebuilds this list in place: it reuses
        /// matching rows, adds missing ones and drops stale ones.
        /// </summary>
        public DbList<eTxDetailTax> DetailTaxes { get; set; }
        /// <summary>
        /// Cleared and fully regenerated from Details on every CalculateTotal, so manual edits to
        /// these rows do not survive a recalculation.
        /// </summary>
        public DbList<eTxDetailEcoFee> DetailEcoFees { get; set; }
        /// <summary>
        /// One row per eco fee line and tax, kept in step with DetailEcoFees by
        /// CalculateDetailEcoFeeTaxes.
        /// </summary>
        public DbList<eTxDetailEcoFeeTax> DetailEcoFeeTaxes { get; set; }
        public DbList<eItemPromotion> ItemPromotions { get; set; }
        /// <summary>
        /// One row per tax id, holding that tax's sum across all lines and eco fees.
        /// CalculateTransactionTaxes rewrites it from TaxTotals.
        /// </summary>
        public DbList<eTxTax> TxTaxes { get; set; }
        /// <summary>
        /// Open selects these rows by the transaction's UserID, not its TxID. AddItemMemory appends
        /// to this list, and Save uploads it.
        /// </summary>
        public DbList<eItemMemory> ItemMemories { get; set; }
        /// <summary>
        /// Section rows, matched to lines through eTxDetail.TxSectionID and to bundles through
        /// eTxBundle.SectionID.
        /// </summary>
        public DbList<eTxSection> Sections { get; set; }
        /// <summary>
        /// Bundle rows, matched to lines through TxBundleID. BackCalculateBundles also requires the
        /// bundle's SectionID to equal the line's TxSectionID.
        /// </summary>
        public DbList<eTxBundle> Bundles { get; set; }
        
        // The related DB
        
        public Access Access { get; private set; }

        /// <summary>
        /// Copied as-is by Clone. No pricing step in this class reads it.
        /// </summary>
        public int Revision { get; set; }
   
        /// <summary>
        /// Saas
        /// </summary>
        public SaasScheme SaasScheme { get; set; } = new SaasScheme();

        /// <summary>
        /// Clone copies this list only when it is set, so it can stay null on both the source and
        /// the clone.
        /// </summary>
        public DbList<eItem> Items { get; set; }

        /// <summary>
        /// Only Access and Config are set here. The row lists stay null until Create, Open or Clone
        /// fills them.
        /// </summary>
        public Transaction(Access access) {
            this.Access = access;
            this.Config = new Config(access);
        }

        /// <summary>
        /// Creates a new persistive transaction, and sets the current
        /// transaction to it.
        /// </summary>
        /// <returns>A task.</returns>
        public async Task Create() {
            // Assigning through the Tx setter wraps the new row in a fresh one-row _Tx list.
            Tx = new eTx();
            // The id comes from Access.CreateID under the key "TxID". It must be assigned before
            // any child row is built, since child rows copy Tx.TxID.
            Tx.TxID = await Access.CreateID("TxID", int.MaxValue, 1);
            // The status is stored as the enum member's name string, not its numeric value.
            Tx.Status = TransactionStatus.InProgress.ToString();

            // A blank customer makes the Customer property non-null right after Create. _Store and
            // _TxSaas stay null, so Store and TxSaas read null.
            Customer = new eCustomer();
            
            // After this call the child lists exist but are empty, so CalculateTotal and the Add
            // methods can run on a new transaction.
            InitializeDbLists();
        }

        /// <summary>
        /// Used by Create and Clone. It does not touch ItemPromotions, Items or the single-row
        /// header lists.
        /// </summary>
        private void InitializeDbLists() {
            Revisions = new DbList<eTxRevision>();
            Details = new DbList<eTxDetail>();
            DetailTaxes = new DbList<eTxDetailTax>();
            DetailEcoFees = new DbList<eTxDetailEcoFee>();
            DetailEcoFeeTaxes = new DbList<eTxDetailEcoFeeTax>();
            TxTaxes = new DbList<eTxTax>();
            Sections = new DbList<eTxSection>();
            Bundles = new DbList<eTxBundle>();
            ItemMemories = new DbList<eItemMemory>();
        }

        /// <summary>
        /// Open transaction by txId.
        /// </summary>
        /// <param name="txId">The transaction id</param>
        /// <returns>The task</returns>
        public async Task Open(int txId) {
            // All the rows come back from one grouped query. The multi-type query filters every
            // TxID-keyed table by the id. The customer, item memory and store rows are found
            // through subqueries on the eTx row's CustomerID, UserID and StoreID, with txId bound
            // to the {0} placeholder.
            DbListGroup group = 
                await Access.QueryGroup(
                    Query.NewMulti<eTx, 
                                eTxRevision, 
                                eTxDetail, 
                                eTxDetailTax,
                                eTxDetailEcoFee,
                                eTxDetailEcoFeeTax,
                                eTxTax,
                                eTxSection,
                                eTxBundle,
                                eTxSaas>
                           ("WHERE [TxID]={0}", txId),
                    Query.New<eCustomer>("WHERE [CustomerID] IN (" +
                        "SELECT [CustomerID] FROM [eTx] WHERE [TxID]={0})", txId),
                    Query.New<eItemMemory>("WHERE [UserID] IN (" +
                        "SELECT [UserID] FROM [eTx] WHERE [TxID]={0})", txId),
                    Query.New<eStore>("WHERE [StoreID] IN (" +
                                         "SELECT [StoreID] FROM [eTx] WHERE [TxID]={0})", txId)
                    );
                    // _Tx is replaced before the count check. If the check throws, the instance is
                    // left with the empty result and Tx reads null.
                    _Tx = group.Get<eTx>();

            // Throws when the id matches no header row, and also when it matches more than one.
            if(_Tx.Count != 1) {
                throw new System.ArgumentException("no such transaction with id: " + txId.ToString());
            }

            // These lists can come back empty when the header's foreign keys match nothing. The
            // TxSaas, Customer and Store properties then read null.
            _TxSaas = group.Get<eTxSaas>();
            _Customer = group.Get<eCustomer>();
            _Store = group.Get<eStore>();

            Details = group.Get<eTxDetail>();
            Revisions = group.Get<eTxRevision>();
            DetailTaxes = group.Get<eTxDetailTax>();
            DetailEcoFees = group.Get<eTxDetailEcoFee>();
            DetailEcoFeeTaxes = group.Get<eTxDetailEcoFeeTax>();
            TxTaxes = group.Get<eTxTax>();
            Sections = group.Get<eTxSection>();
            Bundles = group.Get<eTxBundle>();

            // The item memories belong to the transaction's user, so every transaction opened for
            // the same user gets the same set.
            ItemMemories = group.Get<eItemMemory>();
        }

        /// <summary>
        /// Clone this transaction.  The result can be treated as a 
        /// potentially independent transaction. 
        /// 
        /// Rows and items are copied shallowly; item memories are
        /// not copied.
        /// </summary>
        /// <returns>The cloned transaction.</returns>
        public Transaction Clone() {
            // The clone shares the same Access object and builds its own Config from it.
            Transaction result = new Transaction(Access);
            // The lists must exist before the loops below call Add on them.
            result.InitializeDbLists();

            // Each header row is cloned and assigned through its property setter, which gives the
            // clone its own one-row list.
            result.Tx = Tx.ShallowClone();
            result.TxSaas = TxSaas.ShallowClone();
            result.Customer = Customer.ShallowClone();
            result.Store = Store.ShallowClone();

            // Every child row is shallow-cloned one at a time. Changing a field on a clone's row
            // does not change the source row, but any reference-typed values inside the rows are
            // still shared.
            foreach(eTxRevision revision in Revisions) {
                result.Revisions.Add(revision.ShallowClone());
            }

            foreach(eTxDetail detail in Details) {
                result.Details.Add(detail.ShallowClone());
            }

            foreach(eTxDetailTax detailTax in DetailTaxes) {
                result.DetailTaxes.Add(detailTax.ShallowClone());
            }

            foreach(eTxDetailEcoFee detailEcoFee in DetailEcoFees) {
                result.DetailEcoFees.Add(detailEcoFee.ShallowClone());
            }
            
            foreach(eTxDetailEcoFeeTax detailEcoFeeTax in DetailEcoFeeTaxes) {
                result.DetailEcoFeeTaxes.Add(detailEcoFeeTax.ShallowClone());
            }

            foreach(eTxTax t in TxTaxes) {
                result.TxTaxes.Add(t.ShallowClone());
            }

            foreach(eTxSection section in Sections) {
                result.Sections.Add(section.ShallowClone());
            }

            foreach(eTxBundle bundle in Bundles) {
                result.Bundles.Add(bundle.ShallowClone());
            }

            // Revision is a plain int, so this copies the value.
            result.Revision = Revision;
            
            // Items is copied only when the source has it, which keeps a null Items null on the
            // clone.
            if(Items != null) {
                result.Items = new DbList<eItem>();
                foreach (eItem item in Items) {
                    result.Items.Add(item.ShallowClone());
                }    
            }

            return result;
        }

        /// <summary>
        /// Saves this transaction.
        /// </summary>
        /// <returns>The task</returns>
        public async Task Save() {
            // Uploads the header, SaaS row and every child list in one DbListGroup. Customer and
            // Store are not included, so changes to those rows are not written here.
            await new DbListGroup(Access)
                        .Add(_Tx)
                        .Add(_TxSaas)
                        .Add(Details)
                        .Add(DetailTaxes)
                        .Add(DetailEcoFees)
                        .Add(DetailEcoFeeTaxes)
                        .Add(TxTaxes)
                        .Add(Sections)
                        .Add(Bundles)
                        .Add(ItemMemories)
                        .Add(Revisions)
                        .Upload();
            // Awaited only after Upload has finished, so the revision step runs against the rows
            // just written for this TxID.
            await Access.ResolveRevisions(Tx.TxID);
        }

        /// <summary>
        /// Returns how many lines matched the predicate. The loop walks a ToArray snapshot so
        /// removing from Details mid-loop does not break the enumeration. Each removed line also
        /// loses its DetailTaxes rows. Eco fee rows are not touched here; the next CalculateTotal
        /// regenerates them and its orphan sweep drops their taxes.
        /// </summary>
        public int RemoveDetail(System.Predicate<eTxDetail> predicate) {
            int result = 0;

            foreach(eTxDetail detail in Details.ToArray()) {
                if(predicate(detail)) {
                    ++result;
                    Details.Remove(detail);

                    // Child tax rows are matched by LineNumber, the only link between a tax row
                    // and its line.
                    foreach(eTxDetailTax detailTax in DetailTaxes.ToArray()) {
                        if(detailTax.LineNumber == detail.LineNumber) {
                            DetailTaxes.Remove(detailTax);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Works like RemoveDetail but for eco fee rows and their taxes. The next CalculateTotal
        /// rebuilds DetailEcoFees from Details, so a removed fee comes back if its line still has
        /// an EcoFeeID.
        /// </summary>
        public int RemoveDetailEcoFee(System.Predicate<eTxDetailEcoFee> predicate) {
            int result = 0;

            foreach(eTxDetailEcoFee detailEcoFee in DetailEcoFees.ToArray()) {
                if(predicate(detailEcoFee)) {
                    ++result;
                    DetailEcoFees.Remove(detailEcoFee);

                    foreach(eTxDetailEcoFeeTax detailEcoFeeTax in DetailEcoFeeTaxes.ToArray()) {
                        if(detailEcoFeeTax.LineNumber == detailEcoFee.LineNumber) {
                            DetailEcoFeeTaxes.Remove(detailEcoFeeTax);
                        }
                    }
                }
            }

            return result;
        }

        public bool RemoveDetailByLineNumber(int lineNumber) {
            // True when at least one line was removed. LineNumber is part of the key, so normally
            // zero or one line matches.
            return RemoveDetail(detail => detail.LineNumber == lineNumber) > 0;
        }

        public bool RemoveDetailEcoFeeByLineNumber(int lineNumber) {
            // Every eco fee row on that line number is removed. EcoFeeID is also part of the key,
            // so one line can hold several fee rows.
            return RemoveDetailEcoFee(detail => detail.LineNumber == lineNumber) > 0;
        }
        
        /// <summary>
        /// Calculate total cost for all items in the transaction.
        /// </summary>
        /// <returns>The task</returns>
        public async Task CalculateTotal() {
            // The lookup dictionaries and tax totals are rebuilt on every run, so the results
            // depend only on the current Details and the database. The private helpers below read
            // these fields, so they only work inside this call.
            TaxCodes = new Dictionary<int, eTaxCode>();
            TaxCodeDetails = new Dictionary<int, List<eTaxCodeDetail>>();
            Taxes = new Dictionary<int, eTax>();
            EcoFees = new Dictionary<int, Tuple<eEcoFee, eEcoFeeDetail>>();

            TaxTotals = new Dictionary<int, decimal>();

            // Eco fees are loaded and regenerated before taxes because LoadTaxes also collects the
            // tax codes of the regenerated eco fee rows.
            await LoadEcoFees();
            ReGenerateEcoFees();

            await LoadTaxes();
            // Line totals must exist first, because discount distribution weights each line by its
            // Amount.
            CalculateDetailTotals();
            DistributeRevisionDiscounts();          // revision discounts must precede section discounts.
            DistributeSectionDiscounts();
            // Profit subtracts the revision and section discount portions, so it has to follow
            // both distribution steps.
            CalculateProfitsAndMargins();
            // Line taxes are charged on the amount left after the discount portions, so they also
            // come after distribution.
            CalculateDetailTaxes();
            CalculateDetailEcoFeeTaxes();
            // TaxTotals is only complete once both detail tax steps have added to it.
            CalculateTransactionTaxes();            // calculate transaction-level tax totals.

            // LoadHeader multiplies Cost by AdminFeeRatio, so the ratio must be loaded before the
            // header roll-up.
            await LoadAdminFeeRatio();
            // The bundle, section and header roll-ups only read the rows computed above, so they
            // run last.
            BackCalculateBundles();
            BackCalculateSections();
            LoadHeader();
        }

        /// <summary>
        /// Collects the distinct EcoFeeIDs of all lines, including 0 for lines with no fee, so the
        /// set is empty only when Details is empty. The fee detail rows are limited to the header's
        /// ShipProvince, or to an empty province when Tx is null. An id with no rate for that
        /// province gets no dictionary entry, so its lines carry no fee.
        /// </summary>
        private async Task LoadEcoFees() {
            HashSet<int> ecoFeeIdSet = new HashSet<int>();

            foreach(eTxDetail detail in Details) {
                ecoFeeIdSet.Add(detail.EcoFeeID);
            }

            if(ecoFeeIdSet.Count == 0) { return; }

            // The ids are ints joined with commas into the IN clause. The province is passed as a
            // bound {0} parameter.
            DbListGroup results = await Access.QueryGroup(
                Query.New<eEcoFeeDetail>("WHERE [EcoFeeID] IN (" + string.Join(",", ecoFeeIdSet) + ") AND [Province] = {0}", Tx?.ShipProvince ?? string.Empty),
                Query.New<eEcoFee>("WHERE [EcoFeeID] IN (" + string.Join(",", ecoFeeIdSet) + ")")
            );

            DbList<eEcoFeeDetail> ecoFeeDetailList = results.Get<eEcoFeeDetail>();
            DbList<eEcoFee> ecoFeeList = results.Get<eEcoFee>();

            // Keyed by EcoFeeID. If several detail rows share an id, the last one read wins. The
            // eEcoFee half is null when no header row matches the id.
            foreach(eEcoFeeDetail ecoFeeDetail in ecoFeeDetailList) {
                EcoFees[ecoFeeDetail.EcoFeeID] = new Tuple<eEcoFee, eEcoFeeDetail>(
                    ecoFeeList.Where(ef => ef.EcoFeeID == ecoFeeDetail.EcoFeeID).FirstOrDefault(), 
                    ecoFeeDetail
                );
            }
        }

        /// <summary>
        /// Throws away every existing fee row and adds one per line whose nonzero EcoFeeID has a
        /// loaded province rate. Changing ShipProvince therefore changes the fees on the next
        /// recalculation.
        /// </summary>
        private void ReGenerateEcoFees() {
            DetailEcoFees.Clear();

            foreach(eTxDetail detail in Details) {
                if(detail.EcoFeeID != 0 && EcoFees.TryGetValue(detail.EcoFeeID, out Tuple<eEcoFee, eEcoFeeDetail> tuple)) {
                    AddEcoFee(tuple.Item1, detail, tuple.Item2);
                }
            }
        }

        /// <summary>
        /// Collects the tax codes used by lines and eco fees, then loads their tax code details.
        /// The subquery keeps only taxes that also appear under the header's TaxCodeID. Example:
        /// the header code covers taxes 1 and 2, and a line's code covers 1 and 3; that line is
        /// charged only tax 1. With no Tx, the subquery uses tax code 0.
        /// </summary>
        private async Task LoadTaxes() {
            HashSet<int> taxCodeIdSet = new HashSet<int>();
            
            foreach(eTxDetail detail in Details) {
                taxCodeIdSet.Add(detail.TaxCodeID);
            }

            foreach(eTxDetailEcoFee detailEcoFee in DetailEcoFees) {
                taxCodeIdSet.Add(detailEcoFee.TaxCodeID);
            }

            if(taxCodeIdSet.Count == 0) { return; }

            DbList<eTaxCodeDetail> taxCodeDetailList = await Access.Read<eTaxCodeDetail>(
                "*",
                "[TaxCodeID] IN (" + 
                string.Join(",", taxCodeIdSet) + ") AND [TaxID] IN (" + 
                "SELECT [TaxID] FROM [eTaxCodeDetail] WHERE [TaxCodeID] = {0})", "", Tx?.TaxCodeID ?? 0);

            // Groups the detail rows into a list per TaxCodeID and gathers the distinct TaxIDs
            // needed for the second query.
            HashSet<int> taxIdSet = new HashSet<int>();

            foreach(eTaxCodeDetail taxCodeDetail in taxCodeDetailList) {
                if(!TaxCodeDetails.TryGetValue(taxCodeDetail.TaxCodeID, out List<eTaxCodeDetail> taxCodeDetails)) {
                    TaxCodeDetails[taxCodeDetail.TaxCodeID] = taxCodeDetails = new List<eTaxCodeDetail>();
                }

                taxCodeDetails.Add(taxCodeDetail);
                taxIdSet.Add(taxCodeDetail.TaxID);
            }

            // If no tax survives the header filter, Taxes stays empty. Every line then resolves to
            // no taxes, and CalculateDetailTaxes drops the existing tax rows.
            if(taxIdSet.Count == 0) { return; }

            // Loads the tax rows, each with its rate, keyed into Taxes by TaxID.
            DbList<eTax> taxList = await Access.Read<eTax>("*", "[TaxID] IN (" + string.Join(",", taxIdSet) + ")", "");

            foreach(eTax tax in taxList) {
                Taxes[tax.TaxID] = tax;
            }
        }

        private void CalculateDetailTotals() {
            foreach(eTxDetail detail in Details) {
                CalculateDetailTotal(detail);
            }
        }

        /// <summary>
        /// Rounds the three unit inputs with MoneyRound, then derives every total from those
        /// rounded units times Qty. Example: UnitPrice 10, UnitDiscount 1.5, Qty 3 give
        /// UnitPriceAfterDiscount 8.5, Discount 4.5 and Amount 25.5. A negative Qty gives negative
        /// totals, which the discount distribution later skips.
        /// </summary>
        private void CalculateDetailTotal(eTxDetail detail) {
            detail.UnitPrice = detail.UnitPrice.MoneyRound();
            detail.UnitDiscount = detail.UnitDiscount.MoneyRound();
            detail.UnitCost = detail.UnitCost.MoneyRound();

            detail.Cost = detail.UnitCost * detail.Qty;
            // OriginalCost uses the unrounded OriginalUnitCost, so it can differ from Cost even
            // when the two unit costs look the same.
            detail.OriginalCost = detail.OriginalUnitCost * detail.Qty;
            detail.UnitPriceAfterDiscount = detail.UnitPrice - detail.UnitDiscount;
            detail.Discount = detail.UnitDiscount * detail.Qty;
            detail.Amount = detail.UnitPriceAfterDiscount * detail.Qty;
        }

        private void CalculateProfitsAndMargins() {
            foreach(eTxDetail detail in Details) {
                CalculateProfitAndMargin(detail);
            }
        }

        /// <summary>
        /// Profit is the line Amount less Cost and less both discount portions. Example: Amount
        /// 180, Cost 120 and a revision portion of 5 give 55. Margin is worked out per unit and
        /// ignores the portions. Example: price 100, discount 10 and cost 60 leave a net of 30, so
        /// the margin is 0.3.
        /// </summary>
        private void CalculateProfitAndMargin(eTxDetail detail) {
            detail.Profit = 
                detail.Amount 
                - detail.Cost 
                - detail.RevisionDiscountPortion 
                - detail.SectionDiscountPortion;

            decimal netPricePerUnit = detail.UnitPrice - detail.UnitCost - detail.UnitDiscount;

            // A net per unit of zero or less, or a price of zero or less, gives a margin of 0.
            // This also keeps the division away from a zero price.
            if(netPricePerUnit > 0.0m && detail.UnitPrice > 0.0m) {
                // The unit ratio, like Tx.Margin. Example: a unit price of 100 with a unit cost
                // of 60 gives 0.4.
                double margin = (double) netPricePerUnit / (double) detail.UnitPrice;
                detail.Margin = margin;
            } else {
                detail.Margin = 0d;
            }
        }

        /// <summary>
        /// Calls DistributeRevisionDiscount once for every revision number from 0 up to the highest
        /// one found on a line, including numbers that no line uses.
        /// </summary>
        private void DistributeRevisionDiscounts() {
            // LINQ Max throws on an empty sequence, so an empty transaction returns before the
            // call.
            if(Details.Count == 0) { return;  }

            // We need to check for the max revision number just in case
            // we have eTxDetail rows whose revision number is greater than
            // the eTxRevision row count.

            int revisionCount = Details.Max(detail => detail.Revision);

            for(int revision = 0; revision <= revisionCount; ++revision) {
                DistributeRevisionDiscount(revision);
            }
        }

        /// <summary>
        /// Distribute discounts amongst the given revision number.
        /// </summary>
        /// <param name="revisionNumber">The revision number to distribute the discounts for.</param>
        private void DistributeRevisionDiscount(int revisionNumber) {
            // Lines with a negative Amount, such as removal lines with Qty -1, are left out of
            // both the weighting and the portions. Whatever RevisionDiscountPortion they already
            // hold is kept.
            var validDetails = Details.SubList(dtl => dtl.Revision == revisionNumber && dtl.Amount >= 0m);
            eTxRevision revision = Revisions.FirstOrDefault(rev => rev.Revision == revisionNumber);

            // When the revision has no eligible lines, the method returns before rounding, so that
            // revision's discount is neither rounded nor spread.
            if(validDetails.Count == 0) { return;  }

            // The stored RevisionDiscount is rounded in place, so the rounded value is also the
            // one that Save writes.
            if(revision != null) {
                revision.RevisionDiscount = revision.RevisionDiscount.MoneyRound();
            }

            // A zero or missing discount resets the eligible lines' portions to 0, which clears
            // portions left from an earlier run.
            if((revision?.RevisionDiscount ?? 0m) == 0m) {
                foreach(var detail in validDetails) {
                    detail.RevisionDiscountPortion = 0.0m;
                }
                
                return;
            }

            decimal moneyToDistribute = revision?.RevisionDiscount ?? 0m;
            decimal amountTotal;
            decimal multiplier;

            amountTotal = 0m;

            foreach(eTxDetail detail in validDetails) {
                amountTotal += detail.Amount;
            }

            // Every line except the last gets its Amount share of the discount, rounded down to
            // the cent and capped at what is left. The last line takes the remainder, so the
            // portions always add up exactly to the discount. Example: a discount of 10.00 over
            // amounts 1, 1 and 1 gives 3.33, 3.33 and 3.34.
            for(int i = 0; i < validDetails.Count - 1; ++i) {
                eTxDetail detail = validDetails[i];

                // When every eligible Amount is zero, the discount is split evenly instead of
                // dividing by a zero total.
                if(amountTotal > 0m) { 
                    multiplier = detail.Amount / amountTotal;
                } else { 
                    multiplier = (1.0m / validDetails.Count);
                }

                detail.RevisionDiscountPortion = 
                    Math.Min((multiplier * (revision?.RevisionDiscount ?? 0m)).RoundDown(0.01m), moneyToDistribute); 
                moneyToDistribute -= detail.RevisionDiscountPortion;
            }

            validDetails[validDetails.Count - 1].RevisionDiscountPortion = moneyToDistribute;
        }

        /// <summary>
        /// Each section spreads its own SectionDiscount. This runs after the revision step, and the
        /// discounts do not interact.
        /// </summary>
        private void DistributeSectionDiscounts() {
            foreach(eTxSection section in Sections) {
                DistributeSectionDiscount(section);
            }
        }
        
        private void DistributeSectionDiscount(eTxSection section) {
            // Only revision-0 lines in this section with a non-negative Amount share the section
            // discount. Revision lines never receive a section portion.
            var validDetails = Details.SubList(
                dtl => dtl.Revision == 0 && dtl.TxSectionID == section.TxSectionID && dtl.Amount >= 0m);

            if(validDetails.Count == 0) { return;  }
            
            // Rounded in place, like the revision discount, before the zero check and the split.
            section.SectionDiscount = section.SectionDiscount.MoneyRound();

            if(section.SectionDiscount == 0m) {
                foreach (var detail in validDetails) {
                    detail.SectionDiscountPortion = 0.0m;
                }
                
                return;
            }

            decimal moneyToDistribute = section.SectionDiscount;
            decimal amountTotal = 0m;
            decimal multiplier;

            foreach(eTxDetail detail in validDetails) {
                amountTotal += detail.Amount;
            }

            // Uses the same rule as the revision split: each line but the last gets its
            // proportional share rounded down to the cent, and the last takes the remainder.
            // Example: 10.00 over amounts 30, 30 and 40 gives 3.00, 3.00 and 4.00.
            for (int i = 0; i < validDetails.Count - 1; ++i) {
                eTxDetail detail = validDetails[i];

                if(amountTotal > 0m) { 
                    multiplier = detail.Amount / amountTotal;
                } else { 
                    multiplier = (1.0m / validDetails.Count);
                }

                detail.SectionDiscountPortion = 
                    Math.Min((multiplier * section.SectionDiscount).RoundDown(0.01m), moneyToDistribute); 
                moneyToDistribute -= detail.SectionDiscountPortion;
            }

            validDetails[validDetails.Count - 1].SectionDiscountPortion = moneyToDistribute;
        }

        /// <summary>
        /// Adds an amount to the running total for a tax id, starting a new entry at that amount
        /// the first time the id appears.
        /// </summary>
        private void AddTaxTotal(Dictionary<int, decimal> dictionary, int taxId, decimal addition) {
            decimal current;

            if(dictionary.TryGetValue(taxId, out current)) {
                current += addition;
            } else {
                current = addition;
            }

            dictionary[taxId] = current;
        }

        /// <summary>
        /// For each line, looks up the taxes its tax code allows and charges each one on Amount
        /// less both discount portions, rounded with MoneyRound. Example: Amount 100, a revision
        /// portion of 10 and a 0.05 rate give 4.50. Existing rows are matched by TaxID and updated,
        /// missing rows are added, and rows for taxes that no longer apply are removed.
        /// </summary>
        private void CalculateDetailTaxes() {
            foreach(eTxDetail detail in Details) {
                // The filtered rows are copied with ToList, so removing them from DetailTaxes
                // below does not disturb this loop.
                List<eTxDetailTax> detailTaxes = DetailTaxes.
                    Where(o => o.LineNumber == detail.LineNumber).
                    ToList();

                List<eTax> taxes = GetTaxesFromTaxCode(detail.TaxCodeID);

                decimal amountAfterDiscount = 
                    detail.Amount 
                    - detail.RevisionDiscountPortion
                    - detail.SectionDiscountPortion;

                foreach(eTax tax in taxes) {
                    eTxDetailTax dt = detailTaxes.FirstOrDefault(o => o.TaxID == tax.TaxID);

                    if(dt == null) {
                        // New rows take TxID and LineNumber from the line, which gives them the
                        // same composite link that the roll-ups and sweeps use.
                        dt = new eTxDetailTax() { 
                            TxID = Tx.TxID,
                            LineNumber = detail.LineNumber,
                            TaxID = tax.TaxID
                        };

                        DetailTaxes.Add(dt);
                    }

                    dt.Amount = ((decimal) tax.TaxRate * amountAfterDiscount).MoneyRound();
                    // Every rounded line tax also goes into TaxTotals, which later becomes the
                    // transaction-level tax rows.
                    AddTaxTotal(TaxTotals, tax.TaxID, dt.Amount);
                }

                foreach(eTxDetailTax dt in detailTaxes) {
                    if(!taxes.Any(t => t.TaxID == dt.TaxID)) {
                        DetailTaxes.Remove(dt);
                    }
                }
            }

            // A final sweep drops tax rows whose line no longer exists. DeleteDetail and the other
            // delete methods leave these rows for this step to clean up.
            foreach(eTxDetailTax dt in DetailTaxes.ToArray()) {
                if(!Details.Any(d => d.LineNumber == dt.LineNumber)) {
                    DetailTaxes.Remove(dt);
                }
            }
        }

        /// <summary>
        /// Taxes each eco fee row on its full Amount, with no discount portion subtracted, using
        /// the tax code copied from its line. Existing rows are matched, updated, added or removed
        /// the same way as the line taxes.
        /// </summary>
        private void CalculateDetailEcoFeeTaxes() {
            foreach(eTxDetailEcoFee detail in DetailEcoFees) {
                List<eTxDetailEcoFeeTax> detailTaxes = DetailEcoFeeTaxes.
                    Where(o => o.LineNumber == detail.LineNumber).
                    ToList();

                List<eTax> taxes = GetTaxesFromTaxCode(detail.TaxCodeID);

                foreach(eTax tax in taxes) {
                    eTxDetailEcoFeeTax dt = detailTaxes.FirstOrDefault(o => o.TaxID == tax.TaxID);

                    if(dt == null) {
                        dt = new eTxDetailEcoFeeTax() { 
                            TxID = Tx.TxID,
                            LineNumber = detail.LineNumber,
                            TaxID = tax.TaxID
                        };

                        DetailEcoFeeTaxes.Add(dt);
                    }

                    dt.Amount = ((decimal) tax.TaxRate * detail.Amount).MoneyRound();
                    AddTaxTotal(TaxTotals, tax.TaxID, dt.Amount);
                }

                // Iterates a ToArray snapshot, though detailTaxes is already a separate list from
                // DetailEcoFeeTaxes.
                foreach(eTxDetailEcoFeeTax dt in detailTaxes.ToArray()) {
                    if(!taxes.Any(t => t.TaxID == dt.TaxID)) {
                        DetailEcoFeeTaxes.Remove(dt);
                    }
                }
            }

            // DetailEcoFees was rebuilt at the start of this run, so any fee that no longer exists
            // loses its tax rows here.
            foreach(eTxDetailEcoFeeTax dt in DetailEcoFeeTaxes.ToArray()) {
                if(!DetailEcoFees.Any(d => d.LineNumber == dt.LineNumber)) {
                    DetailEcoFeeTaxes.Remove(dt);
                }
            }
        }

        /// <summary>
        /// Upserts one eTxTax row per tax id in TaxTotals, setting its Amount to that total. It
        /// then removes rows for tax ids that had no line or eco fee tax this run. The keys are
        /// copied with ToArray before the loop.
        /// </summary>
        private void CalculateTransactionTaxes() {
            eTxTax tt;

            foreach(int taxId in TaxTotals.Keys.ToArray()) {
                tt = TxTaxes.FirstOrDefault(txt => txt.TaxID == taxId);

                if(tt == null) {
                    tt = new eTxTax() {
                        TxID = Tx.TxID,
                        TaxID = taxId
                    };

                    TxTaxes.Add(tt);
                }

                tt.Amount = TaxTotals[taxId];
            }

            foreach(eTxTax txTax in TxTaxes.ToArray()) {
                if(!TaxTotals.Keys.Contains<int>(txTax.TaxID)) {
                    TxTaxes.Remove(txTax);
                }
            }
        }

        private eCurrency Currency { get; set; }

        /// <summary>
        /// Builds a fee row for the line, keyed by the line's LineNumber and the fee's EcoFeeID.
        /// The amount is the province fee times the line quantity and is not rounded. The line's
        /// tax code is copied so the fee is taxed like the line.
        /// </summary>
        private eTxDetailEcoFee AddEcoFee(eEcoFee eco, eTxDetail detail, eEcoFeeDetail ecoDetail) {
            eTxDetailEcoFee fee = new eTxDetailEcoFee();

            fee.TxID = Tx.TxID;
            fee.LineNumber = detail.LineNumber;
            fee.EcoFeeID = eco.EcoFeeID;
            fee.TaxCodeID = detail.TaxCodeID;
            fee.EcoFeeName = eco.EcoFeeName;
            fee.EcoFeeFrenchName = eco.EcoFeeFrenchName;
            fee.Amount = ecoDetail.Fee * detail.Qty;

            DetailEcoFees.Add(fee);

            return fee;
        }

        /// <summary>
        /// Builds a line from an item without adding it to Details; the public callers do that
        /// after computing totals. The unit cost follows the header currency, and any code other
        /// than CAD keeps the USD cost. The line number is one past the current highest, and
        /// SortOrder starts equal to it, so new lines sort last.
        /// </summary>
        private async Task<eTxDetail> AddItemImpl(eItem item, int qty, int txsectionid, int txbundleid, int revision) {
            decimal cost = item.UnitCostUSD;
            if (Tx.CurrencyCode == evlalin.Currency.CanadianDollar)
            {
                cost = item.UnitCostCAD;
            }else if (Tx.CurrencyCode == evlalin.Currency.UnitedStatesDollar)
            {
                cost = item.UnitCostUSD;
            }

            eTxDetail detail = new eTxDetail();

            detail.Qty = qty;
            detail.Revision = revision;
            detail.TxID = Tx.TxID;
            detail.LineNumber = Details.Maximum(m => m.LineNumber) + 1;

            detail.ItemID = item.ItemID;
            detail.TaxCodeID = item.TaxCodeID;
            detail.EcoFeeID = item.EcoFeeID;
            detail.ItemName = item.ItemName;
            detail.ItemShortName = item.ItemShortName;
            detail.OrderTime = System.DateTime.UtcNow;

            detail.OriginalUnitCost = cost;
            detail.UnitCost = cost;       // Use UnitCost* according to currency
            detail.UnitPrice = item.UnitPrice;
            detail.CostMode = CostMode.Normal.ToString();

            detail.TxBundleID = txbundleid;
            detail.TxSectionID = txsectionid;
            detail.SortOrder = detail.LineNumber;

            // Variable-cost items switch CostMode and skip the promotion lookup below.
            if(item.IsVariableCost) {
                detail.IsVariableCost = item.IsVariableCost;
                detail.CostMode = CostMode.VariableCost.ToString();
            }

            if(!detail.IsVariableCost) {
                detail = await CheckAndUpdateItemPromotion(detail, item.ItemID);
            }
            
            // If the transaction already has a line for the same item in PE cost mode, the new
            // line copies that line's unit cost and purchase code. This runs after the promotion
            // lookup, so a PE cost replaces a promotion cost.
            var priceRequest = Details.Where(m => m.CostMode == CostMode.PE.ToString() && m.ItemID == detail.ItemID).FirstOrDefault();
            if (priceRequest != null)
            {
                detail.CostMode = CostMode.PE.ToString();
                detail.UnitCost = priceRequest.UnitCost;
                detail.PurchaseCode = priceRequest.PurchaseCode;
                detail.IsCostChanged = true;
            }

            return detail;
        }

        /// <summary>
        /// Computes totals and profit for a single new line. Discount portions are still zero here,
        /// so Profit ignores them until the next CalculateTotal.
        /// </summary>
        private void CalculateDetailForAddition(eTxDetail detail) {
            CalculateDetailTotal(detail);
            CalculateProfitAndMargin(detail);
        }

        /// <summary>
        /// Adds an item, with the given quantity.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="qty">The quantity.</param>
        /// <returns>A task.</returns>
        public async Task<eTxDetail> AddItem(eItem item, int qty, int txsectionid, int txbundleid, int revision) {            
            // IsCostChanged is set when a promotion or PE cost replaced the item cost. The line is
            // added only after its totals are computed. Its eco fee and tax rows are not created
            // until CalculateTotal runs.
            eTxDetail detail = await AddItemImpl(item, qty, txsectionid, txbundleid, revision);
            
            CalculateDetailForAddition(detail);
            if (detail.OriginalUnitCost != detail.UnitCost)
            {
                detail.IsCostChanged = true;
            }
            Details.Add(detail);
            return detail;
        }
          /// <summary>
        /// Adds an bundle detail item, with the given quantity.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="qty">The quantity.</param>
        /// <returns>A task.</returns>
        public async Task<eTxDetail> AddBundleDetailItem(vBundleDetailItem item, int qty, int txsectionid, int txbundleid, int revision) {            
            // The view row is converted with Clone<eItem> so the shared builder can use it. The
            // unit price is then replaced by the custom CAD or USD price; for any other currency
            // code the view's UnitPrice is kept.
            eTxDetail detail = await AddItemImpl(item.Clone<eItem>(), qty, txsectionid, txbundleid, revision);
            if (Tx.CurrencyCode == evlalin.Currency.CanadianDollar)
            {
                detail.UnitPrice = item.CustomItemUnitPriceCAD;
            }else if (Tx.CurrencyCode == evlalin.Currency.UnitedStatesDollar)
            {
                detail.UnitPrice = item.CustomItemUnitPriceUSD;
            }else
            {
                detail.UnitPrice = item.UnitPrice;                
            }

            // A non-empty custom short name overrides the item's own short name.
            if(string.IsNullOrEmpty(item.CustomItemShortName)) {
                detail.ItemShortName = item.ItemShortName;
            } else {
                detail.ItemShortName = item.CustomItemShortName;
            }
            CalculateDetailForAddition(detail);
            if (detail.OriginalUnitCost != detail.UnitCost)
            {
                detail.IsCostChanged = true;
            }
            Details.Add(detail);
            return detail;
        }

        /// <summary>
        /// Adds an fav category item, with the given quantity.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="qty">The quantity.</param>
        /// <returns>A task.</returns>
        public async Task<eTxDetail> AddFavItem(vFavoriteCategoryItem item, int qty, int txsectionid, int txbundleid, int revision) {            
            // Follows the same steps as AddBundleDetailItem, but for favourite-category view rows:
            // a custom price per currency and a custom short name when one is set.
            eTxDetail detail = await AddItemImpl(item.Clone<eItem>(), qty, txsectionid, txbundleid, revision);
            if (Tx.CurrencyCode == evlalin.Currency.CanadianDollar)
            {
                detail.UnitPrice = item.CustomItemUnitPriceCAD;
            }else if (Tx.CurrencyCode == evlalin.Currency.UnitedStatesDollar)
            {
                detail.UnitPrice = item.CustomItemUnitPriceUSD;
            }
            else
            {
                detail.UnitPrice = item.UnitPrice;
            }
            if(string.IsNullOrEmpty(item.CustomItemShortName)) {
                detail.ItemShortName = item.ItemShortName;
            } else {
                detail.ItemShortName = item.CustomItemShortName;
            }
            CalculateDetailForAddition(detail);


            if (detail.OriginalUnitCost != detail.UnitCost)
            {
                detail.IsCostChanged = true;
            }
            Details.Add(detail);
            return detail;
        }


        /// <summary>
        /// The memory row gets a new id from Access.CreateID and is only added to ItemMemories, so
        /// it reaches the database on the next Save.
        /// </summary>
        public async Task<eItemMemory> AddItemMemory(eItem item, int userid) {
            eItemMemory memory = new eItemMemory();

            memory.ItemMemoryID = await Access.CreateID("ItemMemoryID", int.MaxValue, 1);
            memory.UserID = userid;
            memory.ItemID = item.ItemID;
            ItemMemories.Add(memory);
            return await Task.FromResult(memory);
        }

        /// <summary>
        /// Looks up a promotion for the item in the header currency whose end date is on or after
        /// today's date in TimeZones.Default. The query does not filter on the start date. The
        /// first row returned supplies the promotion id, cost and purchase code, and switches the
        /// line to Promotion mode.
        /// </summary>
        private async Task<eTxDetail> CheckAndUpdateItemPromotion(eTxDetail detail, int itemid) {

            System.DateTime date = TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, TimeZones.Default).Date;
            eItemPromotion itemPromotion = 
                (await this.Access.ReadBase<eItemPromotion>(@"
                                    SELECT *
                                    FROM eItemPromotion
                                    WHERE ItemID = {0} AND [Currency] = {1} AND eItemPromotion.PromotionEnd >= {2}", itemid, Tx.CurrencyCode, date))
                .FirstOrDefault();

            if(itemPromotion != null) {
                detail.ItemPromotionID = itemPromotion.ItemPromotionID;
                detail.UnitCost = itemPromotion.PromotionCost;
                detail.PurchaseCode = itemPromotion.PromotionCode;
                detail.CostMode = CostMode.Promotion.ToString();
            }

            return detail;
        }

        /// <summary>
        /// If a line for the same item already exists in the revision, qty is added to it and it is
        /// recomputed in place. Otherwise a new ungrouped line (section 0, bundle 0) copies the
        /// price, cost and cost-mode fields from d. A qty of -1 produces a negative line that
        /// offsets the original line.
        /// </summary>
        public eTxDetail ChangeItemInRevision(eTxDetail d, int qty, int revisionNo) {
            eTxDetail exist = Details.FirstOrDefault(m => m.ItemID == d.ItemID && m.Revision == revisionNo);
            if (exist != null) {
                exist.Qty = exist.Qty + qty;
                CalculateDetailTotal(exist);
                CalculateProfitAndMargin(exist);
                return exist;
            }
            eTxDetail detail = new eTxDetail();
            detail.TxID = Tx.TxID;
            detail.LineNumber = Details.Maximum(m => m.LineNumber) + 1;
            detail.OrderTime = System.DateTime.UtcNow;

            detail.Qty = qty;
            detail.Revision = revisionNo;
            detail.SortOrder = detail.LineNumber;
            detail.TxBundleID = 0;
            detail.TxSectionID = 0;

            detail.ItemID = d.ItemID;
            detail.TaxCodeID = d.TaxCodeID;
            detail.EcoFeeID = d.EcoFeeID;
            detail.ItemName = d.ItemName;
            detail.ItemShortName = d.ItemShortName;

            detail.UnitDiscount = d.UnitDiscount;
            detail.UnitCost = d.UnitCost;
            detail.UnitPrice = d.UnitPrice;
            detail.PurchaseCode = d.PurchaseCode;
            detail.OriginalCost = d.OriginalCost;
            detail.OriginalUnitCost = d.OriginalUnitCost;
            detail.ItemPromotionID = d.ItemPromotionID;
            detail.IsCostChanged = d.IsCostChanged;
            detail.IsVariableCost = d.IsVariableCost;
            detail.CostMode = d.CostMode;

            // On a -1 line, the negated portion cancels the original line's revision discount
            // portion, for example 2.50 against -2.50. Because the line's Amount is negative,
            // DistributeRevisionDiscount skips it, so this value survives later recalculations.
            if(qty == -1) {
                // In the event that this is a deletion, discount distribution
                // may be changed when this results in another discount applying

                detail.RevisionDiscountPortion = -d.RevisionDiscountPortion;
            }

            CalculateDetailTotal(detail);
            CalculateProfitAndMargin(detail);
            Details.Add(detail);

            return detail;
        }

        /// <summary>
        /// Removes the first line with this number and its eco fee rows. Its tax and eco fee tax
        /// rows are left for the next CalculateTotal sweep. The bundle check runs after the
        /// removal, so the deleted line no longer counts toward keeping its bundle.
        /// </summary>
        public void DeleteDetail(int linenumber) {
            eTxDetail exist = Details.FirstOrDefault(m => m.LineNumber == linenumber);
            Details.Remove(exist);

            var ecoFees = DetailEcoFees.Where(m => m.LineNumber == linenumber).ToList();
            foreach (eTxDetailEcoFee ecoFee in ecoFees) {
                DetailEcoFees.Remove(ecoFee);
            }

            int bundleid = exist.TxBundleID;
            
            // The bundle row is dropped only when no remaining line refers to its TxBundleID.
            var itemhavingBundle = Details.FirstOrDefault(m => m.TxBundleID == bundleid);
            if(itemhavingBundle == null) {
                var bundle = Bundles.FirstOrDefault(m => m.TxBundleID == bundleid);
                Bundles.Remove(bundle);
            }
            
        }


        /// <summary>
        /// Removes the bundle row, every line with that TxBundleID and those lines' eco fee rows.
        /// Their tax rows are cleared by the next CalculateTotal.
        /// </summary>
        public void DeleteBundle(int txBundleId) {
            eTxBundle bundle = Bundles.FirstOrDefault(m => m.TxBundleID == txBundleId);
            Bundles.Remove(bundle);
            var itemInBundle = Details.Where(m => m.TxBundleID == txBundleId).ToList();
            foreach (eTxDetail detail in itemInBundle) {
                Details.Remove(detail);
                var ecoFees = DetailEcoFees.Where(m => m.LineNumber == detail.LineNumber).ToList();
                foreach (eTxDetailEcoFee ecoFee in ecoFees) {
                    DetailEcoFees.Remove(ecoFee);
                }
            }
         }

        /// <summary>
        /// Removes the section, the bundles whose SectionID matches and every line whose
        /// TxSectionID matches. Lines are matched on their own section id, not through their
        /// bundles.
        /// </summary>
        public void DeleteSection(int txSectionId) {
            eTxSection section = Sections.FirstOrDefault(m => m.TxSectionID == txSectionId);
            Sections.Remove(section);
            var bundlesInsection = Bundles.Where(m => m.SectionID == txSectionId).ToList();
            foreach (eTxBundle bundle in bundlesInsection) {
                Bundles.Remove(bundle);
            }
            
            var itemInSection = Details.Where(m => m.TxSectionID == txSectionId).ToList();
            foreach (eTxDetail detail in itemInSection) {
                Details.Remove(detail);
                var ecoFees = DetailEcoFees.Where(m => m.LineNumber == detail.LineNumber).ToList();
                foreach (eTxDetailEcoFee ecoFee in ecoFees) {
                    DetailEcoFees.Remove(ecoFee);
                }
            }
        }

        /// <summary>
        /// Removes every line in the revision along with its eco fee rows. The eTxRevision row
        /// itself stays in Revisions.
        /// </summary>
        public void DeleteRevision(int revisionNo) {
            var itemInSection = Details.Where(m => m.Revision == revisionNo).ToList();
            foreach (eTxDetail detail in itemInSection) {
                Details.Remove(detail);
                var ecoFees = DetailEcoFees.Where(m => m.LineNumber == detail.LineNumber).ToList();
                foreach (eTxDetailEcoFee ecoFee in ecoFees) {
                    DetailEcoFees.Remove(ecoFee);
                }
            }
        }

        public void DeleteItemInRevision(int lineNo, int revisionNo) {
            // Only lines matching both the revision and the line number are removed.
            var itemInSection = Details.Where(m => m.Revision == revisionNo && m.LineNumber == lineNo).ToList();
            foreach (eTxDetail detail in itemInSection) {
                Details.Remove(detail);
                var ecoFees = DetailEcoFees.Where(m => m.LineNumber == detail.LineNumber).ToList();
                foreach (eTxDetailEcoFee ecoFee in ecoFees) {
                    DetailEcoFees.Remove(ecoFee);
                }
            }
        }

        /// <summary>
        /// TxBundleID is one past the highest across the whole transaction, which keeps it unique
        /// under the TxID and TxBundleID key. SortOrder is one past the highest within the target
        /// section, so the new bundle sorts last there.
        /// </summary>
        public eTxBundle AddBundle(eBundle b, int sectionid) {
            eTxBundle bundle = new eTxBundle();
            bundle.TxID = Tx.TxID;
            bundle.TxBundleID = Bundles.Maximum(m => m.TxBundleID) + 1;
            bundle.BundleID = b.BundleID;
            bundle.BundleName = b.BundleName;
            bundle.SectionID = sectionid;
            bundle.SortOrder = Bundles.Where(m=>m.SectionID==sectionid).Maximum(m=>m.SortOrder) + 1;
            Bundles.Add(bundle);
            return bundle;
        }

        public eTxSection AddSection() {
            eTxSection section = new eTxSection();
            section.TxID = Tx.TxID;
            // The id and the sort order are each one past the current maximum. After reordering,
            // the two can diverge.
            section.TxSectionID = Sections.Maximum(m => m.TxSectionID) + 1;
            section.SortOrder = Sections.Maximum(m => m.SortOrder) + 1;
            section.Title = "";
            Sections.Add(section);
            return section;
        }

        /// <summary>
        /// Each section's SortOrder becomes its position plus one. Zero entries are skipped but
        /// still use up a position. Example: [3, 0, 1] gives section 3 order 1 and section 1 order
        /// 3.
        /// </summary>
        public void ChangeSectionOrder(int[] sectionOrder) {
            for(int i = 0; i < sectionOrder.Length; i++) {
                if (sectionOrder[i] != 0)
                {
                    var section = Sections.Where(m => m.TxSectionID == sectionOrder[i]).FirstOrDefault();
                    section.SortOrder = i + 1;
                }
            }
        }

        /// <summary>
        /// Renumbers the listed bundles by position and moves them into sectionid. The lines
        /// carrying each listed TxBundleID are moved into the section as well, even when no bundle
        /// row matches that id.
        /// </summary>
        public void ChangeBundleOrder(int sectionid, int[] bundleOrder) {
            for(int i = 0; i < bundleOrder.Length; i++) {
                var bundle = Bundles.Where(m => m.TxBundleID == bundleOrder[i]).FirstOrDefault();
                if (bundle != null)
                {
                    bundle.SortOrder = i + 1;
                    bundle.SectionID = sectionid;
                }
                var details = Details.Where(m => m.TxBundleID == bundleOrder[i]).ToList();
                foreach (eTxDetail d in details) {
                    d.TxSectionID = sectionid;
                }
                
            }
        }

        /// <summary>
        /// Moves each listed line into the given section and bundle and sets its SortOrder to its
        /// position plus one. Line numbers that match no line are skipped.
        /// </summary>
        public void ChangeItemOrder(int sectionid, int bundleid, int[] itemOrder) {
            for(int i = 0; i < itemOrder.Length; i++) {
                var item = Details.Where(m => m.LineNumber == itemOrder[i]).FirstOrDefault();
                if (item != null)
                {
                    item.TxSectionID = sectionid;
                    item.TxBundleID = bundleid;
                    item.SortOrder = i + 1;
                }
            }
        }

        /// <summary>
        /// Points the header at another customer and currency. The customer's row replaces
        /// _Customer, and its TaxCodeID replaces the header's, which changes which taxes LoadTaxes
        /// keeps on the next CalculateTotal. Line costs are not repriced here.
        /// </summary>
        public async Task ChangeCustomerCurrency(int customerID, string currencyCode) {
            DbList<eCustomer> customerList = await Access.Read<eCustomer>(
                                "*",
                                "[CustomerID] = {0}", "", customerID);

            // An unknown customer id throws before anything on the header changes.
            if(customerList.Count == 0) {
                throw new System.ArgumentException(string.Format("no such customer with id `{0}'", customerID));
            }

            _Customer = customerList;

            Tx.CustomerID = customerID;
            Tx.TaxCodeID = customerList.First().TaxCodeID;

            DbList<eCustomerContact> customerContactList = await Access.Read<eCustomerContact>(
                                "*",
                                "[CustomerID] = {0}", "", customerID);

            // The first contact row, when there is one, supplies the header contact. Otherwise the
            // customer's own Contact and Email fields are used.
            if(customerContactList.Count == 0) {
                if(customerList.Count == 1) {
                    // If there are no CustomerContact rows, then copy from Customer fields.

                    Tx.Contact = customerList.FirstOrDefault().Contact;
                    Tx.ContactEmail = customerList.FirstOrDefault().Email;
                }
            } else {
                Tx.Contact = customerContactList.FirstOrDefault().ContactName;
                Tx.ContactEmail = customerContactList.FirstOrDefault().ContactEmail;
            }
            Tx.CurrencyCode = currencyCode;
        }

        /// <summary>
        /// Copies the store's address, contact, site and tax code into the header's ship-to fields
        /// in memory; nothing is persisted until Save. ShipProvince then selects eco fee rates, and
        /// TaxCodeID the allowed taxes, on the next CalculateTotal.
        /// </summary>
        public async Task SaveShipToInfoFromStore(int storeID, int customerID) {
            
            eStore store = await Access.Query<eStore>()
                .Where(m => m.StoreID== storeID)
                .FetchOne("*");

            if(store == null) {
                throw new System.ArgumentException(string.Format("no such store with id `{0}'", storeID));
            }

            Tx.ShipAddress = store.Address;
            Tx.SiteID = store.SiteID;
            Tx.ShipCity = store.City;
            Tx.ShipCountry = store.Country;
            Tx.ShipSuite = store.Suite;
            Tx.ShipEmail = store.Email;
            Tx.ShipName = store.StoreName;
            Tx.ShipContact = store.Contact;
            Tx.ShipPhone = store.Phone;
            Tx.ShipPostal = store.Postal;
            Tx.ShipProvince = store.Province;
            Tx.TaxCodeID = store.TaxCodeID;
            Tx.StoreID = store.StoreID;
            
        }

        public async Task UpdateCostInTxDetailFromItem(int userid) {
            // Both queries join on the saved eTxDetail rows for this TxID. Lines that exist only
            // in memory are not covered by the returned items and promotions.
            IEnumerable<eItem> items = await Access.ReadBase<eItem>(@"
                       SELECT DISTINCT eItem.* FROM eItem
                        JOIN eTxDetail
                        ON eItem.ItemID = eTxDetail.ItemID
                        WHERE eTxDetail.TxID = {0}", Tx.TxID);

            System.DateTime date = TimeZoneInfo.ConvertTimeFromUtc(System.DateTime.UtcNow, TimeZones.Default).Date;
            // Unlike the promotion lookup when adding an item, this query requires today's date to
            // fall between the promotion's start and end dates.
            IEnumerable<eItemPromotion> itemPromotion = await Access.ReadBase<eItemPromotion>(@"
                        SELECT DISTINCT eItemPromotion.*
                        FROM eItemPromotion
                        INNER JOIN eTxDetail
                        ON eItemPromotion.ItemID = eTxDetail.ItemID
                        WHERE eTxDetail.TxID = {0}
                        AND [Currency] = {1}
                        AND eItemPromotion.PromotionStart <= {2}
                        AND eItemPromotion.PromotionEnd >= {2} ", Tx.TxID, Tx.CurrencyCode, date);

            // Collects the lines whose promotion has ended, one entry per item, for a single alert
            // after the loop.
            List<ItemPromotionInfo> promotionEndedItem = new List<ItemPromotionInfo>();
            foreach (eTxDetail detail in Details) {
                eItem item = items.Where(m => m.ItemID == detail.ItemID).FirstOrDefault();
                eItemPromotion promotion = itemPromotion.Where(m => m.ItemID == detail.ItemID).FirstOrDefault();
                // A currency other than USD or CAD gives an item cost of 0.
                decimal itemcost = GetItemCostByCurrency(Tx.CurrencyCode, item);
                //1. 普通cost修改item表除变动成本外cost一样，TxDetail,item同
                if (detail.CostMode == CostMode.VariableCost.ToString())
                {
                    continue; //所有未过期的变动成本跳过
                }
                if (detail.CostMode == CostMode.PE.ToString())
                {
                    continue; //所有未过期的PE跳过
                }
                //2. item有promotion time也不相等， 光promotion更新
                if(detail.CostMode == CostMode.Normal.ToString() && promotion == null && detail.UnitCost == itemcost) {
                    continue; //所有normal维持一样的跳过
                }
                if (detail.CostMode == CostMode.Promotion.ToString() && promotion != null && detail.ItemPromotionID == promotion.ItemPromotionID && detail.UnitCost == promotion.PromotionCost) {
                    continue; //所有promotion维持一样的跳过
                }
                //3. promotion time 仍有效, costmode = Normal -> 变promotion, cost更新
                if(promotion != null) {
                    // Reached by lines that are not in the expected state and whose item has an
                    // active promotion. This covers Normal lines and Promotion lines whose
                    // promotion id or cost has changed.
                    UpdateDetailCost(detail, CostMode.Promotion.ToString(), promotion.PromotionCost, promotion.PromotionCode, promotion.ItemPromotionID);
                    continue;
                } 
                
                //4. promotion time过期，costmode=promotion就变normal，cost更新; 
                if(detail.CostMode == CostMode.Promotion.ToString() && promotion == null) {
                    if(!promotionEndedItem.Any(m => m.ItemID == item.ItemID))
                    { promotionEndedItem.Add(new ItemPromotionInfo() { ItemID = detail.ItemID, ItemName = detail.ItemShortName, PartNumber = item.PartNumber, OriginalUnitCost = detail.OriginalUnitCost.MoneyFormat(), PromotionUnitCost = detail.UnitCost.MoneyFormat() }); }
                }
                // Reached when no promotion is active: a Normal line whose cost differs from the
                // item, or a Promotion line whose promotion has ended. Both are reset to the
                // current item cost in Normal mode.
                UpdateDetailCost(detail, CostMode.Normal.ToString(), itemcost, string.Empty, 0);
            }
            // The alert is written only when at least one line left an ended promotion.
            if (promotionEndedItem.Count > 0)
                await InsertToAlertTable(userid, InsertItemPromotionEndAlertContent(promotionEndedItem));
        }

        /// <summary>
        /// Finds the notification for the header's salesperson on this quotation's page path. If it
        /// exists, the new rows are appended to its content and its creator and time are updated;
        /// otherwise a new notification is inserted. Both writes go to the database immediately,
        /// not through Save.
        /// </summary>
        private async Task InsertToAlertTable(int creatingUserID, string content) {
            string PageName = "/EditQuotation/" + Tx.TxID.ToString();
            eWebPageNotification ewpn = await Access.Query<eWebPageNotification>()
                .Where(m => m.UserID == Tx.SalesPersonID && m.Page == PageName)
                .FetchOne("*");

            if (ewpn != null)
            {                
                ewpn.Content += content;
                ewpn.CreatingUserID = creatingUserID;
                ewpn.CreatedTime = System.DateTime.UtcNow;
                await Access.Update<eWebPageNotification>(ewpn);
            }
            else
            {
                eWebPageNotification webpageNotification = new eWebPageNotification();
                webpageNotification.UserID = Tx.SalesPersonID;
                webpageNotification.Page = PageName;
                webpageNotification.CreatingUserID = creatingUserID;
                webpageNotification.Content = content;
                webpageNotification.CreatedTime = System.DateTime.UtcNow;
                await Access.Insert<eWebPageNotification>(webpageNotification);
            }
        }

        /// <summary>
        /// Builds one HTML table row per item, with name, part number, promotion cost and original
        /// cost in that column order, by plain string concatenation.
        /// </summary>
        private string InsertItemPromotionEndAlertContent(List<ItemPromotionInfo> promotionEndedItem) {
            string content = "";
            foreach (ItemPromotionInfo itemPromotionInfo in promotionEndedItem) {
                string ipe = "<tr>" +
                            "<td>" + itemPromotionInfo.ItemName + "</td>" +
                            "<td> " + itemPromotionInfo.PartNumber + " </td>" +
                            "<td>" + itemPromotionInfo.PromotionUnitCost + "</td>" +
                            "<td>" + itemPromotionInfo.OriginalUnitCost + "</td>" +
                            "</tr>" ;
                content += ipe;
            }
            return content;
        }

        /// <summary>
        /// IsCostChanged is computed before UnitCost is overwritten, so it reflects only this
        /// update. Example: moving from 12.00 to 10.00 sets it, while rewriting 10.00 clears it.
        /// </summary>
        private void UpdateDetailCost(eTxDetail detail, string costMode, decimal unitCost, string purchaseCode, int promotionID) {
            detail.IsCostChanged = detail.UnitCost != unitCost;
            detail.UnitCost = unitCost;
            detail.CostMode = costMode;
            detail.PurchaseCode = purchaseCode;
            detail.ItemPromotionID = promotionID;
        }

        /// <summary>
        /// Matches only the literal strings "USD" and "CAD"; any other code returns 0.
        /// </summary>
        private decimal GetItemCostByCurrency(string currency, eItem item)
        {
            switch (currency)
            {
                case "USD":

                    return item.UnitCostUSD;
                case "CAD":
                    return item.UnitCostCAD;
            }
            return (0.0m);
        }

        private async Task LoadAdminFeeRatio() {
            // The ratio is read from the configuration key on every CalculateTotal, so a
            // configuration change applies at the next recalculation.
            Tx.AdminFeeRatio = await Config.GetDecimal("tx.adminFeeRatio");
        }

        /// <summary>
        /// Zeroes every section, then adds each line's figures to the section whose TxSectionID
        /// matches; lines with no matching section are ignored. The sums cover lines of every
        /// revision. SubTotalBeforeDiscount adds back the unit discount (Amount + Discount). Taxes
        /// include both line taxes and eco fee taxes, but Total is SubTotal + Taxes and does not
        /// add EcoFees.
        /// </summary>
        private void BackCalculateSections() {
            eTxSection s;

            foreach(eTxSection section in Sections) {
                section.SubTotalBeforeDiscount = decimal.Zero;
                section.Discount = decimal.Zero;
                section.SubTotal = decimal.Zero;
                section.Cost = decimal.Zero;
                section.EcoFees = decimal.Zero;
                section.Taxes = decimal.Zero;
                section.Total = decimal.Zero;
            }

            // The section is looked up again for every line, so the roll-up takes time
            // proportional to lines times sections.
            foreach(var detail in Details) {
                s = Sections.Where(sec => sec.TxSectionID == detail.TxSectionID).FirstOrDefault();

                if(s != null) {
                    s.SubTotalBeforeDiscount += detail.Amount + detail.Discount;
                    s.Discount += detail.Discount;
                    s.SubTotal += detail.Amount - detail.RevisionDiscountPortion - detail.SectionDiscountPortion;
                    s.Cost += detail.Cost;

                    foreach(var tax in DetailTaxes.Where(dt => dt.LineNumber == detail.LineNumber)) {
                        s.Taxes += tax.Amount;
                    }

                    foreach(var fee in DetailEcoFees.Where(m => m.LineNumber == detail.LineNumber)) {
                        s.EcoFees += fee.Amount;

                        foreach(var tax in DetailEcoFeeTaxes.Where(dt => dt.LineNumber == fee.LineNumber)) {
                            s.Taxes += tax.Amount;
                        }
                    }
                }
            }

            foreach(eTxSection section in Sections) {
                section.Total = section.SubTotal + section.Taxes;
            }
        }

        /// <summary>
        /// Rolls line figures up into bundles the same way sections are rolled up. A line counts
        /// toward a bundle only when both its TxBundleID and its TxSectionID match the bundle's.
        /// </summary>
        private void BackCalculateBundles() {
            eTxBundle bundle;

            foreach(eTxBundle b in Bundles) {
                b.SubTotalBeforeDiscount = decimal.Zero;
                b.Discount = decimal.Zero;
                b.SubTotal = decimal.Zero;
                b.Cost = decimal.Zero;
                b.EcoFees = decimal.Zero;
                b.Taxes = decimal.Zero;
                b.Total = decimal.Zero;
            }

            foreach(var detail in Details) {
                bundle = Bundles.Where(b => b.TxBundleID == detail.TxBundleID && b.SectionID == detail.TxSectionID).FirstOrDefault();

                if(bundle != null) {
                    bundle.SubTotalBeforeDiscount += detail.Amount + detail.Discount;
                    bundle.Discount += detail.Discount;
                    bundle.SubTotal += detail.Amount - detail.RevisionDiscountPortion - detail.SectionDiscountPortion;
                    bundle.Cost += detail.Cost;

                    foreach(var tax in DetailTaxes.Where(dt => dt.LineNumber == detail.LineNumber)) {
                        bundle.Taxes += tax.Amount;
                    }

                    foreach(var fee in DetailEcoFees.Where(m => m.LineNumber == detail.LineNumber)) {
                        bundle.EcoFees += fee.Amount;

                        foreach(var tax in DetailEcoFeeTaxes.Where(dt => dt.LineNumber == fee.LineNumber)) {
                            bundle.Taxes += tax.Amount;
                        }
                    }
                }
            }

            foreach(eTxBundle b in Bundles) {
                b.Total = b.SubTotal + b.Taxes;
            }
        }

        /// <summary>
        /// Rebuilds the header totals from scratch. Discount adds unit discounts and both portions;
        /// Subtotal is Amount less the portions; Total adds taxes and eco fees. Example: Subtotal
        /// 1000 and Cost 600 give Profit 400 and Margin 0.4. A DepositPercentage of 0.3 on a Total
        /// of 1130 gives a Deposit of 339.
        /// </summary>
        private void LoadHeader() {
            Tx.Discount = decimal.Zero;
            Tx.EcoFee = decimal.Zero;
            Tx.SubtotalBeforeDiscount = decimal.Zero;
            Tx.Subtotal = decimal.Zero;
            Tx.Total = decimal.Zero;
            Tx.Taxes = decimal.Zero;
            Tx.Cost = decimal.Zero;

            foreach(var detail in Details) {
                Tx.Discount += detail.Discount + detail.RevisionDiscountPortion + detail.SectionDiscountPortion;
                Tx.SubtotalBeforeDiscount += detail.Amount + detail.Discount;
                Tx.Subtotal += detail.Amount - detail.RevisionDiscountPortion - detail.SectionDiscountPortion;
                Tx.Cost += detail.Cost;
            }

            foreach(var fee in DetailEcoFees) {
                Tx.EcoFee += fee.Amount;
            }

            foreach(var tax in DetailTaxes) {
                Tx.Taxes += tax.Amount;
            }

            foreach(var tax in DetailEcoFeeTaxes) {
                Tx.Taxes += tax.Amount;
            }

            // TransactionDiscount is not subtracted here. The header Total is built only from the
            // line, tax and eco fee rows.
            Tx.Total = Tx.Subtotal + Tx.Taxes + Tx.EcoFee;
            Tx.Profit = Tx.Subtotal - Tx.Cost;
            Tx.Margin = CalcMarginTo4(Tx.Profit, Tx.Subtotal);

            // The double percentages are converted to decimal and used as fractions of Total. The
            // results are money-rounded.
            Tx.Deposit = (Tx.Total * (decimal) Tx.DepositPercentage).MoneyRound();
            Tx.ProgressPayment = (Tx.Total * (decimal) Tx.ProgressPaymentPercentage).MoneyRound();
            Tx.AdminFee = (Tx.Cost * Tx.AdminFeeRatio).MoneyRound();
        }
        
        /// <summary>
        /// Created by CalculateTotal, but no step in this class reads or writes TaxCodes.
        /// </summary>
        private Dictionary<int, eTaxCode> TaxCodes { get; set; }
        /// <summary>
        /// Tax code details grouped by TaxCodeID, already filtered to the header tax code's taxes.
        /// These are null before the first CalculateTotal.
        /// </summary>
        private Dictionary<int, List<eTaxCodeDetail>> TaxCodeDetails { get; set; }
        /// <summary>
        /// Tax rows by TaxID, giving each rate used in the line and eco fee tax steps.
        /// </summary>
        private Dictionary<int, eTax> Taxes { get; set; }
        /// <summary>
        /// The eco fee header and province rate per EcoFeeID, read by ReGenerateEcoFees.
        /// </summary>
        private Dictionary<int, Tuple<eEcoFee, eEcoFeeDetail>> EcoFees { get; set; }
        /// <summary>
        /// The running sum per TaxID that the line and eco fee tax steps fill and
        /// CalculateTransactionTaxes copies into TxTaxes.
        /// </summary>
        private Dictionary<int, decimal> TaxTotals { get; set; }

        public async Task CalculateSaas()
        {
            // Hands the SaaS pricing to SaasScheme with this transaction's Access and its single
            // TxSaas row.
            await SaasScheme?.Compute(Access, TxSaas);
        }

        /// <summary>
        /// Resolves a tax code to its tax rows through the two lookups LoadTaxes filled. An unknown
        /// tax code returns an empty list, so lines using it get no tax rows. A detail whose TaxID
        /// has no loaded tax is skipped.
        /// </summary>
        private List<eTax> GetTaxesFromTaxCode(int taxCodeId) {
            List<eTaxCodeDetail> taxCodeDetails;
            List<eTax> result = new List<eTax>();

            if(!TaxCodeDetails.TryGetValue(taxCodeId, out taxCodeDetails)) {
                return result;
            }
            
            eTax tax;

            foreach(var taxCodeDetail in taxCodeDetails) {
                if(Taxes.TryGetValue(taxCodeDetail.TaxID, out tax)) {
                    result.Add(tax);
                }
            }

            return result;
        }

        /// <summary>
        /// Formats only the first branch in the list, in place, and returns the same list. The
        /// postal code is formatted for every country except "United States".
        /// </summary>
        public DbList<eBranch> FormatBranchInfo(DbList<eBranch> branchlist) {            
            branchlist[0].Phone = Phone.FormatPhone(branchlist[0].Phone);
            branchlist[0].Fax = Phone.FormatPhone(branchlist[0].Fax);
            branchlist[0].Province = PlaceNames.AnySubNationalNameToAbbreviation(branchlist[0].Province, true);
            if(branchlist[0].Country != "United States")
            {
                branchlist[0].Postal = Postal.FormatPostal(branchlist[0].Postal);
            }
            
            return branchlist;
        }
        /// <summary>
        /// Returns the lane count as text when the SaaS row is on the given plan, and an empty
        /// string otherwise.
        /// </summary>
        public string CheckPlanLaneCount(eTxSaas txsaas,string planname) {
            if(txsaas.PlanName == planname) {
                return txsaas.Lanes.ToString();
            }
            return "";
        }

        /// <summary>
        /// Returns "X" when the SaaS term matches the given number of months, and an empty string
        /// otherwise.
        /// </summary>
        public string CheckMonthsOfTerm(eTxSaas txsaas,int term) {
            if(txsaas.MonthsOfTerm == term) {
                return "X";
            }
            return "";
        }

        /// <summary>
        /// Only the exact culture "fr-CA" gets the day-first pattern with French month names. Every
        /// other value uses month-first with the current thread culture.
        /// </summary>
        public string DateTimeFormatByCulture(System.DateTime tempdate,string culture) {
            string returndate = "";
            
            if (culture == "fr-CA")
            {
                returndate = tempdate.ToString("dd MMMM yyyy", new System.Globalization.CultureInfo("fr-CA"));
            }
            else
            {
                returndate = tempdate.ToString("MMMM dd, yyyy");
            }
            
            return returndate;
            //CAD: dd MM YYYY，US：MM dd yyyy
        }

        /// <summary>
        /// A null date or a null customer gives an empty string. Any other date argument is cast to
        /// DateTime, and the customer's Culture chooses the pattern as in DateTimeFormatByCulture.
        /// </summary>
        public string TrasactionDateTimeFormat(object date, evlalin.eCustomer customer)
        {
            string returndate = "";
            if (date == null)
                return returndate;

            if(date!=null && customer != null)
            {
                System.DateTime tempdate = (System.DateTime)date;
                if (customer.Culture == "fr-CA")
                {
                    returndate = tempdate.ToString("dd MMMM yyyy", new System.Globalization.CultureInfo("fr-CA"));
                }
                else
                {
                    returndate = tempdate.ToString("MMMM dd, yyyy");
                }
            }
            
            return returndate;
        }


        /// <summary>
        /// Works on the transaction passed in, not on this instance, and changes it in place. It
        /// removes every line with a nonzero revision and that line's fee and tax rows, then
        /// recalculates. Callers that still need the revised version should pass a Clone.
        /// </summary>
        public async Task<Transaction> GetOriginalQuotation(Transaction transaction) {
            // Remove ALL revision rows from the transaction, rather than calculating it.
            // We can only be sure at this point, because overlapping discounts will mess
            // up revision removal.

            int[] lineNumbersToRemove = transaction.Details.Where(d => d.Revision != 0).Select(d => d.LineNumber).ToArray();

            // Removal goes by the collected line numbers, so each child list is cleaned with the
            // same set of lines.
            foreach(var detail in transaction.Details.Where(d => lineNumbersToRemove.Contains(d.LineNumber)).ToArray()) {
                transaction.Details.Remove(detail);
            }

            foreach(var detailEcoFee in transaction.DetailEcoFees.Where(d => lineNumbersToRemove.Contains(d.LineNumber)).ToArray()) {
                transaction.DetailEcoFees.Remove(detailEcoFee);
            }

            foreach(var detailTax in transaction.DetailTaxes.Where(d => lineNumbersToRemove.Contains(d.LineNumber)).ToArray()) {
                transaction.DetailTaxes.Remove(detailTax);
            }

            foreach(var detailEcoFeeTax in transaction.DetailEcoFeeTaxes.Where(d => lineNumbersToRemove.Contains(d.LineNumber)).ToArray()) {
                transaction.DetailEcoFeeTaxes.Remove(detailEcoFeeTax);
            }

            // Recalculate the amount discount for the transaction

            await transaction.CalculateTotal();

            return transaction;

        }

        /// <summary>
        /// Builds one tax row for each tax under the header's tax code. The amount is the SaaS
        /// SubTotal times the rate from the tax code view, unrounded. The name, number and rate
        /// come from the eTax row. Each tax triggers its own query through this instance's Access.
        /// </summary>
        public async Task<DbList<vTxTax>> GetSaasOriginalvTxTaxInfo(Transaction transaction, Access access) {
            DbList<vTxTax> TxTaxes = new DbList<vTxTax>();
            DbList<vTaxCodeDetail> vtcds = await this.Access.ReadWhere<vTaxCodeDetail>("[TaxCodeID] = {0}", transaction.Tx.TaxCodeID);
            foreach(vTaxCodeDetail vtcd in vtcds) {
                DbList<eTax> ets = await this.Access.ReadWhere<eTax>("[TaxID] = {0}", vtcd.TaxID);
                vTxTax vtxt = new vTxTax();
                vtxt.TxID = transaction.Tx.TxID;
                vtxt.TaxID = vtcd.TaxID;
                vtxt.Amount = transaction.TxSaas.SubTotal * (decimal)vtcd.TaxRate;
                vtxt.TaxName = ets[0].TaxName;
                vtxt.TaxNumber = ets[0].TaxNumber;
                vtxt.TaxRate = ets[0].TaxRate;
                TxTaxes.Add(vtxt);
            }
            return TxTaxes;
        }

        /// <summary>
        /// Loads every tax used by the transaction-level tax rows in one IN query, then copies each
        /// row into a view row with its name, number and rate filled in. A tax missing from the
        /// database leaves empty strings and a rate of 0.
        /// </summary>
        public async Task<DbList<vTxTax>> GetOriginalvTxTaxInfo(Transaction transaction, Access access) {
            DbList<vTxTax> TxTaxes;
            DbList<eTax> taxes;

            IEnumerable<int> taxIds = transaction.TxTaxes.Select(t => t.TaxID).Distinct();

            // Skipping the query when there are no tax ids keeps the IN clause from being empty.
            if(taxIds.Any()) {
                taxes = await Access.ReadWhere<eTax>("[TaxID] IN " + SqlTools.AsSqlArray(taxIds));
            } else {
                taxes = new DbList<eTax>();
            }

            TxTaxes = new DbList<vTxTax>();
            foreach(var txTax in transaction.TxTaxes) {
                eTax tax = taxes.FirstOrDefault(t => t.TaxID == txTax.TaxID);

                vTxTax vtxt = txTax.Clone<vTxTax>();
                
                vtxt.TaxName = tax?.TaxName ?? string.Empty;
                vtxt.TaxNumber = tax?.TaxNumber ?? string.Empty;
                vtxt.TaxRate = tax?.TaxRate ?? 0;
                TxTaxes.Add(vtxt);
            }
            TxTaxes.AcceptChanges();
            return TxTaxes;
        }
        /// <summary>
        /// Always returns a new eCustomer. When UseStoreAsBillTo is set, the ship-to address is
        /// used. When the customer has a charge account number, the customer with that
        /// AccountNumber is used, falling back to cus if none is found. Otherwise cus is copied.
        /// </summary>
        public async Task<eCustomer> SetBillToInfo(eCustomer cus) {
            eCustomer customer = new eCustomer();
            if(Tx.UseStoreAsBillTo) {
                customer = SetCustomerInfoFromShipTo(cus);
                return customer;

            } else {
                if(!Tx.UseStoreAsBillTo && cus.ChargeAccountNumber != null && cus.ChargeAccountNumber != "") {
                    eCustomer chargeCus = await this.Access.Query<eCustomer>().Where(m => m.AccountNumber == cus.ChargeAccountNumber).FetchOne("*");

                    if(chargeCus != null) {
                        customer = SetCustomerInfoFromCustomer(chargeCus);
                    } else {
                        customer = SetCustomerInfoFromCustomer(cus);
                    }
                    return customer;
                } else {
                    customer = SetCustomerInfoFromCustomer(cus);
                    return customer;
                }
            }
        }

        /// <summary>
        /// Copies the billing, contact and accounting fields into a new customer and formats both
        /// phone numbers. For Canada or the United States the province becomes its abbreviation,
        /// and for Canada only the postal code is formatted.
        /// </summary>
        public eCustomer SetCustomerInfoFromCustomer(eCustomer cus) {
            eCustomer chargeCustomer = new eCustomer();
            chargeCustomer.AccountNumber = cus.AccountNumber;
            chargeCustomer.BizName = cus.BizName;
            chargeCustomer.LegalName = cus.LegalName;
            chargeCustomer.Suite = cus.Suite;
            chargeCustomer.Address = cus.Address;
            chargeCustomer.City = cus.City;
            chargeCustomer.Province = cus.Province;
            chargeCustomer.Country = cus.Country;
            chargeCustomer.Postal = cus.Postal;
            chargeCustomer.Email = cus.Email;
            chargeCustomer.Phone = cus.Phone.FormatPhone();
            chargeCustomer.Fax = cus.Fax;
            chargeCustomer.Culture = cus.Culture;
            chargeCustomer.AccountingEmail = cus.AccountingEmail;
            chargeCustomer.AccountingContact = cus.AccountingContact;
            chargeCustomer.AccountingPosition = cus.AccountingPosition;
            chargeCustomer.AccountingPhone = cus.AccountingPhone.FormatPhone();
            chargeCustomer.Contact = cus.Contact;
            // The charge account could be in a different country than the default.
            // so format postal code and phone based upon the destination country.

            if(cus.Country == "Canada" ||
                cus.Country == "United States") {
                chargeCustomer.Province = PlaceNames.AnySubNationalNameToAbbreviation(cus.Province, true);

                if(chargeCustomer.Country == "Canada") {
                    chargeCustomer.Postal = cus.Postal.FormatPostal();
                }
            }
            return chargeCustomer;
        }

        /// <summary>
        /// Takes the account number, legal name, culture and accounting contact from the customer,
        /// but the name, address, phone, contact and email from the header's ship-to fields.
        /// Formatting follows ShipCountry with the same Canada and United States rules.
        /// </summary>
        public eCustomer SetCustomerInfoFromShipTo(eCustomer cus) {
            eCustomer shipToCustomer = new eCustomer();
            shipToCustomer.AccountNumber = cus.AccountNumber;
            shipToCustomer.LegalName = cus.LegalName;
            shipToCustomer.Culture = cus.Culture;
            shipToCustomer.BizName = Tx.ShipName;
            shipToCustomer.Suite = Tx.ShipSuite;
            shipToCustomer.Address = Tx.ShipAddress;
            shipToCustomer.City = Tx.ShipCity;
            shipToCustomer.Province = Tx.ShipProvince;
            shipToCustomer.Country = Tx.ShipCountry;
            shipToCustomer.Postal = Tx.ShipPostal;
            shipToCustomer.Phone = Tx.ShipPhone.FormatPhone();
            shipToCustomer.Contact = Tx.ShipContact;
            shipToCustomer.Email = Tx.ShipEmail;

            shipToCustomer.AccountingEmail = cus.AccountingEmail;
            shipToCustomer.AccountingContact = cus.AccountingContact;
            shipToCustomer.AccountingPosition = cus.AccountingPosition;
            shipToCustomer.AccountingPhone = cus.AccountingPhone.FormatPhone();

            if(Tx.ShipCountry == "Canada" ||
                Tx.ShipCountry == "United States") {
                shipToCustomer.Province = PlaceNames.AnySubNationalNameToAbbreviation(Tx.ShipProvince, true);

                if(Tx.ShipCountry == "Canada") {
                    shipToCustomer.Postal = Tx.ShipPostal.FormatPostal();
                }
            }
            return shipToCustomer;
        }

        /// <summary>
        /// Performs basic sanity check on the tx.
        /// </summary>
        public void CheckSanity() {
            // Some items to check, but these are not
            // public or not easily accessible:
            // * Order of Tx* tables (e.g. eTxDetail comes AFTER eTxDetailTax)

            // Check only some money and high discount prices.
            // All other prices can fall in to that category
            // within the available margin of error.

            Sanity san = new Sanity(this);

            // Header money fields are checked first, then the arithmetic identities LoadHeader
            // produces. All of them hold right after CalculateTotal as long as no header total was
            // edited since.
            san.CheckMoney(Tx.Subtotal, "Subtotal");
            san.CheckMoney(Tx.Discount, "Discount");
            san.CheckMoney(Tx.Taxes, "Taxes");
            san.CheckMoney(Tx.EcoFee, "EcoFee");
            san.CheckMoney(Tx.Total, "Total");
            san.CheckMoney(Tx.Profit, "Profit");
            san.CheckMoney(Tx.Profit, "Profit");
            san.CheckMoney(Tx.AdminFee, "AdminFee");
            san.CheckMoney(Tx.Cost, "Cost");

            san.CheckMoney(Tx.SubtotalBeforeDiscount, "SubtotalBeforeDiscount");

            // These four identities repeat the formulas in LoadHeader and CalcMarginTo4 exactly,
            // so any change there must be matched here.
            san.Check(() => Tx.Total == Tx.Subtotal + Tx.Taxes + Tx.EcoFee);
            san.Check(() => Tx.Profit == Tx.Subtotal - Tx.Cost);
            san.Check(() => Tx.Margin == CalcMarginTo4(Tx.Profit, Tx.Subtotal));
            san.Check(() => Tx.AdminFee == (Tx.Cost * Tx.AdminFeeRatio).MoneyRound());

            // Check Details

            san.Check(() => Tx.Subtotal ==
                Details.Sum(d => d.Amount)
                    - Details.Sum(d => d.RevisionDiscountPortion)
                    - Details.Sum(d => d.SectionDiscountPortion));

            // The header Total is compared with the sum of line amounts less portions, plus eco
            // fees, line taxes and eco fee taxes, less TransactionDiscount.
            san.Check(() => Tx.Total ==
                Details.Sum(d => d.Amount)
                    - Details.Sum(d => d.RevisionDiscountPortion)
                    - Details.Sum(d => d.SectionDiscountPortion) +
                DetailEcoFees.Sum(e => e.Amount) +
                DetailTaxes.Sum(t => t.Amount) +
                DetailEcoFeeTaxes.Sum(t => t.Amount) - Tx.TransactionDiscount);

            // Header cost must equal the sum of line costs computed by CalculateDetailTotal.
            san.Check(() => Tx.Cost == Details.Sum(d => d.Cost));

            foreach(var detail in Details) {
                san.CheckMoney(detail.Cost, "eTxDetail.Cost");
                san.CheckMoney(detail.UnitCost, "eTxDetail.UnitCost");
                san.CheckMoney(detail.UnitPriceAfterDiscount, "eTxDetail.UnitPriceAfterDiscount");
                san.CheckMoney(detail.UnitPrice, "eTxDetail.UnitPrice");
                san.CheckMoney(detail.UnitDiscount, "eTxDetail.UnitDiscount");
                san.CheckMoney(detail.Amount, "eTxDetail.Amount");
                san.CheckMoney(detail.RevisionDiscountPortion, "eTxDetail.RevisionDiscountPortion");
                san.CheckMoney(detail.SectionDiscountPortion, "eTxDetail.SectionDiscountPortion");

                // Each line is checked against the derivations in CalculateDetailTotal, using the
                // already-rounded unit values.
                san.Check(() => detail.Cost == detail.UnitCost * detail.Qty);       // cost is high precision, so round 2
                san.Check(() => detail.UnitPriceAfterDiscount == detail.UnitPrice - detail.UnitDiscount);
                san.Check(() => detail.Discount == detail.UnitDiscount * detail.Qty);  // same with cost
                san.Check(() => detail.Amount == detail.UnitPriceAfterDiscount * detail.Qty);
            }

            // Section checks compare the roll-up from BackCalculateSections with the section's own
            // lines, matched by TxSectionID.
            foreach(var section in Sections) {
                san.CheckMoney(section.SubTotal, "eTxSection.SubTotal");
                san.CheckMoney(section.Taxes, "eTxSection.Taxes");
                san.CheckMoney(section.Total, "eTxSection.Total");
                san.CheckMoney(section.Discount, "eTxSection.Discount");
                san.CheckMoney(section.EcoFees, "eTxSection.EcoFees");
                san.CheckMoney(section.Cost, "eTxSection.Cost");
                san.CheckMoney(section.SectionDiscount, "eTxSection.SectionDiscount");

                var sectionDetails = Details.Where(d => d.TxSectionID == section.TxSectionID);

                // Don't worry about section taxes and ecofees because they are backcalculated.
                // They might not necessarily be precise.

                san.Check(() => section.SubTotal ==
                    section.SubTotalBeforeDiscount - section.Discount - section.SectionDiscount -
                        sectionDetails.Sum(d => d.RevisionDiscountPortion));
                san.Check(() => section.Total == section.Taxes + section.SubTotal);
                // Only revision 0 amounts, less their discount portions, are summed for the section
                // subtotal.
                san.Check(() => sectionDetails.Sum(d => d.Revision == 0 ? d.Amount - d.RevisionDiscountPortion - d.SectionDiscountPortion : 0m) == section.SubTotal);
                san.Check(() => sectionDetails.Sum(d => d.Cost) == section.Cost);
                san.Check(() => sectionDetails.Sum(d => d.Discount) == section.Discount);
            }
        }
    }
}
