/*
 * Abstract base for recurring yearly dates: subclasses report whether the date occurs in a year,
 * test a DateTime against it, and build a DateTime for a year. TryParse picks a subclass from the
 * shape of the text. Several subclass parsers call TryParse again on their trailing tokens, so
 * forms nest, as in "3 days after Easter". Instantiate checks Exists before calling the subclass's
 * InstantiateImpl.
 */
using System;
using System.Date.Computes;
using System.Globalization;

namespace System.Date
{
    using Computes;

    public abstract class Date
    {
        public abstract Boolean Exists(UInt32 year);

        public abstract Boolean Matches(DateTime dateTime);

        public static Boolean TryParse(
            String str,
            out Date date
        )
        {
            if (str == null)
            {
                throw new ArgumentNullException("str");
            }

            // Named computus texts are looked up before splitting, so multi-word names such as
            // "western easter" match whole; surrounding whitespace is ignored.
            IComputus computus = ComputusTools.GetNamedComputus(str.Trim());
            if (computus != null)
            {
                date = new ComputusDate(computus);
                return true;
            }

            String[] split = str.Split(
                new Char[] { ' ', '\t', '\r', '\n', '\v' },
                StringSplitOptions.RemoveEmptyEntries
            );

            // Whitespace-only text ends here with false, while null text has already thrown above.
            if (split.Length == 0)
            {
                date = null;
                return false;
            }

            // Keyword forms are checked before token counts, so "Observed" and "Proximate" texts
            // of any length go to their own parsers.
            if (
                String.Compare(
                    split[0],
                    "Observed",
                    StringComparison.OrdinalIgnoreCase
                ) == 0
            )
            {
                return CoalescingObservanceDate.TryParseCoalescingObservanceDate(split, out date);
            }

            if (
                String.Compare(
                    split[0],
                    "Proximate",
                    StringComparison.OrdinalIgnoreCase
                ) == 0
            )
            {
                return ProximateDayOfWeekDate.TryParseProximateDayOfWeekDate(split, out date);
            }

            const Int32 lengthCalendarDate = 2;
            // Exactly two tokens are read as day then month, as in "4 July".
            if (split.Length == lengthCalendarDate)
            {
                return CalendarDate.TryParseCalendarDate(split[0], split[1], out date);
            }

            UInt32 offset;
            const Int32 lengthRelativeDate = 4;
            // Text with at least four tokens and a leading unsigned number goes to the
            // relative-date parser, and that parser's answer is returned. So "2 Monday in May"
            // never reaches the week-of-month parser below, while "2nd Monday in May" does.
            if (
                split.Length >= lengthRelativeDate
                && UInt32.TryParse(
                    split[0],
                    NumberStyles.Number,
                    CultureInfo.InvariantCulture,
                    out offset
                )
            )
            {
                return RelativeDate.TryParseRelativeDate(
                    offset: offset,
                    day: split[1],
                    beforeAfter: split[2],
                    latter: split[(lengthRelativeDate - 1)..],
                    date: out date
                );
            }

            const Int32 lengthWeekMonthRelativeDate1 = 4;
            const Int32 lengthWeekMonthRelativeDate2 = 5;
            // Four or five tokens, such as "first Monday in September" or "second last Sunday in
            // March".
            if (split.Length == lengthWeekMonthRelativeDate1 || split.Length == lengthWeekMonthRelativeDate2)
            {
                return WeekMonthRelativeDate.TryParseWeekMonthRelativeDate(split, out date);
            }

            date = null;
            return false;
        }

        public static Date Parse(
            String str
        )
        {
            Date date;
            if (TryParse(str, out date))
            {
                return date;
            }
            else
            {
                throw new ArgumentException(
                    String.Format(
                        "could not parse `{0}' as a date",
                        str
                    )
                );
            }
        }

        protected static Boolean TryParseTemporalDirection(
            String str,
            out TemporalDirection ret
        )
        {
            // Null becomes the empty string and is rejected like any unknown word; on failure ret
            // is still set to Forward because the out parameter must be assigned.
            switch
            (
                str?.ToLowerInvariant()
                ??
                String.Empty
            )
            {
                case "forward":
                case "next":
                case "after":
                case "subsequent":
                case "following":
                case "future":
                    ret = TemporalDirection.Forward;
                    return true;

                case "back":
                case "past":
                case "preceding":
                case "before":
                case "backward":
                case "previous":
                    ret = TemporalDirection.Backward;
                    return true;

                default:
                    ret = TemporalDirection.Forward;
                    return false;
            }
        }

        /// <summary>
        /// The existence check runs here, before InstantiateImpl. Wrapping forms call Instantiate
        /// on their base, so the base's own check runs as well.
        /// </summary>
        public virtual DateTime Instantiate(
            UInt32 year,
            DateTimeKind dateTimeKind = DateTimeKind.Utc
        )
        {
            if (!Exists(year))
            {
                throw new ArgumentException(
                    String.Format(
                        "Cannot instantiate Date object to DateTime: the given Date object `{0}' does not exist in the given year `{1}'.",
                        ToString(),
                        year
                    ),
                    "year"
                );
            }

            return InstantiateImpl(year, dateTimeKind);
        }

        protected abstract DateTime InstantiateImpl(
            UInt32 year,
            DateTimeKind dateTimeKind
        );
    }
}
