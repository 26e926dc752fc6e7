/*
 * Finds closed work orders that are due for billing, either for one billing group or for no group,
 * using raw SQL run through Access.ReadBase. Both queries match closed work orders against
 * eBillingGroupTarget rows across nine target types. The group query then keeps, for each order,
 * only the match with the highest type priority and the lowest group id, while the outside query
 * keeps orders that match no target at all. Public wrappers fix the row type to eWorkOrder or
 * vWorkOrder, and results are limited to orders closed longer ago than a delay.
 */
namespace evlalin
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;


    public static class BillingGroupTools
    {
        /// <summary>
        /// Entity-row variant of the outside-all-groups search. The returned task faults with
        /// ArgumentNullException when access is null.
        /// </summary>
        public static async Task<IEnumerable<eWorkOrder>> GetHeadersOutsideAllGroups(Access access)
        {
            return await BillingGroupTools.GetHeadersOutsideAllGroupsImpl<eWorkOrder>(access);
        }


        /// <summary>
        /// Same search, but rows are read from vWorkOrder, because the implementation splices the
        /// type's name into the FROM clause.
        /// </summary>
        public static async Task<IEnumerable<vWorkOrder>> GetViewHeadersOutsideAllGroups(Access access)
        {
            return await BillingGroupTools.GetHeadersOutsideAllGroupsImpl<vWorkOrder>(access);
        }


        /// <summary>
        /// T's simple type name is pasted into the final FROM clause. T must therefore name a table
        /// or view with WorkOrderID and ClosedTime columns whose rows ReadBase can map to T. Rows
        /// are returned only when ClosedTime plus 72 hours is earlier than DateTime.UtcNow: an
        /// order closed at 09:00 Monday first appears after 09:00 Thursday. The test is strict, so
        /// exactly 72 hours is not yet enough.
        /// </summary>
        public static async Task<IEnumerable<T>> GetHeadersOutsideAllGroupsImpl<T>(Access access) 
        {
            // Checked before any SQL runs; because the method is async, the exception arrives on
            // the returned task.
            if (access == null)
            {
                throw new ArgumentNullException(nameof(access));
            }

            // Wo left-joins store and customer. When an order's store or customer row is missing,
            // its customer columns are null, and null never passes the equality or LIKE tests, so
            // such an order can match only Country, CountryAndProvince or Store targets.
            // CountryAndProvince accepts both "Province, Country" and "Province,Country". Prefix
            // types escape backslash first, then underscore and percent, then append %: target
            // 12_3 becomes 12\_3% and matches 12_345 but not 12A345. Escaping backslash first
            // keeps the added escapes from being doubled.
            var result = await access.ReadBase<T>(@"WITH [Target] AS (
                  SELECT *
                  FROM [eBillingGroupTarget]
                )
                , [Wo] AS (
                  SELECT [eWorkOrder].*
                       , [eCustomer].[CustomerID]
                       , [eCustomer].[AccountNumber]
                       , [eCustomer].[ChargeAccountNumber]
                       , [eCustomer].[MajorAccountID]
                  FROM [eWorkOrder]
                  LEFT OUTER JOIN [eStore]
                    ON [eWorkOrder].[StoreID] = [eStore].[StoreID]
                  LEFT OUTER JOIN [eCustomer]
                    ON [eStore].[CustomerID] = [eCustomer].[CustomerID]
                  WHERE [eWorkOrder].[Status] = 'Closed'
                )
                , [IdsForCountry] AS (
                  SELECT [WorkOrderID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'Country'
                   AND [Wo].[Country] = [Target].[TextValue]
                )
                , [IdsForCountryAndProvince] AS (
                  SELECT [WorkOrderID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'CountryAndProvince'
                   AND (CONCAT([Wo].[Province], ', ', [Wo].[Country]) = [Target].[TextValue]
                     OR CONCAT([Wo].[Province], ',', [Wo].[Country]) = [Target].[TextValue]
                       )
                )
                , [IdsForMajorAccount] AS (
                  SELECT [WorkOrderID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'MajorAccount'
                   AND [Wo].[MajorAccountID] = [Target].[IntegerValue]
                )
                , [IdsForChargeAccountPrefix] AS (
                  SELECT [WorkOrderID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'ChargeAccountPrefix'
                   AND [Wo].[ChargeAccountNumber]
                       LIKE CONCAT(
                              REPLACE(
                              REPLACE(
                              REPLACE([Target].[TextValue]
                                    , '\'
                                    , '\\')
                                    , '_'
                                    , '\_')
                                    , '%'
                                    , '\%'),
                             '%'
                             )
                       ESCAPE '\'
                )
                , [IdsForChargeAccount] AS (
                  SELECT [WorkOrderID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'ChargeAccount'
                   AND [Wo].[ChargeAccountNumber] = [Target].[TextValue]
                )
                , [IdsForAccountPrefix] AS (
                  SELECT [WorkOrderID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'AccountPrefix'
                   AND [Wo].[AccountNumber]
                       LIKE CONCAT(
                              REPLACE(
                              REPLACE(
                              REPLACE([Target].[TextValue]
                                    , '\'
                                    , '\\')
                                    , '_'
                                    , '\_')
                                    , '%'
                                    , '\%'),
                             '%'
                             )
                       ESCAPE '\'
                )
                , [IdsForAccount] AS (
                  SELECT [WorkOrderID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'Account'
                   AND [Wo].[AccountNumber] = [Target].[TextValue]
                )
                , [IdsForCustomer] AS (
                  SELECT [WorkOrderID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'Customer'
                   AND [Wo].[CustomerID] = [Target].[IntegerValue]
                )
                , [IdsForStore] AS (
                  SELECT [WorkOrderID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'Store'
                   AND [Wo].[StoreID] = [Target].[IntegerValue]
                )
                , [AllIds] AS (
                  SELECT [WorkOrderID] FROM [IdsForCountry]
                  UNION
                  SELECT [WorkOrderID] FROM [IdsForCountryAndProvince]
                  UNION
                  SELECT [WorkOrderID] FROM [IdsForMajorAccount]
                  UNION
                  SELECT [WorkOrderID] FROM [IdsForChargeAccountPrefix]
                  UNION
                  SELECT [WorkOrderID] FROM [IdsForChargeAccount]
                  UNION
                  SELECT [WorkOrderID] FROM [IdsForAccountPrefix]
                  UNION
                  SELECT [WorkOrderID] FROM [IdsForAccount]
                  UNION
                  SELECT [WorkOrderID] FROM [IdsForCustomer]
                  UNION
                  SELECT [WorkOrderID] FROM [IdsForStore]
                )
                , [AllOutsideIds] AS (
                  SELECT [WorkOrderID] FROM [Wo]
                  EXCEPT
                  SELECT [WorkOrderID] FROM [AllIds]
                )
                SELECT [A].*
                FROM [" + typeof(T).Name + @"] [A]
                JOIN [AllOutsideIds]
                  ON [A].[WorkOrderID] = [AlloutsideIds].[WorkOrderID]
                WHERE DATEADD(HOUR, {0}, [A].[ClosedTime]) < {1}", 72, DateTime.UtcNow);

            // AllIds unions every match of any group and type, and AllOutsideIds subtracts it from
            // Wo with EXCEPT, which yields distinct ids. The trailing arguments 72 and
            // DateTime.UtcNow fill the {0} and {1} slots of the age filter.
            return result;
        }



        /// <summary>
        /// Entity-row variant of the per-group search. The returned task faults with
        /// ArgumentNullException when access or group is null.
        /// </summary>
        public static async Task<IEnumerable<eWorkOrder>> GetHeadersForGroup(Access access, eBillingGroup group)
        {
            return await BillingGroupTools.GetHeadersForGroupImpl<eWorkOrder>(access, group);
        }


        /// <summary>
        /// View-row variant of the per-group search, with the same argument checks as
        /// GetHeadersForGroup.
        /// </summary>
        public static async Task<IEnumerable<vWorkOrder>> GetViewHeadersForGroup(Access access, eBillingGroup group)
        {
            return await BillingGroupTools.GetHeadersForGroupImpl<vWorkOrder>(access, group);
        }


        /// <summary>
        /// Each target type carries a priority, from 1 for Country up to 9 for Store, in the order
        /// the CTEs are listed. A work order belongs to this group through a type k only if no
        /// target of any group matches it with a priority above k, and no lower-numbered group
        /// matches it at priority k. The SQL writes this as Priority &gt; k OR Priority = k AND
        /// BillingGroupID &lt; group id, and SQL Server evaluates the AND before the OR.
        /// </summary>
        private static async Task<IEnumerable<T>> GetHeadersForGroupImpl<T>(Access access, eBillingGroup group)
        {
            if (access == null)
            {
                throw new ArgumentNullException(nameof(access));
            }

            // group supplies both the id compared against every target row and the appearance
            // delay in hours.
            if(group == null)
            {
                throw new ArgumentNullException(nameof(group));
            }

            // Suppose order 40 matches group 5 through a Country target (priority 1) and group 3
            // through a Customer target (priority 8). Group 5's Country branch drops the order
            // because a priority 8 match exists, so group 5 never returns it. Group 3's Customer
            // branch keeps it unless some Store target also matches. If groups 3 and 5 instead
            // both matched through Account targets (priority 7), group 5's branch would drop the
            // order because group 3 has the lower id, and group 3 would keep it.
            var result = await access.ReadBase<T>(@"WITH [Target] AS (
                  SELECT *
                  FROM [eBillingGroupTarget]
                )
                , [Wo] AS (
                  SELECT [eWorkOrder].*
                        , [eCustomer].[CustomerID]
                        , [eCustomer].[AccountNumber]
                        , [eCustomer].[ChargeAccountNumber]
                        , [eCustomer].[MajorAccountID]
                  FROM [eWorkOrder]
                  LEFT OUTER JOIN [eStore]
                    ON [eWorkOrder].[StoreID] = [eStore].[StoreID]
                  LEFT OUTER JOIN [eCustomer]
                    ON [eStore].[CustomerID] = [eCustomer].[CustomerID]
                  WHERE [eWorkOrder].[Status] = 'Closed'
                )
                , [IdsForCountry] AS (
                  SELECT [WorkOrderID], [Target].[BillingGroupID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'Country'
                    AND [Wo].[Country] = [Target].[TextValue]
                )
                , [IdsForCountryAndProvince] AS (
                  SELECT [WorkOrderID], [Target].[BillingGroupID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'CountryAndProvince'
                    AND (CONCAT([Wo].[Province], ', ', [Wo].[Country]) = [Target].[TextValue]
                      OR CONCAT([Wo].[Province], ',', [Wo].[Country]) = [Target].[TextValue]
                        )
                )
                , [IdsForMajorAccount] AS (
                  SELECT [WorkOrderID], [Target].[BillingGroupID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'MajorAccount'
                    AND [Wo].[MajorAccountID] = [Target].[IntegerValue]
                )
                , [IdsForChargeAccountPrefix] AS (
                  SELECT [WorkOrderID], [Target].[BillingGroupID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'ChargeAccountPrefix'
                    AND [Wo].[ChargeAccountNumber]
                        LIKE CONCAT(
                              REPLACE(
                              REPLACE(
                              REPLACE([Target].[TextValue]
                                    , '\'
                                    , '\\')
                                    , '_'
                                    , '\_')
                                    , '%'
                                    , '\%'),
                              '%'
                              )
                        ESCAPE '\'
                )
                , [IdsForChargeAccount] AS (
                  SELECT [WorkOrderID], [Target].[BillingGroupID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'ChargeAccount'
                    AND [Wo].[ChargeAccountNumber] = [Target].[TextValue]
                )
                , [IdsForAccountPrefix] AS (
                  SELECT [WorkOrderID], [Target].[BillingGroupID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'AccountPrefix'
                    AND [Wo].[AccountNumber]
                        LIKE CONCAT(
                              REPLACE(
                              REPLACE(
                              REPLACE([Target].[TextValue]
                                    , '\'
                                    , '\\')
                                    , '_'
                                    , '\_')
                                    , '%'
                                    , '\%'),
                              '%'
                              )
                        ESCAPE '\'
                )
                , [IdsForAccount] AS (
                  SELECT [WorkOrderID], [Target].[BillingGroupID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'Account'
                    AND [Wo].[AccountNumber] = [Target].[TextValue]
                )
                , [IdsForCustomer] AS (
                  SELECT [WorkOrderID], [Target].[BillingGroupID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'Customer'
                    AND [Wo].[CustomerID] = [Target].[IntegerValue]
                )
                , [IdsForStore] AS (
                  SELECT [WorkOrderID], [Target].[BillingGroupID]
                  FROM [Wo]
                  JOIN [Target]
                    ON [Target].[TargetType] = 'Store'
                    AND [Wo].[StoreID] = [Target].[IntegerValue]
                )
                , [IdsByPriority] AS (
                  SELECT [WorkOrderID], [BillingGroupID], 1 AS [Priority] FROM [IdsForCountry]
                  UNION 
                  SELECT [WorkOrderID], [BillingGroupID], 2 AS [Priority] FROM [IdsForCountryAndProvince]
                  UNION 
                  SELECT [WorkOrderID], [BillingGroupID], 3 AS [Priority] FROM [IdsForMajorAccount]
                  UNION 
                  SELECT [WorkOrderID], [BillingGroupID], 4 AS [Priority] FROM [IdsForChargeAccountPrefix]
                  UNION 
                  SELECT [WorkOrderID], [BillingGroupID], 5 AS [Priority] FROM [IdsForChargeAccount]
                  UNION 
                  SELECT [WorkOrderID], [BillingGroupID], 6 AS [Priority] FROM [IdsForAccountPrefix]
                  UNION 
                  SELECT [WorkOrderID], [BillingGroupID], 7 AS [Priority] FROM [IdsForAccount]
                  UNION 
                  SELECT [WorkOrderID], [BillingGroupID], 8 AS [Priority] FROM [IdsForCustomer]
                  UNION 
                  SELECT [WorkOrderID], [BillingGroupID], 9 AS [Priority] FROM [IdsForStore]
                )
                , [AllIds] AS (
                  (SELECT [WorkOrderID] FROM [IdsForCountry] WHERE [BillingGroupID] = {0}
                   EXCEPT SELECT [WorkOrderID] FROM [IdsByPriority] WHERE [Priority] > 1 OR [Priority] = 1 AND [BillingGroupID] < {0})
                  UNION
                  (SELECT [WorkOrderID] FROM [IdsForCountryAndProvince] WHERE [BillingGroupID] = {0}
                   EXCEPT SELECT [WorkOrderID] FROM [IdsByPriority] WHERE [Priority] > 2 OR [Priority] = 2 AND [BillingGroupID] < {0})
                  UNION
                  (SELECT [WorkOrderID] FROM [IdsForMajorAccount] WHERE [BillingGroupID] = {0}
                   EXCEPT SELECT [WorkOrderID] FROM [IdsByPriority] WHERE [Priority] > 3 OR [Priority] = 3 AND [BillingGroupID] < {0}) 
                  UNION
                  (SELECT [WorkOrderID] FROM [IdsForChargeAccountPrefix] WHERE [BillingGroupID] = {0}
                   EXCEPT SELECT [WorkOrderID] FROM [IdsByPriority] WHERE [Priority] > 4 OR [Priority] = 4 AND [BillingGroupID] < {0})
                  UNION
                  (SELECT [WorkOrderID] FROM [IdsForChargeAccount] WHERE [BillingGroupID] = {0}
                   EXCEPT SELECT [WorkOrderID] FROM [IdsByPriority] WHERE [Priority] > 5 OR [Priority] = 5 AND [BillingGroupID] < {0})
                  UNION
                  (SELECT [WorkOrderID] FROM [IdsForAccountPrefix] WHERE [BillingGroupID] = {0}
                   EXCEPT SELECT [WorkOrderID] FROM [IdsByPriority] WHERE [Priority] > 6 OR [Priority] = 6 AND [BillingGroupID] < {0})
                  UNION
                  (SELECT [WorkOrderID] FROM [IdsForAccount] WHERE [BillingGroupID] = {0}
                   EXCEPT SELECT [WorkOrderID] FROM [IdsByPriority] WHERE [Priority] > 7 OR [Priority] = 7 AND [BillingGroupID] < {0})
                  UNION
                  (SELECT [WorkOrderID] FROM [IdsForCustomer] WHERE [BillingGroupID] = {0}
                   EXCEPT SELECT [WorkOrderID] FROM [IdsByPriority] WHERE [Priority] > 8 OR [Priority] = 8 AND [BillingGroupID] < {0})
                  UNION
                  (SELECT [WorkOrderID] FROM [IdsForStore] WHERE [BillingGroupID] = {0}
                   EXCEPT SELECT [WorkOrderID] FROM [IdsByPriority] WHERE [Priority] > 9 OR [Priority] = 9 AND [BillingGroupID] < {0})
                )
                SELECT [A].*
                FROM [vWorkOrder] [A]
                JOIN [AllIds]
                  ON [A].[WorkOrderID] = [AllIds].[WorkOrderID]
                WHERE DATEADD(HOUR, {1}, [A].[ClosedTime]) < {2}",
                group.BillingGroupID, group.AppearanceDelayHours, DateTime.UtcNow);

            // The highest matching priority wins and ties go to the lowest BillingGroupID, so each
            // closed work order that any target matches is returned for exactly one
            // BillingGroupID, before the age filter applies. That filter uses
            // group.AppearanceDelayHours: with a delay of 24, an order closed at 10:00 appears
            // only after 10:00 the next day, as measured against DateTime.UtcNow.
            return result;
        }
    }
}
