/*
 * Matches a date and time against one weekday and an inclusive range of minutes after midnight.
 */
using System;

namespace evlalin
{
    public class ScheduleRuleTimeSpan
    {
        public DayOfWeek DayOfWeek { get; private set; }
        public int StartMinute { get; private set; }
        public int EndMinute { get; private set; }

        public ScheduleRuleTimeSpan(eScheduleRuleTimeSpan timeSpan)
        {
            if (timeSpan == null)
            {
                throw new ArgumentNullException("timeSpan");
            }
            StartMinute = timeSpan.StartMinute;
            EndMinute = timeSpan.EndMinute;
            DayOfWeek = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), timeSpan.DayOfWeek);
        }

        public bool IsWithin(DateTime dateTime)
        {
            // Minutes since midnight keep their fractional part. With EndMinute 1020, 17:00:00
            // matches but 17:00:30 (1020.5) does not. A range with StartMinute greater than
            // EndMinute never matches.
            double clockTimeMinutes = (dateTime - dateTime.Date).TotalMinutes;
            return DayOfWeek == dateTime.DayOfWeek && clockTimeMinutes >= StartMinute && clockTimeMinutes <= EndMinute;
        }
    }
}
