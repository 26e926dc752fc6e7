/*
 * Holds one weekday's working hours as times of day, marking the day off when either bound is
 * missing.
 */
using System;

namespace evlalin
{
    public class WorkHour
    {
        public DayOfWeek Dow { get; set; }
        public TimeSpan Start { get; set; }
        public TimeSpan End { get; set; }
        public bool IsDayOff { get; set; }

        public WorkHour(DayOfWeek dow, DateTime? start, DateTime? end)
        {
            Dow = dow;
            // Both bounds are needed: a lone start or end still makes a day off with zero times,
            // and only the time of day of each bound is kept.
            if (start == null || end == null)
            {
                Start = TimeSpan.FromSeconds(0);
                End = TimeSpan.FromSeconds(0);
                IsDayOff = true;
            }
            else
            {
                Start = start.Value.TimeOfDay;
                End = end.Value.TimeOfDay;
                IsDayOff = false;
            }
        }
    }

}
