using System;
using System.Threading.Tasks;

namespace evlalin
{
    /// <summary>Some useful extensions for schedulers.</summary>
    public static class SchedulerExtensions
    {
        /// <summary>Get the user id, if any, associated with the given software id's next technician.</summary>
        public static async Task<int> GetNextForSoftware(this IScheduler scheduler, int softwareId, ScheduleLevel level)
        {
            // Checked here because an extension method can be called on a null reference.
            if (scheduler == null)
                throw new ArgumentNullException(nameof(scheduler));

            // The result is 0 when no technician is found, as GetNext returns.
            return await scheduler.GetNext(SchedulerTarget.Software(softwareId, level));
        }

        /// <summary>Get the user id, if any, associated with the given territory id's next technician.</summary>
        public static async Task<int> GetNextForTerritory(this IScheduler scheduler, int territoryId, ScheduleLevel level)
        {
            if (scheduler == null)
                throw new ArgumentNullException(nameof(scheduler));

            return await scheduler.GetNext(SchedulerTarget.Territory(territoryId, level));
        }
    }
}
