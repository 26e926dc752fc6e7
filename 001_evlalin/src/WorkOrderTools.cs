/*
 * Static helpers over an Access data object and WorkOrder instances. The query methods check their
 * arguments, then pass SQL text with {n} placeholders and matching values to Access.Read or
 * ReadBase. The parsing helper maps loosely written work order type text onto WorkOrderType. The
 * page request helper reads the current user's open requests and acknowledges each one through the
 * work order. IsSystemRemark classifies remarks by user id and name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using evlalin;

namespace evlalin
{
    public static class WorkOrderTools
    {
        #region Queries

        /// <summary>
        /// A queue is returned when its Visibility equals Global or when the current user is listed
        /// in eWorkOrderQueueUser. The LEFT OUTER JOIN keeps queues that have no user rows, so
        /// global queues still match. DISTINCT collapses the repeated rows that several users on
        /// one queue would produce.
        /// </summary>
        public static async Task<IEnumerable<vWorkOrderQueue>> GetAllVisibleQueueViews(Access access)
        {
            if (access == null) { throw new ArgumentNullException(nameof(access)); }

            return await access.ReadBase<vWorkOrderQueue>(
                @"WITH [Ids] AS (
                    SELECT DISTINCT [eWorkOrderQueue].[WorkOrderQueueID]
                    FROM [eWorkOrderQueue]
                    LEFT OUTER JOIN [eWorkOrderQueueUser]
                      ON [eWorkOrderQueue].[WorkOrderQueueID] = [eWorkOrderQueueUser].[WorkOrderQueueID]
                    WHERE [eWorkOrderQueue].[Visibility] = {0}
                       OR [eWorkOrderQueueUser].[UserID] = {1}
                 )
                 SELECT [vWorkOrderQueue].*
                 FROM [vWorkOrderQueue]
                 JOIN [Ids] 
                 ON [vWorkOrderQueue].[WorkOrderQueueID] = [Ids].[WorkOrderQueueID]",
                WorkOrderQueueVisibility.Global, access.UserId);
        }

        #endregion

        #region Miscellaneous

        /// <summary>
        /// Blank input returns false with Uncategorized. Otherwise an exact Enum.TryParse is tried
        /// first, then a match on the letters only, in upper case. For example, "Cash &amp; Charge"
        /// reduces to "CASHCHARGE" and gives CashAndCharge, and "P.M." reduces to "PM" and gives
        /// PreventativeMaintenence.
        /// </summary>
        public static bool TryParseWorkOrderTypeLeniently(string str, out WorkOrderType result)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                result = WorkOrderType.Uncategorized;
                return false;
            }
            if (Enum.TryParse(str, out result))
            {
                return true;
            }

            // Removing non-letters makes spacing, punctuation and digits irrelevant, so
            // "Install-2" and "install" both become "INSTALL".
            switch (StringTools.Only(str, char.IsLetter).ToUpperInvariant())
            {
                case "UNCATEGORIZED":
                case "UNCATEGORISED":
                case "UNCAT":
                case "NOCATEGORY":
                case "UNKNOWN":
                // Non-blank text with no letters, such as "--", reduces to an empty string and
                // returns true with Uncategorized. This differs from blank input, which returns
                // false.
                case "":
                    result = WorkOrderType.Uncategorized;
                    return true;
                case "CASHANDCHARGE":
                case "CASHCHARGE":
                    result = WorkOrderType.CashAndCharge;
                    return true;
                case "CASHCHARGEFLM":
                case "CASHANDCHARGEFLM":
                case "CASHCHARGEFIRSTLINE":
                case "CASHCHARGEFIRSTLINEMAINTENENCE":
                case "CASHANDCHARGEFIRSTLINE":
                case "CASHANDCHARGEFIRSTLINEMAINTENENCE":
                    result = WorkOrderType.CashAndChargeFirstLineMaintenence;
                    return true;
                case "DEINSTALLATION":
                case "DEINSTALL":
                case "DEINSTAL":
                case "DEIN":
                    result = WorkOrderType.DeInstallation;
                    return true;
                case "FIRSTLI":
                case "FIRSTLN":
                case "FLMREPA":
                case "FIRSTLINE":
                case "FLMREPAIR":
                case "FIRSTLIN":
                case "FIRSTLINEMAINTENENCE":
                case "FLM":
                case "FLMREP":
                    result = WorkOrderType.FirstLineMaintenence;
                    return true;
                case "INSTALL":
                case "INSTALLA":
                case "INST":
                case "INSTAL":
                case "INSTALLATION":
                case "IN":
                    result = WorkOrderType.Installation;
                    return true;
                case "MAINT":
                case "MAINTEN":
                case "MAINTENA":
                case "REPAIR":
                case "MAINTENENCE":
                case "FIELDREPAIR":
                    result = WorkOrderType.Maintenence;
                    return true;
                case "PREDICTIVE":
                case "PREDICT":
                case "PREDICTI":
                    result = WorkOrderType.Predictive;
                    return true;
                case "PREVENTIVE":
                case "PREVENTI":
                case "PMCU":
                case "PREVENTATIVE":
                case "PM":
                case "PREVENTATIVEMAINTENENCE":
                case "PREVENTIVEMAINTENANCE":
                    result = WorkOrderType.PreventativeMaintenence;
                    return true;
                case "RETRO":
                case "RETROFIT":
                    result = WorkOrderType.Retrofit;
                    return true;
                // Text that is not recognised also yields Uncategorized but returns false, so
                // callers can tell a real match from a fallback.
                default:
                    result = WorkOrderType.Uncategorized;
                    return false;
            }
        }

        /// <summary>
        /// Finds the lines assigned to the technician that are Dispatched or Arrived, ordered by
        /// work order and then line number. A technician id of zero or less is rejected.
        /// </summary>
        public static async Task<IEnumerable<eWorkOrderLine>> GetDispatchConflicts(Access access, int technicianId, bool outOfScopeOnly)
        {
            if (access == null) { throw new ArgumentNullException(nameof(access)); }
            if (technicianId <= 0) { throw new ArgumentException($"`{nameof(technicianId)}' cannot be null.", nameof(technicianId)); }

            string scopeSql;
            if (outOfScopeOnly)
            {
                // When only out-of-scope lines are wanted, the warranty and contract values are
                // written into the SQL text as a literal list, not as placeholders. This excludes
                // lines covered by warranty or contract.
                scopeSql = $" [ScopeApplicability] NOT IN {(new[]{ContractScopeApplicability.OnWarranty, ContractScopeApplicability.OnContract}).AsSqlArray()}";
            }
            else
            {
                scopeSql = null;
            }

            // The arguments are the column list, the WHERE text, the ORDER BY text, then the
            // values for {0} to {2}. The scope clause is appended with AND only when it was built.
            return await access.Read<eWorkOrderLine>(@"*",
                @"[TechnicianID] = {0}
                  AND [ProgressStatus] IN ({1}, {2}) " + (string.IsNullOrWhiteSpace(scopeSql) ? "" : " AND " + scopeSql),
                @"[WorkOrderID], [LineNumber]",
                technicianId, WorkOrderLineProgressStatus.Dispatched, WorkOrderLineProgressStatus.Arrived);
        }

        #endregion

        #region PageRequests

        /// <summary>
        /// Reads the requests on this work order addressed to the current user that are Pending or
        /// Sent, ordered by entry time. It acknowledges them one after another by GUID and returns
        /// whether there were any. If an acknowledgement throws, the earlier ones stay
        /// acknowledged.
        /// </summary>
        public static async Task<bool> AcceptAllPageRequestsForSelf(WorkOrder workOrder)
        {
            if (workOrder == null) { throw new ArgumentNullException(nameof(workOrder)); }

            var requests = await workOrder.Access.Read<eWorkOrderPageRequest>("*",
                @"[WorkOrderID] = {0} 
                  AND [ReceiverID] = {1} 
                  AND [Status] IN ({2}, {3})",
                "[EntryTime]",
                workOrder.WorkOrderId, workOrder.Access.UserId,
               WorkOrderPageRequestStatus.Pending, WorkOrderPageRequestStatus.Sent);

            foreach (var request in requests)
            {
                await workOrder.AcknowledgePage(request.GUID);
            }
            return requests.Count > 0;
        }

        #endregion

        #region WorkOrderRemarks

        /// <summary>
        /// Given a <see cref="eWorkOrderRemark"/>, indicates if the remark is made by the system (true) or user (false).
        /// </summary>
        public static bool IsSystemRemark(eWorkOrderRemark remark)
            => remark.UserID <= 0 && (
                string.Equals(remark.UserName, "System", StringComparison.OrdinalIgnoreCase)
                || string.Equals(remark.UserName, "AUTO", StringComparison.OrdinalIgnoreCase)
                );

        #endregion

    }
}
