/*
 * Runs a filtered work-order search against the database and merges the matching rows into an
 * observable result list. Callers set SearchText, an optional store restriction and the Settings
 * filters, then call Query or QueryWithoutSearchTextCondition. Both paths go through one private
 * method, which collects SQL condition fragments and joins them into a single WHERE clause. It
 * then reads up to 1000 rows, highest WorkOrderID first, and hands them to a merge helper keyed on
 * WorkOrderID.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    public class WorkOrderSearcher
    {
        public Access Access { get; }
        public string SearchText { get; set; } = "";
        /// <summary>
        /// The default of -1 means no store filter: only values above zero add a StoreID condition,
        /// so zero and negative values are treated alike.
        /// </summary>
        public int StoreIDSearchRestriction { get; set; } = -1;
        public WorkOrderSearcherSettings Settings { get; } = new WorkOrderSearcherSettings();
        /// <summary>
        /// Get-only and created once, so every query updates this same instance rather than
        /// replacing it.
        /// </summary>
        public ObservableCollection<vWorkOrder> Results { get; } = new ObservableCollection<vWorkOrder>();
        public WorkOrderSearcher(Access access)
        {
            this.Access = access ?? throw new ArgumentNullException(nameof(access));
        }
        /// <summary>
        /// Recomputed on every read, so it always reflects the current SearchText.
        /// </summary>
        public string[] SplitSearchText => StringTools.SplitBySpaceAllowingQuotes(SearchText);
        public async Task Query()
        {
            await QueryImpl(true);
        }
        /// <summary>
        /// Same search, but the text condition is left out even when SearchText is set; the store
        /// and Settings filters still apply.
        /// </summary>
        public async Task QueryWithoutSearchTextCondition()
        {
            await QueryImpl(false);
        }
        private async Task QueryImpl(bool includeSearchText)
        {
            var predicates = new List<string>();
            if (StoreIDSearchRestriction > 0) { predicates.Add($"[eWorkOrder].[StoreID] = {StoreIDSearchRestriction}"); }
            // A blank or whitespace-only SearchText adds no text condition, even when
            // includeSearchText is true.
            if (includeSearchText && !string.IsNullOrWhiteSpace(SearchText))
            {
                predicates.Add(Settings.IncludedProperties.CreateSqlPredicate());
            }
            predicates.Add(Settings.CreateWorkOrderStatusesSqlPredicate());
            predicates.Add(Settings.CreateWorkOrderSeveritiesSqlPredicate());
            predicates.Add(Settings.CreateWorkOrderLineStatusesSqlPredicate());
            predicates.Add(Settings.CreateWorkOrderLineProgressStatusesSqlPredicate());
            predicates.Add(Settings.CreateWorkOrderManagerReviewRequestedSqlPredicate());
            predicates.Add(Settings.CreateWorkOrderRunnableSqlPredicate());
            predicates.Add(Settings.CreateWorkOrderPassToHardwareSqlPredicate());
            predicates.Add(Settings.CreateWorkOrderFromInfinitySqlPredicate());
            // Settings fragments can be blank; removing them keeps empty "()" terms out of the
            // joined clause.
            predicates.RemoveIf(string.IsNullOrWhiteSpace);
            // The remaining fragments are each wrapped in parentheses and joined with AND, so any
            // OR inside one fragment stays grouped. For example, a store restriction of 12 yields
            // "([eWorkOrder].[StoreID] = 12)". The inner query takes DISTINCT IDs because the
            // line, tag, remark and team joins can return several rows per work order. The outer
            // query joins each ID back to eWorkOrder once and adds SiteID and AccountNumber. The
            // search text is passed in four forms: as typed, wrapped in "%" wildcards, as an
            // integer ID ("1234" gives 1234, "abc" gives -1), and as a contains condition built
            // from the split words.
            IEnumerable<vWorkOrder> dbresult =
                await Access.ReadBase<vWorkOrder>
                  ("WITH [workOrderIds] AS (\r\n"
                 + "                     SELECT DISTINCT [eWorkOrder].[WorkOrderID]\r\n"
                 + "                     FROM [eWorkOrder]\r\n"
                 + "                     LEFT OUTER JOIN [eWorkOrderLine]\r\n"
                 + "                       ON [eWorkOrder].[WorkOrderID] = [eWorkOrderLine].[WorkOrderID]\r\n"
                 + "                     LEFT OUTER JOIN [eWorkOrderTag]\r\n"
                 + "                       ON [eWorkOrder].[WorkOrderID] = [eWorkOrderTag].[WorkOrderID]\r\n"
                 + "                     LEFT OUTER JOIN [eJob]\r\n"
                 + "                       ON [eJob].[JobID] = [eWorkOrder].[JobID]\r\n"
                 + "                     LEFT OUTER JOIN [eStore]\r\n"
                 + "                       ON [eWorkOrder].[StoreID] = [eStore].[StoreID]\r\n"
                 + "                     LEFT OUTER JOIN [eCustomer]\r\n"
                 + "                       ON [eStore].[CustomerID] = [eCustomer].[CustomerID]\r\n"
                 + "                     LEFT OUTER JOIN [eMajorAccount]\r\n"
                 + "                       ON [eCustomer].[MajorAccountID] = [eMajorAccount].[MajorAccountID]\r\n"
                 + "                     LEFT OUTER JOIN [eWorkOrderRemark]\r\n"
                 + "                       ON [eWorkOrder].[WorkOrderID] = [eWorkOrderRemark].[WorkOrderID]\r\n"
                 + "                     LEFT OUTER JOIN [eContractItem]\r\n"
                 + "                       ON [eWorkOrderLine].[ContractItemID] = [eContractItem].[ContractItemID]\r\n"
                 + "                     LEFT OUTER JOIN [eItem]\r\n"
                 + "                       ON [eWorkOrderLine].[ItemID] = [eItem].[ItemID]\r\n"
                 + "                     LEFT OUTER JOIN [vTechnician]\r\n"
                 + "                       ON [eWorkOrderLine].[TechnicianID] = [vTechnician].[UserID]\r\n"
                 + "                     LEFT OUTER JOIN [eTeamMember]\r\n"
                 + "                       ON [eTeamMember].[UserID] = [vTechnician].[UserID]\r\n"
                 + "                     LEFT OUTER JOIN [eTeam]\r\n"
                 + "                       ON [eTeam].[TeamID] = [eTeamMember].[TeamID]\r\n"
                 + "                     WHERE " + string.Join(" AND ", predicates.Select(p => $"({p})")) + "\r\n"
                 + "                   )\r\n"
                 + "                   SELECT TOP 1000 \r\n"
                 + "                     [eWorkOrder].*\r\n"
                 + "                   , [vCustomerStore].[SiteID]\r\n"
                 + "                   , [vCustomerStore].[AccountNumber]\r\n"
                 + "                   FROM [eWorkOrder] \r\n"
                 + "                   JOIN [workOrderIds]\r\n"
                 + "                     ON [eWorkOrder].[WorkOrderID] = [workOrderIds].[WorkOrderID]\r\n"
                 + "                   LEFT OUTER JOIN [vCustomerStore]\r\n"
                 + "                     ON [eWorkOrder].[StoreID] = [vCustomerStore].[StoreID]\r\n"
                 + "                   ORDER BY [eWorkOrder].[WorkOrderID] DESC",
                   SearchText,
                   "%" + SearchText + "%",
                   int.TryParse(SearchText, NumberStyles.Number, CultureInfo.InvariantCulture, out int workOrderID) ? workOrderID : -1,
                   SqlTools.MakeConjunctiveContainsPredicate(SplitSearchText)
                  );
            // WorkOrderID is named as the key property, so rows in Results are matched to the new
            // results by that ID.
            MinimalChangeApplier<vWorkOrder>.ApplyWith(Results, dbresult, new[] { nameof(vWorkOrder.WorkOrderID) });
        }
    }
}
