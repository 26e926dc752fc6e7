/*
 * Represents a fixed day of a month that recurs every year, such as 4 July. The parser and the
 * constructor both check the day against a leap year, so 29 February is accepted up front. Exists
 * later checks the day against the real year. Matches ignores the year, and InstantiateImpl builds
 * a midnight DateTime of the requested kind.
 */
using System;
using System.Globalization;

namespace System.Date
{
    public class CalendarDate : Date
    {
        /// <summary>
        /// Year 2000 is a leap year, so checking against it admits 29 February; a non-leap year
        /// would reject that date outright.
        /// </summary>
        private const Int32 ARBITRARY_LEAP_YEAR = 2000;

        public static Boolean TryParseCalendarDate(
            String dayString,
            String monthString,
            out Date date)
        {
            UInt32 day;

            // The parsed Month converts implicitly to its ordinal, both for DaysInMonth and for
            // the constructor below. Example: "31" with "apr" fails because April has 30 days.
            if (
                !UInt32.TryParse(dayString, NumberStyles.Number, CultureInfo.InvariantCulture, out day)
                || !System.Date.Month.TryParse(monthString, out Month month)
                || (day > DateTime.DaysInMonth(ARBITRARY_LEAP_YEAR, month))
                || (day < 1)
            )
            {
                date = null;
                return false;
            }

            date = new CalendarDate(month, day);
            return true;
        }

        public UInt32 Day { get; private set; }

        public UInt32 Month { get; private set; }

        public CalendarDate(
            UInt32 month,
            UInt32 day
        )
        {
            if (month >12 || month < 1)
            {
                throw new ArgumentException(
                    String.Format("invalid month integer: {0}.", month),
                    "month"
                );
            }

            if ((day > DateTime.DaysInMonth(ARBITRARY_LEAP_YEAR, (int)month)) || (day < 1))
            {
                throw new ArgumentException(
                    String.Format("invalid day integer: {0} ({0} > {1} || {0} < 1).", day, DateTime.DaysInMonth(ARBITRARY_LEAP_YEAR, (int)month)),
                    "day"
                );
            }

            this.Day = day;
            this.Month = month;
        }

        /// <summary>
        /// Example: for 29 February, 2021 gives false and 2024 gives true.
        /// </summary>
        public override Boolean Exists(UInt32 year)
        {
            return Day <= DateTime.DaysInMonth((Int32)year, (Int32)Month);
        }

        public override Boolean Matches(DateTime dateTime)
        {
            return
                dateTime.Day == Day
                &&
                dateTime.Month == Month;
        }

        protected override DateTime InstantiateImpl(
            UInt32 year,
            DateTimeKind dateTimeKind
        )
        {
            return new DateTime(
                (Int32)year,
                (Int32)Month,
                (Int32)Day,
                0, 0, 0,
                dateTimeKind
            );
        }

        public override String ToString()
        {
            return String.Format(
                "{0} {1}",
                Day,
                System.Date.Month.GetFromOrdinal(Month).Name
            );
        }
    }
}
