/*
 * Caches the eSchedule records for one software or territory target over a 30-minute window.
 * Update sets the window to start at the requested time, then loads the records that overlap it,
 * either for the target itself or for any group containing it. UpdateIfNecessary reloads only when
 * the time falls outside the cached window. GetOncallTechnicians answers from the cache and
 * refuses times outside the window. RetreivalTime, ValidUntil and _ScheduleRecords are the shared
 * state that all of these read.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    public class ScheduleFragment
    {
        /// <summary>
        /// Length of each cached window, from RetreivalTime up to, but not including, ValidUntil.
        /// </summary>
        private static readonly TimeSpan ScanBreadth = TimeSpan.FromMinutes(30);

        public Access Access { get; }
        public SchedulerTarget Target { get; }

        /// <summary>
        /// Null until an Update succeeds, and reset to null when one fails.
        /// </summary>
        public DateTime? RetreivalTime { get; private set; }
        public DateTime? ValidUntil { get; private set; }

        public ScheduleFragment(Access access, SchedulerTarget target)
        {
            Access = access ?? throw new ArgumentNullException("access");
            Target = target ?? throw new ArgumentException("target");
        }

        private DbList<eSchedule> _ScheduleRecords;
        public IEnumerable<eSchedule> ScheduleRecords
        {
            get
            {
                // Each record passes through Clone before it is handed out, so callers never get
                // the cached list's own objects.
                return _ScheduleRecords.Select(sr => sr.Clone<eSchedule>());
            }
        }

        public async Task UpdateIfNecessary(DateTime targetTime)
        {
            if (!IsValidFor(targetTime))
            {
                await Update(targetTime);
            }
        }

        public async Task Update(DateTime targetTime)
        {
            // The window is set before querying because the query methods read RetreivalTime and
            // ValidUntil. For example, a target time of 10:00 gives a window of 10:00 inclusive to
            // 10:30 exclusive.
            RetreivalTime = targetTime;
            ValidUntil = RetreivalTime + ScanBreadth;

            try
            {
                switch (Target.TargetType)
                {
                    case SchedulerTarget.SchedulerTargetType.Software:
                        await UpdateForSoftware();
                        break;
                    case SchedulerTarget.SchedulerTargetType.Territory:
                        await UpdateForTerritory();
                        break;
                    default:
                        // Only software and territory targets are supported; any other type clears
                        // the window so the fragment is valid for nothing.
                        throw new Exception(string.Format("Bad target type: {0}.", Target.TargetType));
                }
            }
            catch
            {
                // Clearing the window makes IsValidFor false, so the next UpdateIfNecessary
                // retries. _ScheduleRecords keeps whatever it held before.
                RetreivalTime = null;
                ValidUntil = null;
                throw;
            }
        }

        public bool IsValidFor(DateTime time)
        {
            // Lifted nullable comparisons give false when either bound is null, so a fragment that
            // was never loaded is valid for no time.
            return RetreivalTime <= time && time < ValidUntil;
        }

        public IEnumerable<int> GetOncallTechnicians(DateTime time)
        {
            if (!IsValidFor(time))
            {
                throw new ArgumentException("This schedule fragment is not valid for the given time.", "time");
            }

            // Narrows the window's records to those covering the exact instant, with the end
            // exclusive. It returns each user ID once, in ascending order.
            return _ScheduleRecords.Where((record) => record.BegTime <= time
                                                   && time < record.EndTime)
                                   .Select((record) => record.UserID)
                                   .Distinct()
                                   .OrderBy((id) => id);
        }

        private async Task UpdateForSoftware()
        {
            // string.Format fills {0} and {1} with the target type names and turns {{n}} into {n}.
            // ReadBase then fills those from the trailing arguments: {0} start, {1} end, {2}
            // software ID, {3} level. A record is kept if it overlaps the window, has the same
            // level, and either names the software directly or names a software group containing
            // it.
            DbList<eSchedule> ScheduleRecords = await Access.ReadBase<eSchedule>(
                string.Format(
                  @"SELECT [eSchedule].*
                  FROM [eSchedule]
                  WHERE [BegTime] <= {{1}} AND {{0}} < [EndTime] 
                    AND [Level] = {{3}}
                    AND ([TargetType] = '{0}' AND [SoftwareID] = {{2}}
                      OR [TargetType] = '{1}' AND EXISTS (
                           SELECT * FROM [eSoftwareGroup]
                           JOIN [eSoftwareGroupDetail] 
                           ON [eSoftwareGroup].[SoftwareGroupID] = [eSoftwareGroupDetail].[SoftwareGroupID]
                           WHERE [eSoftwareGroupDetail].[SoftwareID] = {{2}}
                             AND [eSoftwareGroup].[SoftwareGroupID] = [eSchedule].[SoftwareGroupID]
                           ))",
                  ScheduleTargetType.Software,
                  ScheduleTargetType.SoftwareGroup),
                  RetreivalTime.Value,
                  ValidUntil.Value,
                  Target.TargetId,
                  (int)Target.Level);
            _ScheduleRecords = ScheduleRecords;
        }

        private async Task UpdateForTerritory()
        {
            // Same query shape as UpdateForSoftware, but it matches the territory directly or
            // through any territory group that lists it.
            DbList<eSchedule> ScheduleRecords = await Access.ReadBase<eSchedule>(
                string.Format(
                  @"SELECT [eSchedule].*
                  FROM [eSchedule]
                  WHERE [BegTime] <= {{1}} AND {{0}} < [EndTime] 
                    AND [Level] = {{3}}
                    AND ([TargetType] = '{0}' AND [TerritoryID] = {{2}}
                      OR [TargetType] = '{1}' AND EXISTS (
                          SELECT * FROM [eTerritoryGroup]
                          JOIN [eTerritoryGroupDetail] 
                          ON [eTerritoryGroup].[TerritoryGroupID] = [eTerritoryGroupDetail].[TerritoryGroupID]
                          WHERE [eTerritoryGroupDetail].[TerritoryID] = {{2}}
                            AND [eTerritoryGroup].[TerritoryGroupID] = [eSchedule].[TerritoryGroupID]
                          ))",

                  ScheduleTargetType.Territory,
                  ScheduleTargetType.TerritoryGroup),
                  RetreivalTime.Value,
                  ValidUntil.Value,
                  Target.TargetId,
                  (int)Target.Level);
            _ScheduleRecords = ScheduleRecords;
        }
    }
}
