/*
 * Extension and helper methods for DateTime that treat DateTime.MinValue as a null marker, format
 * values with settable or culture patterns, and compute calendar boundaries. The boundary methods
 * build on each other. RelativePreviousDate and RelativeNextDate find the nearest occurrence of a
 * month and day, and the fiscal year and quarter methods feed them the month and day of a fiscal
 * year end. AddMonthsMaintainingEnd keeps quarter ends on month ends, and week boundaries come
 * from RelativePreviousDayOfWeek and RelativeNextDayOfWeek.
 */
using System.Globalization;
using System.Linq;

namespace System
{
    public static class DateTimeExtensions
    {
        public static string DateFormat { get; set; }
        public static string TimeFormat { get; set; }

        /// <summary>
        /// Unix epoch in UTC, the base for SinceEpoch and for the epoch second and millisecond
        /// values.
        /// </summary>
        public static DateTime Epoch;

        static DateTimeExtensions()
        {
            Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            DateFormat = "yyyy-MM-dd";
            // Each lowercase h is doubled so 12-hour hours print with two digits, e.g. h:mm tt
            // becomes hh:mm tt; 24-hour H patterns are left alone because Replace is case
            // sensitive.
            TimeFormat = Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.ShortTimePattern.Replace("h", "hh");
        }

        /// <summary>
        /// Empty, null and unparsable text all give DateTime.MinValue, which IsNull then reports as
        /// null; parsing follows the current culture.
        /// </summary>
        public static DateTime ToDateTime(this string s)
        {
            if (string.IsNullOrEmpty(s))
                return DateTime.MinValue;

            DateTime value = DateTime.MinValue;
            DateTime.TryParse(s, out value);
            return value;
        }

        public static bool IsNull(this DateTime value)
        {
            return value == DateTime.MinValue;
        }
        /// <summary>
        /// The value is passed by reference, so the caller's variable becomes MinValue.
        /// </summary>
        public static void SetNull(this ref DateTime value)
        {
            value = DateTime.MinValue;
        }

        public static string Format(this DateTime value, string formatstring)
        {
            // The MinValue null marker prints as an empty string; the culture-pattern Format
            // methods further down have no such check.
            if (value.IsNull())
                return "";

            return value.ToString(formatstring);
        }
        public static string Format(this DateTime value)
        {
            // DateFormat and TimeFormat are read on each call, so assigning them later changes
            // every subsequent result.
            return value.Format(DateFormat + " " + TimeFormat);
        }
        public static string FormatTime(this DateTime value)
        {
            return value.Format(TimeFormat);
        }
        public static string FormatDate(this DateTime value)
        {
            return value.Format(DateFormat);
        }

        public static DateTime Today()
        {
            return Now().Date;
        }

        public static DateTime Now()
        {
            // Keeps the local clock reading but marks it Unspecified, so SinceEpoch subtracts it
            // from the epoch without converting it.
            return new DateTime(DateTime.Now.Ticks, DateTimeKind.Unspecified);
        }

        public static DateTime ToUnspecifiedKind(this DateTime value)
        {
            return new DateTime(value.Ticks, DateTimeKind.Unspecified);
        }

        public static DateTime FirstDayOfWeek(this DateTime value, DayOfWeek dow)
        {
            DateTime start = value;
            // Walks back one day at a time, at most six steps; a value already on dow comes back
            // unchanged, time of day included.
            while (start.DayOfWeek != dow)
                start = start.AddDays(-1);

            return start;
        }

        public static TimeSpan SinceEpoch(this DateTime value)
        {
            DateTime d = value;
            // Only Local values are converted to UTC; Utc and Unspecified values are subtracted as
            // they stand.
            if (value.Kind == DateTimeKind.Local)
                d = value.ToUniversalTime();

            return d.Subtract(Epoch);
        }
        public static long EpochSecond(this DateTime value)
        {
            // The cast truncates toward zero, so a fraction of a second is dropped, and times
            // before 1970 move toward zero.
            return (long)SinceEpoch(value).TotalSeconds;
        }
        public static long EpochMillisecond(this DateTime value)
        {
            return (long)SinceEpoch(value).TotalMilliseconds;
        }


        #region Format dates

        public static string FormatMonthDay(this DateTime value)
        {
            string format = Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.MonthDayPattern;
            // Shortens a full month name to its abbreviation, e.g. a MMMM d pattern becomes MMM d.
            format = format.Replace("MMMM", "MMM");
            return value.ToString(format);
        }
        public static string FormatMonthDay(this DateTime? value)
        {
            if (!value.HasValue)
                return "";

            return value.Value.FormatMonthDay();
        }


        public static string FormatShortDateTime(this DateTime value)
        {
            return value.FormatShortDate() + " " + value.FormatShortTime();
        }
        public static string FormatShortDateTime(this DateTime? value)
        {
            if (!value.HasValue)
                return "";

            return value.Value.FormatShortDateTime();
        }

        public static string FormatShortDate(this DateTime value)
        {
            string format = Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.ShortDatePattern;
            return value.ToString(format);
        }

        public static string FormatShortDate(this DateTime? value)
        {
            if (!value.HasValue)
                return "";

            return value.Value.FormatShortDate();
        }


        public static string FormatShortTime(this DateTime value)
        {
            string format = Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.ShortTimePattern;
            return value.ToString(format);
        }
        public static string FormatShortTime(this DateTime? value)
        {
            if (!value.HasValue)
                return "";

            return value.Value.FormatShortTime();
        }

        public static string FormatLongDate(this DateTime? value)
        {
            if (!value.HasValue)
                return "";

            return value.Value.FormatLongDate();
        }
        public static string FormatLongDate(this DateTime value)
        {
            string format = Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.LongDatePattern;
            return value.ToString(format);
        }

        public static string FormatLongTime(this DateTime? value)
        {
            if (!value.HasValue)
                return "";

            return value.Value.FormatLongTime();
        }
        public static string FormatLongTime(this DateTime value)
        {
            string format = Globalization.CultureInfo.CurrentUICulture.DateTimeFormat.LongTimePattern;
            return value.ToString(format);
        }

        public static string FormatLongDateTime(this DateTime? value)
        {
            if (!value.HasValue)
                return "";

            return value.Value.FormatLongDateTime();
        }
        public static string FormatLongDateTime(this DateTime value)
        {
            return value.FormatLongDate() + " " + value.FormatLongTime();
        }

        #endregion



        public static DateTime VanNow()
        {
            // Converts the local clock to the system zone with id Pacific Standard Time; the call
            // throws TimeZoneNotFoundException where the system has no zone with that id.
            return TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.Now, "Pacific Standard Time");
        }


        public static DateTime TrimToSecond(this DateTime time)
        {
            // Rebuilding from components drops milliseconds and smaller ticks while keeping Kind.
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, time.Second, time.Kind);
        }

        public static DateTime? TrimToSecond(this DateTime? time)
        {
            if (time == null)
                return null;

            return TrimToSecond(time.Value);
        }


        public static DateTime TrimToMinute(this DateTime time)
        {
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute, 0, time.Kind);
        }

        public static DateTime? TrimToMinute(this DateTime? time)
        {
            if (time == null)
                return null;

            return TrimToMinute(time.Value);
        }


        public static DateTime Trim(this DateTime date)
        {
            // Keeps only the date; unlike Date, the result always has Kind Unspecified.
            return new DateTime(date.Year, date.Month, date.Day);
        }



        public static DateTime To1972(this DateTime dateTime)
        {
            // 1972 is a leap year, so every month and day, including February 29, can be stored
            // there.
            return new DateTime(1972, dateTime.Month, dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond, dateTime.Kind);
        }
        public static DateTime? To1972(this DateTime? dateTime)
        {
            if (dateTime.HasValue)
                return dateTime.Value.To1972();

            return null;
        }
        public static DateTime From1972(this DateTime dateTime, int year)
        {
            // February 29 becomes February 28 when the target year is not a leap year; everything
            // else, time and Kind included, is copied.
            return new DateTime(year, dateTime.Month, dateTime.Day == 29 && dateTime.Month == 2 && !DateTime.IsLeapYear(year) ? 28 : dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second, dateTime.Millisecond, dateTime.Kind);
        }
        public static DateTime? From1972(this DateTime? dateTime, int year)
        {
            if (dateTime.HasValue)
                return dateTime.Value.From1972(year);

            return null;
        }


        public static DateTime RelativePreviousDate(this DateTime dateTime, int month, int day, bool inclusive = false)
        {
            int useyear;
            // Without inclusive, the occurrence must fall strictly before the date. From
            // 2023-03-10 with month 3 and day 10 the result is 2022-03-10, or 2023-03-10 when
            // inclusive; time of day is ignored in the comparison.
            if (inclusive)
                useyear = (dateTime.Month > month || (dateTime.Month == month && dateTime.Day >= day)) ? dateTime.Year : dateTime.Year - 1;
            else
                useyear = (dateTime.Month > month || (dateTime.Month == month && dateTime.Day > day)) ? dateTime.Year : dateTime.Year - 1;

            // February 29 moves back to the nearest leap year, e.g. from 2023-03-01 it steps
            // through 2023, 2022 and 2021 to 2020-02-29.
            if (month == 2 && day == 29)
            {
                for (; !DateTime.IsLeapYear(useyear); useyear--)
                {
                }

            }
            // The result is at midnight and keeps the input's Kind.
            return new DateTime(useyear, month, day, 0, 0, 0, dateTime.Kind);
        }
        public static DateTime RelativePreviousDate(this DateTime dateTime, DateTime monthAndDay, bool inclusive = false)
        {
            return dateTime.RelativePreviousDate(monthAndDay.Month, monthAndDay.Day, inclusive);
        }
        public static DateTime RelativeNextDate(this DateTime dateTime, int month, int day, bool inclusive = false)
        {
            int useyear;
            // Mirror of RelativePreviousDate: from 2023-03-10 with month 3 and day 10 the result
            // is 2024-03-10, or 2023-03-10 when inclusive, and February 29 steps forward to the
            // next leap year.
            if (inclusive)
                useyear = (dateTime.Month > month || (dateTime.Month == month && dateTime.Day > day)) ? dateTime.Year + 1 : dateTime.Year;
            else
                useyear = (dateTime.Month > month || (dateTime.Month == month && dateTime.Day >= day)) ? dateTime.Year + 1 : dateTime.Year;

            if (month == 2 && day == 29)
            {
                for (; !DateTime.IsLeapYear(useyear); useyear++)
                {
                }
            }
            return new DateTime(useyear, month, day, 0, 0, 0, dateTime.Kind);
        }
        public static DateTime RelativeNextDate(this DateTime dateTime, DateTime monthAndDay, bool inclusive = false)
        {
            return dateTime.RelativeNextDate(monthAndDay.Month, monthAndDay.Day, inclusive);
        }
        public static DateTime RelativePreviousDayOfWeek(this DateTime dateTime, DayOfWeek dayOfWeek, bool inclusive = false)
        {
            if (inclusive)
            {
                // DayOfWeek runs from Sunday 0 to Saturday 6, and a target later in the week than
                // dateTime lies in the previous week. From Wednesday, looking for Friday adds 5 -
                // 3 - 7 = -5 days, while looking for Monday adds 1 - 3 = -2.
                if (dateTime.DayOfWeek < dayOfWeek)
                    return dateTime.Date.AddDays((int)dayOfWeek - ((int)dateTime.DayOfWeek) - 7);
                return dateTime.Date.AddDays((int)dayOfWeek - ((int)dateTime.DayOfWeek));

            }

            // Without inclusive, a matching day counts as earlier in the week, so the result is
            // seven days back rather than the same date.
            if (dateTime.DayOfWeek <= dayOfWeek)
                return dateTime.Date.AddDays((int)dayOfWeek - ((int)dateTime.DayOfWeek) - 7);
            return dateTime.Date.AddDays((int)dayOfWeek - ((int)dateTime.DayOfWeek));
        }
        public static DateTime RelativeNextDayOfWeek(this DateTime dateTime, DayOfWeek dayOfWeek, bool inclusive = false)
        {
            if (inclusive)
            {
                // Inclusive keeps a matching day; from Wednesday, Friday adds 5 - 3 = 2 days and
                // Monday adds 7 + 1 - 3 = 5.
                if (dateTime.DayOfWeek <= dayOfWeek)
                    return dateTime.Date.AddDays((int)dayOfWeek - ((int)dateTime.DayOfWeek));

                return dateTime.Date.AddDays(7 + (int)dayOfWeek - ((int)dateTime.DayOfWeek));
            }

            // Without inclusive, a matching day moves a full week ahead.
            if (dateTime.DayOfWeek < dayOfWeek)
                return dateTime.Date.AddDays((int)dayOfWeek - ((int)dateTime.DayOfWeek));

            return dateTime.Date.AddDays(7+(int)dayOfWeek - ((int)dateTime.DayOfWeek));
        }

        public static DateTime[] FiscalQuarterEnds(this DateTime fiscalYearEnd)
        {
            // Only the month and day of these dates matter to the callers, which pass them to
            // RelativePreviousDate and RelativeNextDate; a year end of 2023-03-31 gives
            // 2023-06-30, 2023-09-30, 2023-12-31 and 2023-03-31.
            return new[] { fiscalYearEnd.AddMonthsMaintainingEnd(3), fiscalYearEnd.AddMonthsMaintainingEnd(6), fiscalYearEnd.AddMonthsMaintainingEnd(9), fiscalYearEnd };
        }
        public static DateTime[] FiscalQuarterStarts(this DateTime fiscalYearEnd)
        {
            // Each quarter starts the day after the preceding quarter end, and the first one
            // starts the day after the fiscal year end.
            return new[] { fiscalYearEnd.AddDays(1), fiscalYearEnd.AddMonthsMaintainingEnd(3).AddDays(1), fiscalYearEnd.AddMonthsMaintainingEnd(6).AddDays(1), fiscalYearEnd.AddMonthsMaintainingEnd(9).AddDays(1) };
        }

        //A special one - this handles the case where the last calculation is the fiscal year end is just before a leap day
        //It will not go to Feb 29th in next year
        public static DateTime AddMonthsMaintainingEnd(this DateTime dateTime, int value)
        {
            // A value on the last day of its month lands on the last day of the target month, e.g.
            // 2023-04-30 plus one month gives 2023-05-31, where AddMonths alone gives 2023-05-30;
            // other days use AddMonths unchanged.
            if (dateTime.Day == dateTime.DaysInMonth())
            {
                DateTime DateValue = dateTime.AddMonths(value).MonthEnd();

                //Preserve the time
                DateValue = DateValue.Date;
                // Taking the date part above drops the 23:59:59 that MonthEnd sets, and the
                // original hour, minute, second and millisecond are then added back.
                DateValue = DateValue.AddHours(dateTime.Hour);
                DateValue = DateValue.AddMinutes(dateTime.Minute);
                DateValue = DateValue.AddSeconds(dateTime.Second);
                DateValue = DateValue.AddMilliseconds(dateTime.Millisecond);
                return DateValue;

            }
            return dateTime.AddMonths(value);
        }
        public static int DaysInMonth(this DateTime dateTime)
        {
            return DateTime.DaysInMonth(dateTime.Year, dateTime.Month);
        }

        public static DateTime WeekStart(this DateTime dateTime, DayOfWeek firstDayOfWeek = DayOfWeek.Sunday)
        {
            // Inclusive, so a date already on firstDayOfWeek starts its own week, at midnight.
            return dateTime.RelativePreviousDayOfWeek(firstDayOfWeek, true);
        }
        public static DateTime WeekEnd(this DateTime dateTime, DayOfWeek firstDayOfWeek = DayOfWeek.Sunday)
        {
            // The next first day (exclusive) at midnight, less one second, is the last second of
            // the week: Wednesday 2023-03-15 with Sunday gives Saturday 2023-03-18 23:59:59.
            return dateTime.RelativeNextDayOfWeek(firstDayOfWeek).AddSeconds(-1);
        }

        public static DateTime MonthStart(this DateTime dateTime)
        {
            return new DateTime(dateTime.Year, dateTime.Month, 1, 0, 0, 0, dateTime.Kind);
        }
        public static DateTime MonthEnd(this DateTime dateTime)
        {
            // Last second of the month, 23:59:59, keeping Kind.
            return dateTime.MonthStart().AddMonths(1).AddSeconds(-1);
        }

        public static DateTime YearStart(this DateTime dateTime)
        {
            return new DateTime(dateTime.Year, 1, 1, 0, 0, 0, dateTime.Kind);
        }
        public static DateTime YearEnd(this DateTime dateTime)
        {
            return dateTime.YearStart().AddYears(1).AddSeconds(-1);
        }

        public static DateTime FiscalYearStart(this DateTime dateTime, DateTime fiscalYearEnd)
        {
            DateTime fiscalYearStart = fiscalYearEnd.AddDays(1);
            // Inclusive, so the first day of the fiscal year belongs to it. With a year end of
            // March 31 the start is April 1, giving 2023-04-01 for 2023-05-10 and 2022-04-01 for
            // 2023-02-10.
            return dateTime.RelativePreviousDate(fiscalYearStart, true);
        }
        public static DateTime FiscalYearEnd(this DateTime dateTime, DateTime fiscalYearEnd)
        {
            // Inclusive, so the year end date itself is returned on that day; the result is at
            // midnight, not the last second.
            return dateTime.RelativeNextDate(fiscalYearEnd, true);
        }

        public static DateTime FiscalQuarterStart(this DateTime dateTime, DateTime fiscalYearEnd)
        {
            // Finds each quarter end's latest occurrence strictly before dateTime and sorts newest
            // first; the day after the first item is the quarter start. With year end March 31 and
            // 2023-08-15 the candidates are 2023-06-30, 2022-09-30, 2022-12-31 and 2023-03-31,
            // giving 2023-07-01.
            return (from quarterEnd in fiscalYearEnd.FiscalQuarterEnds()
                    let quarterStart = dateTime.RelativePreviousDate(quarterEnd)
                    orderby quarterStart descending
                    select quarterStart).FirstOne().AddDays(1);
        }
        public static DateTime FiscalQuarterEnd(this DateTime dateTime, DateTime fiscalYearEnd)
        {
            // Takes each quarter end's next occurrence on or after dateTime and sorts earliest
            // first; for 2023-08-15 with year end March 31 that is 2023-09-30 at midnight.
            return (from quarterStart in fiscalYearEnd.FiscalQuarterEnds()
                    let quarterEnd = dateTime.RelativeNextDate(quarterStart, true)
                    orderby quarterEnd
                    select quarterEnd).FirstOne();
                        
        }

        public static DateTime CurrentMonthStart()
        {
            var today = DateTime.Today;
            // Built from DateTime.Today, but the result has Kind Unspecified and no time of day.
            return new DateTime(today.Year, today.Month, 1);
        }
        public static DateTime CurrentMonthEnd()
        {
            // Unlike MonthEnd, the month ends here are the last day at midnight rather than
            // 23:59:59.
            return CurrentMonthStart().AddMonths(1).AddDays(-1);
        }
        public static DateTime LastMonthStart()
        {
            return CurrentMonthStart().AddMonths(-1);
        }
        public static DateTime LastMonthEnd()
        {
            return LastMonthStart().AddMonths(1).AddDays(-1);
        }
    }
}
