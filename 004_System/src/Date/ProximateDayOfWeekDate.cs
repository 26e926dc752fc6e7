/*
 * Places a date on a given weekday before or after a base Date, as in "Proximate Monday Following
 * 4 July". Parsing reads the weekday and the direction, then parses the remaining tokens
 * recursively as the base. Instantiation passes the base's DateTime and the weekday to
 * RelativeNextDayOfWeek or RelativePreviousDayOfWeek, depending on the direction. Matches searches
 * the week on the opposite side of a candidate for a day the base matches.
 */
namespace System.Date
{
    public class ProximateDayOfWeekDate : Date
    {
        public static Boolean TryParseProximateDayOfWeekDate(
            String[] split,
            out Date date)
        {
            date = null;

            // Four tokens is the minimum: the keyword, the weekday, the direction and a base of at
            // least one token, such as "Easter".
            if (split.Length < 4)
            {
                return false;
            }

            if (
                String.Compare(
                    split[0],
                    "Proximate",
                    StringComparison.OrdinalIgnoreCase
                ) != 0
            )
            {
                return false;
            }

            DayOfWeek dayOfWeek;
            // This overload is case-sensitive, so "monday" fails where "Monday" succeeds.
            if (!Enum.TryParse<DayOfWeek>(split[1], out dayOfWeek))
            {
                return false;
            }

            TemporalDirection direction;
            if (!TryParseTemporalDirection(split[2], out direction))
            {
                return false;
            }

            Date relativeTo;
            if (!Date.TryParse(
                String.Join(" ", split[3..]),
                out relativeTo
            ))
            {
                return false;
            }

            date = new ProximateDayOfWeekDate(
                relativeTo: relativeTo,
                dayOfWeek: dayOfWeek,
                direction: direction
            );
            return true;
        }

        public DayOfWeek DayOfWeek { get; private set; }

        public TemporalDirection Direction { get; private set; }

        public Date RelativeTo { get; private set; }

        public ProximateDayOfWeekDate(
            Date relativeTo,
            DayOfWeek dayOfWeek,
            TemporalDirection direction
        )
        {
            // A null base throws at once; the weekday and direction are stored as given, without
            // range checks.
            this.RelativeTo = relativeTo ?? throw new ArgumentNullException("relativeTo");
            this.DayOfWeek = dayOfWeek;
            this.Direction = direction;
        }

        public override Boolean Exists(UInt32 year)
        {
            return RelativeTo.Exists(year);
        }

        public override Boolean Matches(DateTime dateTime)
        {
            if (dateTime.DayOfWeek != DayOfWeek)
            {
                return false;
            }

            const int weekInDays = 7;

            // i runs from 1 to 7, so the base must lie one to seven days away and never on
            // dateTime itself. Example: Forward with Monday 5 July tests 4 July back through 28
            // June.
            for (int i = 1; i <= weekInDays; ++i)
            {
                if (
                    RelativeTo.Matches(
                        dateTime.AddDays(
                            i *
                                (Direction == TemporalDirection.Backward
                                    ? 1
                                    : -1)
                        )
                    )
                )
                {
                    return true;
                }
            }

            return false;
        }

        protected override DateTime InstantiateImpl(
            UInt32 year,
            DateTimeKind dateTimeKind
        )
        {
            // The base's Instantiate runs its own existence check before the weekday step.
            if (Direction == TemporalDirection.Forward)
            {
                return
                    RelativeTo.Instantiate(year, dateTimeKind)
                    .RelativeNextDayOfWeek(DayOfWeek);
            }
            else
            {
                return
                    RelativeTo.Instantiate(year, dateTimeKind)
                    .RelativePreviousDayOfWeek(DayOfWeek);
            }
        }

        /// <summary>
        /// Prints "Following" or "Preceding", both of which TryParseTemporalDirection reads back.
        /// </summary>
        public override String ToString()
        {
            return String.Format(
                "Proximate {0} {1} {2}",
                DayOfWeek,
                Direction == TemporalDirection.Forward ? "Following" : "Preceding",
                RelativeTo
            );
        }
    }
}
