/*
 * Covers holiday rules parsed by System.Date.Date, which give a rule's date for a year or test a
 * date against the rule. It also covers the format-driven DateTimeParser and the DateTime
 * extension methods for month, week, fiscal-period and relative-date arithmetic. Day parses a rule
 * and instantiates it for one year with an unspecified Kind.
 */
using System;
using System.Parsing;
using Xunit;
using D = System.Date.Date;

namespace evlalin.Tests.System
{
    /// <summary>J12 holiday rules, J13 date parsing with formats, J14 date arithmetic.</summary>
    public class DateTests
    {
        /// <summary>
        /// Parses the rule text and returns its date in the given year.
        /// </summary>
        static DateTime Day(string rule, uint year) => D.Parse(rule).Instantiate(year, DateTimeKind.Unspecified);

        [Fact]
        public void HolidayRulesGiveTheirDates()
        {
            Assert.Equal(new DateTime(2024, 11, 28), Day("fourth Thursday in November", 2024));
            Assert.Equal(new DateTime(2025, 5, 26), Day("last Monday in May", 2025));
            Assert.Equal(new DateTime(2024, 12, 25), Day("25 December", 2024));
            // Easter 2025 is 20 April, so two days before is 18 April.
            Assert.Equal(new DateTime(2025, 4, 18), Day("2 days before Easter", 2025));
            Assert.Equal(DateTimeKind.Unspecified, Day("2 days before Easter", 2025).Kind);
            // Victoria Day: the Monday before 25 May.
            Assert.Equal(new DateTime(2025, 5, 19), Day("Proximate Monday before 25 May", 2025));
            Assert.True(D.Parse("first Monday in September").Matches(new DateTime(2025, 9, 1)));
            // 8 September 2025 is the second Monday, so it does not match.
            Assert.False(D.Parse("first Monday in September").Matches(new DateTime(2025, 9, 8)));
            Assert.False(D.TryParse("sometime soon", out _));
        }

        [Theory]
        [InlineData(2024, 3, 31, 5, 5)]
        [InlineData(2025, 4, 20, 4, 20)]
        [InlineData(2026, 4, 5, 4, 12)]
        [InlineData(2027, 3, 28, 5, 2)]
        public void WesternAndEasternEaster(int year, int wm, int wd, int em, int ed)
        {
            // In 2025 both reckonings fall on 20 April.
            Assert.Equal(new DateTime(year, wm, wd), Day("Easter", (uint)year));
            Assert.Equal(new DateTime(year, em, ed), Day("Eastern Easter", (uint)year));
        }

        [Fact]
        public void ObservedHolidayMovesOffTheWeekend()
        {
            var canadaDay = D.Parse("Observed next Monday if Sunday 1 July");
            // 1 July 2029 is a Sunday: observed on Monday 2 July; in 2025 (a Tuesday) it stays.
            Assert.True(canadaDay.Matches(new DateTime(2029, 7, 2)));
            // 1 July 2026 is a Wednesday, so 2 July is not the holiday.
            Assert.False(canadaDay.Matches(new DateTime(2026, 7, 2)));
            // The date a year gives matches, moved or not; the Sunday it moves away from does not.
            Assert.True(canadaDay.Matches(canadaDay.Instantiate(2024, DateTimeKind.Unspecified)));
            Assert.False(canadaDay.Matches(new DateTime(2029, 7, 1)));
            var christmas = D.Parse("Observed previous Friday if Saturday, next Monday if Sunday 25 December");
            // 25 December 2021 is a Saturday, so it is observed on Friday the 24th.
            Assert.True(christmas.Matches(new DateTime(2021, 12, 24)));
            // 25 December 2022 is a Sunday, so it is observed on Monday the 26th.
            Assert.True(christmas.Matches(new DateTime(2022, 12, 26)));
        }

        [Fact]
        public void ParserTriesEachFormatAndDefaultsMissingParts()
        {
            var parser = new DateTimeParser();
            parser.Settings.AddFormat("yyyy-MM-dd HH:mm");
            parser.Settings.AddFormat("HH:mm");
            // Formats are tried in the order they were added, and the first one fits here.
            Assert.True(parser.TryParse("2024-02-29 13:45", out var dt));
            Assert.Equal(new DateTime(2024, 2, 29, 13, 45, 0), dt);
            Assert.True(parser.TryParse("07:30", out dt));
            // A time on its own takes its date from the parser's default, 1 January 1972.
            Assert.Equal(new DateTime(1972, 1, 1, 7, 30, 0), dt);
            Assert.False(parser.TryParse("noon", out _));
            parser.Settings.AddFormat("yyyy-MM-dd HH:mm:ss");
            // 60 seconds is out of range, so no format fits.
            Assert.False(parser.TryParse("2024-02-29 13:45:60", out _));
            // A parsed UTC offset is taken off to give UTC.
            parser.Settings.AddFormat("yyyy-MM-dd HH:mm zzz");
            parser.Settings.DateTimeKind = DateTimeKind.Utc;
            Assert.True(parser.TryParse("2024-03-05 14:30 +02:00", out dt));
            // 14:30 at +02:00 is 12:30 UTC.
            Assert.Equal(new DateTime(2024, 3, 5, 12, 30, 0), dt);

            parser.Settings.EmptyToNull = true;
            // With EmptyToNull set, blank input counts as parsed and gives null.
            Assert.True(parser.TryParseNullable(" ", out var none));
            Assert.Null(none);
        }

        [Fact]
        public void CalendarArithmetic()
        {
            var d = new DateTime(2024, 2, 14, 10, 30, 15);
            Assert.Equal(new DateTime(2024, 2, 1), d.MonthStart());
            // Month and year ends fall on their last second.
            Assert.Equal(new DateTime(2024, 2, 29, 23, 59, 59), d.MonthEnd());
            Assert.Equal(new DateTime(2024, 12, 31, 23, 59, 59), d.YearEnd());
            // Weeks start on Sunday, so Wednesday 14 February goes back to the 11th.
            Assert.Equal(new DateTime(2024, 2, 11), d.WeekStart());
            Assert.Equal(new DateTime(2024, 2, 14, 10, 30, 0), d.TrimToMinute());
            // Monday 19 February is the first Monday after Wednesday the 14th.
            Assert.Equal(new DateTime(2024, 2, 19), d.RelativeNextDayOfWeek(DayOfWeek.Monday));
            // Fiscal year ending 31 March: the quarter holding 14 Feb runs 1 Jan - 31 Mar.
            var fye = new DateTime(2023, 3, 31);
            // Only the month and day of the year-end date count, so the fiscal year holding
            // February 2024 began on 1 April 2023.
            Assert.Equal(new DateTime(2023, 4, 1), d.FiscalYearStart(fye));
            Assert.Equal(new DateTime(2024, 1, 1), d.FiscalQuarterStart(fye));
            Assert.Equal(new DateTime(2024, 3, 31), d.FiscalQuarterEnd(fye));
            // On a quarter's or year's last day, that day is the end.
            Assert.Equal(new DateTime(2024, 6, 30), new DateTime(2024, 6, 30).FiscalQuarterEnd(fye));
            Assert.Equal(new DateTime(2024, 3, 31), new DateTime(2024, 3, 31).FiscalYearEnd(fye));
            // 30 November is a month end, so three months on lands on the end of February, which
            // is the 29th in 2024.
            Assert.Equal(new DateTime(2024, 2, 29), new DateTime(2023, 11, 30).AddMonthsMaintainingEnd(3));
            // d is a struct local, so SetNull must take it by reference for the change to show.
            d.SetNull();
            Assert.True(d.IsNull());
        }

        [Fact]
        public void RelativeDatesAroundTheGivenDay()
        {
            var d = new DateTime(2024, 12, 1);
            // 1 December 2024 is past 31 March of that year, so the next one is in 2025.
            Assert.Equal(new DateTime(2025, 3, 31), d.RelativeNextDate(3, 31));
            Assert.Equal(new DateTime(2025, 3, 31), d.RelativeNextDate(3, 31, true));
            // With the flag set, the given day itself counts.
            Assert.Equal(new DateTime(2024, 12, 1), d.RelativeNextDate(12, 1, true));
            // Without the flag, the next 1 December is a year later.
            Assert.Equal(new DateTime(2025, 12, 1), d.RelativeNextDate(12, 1));
            // The previous 29 February is in 2024, a leap year.
            Assert.Equal(new DateTime(2024, 2, 29), d.RelativePreviousDate(2, 29));
        }
    }
}
