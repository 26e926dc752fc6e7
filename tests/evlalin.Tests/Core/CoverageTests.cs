/*
 * Checks Coverage's text format, its round trip through per-day entity rows, and its readable
 * descriptions, plus the CoverageTools time-window and day-conversion helpers; none of these tests
 * use the server.
 */
using System;
using System.Linq;
using Xunit;

namespace evlalin.Tests.Core
{
    public class CoverageTests
    {
        [Fact]
        public void CoverageParsesToRowsAndDescribesItsHours()
        {
            // Entries are Day:start-end, separated by semicolons, and a 00:00-00:00 range is
            // described as all day.
            var coverage = Coverage.Parse("Monday:09:00-17:00;Holiday:00:00-00:00");
            var rows = coverage.ToEntityDictionary();
            Assert.Equal("Monday", rows[CoverageDay.Monday].Day);

            var back = Coverage.FromEntityDictionary(rows);
            Assert.Equal((TimeSpan.FromHours(9), TimeSpan.FromHours(17)), back[CoverageDay.Monday]);
            // A day missing from the text, such as Sunday, reads back as null.
            Assert.Null(back[CoverageDay.Sunday]);
            Assert.Equal(new[] { "Monday: 09:00 - 17:00", "Holiday: all day" }, back.GetHumanDescription());
            // With the argument 1, the description uses three-letter day names and drops the
            // spaces around the dash.
            Assert.Equal(new[] { "Mon 09:00-17:00", "Hol all day" }, back.GetHumanDescription(1));
        }

        /// <summary>
        /// Each case is rejected: an unknown day name, a range with no end, and an end of 24:00.
        /// </summary>
        [Theory]
        [InlineData("Funday:09:00-17:00")]
        [InlineData("Monday:09:00")]
        [InlineData("Monday:09:00-24:00")]
        public void MalformedCoverageDoesNotParse(string text)
        {
            Assert.False(Coverage.TryParse(text, out _));
        }

        [Fact]
        public void HoursPastMidnightAndAllDayCoverTheirTimes()
        {
            // Only the time of day counts: the window bounds fall in 1972, and the times checked
            // against them fall on 1 January 2026.
            var night = new DateTime(1972, 1, 1, 22, 0, 0);
            var morning = new DateTime(1972, 1, 1, 6, 0, 0);
            // 22:00 to 06:00 wraps past midnight, so 01:00 is inside the window and 12:00 is not.
            Assert.True(CoverageTools.IsWithinByTime(night, morning, new DateTime(2026, 1, 1, 1, 0, 0)));
            Assert.False(CoverageTools.IsWithinByTime(night, morning, new DateTime(2026, 1, 1, 12, 0, 0)));
            // Two midnight bounds cover the whole day, so noon is inside.
            Assert.True(CoverageTools.IsWithinByTime(night.Date, morning.Date, new DateTime(2026, 1, 1, 12, 0, 0)));
            Assert.Equal(CoverageDay.Sunday, CoverageTools.DayOfWeekToCoverageDay(DayOfWeek.Sunday));
        }
    }
}
