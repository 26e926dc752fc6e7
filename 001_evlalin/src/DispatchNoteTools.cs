/*
 * Finds the active dispatch notes whose conditions match one store, by handing a single SQL query
 * to the Access reader and returning the rows sorted by OrderPriority. A note's conditions form an
 * OR of clauses, and each clause is an AND of terms. A term compares one store property with Equal
 * or NotEqual against an integer or string value. The property can be the store, customer, account
 * or charge account number, city, province, country, software, software group, territory,
 * territory group or major account. A note with no conditions at all applies to every store. Rows
 * are also filtered by the requested visibility, where All on either side matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace evlalin
{
    /// <summary>
    /// Collection of tools for dealing with dispatch notes
    /// </summary>
    public static class DispatchNoteTools
    {
        /// <summary>
        /// Select the active dispatch notes that can apply to the specified store
        /// ordered by priority
        /// </summary>
        /// <param name="access">Database reader and writer</param>
        /// <param name="storeId">The store for which we want the dispatch notes</param>
        /// <param name="visibility">Limit the query to this visibility</param>
        /// <returns>Dispatch notes</returns>
        public static async Task<IEnumerable<vDispatchNote>> GetDispatchNotesForStore(
            Access access, int storeId, DispatchNoteVisibility visibility)
        {
            // A null Access is rejected at once, since the query can only be run through it.
            if (access == null)
                throw new ArgumentNullException(nameof(access));
            // Zero or negative ids are refused before the query is built, because the id is placed
            // into the WHERE of the Data CTE. A positive id that matches no store is not rejected
            // here.
            if (storeId <= 0)
                throw new ArgumentException("`storeId' must be positive.",
                    nameof(storeId));
            // Data holds one row for each mix of the store's software, software group and
            // territory group, since the left joins can fan out. MultiTerm scores every condition
            // against every such row. It gives 0 for an unknown Property or Comparison, and for
            // NULL columns. Term takes the MAX, so a term holds if any row satisfies it: a store
            // with software 5 and 8 meets 'Software Equal 8'. FirstTerm keeps one row per clause,
            // the one with the highest TermNumber. Clause then uses ALL to check that every term
            // of that clause is 1.
            string sql = @"
                WITH [Data] AS (
                  SELECT [vCustomerStore].[StoreID]
                       , [vCustomerStore].[CustomerID]
                       , [vCustomerStore].[AccountNumber]
                       , [vCustomerStore].[ChargeAccountNumber]
                       , [vCustomerStore].[City]
                       , [vCustomerStore].[Province]
                       , [vCustomerStore].[Country]
                       , [eStoreSoftware].[SoftwareID]
                       , [eSoftwareGroupDetail].[SoftwareGroupID]
                       , [vCustomerStore].[TerritoryID]
                       , [eTerritoryGroupDetail].[TerritoryGroupID]
                       , [vCustomerStore].[MajorAccountID]
                  FROM [vCustomerStore]
                  LEFT JOIN [eStoreSoftware]
                    ON [vCustomerStore].[StoreID] = [eStoreSoftware].[StoreID]
                  LEFT JOIN [eSoftwareGroupDetail]
                    ON [eStoreSoftware].[SoftwareID] = [eSoftwareGroupDetail].[SoftwareID]
                  LEFT JOIN [eTerritoryGroupDetail]
                    ON [vCustomerStore].[TerritoryID] = [eTerritoryGroupDetail].[TerritoryID]
                  WHERE [vCustomerStore].[StoreID] = {2}
                ),   [MultiTerm] AS (
                  SELECT [c].[DispatchNoteID]
                       , [c].[ClauseNumber]
                       , [c].[TermNumber]
                       , CASE [Property]
                           WHEN 'Store' THEN CASE
                             WHEN [c].[Comparison] = 'Equal' AND [c].[IntegerValue] = [d].[StoreID]
                               OR [c].[Comparison] = 'NotEqual' AND [c].[IntegerValue] <> [d].[StoreID]
                               THEN 1
                               ELSE 0
                             END
                           WHEN 'Customer' THEN CASE
                             WHEN [c].[Comparison] = 'Equal' AND [c].[IntegerValue] = [d].[CustomerID]
                               OR [c].[Comparison] = 'NotEqual' AND [c].[IntegerValue] <> [d].[CustomerID]
                               THEN 1
                               ELSE 0
                             END
                           WHEN 'AccountNumber' THEN CASE
                             WHEN [c].[Comparison] = 'Equal' AND [c].[StringValue] = [d].[AccountNumber]
                               OR [c].[Comparison] = 'NotEqual' AND [c].[StringValue] <> [d].[AccountNumber]
                               THEN 1
                               ELSE 0
                             END
                           WHEN 'ChargeAccountNumber' THEN CASE
                             WHEN [c].[Comparison] = 'Equal' AND [c].[StringValue] = [d].[ChargeAccountNumber]
                               OR [c].[Comparison] = 'NotEqual' AND [c].[StringValue] <> [d].[ChargeAccountNumber]
                               THEN 1
                               ELSE 0
                             END
                           WHEN 'City' THEN CASE
                             WHEN [c].[Comparison] = 'Equal' AND [c].[StringValue] = [d].[City]
                               OR [c].[Comparison] = 'NotEqual' AND [c].[StringValue] <> [d].[City]
                               THEN 1
                               ELSE 0
                             END
                           WHEN 'Province' THEN CASE
                             WHEN [c].[Comparison] = 'Equal' AND [c].[StringValue] = [d].[Province]
                               OR [c].[Comparison] = 'NotEqual' AND [c].[StringValue] <> [d].[Province]
                               THEN 1
                               ELSE 0
                             END
                           WHEN 'Country' THEN CASE
                             WHEN [c].[Comparison] = 'Equal' AND [c].[StringValue] = [d].[Country]
                               OR [c].[Comparison] = 'NotEqual' AND [c].[StringValue] <> [d].[Country]
                               THEN 1
                               ELSE 0
                             END
                           WHEN 'Software' THEN CASE
                             WHEN [c].[Comparison] = 'Equal' AND [c].[IntegerValue] = [d].[SoftwareID]
                               OR [c].[Comparison] = 'NotEqual' AND [c].[IntegerValue] <> [d].[SoftwareID]
                               THEN 1
                               ELSE 0
                             END
                           WHEN 'SoftwareGroup' THEN CASE
                             WHEN [c].[Comparison] = 'Equal' AND [c].[IntegerValue] = [d].[SoftwareGroupID]
                               OR [c].[Comparison] = 'NotEqual' AND [c].[IntegerValue] <> [d].[SoftwareGroupID]
                               THEN 1
                               ELSE 0
                             END
                           WHEN 'Territory' THEN CASE
                             WHEN [c].[Comparison] = 'Equal' AND [c].[IntegerValue] = [d].[TerritoryID]
                               OR [c].[Comparison] = 'NotEqual' AND [c].[IntegerValue] <> [d].[TerritoryID]
                               THEN 1
                               ELSE 0
                             END
                           WHEN 'TerritoryGroup' THEN CASE
                             WHEN [c].[Comparison] = 'Equal' AND [c].[IntegerValue] = [d].[TerritoryGroupID]
                               OR [c].[Comparison] = 'NotEqual' AND [c].[IntegerValue] <> [d].[TerritoryGroupID]
                               THEN 1
                               ELSE 0
                             END
                           WHEN 'MajorAccount' THEN CASE
                             WHEN [c].[Comparison] = 'Equal' AND [c].[IntegerValue] = [d].[MajorAccountID]
                               OR [c].[Comparison] = 'NotEqual' AND [c].[IntegerValue] <> [d].[MajorAccountID]
                               THEN 1
                               ELSE 0
                             END
                           ELSE 0
                         END [TruthValue]
                  FROM [Data] [d]
                     , [eDispatchNoteCondition] [c]
                ),   [Term] AS (
                  SELECT [DispatchNoteID]
                       , [ClauseNumber]
                       , [TermNumber]
                       , MAX([TruthValue]) [TruthValue]
                  FROM [MultiTerm]
                  GROUP BY [DispatchNoteID]
                         , [ClauseNumber]
                         , [TermNumber]
                ),   [FirstTerm] AS (
                  SELECT [A].*
                  FROM [Term] [A]
                  LEFT OUTER JOIN [Term] [B]
                    ON [A].[DispatchNoteID] = [B].[DispatchNoteID]
                   AND [A].[ClauseNumber] = [B].[ClauseNumber]
                   AND [A].[TermNumber] < [B].[TermNumber]
                  WHERE [B].[DispatchNoteID]  IS NULL
                ),   [Clause] AS (
                  SELECT [FirstTerm].[DispatchNoteID]
                       , [FirstTerm].[ClauseNumber]
                       , CASE
                           WHEN 1 = ALL (SELECT [TruthValue]
                                         FROM [Term]
                                         WHERE [Term].[DispatchNoteID] = [FirstTerm].[DispatchNoteID]
                                           AND [Term].[ClauseNumber] = [FirstTerm].[ClauseNumber])
                           THEN 1
                           ELSE 0
                         END [TruthValue]
                  FROM [FirstTerm]
                )
                SELECT [vDispatchNote].*
                FROM [vDispatchNote]
                WHERE [Status] = {0}
                  AND (
                     1 = ANY (SELECT [TruthValue] FROM [Clause] WHERE [Clause].[DispatchNoteID] = [vDispatchNote].[DispatchNoteID])
                  OR NOT EXISTS (SELECT * FROM [eDispatchNoteCondition] WHERE [eDispatchNoteCondition].[DispatchNoteID] = [vDispatchNote].[DispatchNoteID])
                      )
                  AND ([Visibility] = {3} OR {1} IN ({3}, [Visibility]))
                ORDER BY [vDispatchNote].[OrderPriority]";
            // The four values fill {0} to {3} in order: the Active status, the All visibility, the
            // store id and the requested visibility. Reordering them changes what the query means.
            // In the final filter, a note passes when any of its clauses is true or it has no rows
            // in eDispatchNoteCondition. For visibility, a note matches if its Visibility equals
            // the requested one, or if either the request or the note is All. If storeId names no
            // store, Data is empty, so only notes without conditions come back.
            return await access.ReadBase<vDispatchNote>(sql,
                DispatchNoteStatus.Active, DispatchNoteVisibility.All, storeId, visibility);
        }
    }
}
