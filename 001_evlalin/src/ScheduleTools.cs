using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    /// <summary>
    /// Looks up on-duty schedule rows by territory, software or store, and orders them for picking
    /// a technician. Every query keeps only rows active at the chosen time: BegTime inclusive,
    /// EndTime exclusive.
    /// </summary>
    public static class ScheduleTools
    {
        /// <summary>
        ///     Returns the schedule tasks for a given territory.
        /// </summary>
        /// <param name="access">An access instance currently connected to the database.</param>
        /// <param name="territoryId">The ID of the territory in which to lookup the schedule.</param>
        /// <param name="nowOrNull">The time for which to check when determining the schedule.</param>
        /// <returns>
        ///     An asynchronous task that yields an enumeration of <see cref="vSchedule" /> instances describing each record applicable in the
        ///     territory.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="access" /> is <see langword="null" />.</exception>
        public static async Task<IEnumerable<vSchedule>> GetScheduleRecordsForTerritory(Access access, int territoryId, ScheduleLevel scheduleLevel = null, DateTime? nowOrNull = null)
        {
            if (access == null) throw new ArgumentNullException(nameof(access));
            // A lifted comparison with a null nowOrNull is false on both sides, so null passes and
            // is later replaced by DateTime.UtcNow.
            if (nowOrNull < SqlTools.DateTimeMin || nowOrNull > SqlTools.DateTimeMax) throw new ArgumentException($"`{nameof(nowOrNull)}' must be either null, or must fall within the range [{SqlTools.DateTimeMin:r},{SqlTools.DateTimeMax:r}].", nameof(nowOrNull));
            // Each clause is wrapped in parentheses before the AND join, so the OR inside the
            // target clause cannot bind to the time or level clause.
            var where = new List<string>();
            where.Add($@"[TargetType] = '{ScheduleTargetType.Territory}' AND [TerritoryID] = {{0}}
               OR [TargetType] = '{ScheduleTargetType.TerritoryGroup}' AND EXISTS (
                    SELECT * FROM [eTerritoryGroup]
                    JOIN [eTerritoryGroupDetail] 
                    ON [eTerritoryGroup].[TerritoryGroupID] = [eTerritoryGroupDetail].[TerritoryGroupID]
                    WHERE [eTerritoryGroupDetail].[TerritoryID] = {{0}}
                      AND [eTerritoryGroup].[TerritoryGroupID] = [vSchedule].[TerritoryGroupID]
                    )");
            where.Add("[BegTime] <= {1} AND {1} < [EndTime]");
            // Placeholder {2} is only referenced when a level is given; without it the query
            // returns rows of every level.
            if (scheduleLevel != null)
                where.Add("[Level] = {2}");
            // The doubled braces in the interpolated string leave {0}, {1} and {2} as positional
            // parameters, filled in order by the arguments after the sort clause.
            return await access.Read<vSchedule>("*",
                                                String.Join(" AND ", where.Select(p => $"({p})")),
                                                "[Level], [BegTime], [EndTime], [UserID]",
                                                territoryId,
                                                nowOrNull ?? DateTime.UtcNow,
                                                (int)scheduleLevel);
        }

        /// <summary>
        ///     Returns the schedule tasks for a given sofware.
        /// </summary>
        /// <param name="access">An access instance currently connected to the database.</param>
        /// <param name="softwareId">The ID of the software in which to lookup the schedule.</param>
        /// <param name="nowOrNull">The time for which to check when determining the schedule.</param>
        /// <returns>
        ///     An asynchronous task that yields an enumeration of <see cref="vSchedule" /> instances describing each record
        ///     applicable for the software.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="access" /> is <see langword="null" />.</exception>
        public static async Task<IEnumerable<vSchedule>> GetScheduleRecordsForSoftware(Access access, int softwareId, ScheduleLevel scheduleLevel = null, DateTime? nowOrNull = null)
        {
            if (access == null) throw new ArgumentNullException(nameof(access));
            if (nowOrNull < SqlTools.DateTimeMin || nowOrNull > SqlTools.DateTimeMax) throw new ArgumentException($"`{nameof(nowOrNull)}' must be either null, or must fall within the range [{SqlTools.DateTimeMin:r},{SqlTools.DateTimeMax:r}].", nameof(nowOrNull));
            // Matches schedules aimed at the software directly, or at any software group that
            // lists it.
            var where = new List<string>();
            where.Add($@"[TargetType] = '{ScheduleTargetType.Software}' AND [SoftwareID] = {{0}}
               OR [TargetType] = '{ScheduleTargetType.SoftwareGroup}' AND EXISTS (
                    SELECT * FROM [eSoftwareGroup]
                    JOIN [eSoftwareGroupDetail] 
                    ON [eSoftwareGroup].[SoftwareGroupID] = [eSoftwareGroupDetail].[SoftwareGroupID]
                    WHERE [eSoftwareGroupDetail].[SoftwareID] = {{0}}
                      AND [eSoftwareGroup].[SoftwareGroupID] = [vSchedule].[SoftwareGroupID]
                    )");
            where.Add("[BegTime] <= {1} AND {1} < [EndTime]");
            if (scheduleLevel != null)
                where.Add("[Level] = {2}");
            // Rows come back sorted by Level, then BegTime, EndTime and UserID.
            return await access.Read<vSchedule>("*",
                                                String.Join(" AND ", where.Select(p => $"({p})")),
                                                "[Level], [BegTime], [EndTime], [UserID]",
                                                softwareId,
                                                nowOrNull ?? DateTime.UtcNow,
                                                (int)scheduleLevel);
        }

        /// <summary>
        /// Lowest Level first. Within a level, target types are taken in descending order under the
        /// comparer, then the latest BegTime and the latest EndTime. The sort is deferred and runs
        /// only when the result is enumerated.
        /// </summary>
        public static Task<IOrderedEnumerable<vSchedule>> OrderBySchedulePriority(this IEnumerable<vSchedule> schedule)
        {
            return Task.FromResult(schedule.OrderBy(s => s.Level).ThenByDescending(s => s.TargetType, new ScheduleTargetTypeAscendingPriorityComparer()).ThenByDescending(s => s.BegTime).ThenByDescending(s => s.EndTime));
        }

        /// <summary>
        /// Within each level, the user with the oldest last assignment comes first. Users with no
        /// assignment, or a null Time, get DateTime.MinValue and so sort ahead of everyone
        /// assigned. Schedule is enumerated here and again when the result is enumerated, so it
        /// should be a stable collection.
        /// </summary>
        public static Task<IOrderedEnumerable<vSchedule>> OrderByLevelAndLastAssignment(this IEnumerable<vSchedule> schedule, List<eTechnicianAssignment> lastAssignments)
        {
            var assignmentMap = new Dictionary<int, DateTime>();
            foreach (var record in schedule)
            {
                // Only the first entry for a user in lastAssignments counts, so the order of that
                // list decides which time is used.
                var lastAssignment = lastAssignments.Where(l => l.UserID == record.UserID).FirstOrDefault();
                if (lastAssignment != null)
                    if (lastAssignment.Time != null)
                    {
                        assignmentMap[record.UserID] = lastAssignment.Time.Value;
                        continue;
                    }

                // Every UserID in schedule gets a key, so the lookup in the sort key cannot miss
                // for these rows.
                assignmentMap[record.UserID] = DateTime.MinValue;
            }

            return Task.FromResult(schedule.OrderBy(s => s.Level).ThenBy(s => assignmentMap[s.UserID]));
        }

        /// <summary>
        /// Substring search over several name and phone columns, sorted by UserName.
        /// </summary>
        public static async Task<IEnumerable<vSchedule>> GetAllCurrentSchedules(Access access, string filter, DateTime? nowOrNull = null)
        {
            if (access == null) throw new ArgumentNullException(nameof(access));
            if (nowOrNull < SqlTools.DateTimeMin || nowOrNull > SqlTools.DateTimeMax) throw new ArgumentException($"`{nameof(nowOrNull)}' must either null, or must fall within the range [{SqlTools.DateTimeMin:r}, {SqlTools.DateTimeMax:r}].", nameof(nowOrNull));
            // The filter is escaped with a backslash, so %, _ and [ typed by the user match
            // literally. It is then wrapped in % for a contains-match.
            return await access.Read<vSchedule>("*",
                                                @"([UserName] LIKE {0} ESCAPE '\'
                OR [SoftwareName] LIKE {0} ESCAPE '\'
                OR [TerritoryName] LIKE {0} ESCAPE '\'
                OR [SoftwareGroup] LIKE {0} ESCAPE '\'
                OR [TerritoryGroup] LIKE {0} ESCAPE '\'
                OR [CellPhone] LIKE {0} ESCAPE '\'
                  ) AND [BegTime] <= {1} AND {1} < [EndTime]",
                                                "[UserName]",
                                                "%" + SqlTools.EscapeLikePredicate(filter, '\\') + "%",
                                                nowOrNull ?? DateTime.UtcNow);
        }

        /// <summary>
        ///     Gets the active and applicable schedule for a store at the current time.
        /// </summary>
        /// <param name="access">An access instance currently connected to the database.</param>
        /// <param name="storeId">The ID of the store.</param>
        /// <param name="nowOrNull">The time for which to check when determining the schedule.</param>
        /// <returns>
        ///     An asynchronous task that yields an enumeration of <see cref="vSchedule" /> instances describing each record
        ///     applicable for the store.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="access" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException">
        ///     <paramref name="storeId" /> is non-positive; or <paramref name="nowOrNull" /> does
        ///     not lie within the range [<see cref="SqlTools.DateTimeMin" />, <see cref="SqlTools.DateTimeMax" />].
        /// </exception>
        public static async Task<IEnumerable<vSchedule>> GetCurrentSchedulesForStore(Access access, int storeId, DateTime? nowOrNull = null)
        {
            if (access == null) throw new ArgumentNullException(nameof(access));
            if (storeId <= 0) throw new ArgumentException("`storeId' must be positive.", nameof(storeId));
            if (nowOrNull < SqlTools.DateTimeMin || nowOrNull > SqlTools.DateTimeMax) throw new ArgumentException($"`{nameof(nowOrNull)}' must either null, or must fall within the range [{SqlTools.DateTimeMin:r}, {SqlTools.DateTimeMax:r}].", nameof(nowOrNull));
            // The two CTEs flatten direct and group-based schedules into (ScheduleID, SoftwareID)
            // and (ScheduleID, TerritoryID) pairs. ApplicableSchedule keeps those matching any
            // software installed at the store, or the store's territory. UNION removes duplicates,
            // so a schedule reached by both routes appears once.
            return await access.ReadBase<vSchedule>($@"WITH [ScheduleBySoftware] AS (
                    SELECT [ScheduleID]
                         , [SoftwareID]
                    FROM [eSchedule]
                    WHERE [TargetType] = '{ScheduleTargetType.Software}'
                    UNION
                    SELECT [eSchedule].[ScheduleID]
                         , [eSoftwareGroupDetail].[SoftwareID]
                    FROM [eSchedule]
                    JOIN [eSoftwareGroup]
                      ON [eSchedule].[SoftwareGroupID] = [eSoftwareGroup].[SoftwareGroupID]
                    JOIN [eSoftwareGroupDetail]
                      ON [eSoftwareGroup].[SoftwareGroupID] = [eSoftwareGroupDetail].[SoftwareGroupID]
                    WHERE [eSchedule].[TargetType] = '{ScheduleTargetType.SoftwareGroup}'
                  )  , [ScheduleByTerritory] AS (
                    SELECT [ScheduleID]
                         , [TerritoryID]
                    FROM [eSchedule]
                    WHERE [TargetType] = '{ScheduleTargetType.Territory}'
                    UNION
                    SELECT [eSchedule].[ScheduleID]
                         , [eTerritoryGroupDetail].[TerritoryID]
                    FROM [eSchedule]
                    JOIN [eTerritoryGroup]
                      ON [eSchedule].[TerritoryGroupID] = [eTerritoryGroup].[TerritoryGroupID]
                    JOIN [eTerritoryGroupDetail]
                      ON [eTerritoryGroup].[TerritoryGroupID] = [eTerritoryGroupDetail].[TerritoryGroupID]
                    WHERE [eSchedule].[TargetType] = '{ScheduleTargetType.TerritoryGroup}'
                  )  , [ApplicableSchedule] AS (
                    SELECT DISTINCT [ScheduleID]
                    FROM [ScheduleBySoftware]
                    JOIN [eStoreSoftware]
                      ON [ScheduleBySoftware].[SoftwareID] = [eStoreSoftware].[SoftwareID]
                    WHERE [eStoreSoftware].[StoreID] = {{0}}
                    UNION
                    SELECT DISTINCT [ScheduleID]
                    FROM [ScheduleByTerritory]
                    JOIN [eStore]
                      ON [ScheduleByTerritory].[TerritoryID] = [eStore].[TerritoryID]
                    WHERE [eStore].[StoreID] = {{0}}
                  )
                  SELECT [vSchedule].*
                  FROM [vSchedule]
                  JOIN [ApplicableSchedule]
                    ON [vSchedule].[ScheduleID] = [ApplicableSchedule].[ScheduleID]
                  WHERE [vSchedule].[BegTime] <= {{1}} AND {{1}} < [vSchedule].[EndTime]
                  ORDER BY [vSchedule].[UserName]",
                                                        storeId,
                                                        nowOrNull ?? DateTime.UtcNow);
        }

        /// <summary>
        ///     Obtains the current schedule for a store by <see cref="SchedulerTarget" /> (target and level).
        /// </summary>
        /// <param name="access">
        ///     The access object used to retreive the schedule. <paramref name="access" /> must not be
        ///     <see langword="null" />.
        /// </param>
        /// <param name="storeId">The ID of the store for which to retrieve the schedule.</param>
        /// <param name="nowOrNull">
        ///     An optional time for which the schedule should be retrieved. If <paramref name="nowOrNull" /> is
        ///     <see langword="null" />, then the current universal time (see <see cref="DateTime.UtcNow" />) will be used instead.
        /// </param>
        /// <param name="levels">
        ///     An optional parameter array containing the <see cref="ScheduleLevel" /> instances for which to retreive the
        ///     schedule; any number of <see cref="ScheduleLevel" /> instances can be specified making for very flexible calls to
        ///     this method.
        /// </param>
        /// <returns>
        ///     A task that yields a dictionary of <see cref="vSchedule" /> enumerables by <see cref="SchedulerTarget" />
        ///     keys where the dictionary includes a key for each member of <paramref name="levels" />, and a value that
        ///     enumerates the schedule for that <see cref="ScheduleLevel" />.
        /// </returns>
        /// <exception cref="ArgumentNullException"><paramref name="access" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentException"><paramref name="storeId" /> is non-positive.</exception>
        /// <exception cref="ArgumentException"><paramref name="nowOrNull" /> does not fall within the allowed range of date/times.</exception>
        /// <exception cref="ArgumentException"><paramref name="levels" /> has zero-length.</exception>
        /// <exception cref="ArgumentException">The store identified by <paramref name="storeId" /> does not exist in the database.</exception>
        /// <exception cref="Exception">An unexpected scheduler target type was encountered.</exception>
        public static async Task<Dictionary<SchedulerTarget, IEnumerable<vSchedule>>> GetCurrentSchedulesForStoreByScheudlerTarget(Access access, int storeId, int territoryID, DateTime? nowOrNull, params ScheduleLevel[] levels)
        {
            if (access == null) throw new ArgumentNullException(nameof(access));
            if (storeId <= 0) throw new ArgumentException("`storeId' must be positive.", nameof(storeId));
            if (nowOrNull < SqlTools.DateTimeMin || nowOrNull > SqlTools.DateTimeMax) throw new ArgumentException($"`{nameof(nowOrNull)}' must either null, or must fall within the range [{SqlTools.DateTimeMin:r}, {SqlTools.DateTimeMax:r}].", nameof(nowOrNull));
            // An empty level list is rejected rather than returning an empty dictionary.
            if (levels.Length == 0) throw new ArgumentException("`levels' (varyargs argument) must have positive length.", nameof(levels));
            var now = nowOrNull ?? DateTime.UtcNow;
            var targets = new List<SchedulerTarget>();
            // The store must exist; its territory and installed software decide the targets.
            var store = await access.Query<eStore>().Where(s => s.StoreID == storeId).FetchOne();
            if (store == null) throw new ArgumentException($"No such store with ID of `{storeId}'.");
            var softwares = await access.Query<eStoreSoftware>().Where(s => s.StoreID == storeId).Fetch();
            foreach (var level in levels)
            {
                // The store's own territory is used when IsTerritoryValid accepts it. Otherwise
                // the territoryID argument is used if positive; if neither applies, this level
                // gets no territory target.
                if (IsTerritoryValid(store.TerritoryID))
                    targets.Add(SchedulerTarget.Territory(store.TerritoryID, level));
                else if (territoryID > 0)
                    targets.Add(SchedulerTarget.Territory(territoryID, level));

                // One software target per installed software per level. For example, 2 levels with
                // 3 softwares and a valid territory give 2 × (1 + 3) = 8 targets.
                foreach (var software in softwares)
                    targets.Add(SchedulerTarget.Software(software.SoftwareID, level));
            }

            // Targets are queried one at a time, in the order built above; a later target equal to
            // an earlier key overwrites its entry.
            var ret = new Dictionary<SchedulerTarget, IEnumerable<vSchedule>>();
            foreach (var target in targets)
                switch (target.TargetType)
                {
                    case SchedulerTarget.SchedulerTargetType.Software:
                        ret[target] = await GetScheduleRecordsForSoftware(access, target.TargetId, target.Level, now);
                        break;
                    case SchedulerTarget.SchedulerTargetType.Territory:
                        ret[target] = await GetScheduleRecordsForTerritory(access, target.TargetId, target.Level, now);
                        break;
                    default:
                        // Only Software and Territory targets are built above; any other type is
                        // rejected.
                        throw new Exception($"Bad scheduler target type: {target.TargetType}.");
                }

            return ret;
        }

        /// <summary>
        /// Builds targets straight from the given IDs with no store lookup. Non-positive IDs are
        /// skipped, so if both are non-positive the result is an empty dictionary. The territory ID
        /// is not passed through IsTerritoryValid here.
        /// </summary>
        public static async Task<Dictionary<SchedulerTarget, IEnumerable<vSchedule>>> GetCurrentSchedulesForTerritoryAndSoftwareByScheudlerTarget(Access access, int territoryId, int softwareId, DateTime? nowOrNull, params ScheduleLevel[] levels)
        {
            if (access == null) throw new ArgumentNullException(nameof(access));
            if (nowOrNull < SqlTools.DateTimeMin || nowOrNull > SqlTools.DateTimeMax) throw new ArgumentException($"`{nameof(nowOrNull)}' must either null, or must fall within the range [{SqlTools.DateTimeMin:r}, {SqlTools.DateTimeMax:r}].", nameof(nowOrNull));
            if (levels.Length == 0) throw new ArgumentException("`levels' (varyargs argument) must have positive length.", nameof(levels));
            var now = nowOrNull ?? DateTime.UtcNow;
            var targets = new List<SchedulerTarget>();
            foreach (var level in levels)
            {
                if (territoryId > 0)
                    targets.Add(SchedulerTarget.Territory(territoryId, level));

                if (softwareId > 0)
                    targets.Add(SchedulerTarget.Software(softwareId, level));
            }

            var ret = new Dictionary<SchedulerTarget, IEnumerable<vSchedule>>();
            foreach (var target in targets)
                switch (target.TargetType)
                {
                    case SchedulerTarget.SchedulerTargetType.Software:
                        ret[target] = await GetScheduleRecordsForSoftware(access, target.TargetId, target.Level, now);
                        break;
                    case SchedulerTarget.SchedulerTargetType.Territory:
                        ret[target] = await GetScheduleRecordsForTerritory(access, target.TargetId, target.Level, now);
                        break;
                    default:
                        throw new Exception($"Bad scheduler target type: {target.TargetType}.");
                }

            return ret;
        }

        /// <summary>
        /// Non-positive IDs and the ID 3 are treated as invalid. The store overload then falls back
        /// to its territoryID argument.
        /// </summary>
        public static bool IsTerritoryValid(int territoryId)
        {
            return territoryId > 0 && territoryId != 3;
        }
    }
}
