/*
 * Checks interval-set operations on int ends and on DateTime ends with TimeSpan widths. Set builds
 * a set from a flat list of start and end pairs, and Ends flattens a set back the same way, so
 * every expectation reads as consecutive start, end values. The assertions show overlapping
 * intervals merging and results staying sorted by start.
 */
using System;
using System.Intervals;
using System.Intervals.Specialized;
using System.Linq;
using Xunit;

namespace evlalin.Tests.System
{
    /// <summary>J15: interval-set algebra, as 001's after-hours report and contract coverage use it.</summary>
    public class IntervalTests
    {
        /// <summary>
        /// Only ends.Length / 2 pairs are read, so an odd trailing value is dropped. For example,
        /// Set(0, 10, 20) holds only [0, 10].
        /// </summary>
        static IntervalSet<int, int> Set(params int[] ends) =>
            new IntervalSet<int, int>(Enumerable.Range(0, ends.Length / 2).Select(i => new Interval<int, int>(ends[2 * i], ends[2 * i + 1])));

        static int[] Ends(IntervalSet<int, int> set) => set.Intervals.SelectMany(i => new[] { i.Start, i.End }).ToArray();

        [Fact]
        public void SetAlgebraKeepsSetsNormalized()
        {
            var a = Set(0, 10, 20, 30);
            // [0, 10] and [5, 12] overlap, so the union merges them into [0, 12].
            Assert.Equal(new[] { 0, 12, 20, 30 }, Ends(a.Union(Set(5, 12))));
            // A difference inside an interval splits it in two.
            Assert.Equal(new[] { 0, 3, 5, 10, 20, 30 }, Ends(a.Difference(Set(3, 5))));
            Assert.Equal(new[] { 5, 10, 20, 25 }, Ends(a.Intersection(Set(5, 25))));
            Assert.Equal(new[] { 0, 5, 10, 20, 25, 30 }, Ends(a.SymmetricDifference(Set(5, 25))));
            // The widths are 10 + 10 = 20.
            Assert.Equal(20, a.SumOfIntervalWidths);
            Assert.True(a.Contains(10));
            // 10 is an end of an interval: Contains includes ends and StrictlyContains excludes
            // them.
            Assert.False(a.StrictlyContains(10));
            Assert.False(a.Contains(15));
        }

        [Fact]
        public void SplitAndTakeByWidth()
        {
            var a = Set(0, 10, 20, 30);
            var (first, second) = a.Split(25);
            Assert.Equal(new[] { 0, 10, 20, 25 }, Ends(first));
            Assert.Equal(new[] { 25, 30 }, Ends(second));
            // Left(12, a) takes 12 units of width from the left: all 10 of [0, 10], then 2 of [20,
            // 30], ending at 22. Right works from the other side, and asking for 50 of the 20
            // available returns the whole set.
            Assert.Equal(new[] { 0, 10, 20, 22 }, Ends(IntervalTools<int, int>.Left(12, a)));
            Assert.Equal(new[] { 8, 10, 20, 30 }, Ends(IntervalTools<int, int>.Right(12, a)));
            Assert.Equal(new[] { 0, 10, 20, 30 }, Ends(IntervalTools<int, int>.Right(50, a)));
        }

        [Fact]
        public void WorkHoursDailyAndInUtc()
        {
            var day = new DateTime(2024, 1, 1);
            var hours = IntervalSet<DateTime, TimeSpan>.Full(day, day.AddDays(2))
                .IntersectDaily(d => d.DayOfWeek == DayOfWeek.Monday
                    ? IntervalSet<DateTime, TimeSpan>.Full(d.AddHours(9), d.AddHours(17))
                    : IntervalSet<DateTime, TimeSpan>.Full(d.AddHours(10), d.AddHours(12)));
            // The range covers two days, and the first is a Monday. 9 to 17 gives 8 hours, 10 to
            // 12 on the next day gives 2, and the total is 10.
            Assert.Equal(TimeSpan.FromHours(10), hours.SumOfIntervalWidths);
            Assert.Equal(day.AddHours(9), hours.FirstStart);

            // The set is changed in place, since the same hours object is read afterwards. A zone
            // at UTC-5 moves every time 5 hours later: 9:00 becomes 14:00, and the last end, 12:00
            // on the second day, becomes 17:00.
            hours.TranslateToUtc(TimeZoneInfo.CreateCustomTimeZone("UTC-5", TimeSpan.FromHours(-5), "UTC-5", "UTC-5"));
            Assert.Equal(day.AddHours(14), hours.FirstStart);
            Assert.Equal(day.AddDays(1).AddHours(17), hours.LastEnd);
        }
    }
}
