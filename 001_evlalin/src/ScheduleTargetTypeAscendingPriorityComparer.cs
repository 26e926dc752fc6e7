using System;
using System.Collections.Generic;

namespace evlalin
{
    /// <summary>A less-than comparer between ScheduleTargetType values that sorts by priority of selection.</summary>
    /// <remarks>For example, TerritoryGroup comes before SoftwareGroup, since a task must first be in a territory
    /// before it can be in a software group.</remarks>
    public class ScheduleTargetTypeAscendingPriorityComparer : IComparer<ScheduleTargetType>, IComparer<ScheduleTargetType?>, IComparer<string>
    {
        /// <summary>
        /// Gives each target type its priority rank; a lower number is chosen first.
        /// </summary>
        static int ComparingInteger(ScheduleTargetType? targetType) // helper to allow comparisons
        {
            switch (targetType)
            {
                case ScheduleTargetType.TerritoryGroup: return 0;
                case ScheduleTargetType.SoftwareGroup: return 1;
                case ScheduleTargetType.Territory: return 2;
                case ScheduleTargetType.Software: return 3;
            }
            // Null or any value not listed ends up here and throws.
            throw new ArgumentException($"No such schedule target type: `{targetType}'.");
        }

        public int Compare(ScheduleTargetType x, ScheduleTargetType y) { return Compare((ScheduleTargetType?)x, (ScheduleTargetType?)y); }
        public int Compare(ScheduleTargetType? x, ScheduleTargetType? y) { return ComparingInteger(x).CompareTo(ComparingInteger(y)); }
        /// <summary>
        /// Text that does not parse as a target type becomes null, so comparing such strings throws
        /// rather than sorting them.
        /// </summary>
        public int Compare(string x, string y)
        {
            return Compare(Enum.TryParse(x, out ScheduleTargetType a) ? (ScheduleTargetType?)a : null,
                Enum.TryParse(y, out ScheduleTargetType b) ? (ScheduleTargetType?)b : null);
        }
    }
}
