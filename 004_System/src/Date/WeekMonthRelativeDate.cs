/*
 * Describes the n-th weekday of a month, counted from its start or from its end, such as the first
 * Monday in September or the second last Sunday in March. GetDay finds the day of the month for a
 * year from the weekday of the month's first or last day. Exists, Matches and InstantiateImpl all
 * use GetDay, so a fifth occurrence that a month lacks gives a day outside the month, and Exists
 * reports false.
 */
using System;
using System.Collections.Generic;
using System.Resources;

namespace System.Date
{
    public class WeekMonthRelativeDate : Date
    {
        /// <summary>
        /// FromStart counts forward from the 1st; FromEnd counts backward from the month's last
        /// day.
        /// </summary>
        public enum RelativePosition
        {
            FromStart  // default
           , FromEnd
        }

        public static Boolean TryParseWeekMonthRelativeDate(
            String[] split,
            out Date date)
        {
            date = null;

            const Int32 minLength = 4;

            if (split.Length < minLength)
            {
                return false;
            }

            RelativePosition rp;
            DayOfWeek dayOfWeek;
            Int32 i = 0;
            UInt32 ordinal;

            // The ordinal is optional and defaults to 1, so "last Monday in May" means the first
            // occurrence counted from the end.
            if (TryParseOrdinal(split[i], out ordinal))
            {
                ++i;
            }
            else
            {
                ordinal = 1u;
            }

            if (String.Compare(split[i], "last", StringComparison.OrdinalIgnoreCase) == 0)
            {
                rp = RelativePosition.FromEnd;
                ++i;
            }
            else
            {
                rp = RelativePosition.FromStart;
            }

            // Exactly three tokens must remain: the weekday, "in" or "of", and the month. With no
            // ordinal and no "last", four tokens leave one too many and the text is rejected.
            if (i != split.Length - 3)
            {
                return false;
            }
            
            // Case-sensitive: "Monday" parses but "monday" does not.
            if (!Enum.TryParse<DayOfWeek>(split[i++], out dayOfWeek))
            {
                return false;
            }

            if (
                String.Compare(split[i], "in", StringComparison.OrdinalIgnoreCase) != 0
                && String.Compare(split[i], "of", StringComparison.OrdinalIgnoreCase) != 0
            )
            {
                return false;
            }

            ++i;

            Month m;
            if (!System.Date.Month.TryParse(split[i], out m))
            {
                return false;
            }

            date = new WeekMonthRelativeDate(m, dayOfWeek, ordinal, rp);
            return true;
        }

        private static Boolean TryParseOrdinal(String str, out UInt32 ordinal)
        {
            // Only the first five ordinals are recognised, matching the constructor's limit of 5.
            switch (str.ToLowerInvariant())
            {
                case "first":
                case "1st":
                case "1":
                    ordinal = 1;
                    return true;

                case "2nd":
                case "second":
                case "2":
                    ordinal = 2;
                    return true;

                case "third":
                case "3rd":
                case "3":
                    ordinal = 3;
                    return true;

                case "4th":
                case "fourth":
                case "4":
                    ordinal = 4;
                    return true;

                case "fifth":
                case "5th":
                case "5":
                    ordinal = 5;
                    return true;

                default:
                    ordinal = 0;
                    return false;
            }
        }

        public UInt32 Month { get; private set; }  // one-indexed

        public DayOfWeek DayOfWeek { get; private set; }

        public UInt32 Ordinal { get; private set; }  // one-indexed; 1 = first, 2 = second, et cetera

        public RelativePosition RelativeTo { get; private set; }

        public WeekMonthRelativeDate(
            UInt32 month,
            DayOfWeek dayOfWeek,
            UInt32 ordinal,
            RelativePosition relativeTo
        )
        {
            if (month > 12 || month < 1)
            {
                throw new ArgumentException(
                    String.Format("invalid month integer: {0}.", month),
                    "month"
                );
            }

            // The values are cast to Int32 because a DayOfWeek variable can hold any integer, not
            // just the seven named values.
            if ((Int32)dayOfWeek < (Int32)DayOfWeek.Sunday || (Int32)dayOfWeek > (Int32)DayOfWeek.Saturday)
            {
                throw new ArgumentException(
                    String.Format("invalid day of week: {0}.", dayOfWeek),
                    "dayOfWeek"
                );
            }

            if (ordinal > 5 || ordinal < 1)
            {
                throw new ArgumentException(
                    String.Format("invalid ordinal: {0} ({0} > 5 || {0} < 1).", ordinal),
                    "ordinal"
                );
            }

            if (relativeTo != RelativePosition.FromEnd && relativeTo != RelativePosition.FromStart)
            {
                throw new ArgumentException(
                    String.Format("invalid relative position: {0}.", relativeTo),
                    "relativeTo"
                );
            }

            this.Month = month;
            this.DayOfWeek = dayOfWeek;
            this.Ordinal = ordinal;
            this.RelativeTo = relativeTo;
        }

        public String OrdinalString
        {
            get
            {
                switch (Ordinal)
                {
                    case 1:
                        return "first";

                    case 2:
                        return "second";

                    case 3:
                        return "third";

                    case 4:
                        return "fourth";

                    case 5:
                        return "fifth";

                    default:
                        throw new InvalidOperationException();
                }
            }
        }

        #region implementation of Date
        public override Boolean Exists(UInt32 year)
        {
            var day = GetDay(year);
            // The lower bound catches a FromEnd result of exactly 0, such as 28 - 0 - 28 in
            // February. Results below zero wrap around and fail the upper bound.
            return 1 <= day && day <= DateTime.DaysInMonth((Int32)year, (Int32)Month);
        }

        public override Boolean Matches(DateTime dateTime)
        {
            return dateTime.Month == Month && dateTime.Day == GetDay((UInt32)dateTime.Year);
        }

        public override String ToString()
        {
            List<String> strings = new List<String>();

            // The first occurrence from the end prints as plain "last", which the parser reads
            // back with the default ordinal 1.
            if (!(this.RelativeTo == RelativePosition.FromEnd && Ordinal == 1))
            {
                strings.Add(this.OrdinalString);
            }

            if (this.RelativeTo == RelativePosition.FromEnd)
            {
                strings.Add("last");
            }

            strings.Add(DayOfWeek.ToString());
            strings.Add("in");
            strings.Add(System.Date.Month.GetFromOrdinal(Month).Name);

            return String.Join(" ", strings);
        }

        /// <summary>
        /// GetDay is used here without a bounds check because Instantiate has already confirmed
        /// Exists for the year.
        /// </summary>
        protected override DateTime InstantiateImpl(UInt32 year, DateTimeKind dateTimeKind)
        {
            return new DateTime(
                (Int32)year,
                (Int32)Month,
                (Int32)GetDay(year),
                0, 0, 0,
                dateTimeKind
            );
        }
        #endregion

        #region private helper methods
        private UInt32 GetTargetRelativeFromStart(UInt32 year)
        {
            Int32 diff;
            // Counts the days from the 1st to the first occurrence of the weekday, 0 to 6.
            // Example: September 2021 starts on a Wednesday, so Monday gives 1 - 3 = -2, plus 7 is
            // 5, and the first Monday is the 6th.
            var dayOfWeekOfFirstOfMonth = new DateTime((Int32)year, (Int32)Month, 1).DayOfWeek;
            diff = DayOfWeek - dayOfWeekOfFirstOfMonth;
            if (diff < 0)
            {
                diff += (Int32)DayOfWeek.Saturday + 1;
            }

            return (UInt32)diff;
        }

        private UInt32 GetTargetRelativeFromEnd(UInt32 year)
        {
            Int32 diff;
            // Counts the days back from the month's last day to the last occurrence of the
            // weekday, 0 to 6. Example: May 2021 ends on Monday the 31st, so the last Monday has
            // diff 0.
            var dayOfWeekOfLastOfMonth = new DateTime((Int32)year, (Int32)Month, DateTime.DaysInMonth((Int32)year, (Int32)Month)).DayOfWeek;
            diff = dayOfWeekOfLastOfMonth - DayOfWeek;
            if (diff < 0)
            {
                diff += (Int32)DayOfWeek.Saturday + 1;
            }

            return (UInt32)diff;
        }

        private UInt32 GetDay(UInt32 year)
        {
            if (RelativeTo == RelativePosition.FromStart)
            {
                // Adds a whole week for each later occurrence. Example: the fifth Monday in
                // February 2021, which starts on a Monday, gives 0 + 28 + 1 = 29, beyond the
                // month's 28 days.
                return GetTargetRelativeFromStart(year) + 7 * (this.Ordinal - 1) + 1;
            }
            else
            {
                // The subtraction is unsigned, so going below zero wraps to a very large value,
                // which Exists then rejects.
                return (UInt32)DateTime.DaysInMonth((Int32)year, (Int32)Month) - GetTargetRelativeFromEnd(year) - 7 * (Ordinal - 1);
            }
        }
        #endregion
    }
}
