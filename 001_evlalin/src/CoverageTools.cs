using System;
using System.Collections.Generic;
using System.Intervals;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace evlalin
{
    /// <summary>
    /// Coverage hours (eCoverageDetail rows, one per <see cref="CoverageDay"/>) and holidays (eHoliday rows).
    /// A detail running from midnight to midnight covers the whole day.
    /// </summary>
    public static class CoverageTools
    {
        private static readonly AsyncLocal<AsyncCache<int, IEnumerable<eCoverageDetail>>> m_DetailsCache = new AsyncLocal<AsyncCache<int, IEnumerable<eCoverageDetail>>>();

        /// <summary>
        /// When set, coverage details are read through this cache instead of from the access each time. It holds for
        /// the work that sets it and what that work calls (a contract load, say), so other work with another access
        /// never reads through it.
        /// </summary>
        public static AsyncCache<int, IEnumerable<eCoverageDetail>> DetailsCache
        {
            get { return m_DetailsCache.Value; }
            set { m_DetailsCache.Value = value; }
        }

        /// <summary>
        /// Gets the details of a coverage by day. Rows whose Day names no <see cref="CoverageDay"/> are left out.
        /// </summary>
        public static async Task<Dictionary<CoverageDay, eCoverageDetail>> GetDetailsOfCoverage(Access access, int coverageId)
        {
            var details = DetailsCache != null
                ? await DetailsCache.GetAsync(coverageId)
                : await access.Read<eCoverageDetail>("*", "CoverageID = {0}", "", coverageId);
            var result = new Dictionary<CoverageDay, eCoverageDetail>();
            foreach (var detail in details)
            {
                if (Enum.TryParse(detail.Day, true, out CoverageDay day))
                    result[day] = detail;
            }
            return result;
        }

        /// <summary>
        /// Gets the coverage day of a date: <see cref="CoverageDay.Holiday"/> when eHoliday has a holiday on that date
        /// in that country and province, otherwise its day of the week.
        /// </summary>
        public static async Task<CoverageDay> GetCoverageDayForDate(Access access, string country, string province, DateTime date)
        {
            var holidays = await access.Read<eHoliday>("*", "Country = {0} AND Province = {1} AND HolidayDate >= {2} AND HolidayDate < {3}", "",
                country ?? "", province ?? "", date.Date, date.Date.AddDays(1));
            return holidays.Count > 0 ? CoverageDay.Holiday : DayOfWeekToCoverageDay(date.DayOfWeek);
        }

        public static CoverageDay DayOfWeekToCoverageDay(DayOfWeek dayOfWeek)
        {
            // CoverageDay numbers the days from Sunday = 1.
            return (CoverageDay)((int)dayOfWeek + 1);
        }

        /// <summary>
        /// Whether the time of day of <paramref name="time"/> lies from the time of day of <paramref name="start"/> to
        /// that of <paramref name="end"/>, both included. Midnight to midnight covers the whole day, and an end before
        /// the start runs past midnight.
        /// </summary>
        public static bool IsWithinByTime(DateTime start, DateTime end, DateTime time)
        {
            var from = start.TimeOfDay;
            var to = end.TimeOfDay;
            var at = time.TimeOfDay;
            if (from == TimeSpan.Zero && to == TimeSpan.Zero)
                return true;
            if (to < from)
                return at >= from || at <= to;
            return at >= from && at <= to;
        }

        /// <summary>
        /// Describes coverage hours, one line per day in week order, e.g. "Monday: 09:00 - 17:00".
        /// </summary>
        /// <param name="brevity">0 for full day names; 1 or more for short ones, e.g. "Mon 09:00-17:00".</param>
        public static IEnumerable<string> GetHumanDescription(this Dictionary<CoverageDay, eCoverageDetail> details, int brevity)
        {
            foreach (var day in details.Keys.OrderBy(day => day))
            {
                var start = details[day].StartTime.Value.TimeOfDay;
                var end = details[day].EndTime.Value.TimeOfDay;
                var name = brevity > 0 ? day.ToString().Substring(0, 3) : day.ToString();
                var hours = start == TimeSpan.Zero && end == TimeSpan.Zero
                    ? "all day"
                    : brevity > 0 ? $"{start:hh\\:mm}-{end:hh\\:mm}" : $"{start:hh\\:mm} - {end:hh\\:mm}";
                yield return brevity > 0 ? $"{name} {hours}" : $"{name}: {hours}";
            }
        }

        /// <summary>
        /// Gets the covered times from <paramref name="startLocal"/> to <paramref name="endLocal"/>: for each date, the
        /// hours of its coverage day (holidays as in <see cref="GetCoverageDayForDate"/>).
        /// </summary>
        public static async Task<IntervalSet<DateTime, TimeSpan>> GetCoverageOverPeriod(Access access, string country, string province,
            int coverageId, DateTime startLocal, DateTime endLocal)
        {
            var result = new IntervalSet<DateTime, TimeSpan>();
            if (endLocal <= startLocal)
                return result;

            var details = await GetDetailsOfCoverage(access, coverageId);
            // The day before the start is included for hours that run past midnight into the period.
            for (var date = startLocal.Date.AddDays(-1); date <= endLocal.Date; date = date.AddDays(1))
            {
                if (!details.TryGetValue(await GetCoverageDayForDate(access, country, province, date), out var detail))
                    continue;
                var start = detail.StartTime.Value.TimeOfDay;
                var end = detail.EndTime.Value.TimeOfDay;
                if (start == TimeSpan.Zero && end == TimeSpan.Zero)
                    end = TimeSpan.FromDays(1);
                else if (end < start)
                    end += TimeSpan.FromDays(1);
                result = result.Union(IntervalSet<DateTime, TimeSpan>.Full(date + start, date + end));
            }
            return result.Intersection(IntervalSet<DateTime, TimeSpan>.Full(startLocal, endLocal));
        }
    }
}
