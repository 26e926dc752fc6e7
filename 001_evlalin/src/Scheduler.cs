/*
 * Picks the next technician for a schedule target in four steps. It takes the on-call users from a
 * ScheduleFragment, drops those with a do-not-page busy record covering the current time, and
 * orders the rest by their latest assignment in the past 30 days. The first one is returned, or 0
 * when none remain. Every step uses the same UTC timestamp and queries through the shared Access.
 * Each step's result is reported through the optional LogCallback.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    /// <summary>Choose a technician from a schedule.</summary>
    public class Scheduler : IScheduler
    {
        public Access Access { get; private set; }
        public Action<string> LogCallback { get; set; }
        public AsyncCache<int, eUser> UserCache { get; set; }
        /// <summary>
        /// Fragments are looked up here by target; a target with no entry gets a new fragment built
        /// from Access.
        /// </summary>
        readonly Dictionary<SchedulerTarget, ScheduleFragment> ScheduleFragments;

        public Scheduler(Access access)
        {
            Access = access ?? throw new ArgumentNullException(nameof(access));
            ScheduleFragments = new Dictionary<SchedulerTarget, ScheduleFragment>();
            // Each user ID key is loaded by querying eUser for the single row with that UserID.
            UserCache = new AsyncCache<int, eUser>(async id => await Access.Query<eUser>().Where(user => user.UserID == id).FetchOne("*", false));
        }

        public async Task<int> GetNext(SchedulerTarget target)
        {
            if (target == null)
                throw new ArgumentNullException(nameof(target));
            {
                // One timestamp is taken so the fragment update, the on-call lookup and the busy
                // check all judge the same instant.
                DateTime now = DateTime.UtcNow;
LogCallback?.Invoke($"Finding next technician for {target} @ {now:o} ...");
                if (!ScheduleFragments.TryGetValue(target, out ScheduleFragment fragment))
                    fragment = new ScheduleFragment(Access, target);
                await fragment.UpdateIfNecessary(now);
                IEnumerable<int> technicians = fragment.GetOncallTechnicians(now);
LogTechnicians("On-Call", technicians);
                technicians = await FilterToAvailableTechnicians(technicians, now);
LogTechnicians("Available", technicians);
                IOrderedEnumerable<int> orderedTechnicians = await OrderByLastAssignment(technicians);
LogTechnicians("Ordered", orderedTechnicians);
                // FirstOrDefault yields 0 when the ordered list is empty, so 0 means no technician
                // was found.
                int result = orderedTechnicians.FirstOrDefault();
LogCallback?.Invoke($"Selected UserID = {result}.");
                return result;
            }
        }

        async Task<IEnumerable<int>> FilterToAvailableTechnicians(IEnumerable<int> technicians, DateTime time)
        {
            // An empty list is returned unchanged, and no query is run.
            if (!technicians.Any())
                return technicians;
			DbList<eBusy> dbList = await Access.ReadBase<eBusy>(
@"SELECT *
                   FROM [eBusy]
                   WHERE [UserID] IN " + technicians.AsSqlArray() + @"
                     AND [StartTime] <= {0} 
                     AND ({0} < [EndTime] OR [EndTime] IS NULL)
                     AND [DoNotPage] = 1
                   ORDER BY [BusyID]", time);
            // Except also removes duplicate IDs from the result.
            return technicians.Except(dbList.Select(busy => busy.UserID));
        }

        async Task<IOrderedEnumerable<int>> OrderByLastAssignment(IEnumerable<int> technicians)
        {
            if (!technicians.Any())
                return technicians.OrderBy(a => a);
            // The self-join keeps each user's assignment that has no later row, which is their
            // latest one. The outer filter keeps only the requested users.
            DbList<eTechnicianAssignment> dbList = await Access.ReadBase<eTechnicianAssignment>(
@"WITH [MostRecentAssignment] AS (
                     SELECT [A].[UserID], [A].[Time]
                     FROM [eTechnicianAssignment] [A]
                     LEFT OUTER JOIN [eTechnicianAssignment] [B]
                       ON [A].[UserID] = [B].[UserID]
                      AND [A].[Time] < [B].[Time]
                     WHERE [B].[GUID] IS NULL AND [A].[Time]>{0}
                   )
                   SELECT *
                   FROM [MostRecentAssignment]
                   WHERE [UserID] IN " + technicians.AsSqlArray(), DateTime.Today.AddDays(-30));
            DbList<eTechnicianAssignment> lastAssignments = dbList;
            // Users with no recent assignment get a null time, which sorts first; the rest go
            // oldest first, and ties go by ID. For example, 5 (none), 3 (yesterday) and 7 (ten
            // days ago) order as 5, 7, 3.
            return technicians.OrderBy(id => (DateTime?)lastAssignments.FirstOrDefault(a => a.UserID == id)?.Time).ThenBy(id => id);
        }

        void LogTechnicians(string title, IEnumerable<int> technicianIds)
        {
// IDs are joined with commas, so an empty set logs just the title.
LogCallback?.Invoke($"{title}: {string.Join(",", technicianIds)}");
        }
    }
}
