/*
 * Extension methods for sets of DateTime intervals with TimeSpan widths. The two time-zone methods
 * rebuild the set in place. They copy the intervals, clear the whole DateTime range and add each
 * interval back with both endpoints converted. IntersectDaily keeps only the parts that fall
 * within a per-day set returned by a callback. It visits every calendar day from the date of the
 * first start to the date of the last end.
 */
using System;
using System.Linq;

namespace System.Intervals.Specialized {
	public static class DateTimeIntervalSetExtensions {
		public static void TranslateToUtc(this IntervalSet<DateTime, TimeSpan> intervalSet, TimeZoneInfo sourceTimeZone) {
			if(intervalSet == null) {
				throw new ArgumentNullException("intervalSet");
			}
			if(sourceTimeZone == null) {
				throw new ArgumentNullException("sourceTimeZone");
			}
			// The copy is needed because the next line empties the set being read.
			var workInterval = intervalSet.Intervals.ToArray();
			intervalSet.RemoveInterval(DateTime.MinValue, DateTime.MaxValue);
			foreach(var interval in workInterval) {
				intervalSet.AddInterval(
					TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(interval.Start, DateTimeKind.Unspecified), sourceTimeZone), 
					TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(interval.End, DateTimeKind.Unspecified), sourceTimeZone)
				);
			}
		}
		public static void TranslateFromUtc(this IntervalSet<DateTime, TimeSpan> intervalSet, TimeZoneInfo destinationTimeZone) {
			if(intervalSet == null) {
				throw new ArgumentNullException("intervalSet");
			}
			if(destinationTimeZone == null) {
				throw new ArgumentNullException("destinationTimeZone");
			}
			var workInterval = intervalSet.Intervals.ToArray();
			intervalSet.RemoveInterval(DateTime.MinValue, DateTime.MaxValue);
			foreach(var interval in workInterval) {
				intervalSet.AddInterval(
					TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(interval.Start, DateTimeKind.Unspecified), destinationTimeZone), 
					TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(interval.End, DateTimeKind.Unspecified), destinationTimeZone)
				);
			}
		}
		public static IntervalSet<DateTime, TimeSpan> IntersectDaily(this IntervalSet<DateTime, TimeSpan> intervalSet, Func<DateTime, IntervalSet<DateTime, TimeSpan>> callback) {
			if(intervalSet == null) {
				throw new ArgumentNullException("intervalSet");
			}
			if(callback == null) {
				throw new ArgumentNullException("callback");
			}
			// Full(day, day+1) minus the callback's set is the excluded part of that day, and it
			// is removed from the result. For example, a callback returning 09:00–17:00 removes
			// 00:00–09:00 and 17:00–24:00 of that day.
			var result = intervalSet.Clone();
			for(var day = intervalSet.FirstStart.Date; day <= intervalSet.LastEnd.Date; day = day.AddDays(1).Date) {
				result = result.Difference(
					IntervalSet<DateTime, TimeSpan>.Full(day, day.AddDays(1))
						.Difference(callback(day))
				);
			}
			return result;
		}
	}
}
