/*
 * Wraps another Date and moves its yearly occurrence off certain weekdays, as when a holiday on
 * Sunday is observed on Monday. Parsing reads the keyword "observed", then one or more four-token
 * weekday rules, then hands the remaining tokens back to Date.TryParse as the base date.
 * ConvertForward applies the first rule whose weekday matches, and InstantiateImpl runs it on the
 * instantiated base. Matches inverts the rules through ConvertBackward to find base occurrences
 * that could land on a given day.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Date
{
    public class CoalescingObservanceDate : Date
    {
        /// <summary>
        /// A rule reads "&lt;direction&gt; &lt;replacement&gt; if &lt;weekday&gt;". When a date
        /// falls on DayOfWeek, ConvertForward hands ReplacementDayOfWeek to RelativeNextDayOfWeek
        /// for Forward and to RelativePreviousDayOfWeek otherwise.
        /// </summary>
        public struct WeekDayRule
        {
            public DayOfWeek DayOfWeek;

            public DayOfWeek ReplacementDayOfWeek;

            public TemporalDirection Direction;

            /// <summary>
            /// On success, consumes four tokens from the front of str; on failure, leaves str
            /// unchanged, so the caller can loop until the first group that is not a rule. Example:
            /// ["Next","Monday","if","Sunday,","4","July"] yields one rule and leaves ["4","July"].
            /// </summary>
            public static Boolean TryParseWeekDayRule(
                ref String[] str,
                out WeekDayRule weekDayRule
            )
            {
                weekDayRule = default(WeekDayRule);

                const Int32 split_length = 4;

                if (str.Length < split_length)
                {
                    return false;
                }

                // The literal "if" is checked before anything else, so a base such as "2 days
                // after Easter" is not taken for a rule.
                if (String.Compare(
                    str[2],
                    "if",
                    StringComparison.OrdinalIgnoreCase
                ) != 0)
                {
                    return false;
                }

                TemporalDirection direction;

                if (!TryParseTemporalDirection(str[0], out direction))
                {
                    return false;
                }

                DayOfWeek dayOfWeek;
                DayOfWeek replacementDayOfWeek;

                if (!Enum.TryParse<DayOfWeek>(str[1], true, out replacementDayOfWeek))
                {
                    return false;
                }
                // ToString separates rules with ", ", so a trailing comma is stripped before the
                // weekday is parsed.
                if (str[3].EndsWith(","))
                {
                    if (!Enum.TryParse<DayOfWeek>(str[3].Substring(0, str[3].Length - 1), true, out dayOfWeek))
                    {
                        return false;
                    }
                }
                else if (!Enum.TryParse<DayOfWeek>(str[3], true, out dayOfWeek))
                {
                    return false;
                }

                weekDayRule = new WeekDayRule(
                    dayOfWeek: dayOfWeek,
                    replacementDayOfWeek: replacementDayOfWeek,
                    direction: direction
                );

                str = str[split_length..];

                return true;
            }

            public WeekDayRule(
                DayOfWeek dayOfWeek,
                DayOfWeek replacementDayOfWeek,
                TemporalDirection direction)
            {
                this.DayOfWeek = dayOfWeek;
                this.ReplacementDayOfWeek = replacementDayOfWeek;
                this.Direction = direction;
            }

            /// <summary>
            /// Produces the text the parser reads back, such as "Next Monday if Sunday"; any
            /// Direction other than Forward prints as "Previous".
            /// </summary>
            public override String ToString()
            {
                return String.Format(
                    "{0} {1} if {2}",
                    Direction == TemporalDirection.Forward ? "Next" : "Previous",
                    ReplacementDayOfWeek,
                    DayOfWeek
                );
            }
        }

        public static Boolean TryParseCoalescingObservanceDate(
            String[] split,
            out Date date
        )
        {
            date = null;

            if (
                String.Compare(
                    split[0],
                    "observed",
                    StringComparison.OrdinalIgnoreCase
                ) != 0
            )
            {
                return false;
            }

            split = split[1..];

            var weekDayRules = new List<CoalescingObservanceDate.WeekDayRule>();

            CoalescingObservanceDate.WeekDayRule weekDayRule;
            while (CoalescingObservanceDate.WeekDayRule.TryParseWeekDayRule(
                str: ref split,
                weekDayRule: out weekDayRule
            ))
            {
                weekDayRules.Add(weekDayRule);
            }

            // At least one rule is required, so "observed 4 July" is rejected rather than read as
            // the bare base date.
            if (weekDayRules.Count == 0)
            {
                return false;
            }

            Date relativeTo;
            // The leftover tokens are rejoined and parsed recursively, so the base can be any
            // supported form, such as "4 July" or "Easter".
            if (!Date.TryParse(
                str: String.Join(" ", split),
                date: out relativeTo
            ))
            {
                return false;
            }

            date = new CoalescingObservanceDate(
                relativeTo: relativeTo,
                weekDayRules: weekDayRules
            );

            return true;
        }

        public Date RelativeTo { get; private set; }

        public WeekDayRule[] WeekDayRules { get; private set; }

        public CoalescingObservanceDate(
            Date relativeTo,
            List<CoalescingObservanceDate.WeekDayRule> weekDayRules
        )
        {
            this.RelativeTo = relativeTo ?? throw new ArgumentNullException("realtiveTo");

            // The list is copied into an array, so later changes to the caller's list do not
            // affect this date.
            var array = weekDayRules?.ToArray();
            if (array == null)
            {
                throw new ArgumentNullException("weekDayRules");
            }

            WeekDayRules = array;
        }

        /// <summary>
        /// Existence comes from the base alone; the weekday shift is applied only when
        /// instantiating.
        /// </summary>
        public override Boolean Exists(UInt32 year)
        {
            return RelativeTo.Exists(year);
        }

        public override Boolean Matches(DateTime dateTime)
        {
            // Works backward: every date that a rule could have moved onto dateTime, and dateTime
            // itself, is tested against the base date and must be moved onto dateTime.
            foreach (var preImage in ConvertBackward(dateTime).Append(dateTime))
            {
                // The second test keeps only candidates whose forward conversion lands on
                // dateTime, so a base occurrence that a rule shifts elsewhere does not match on
                // its original day.
                if (RelativeTo.Matches(preImage) && ConvertForward(preImage).Date == dateTime.Date)
                {
                    return true;
                }
            }

            return false;
        }

        private DateTime ConvertForward(
            DateTime dateTime
        )
        {
            // Rules are tried in order, and only the first whose DayOfWeek equals the date's
            // weekday is applied, so shifts never chain.
            foreach (WeekDayRule wdr in WeekDayRules)
            {
                if (wdr.DayOfWeek == dateTime.DayOfWeek)
                {
                    if (wdr.Direction == TemporalDirection.Forward)
                    {
                        return dateTime.RelativeNextDayOfWeek(wdr.ReplacementDayOfWeek);
                    }
                    else
                    {
                        return dateTime.RelativePreviousDayOfWeek(wdr.ReplacementDayOfWeek);
                    }
                }
            }

            return dateTime;
        }

        /// <summary>
        /// Each rule whose ReplacementDayOfWeek is dateTime's weekday adds one candidate, using the
        /// opposite stepping method to its Direction; Matches filters these candidates with
        /// ConvertForward.
        /// </summary>
        private DateTime[] ConvertBackward(DateTime dateTime)
        {
            var ret = new List<DateTime>();

            foreach (WeekDayRule wdr in WeekDayRules)
            {
                if (wdr.ReplacementDayOfWeek == dateTime.DayOfWeek)
                {
                    if (wdr.Direction == TemporalDirection.Forward)
                    {
                        ret.Add(dateTime.RelativePreviousDayOfWeek(wdr.DayOfWeek));
                    }
                    else
                    {
                        ret.Add(dateTime.RelativeNextDayOfWeek(wdr.DayOfWeek));
                    }
                }
            }

            return ret.ToArray();
        }

        public override String ToString()
        {
            if (WeekDayRules.Length == 0)
            {
                return RelativeTo.ToString();
            }

            return String.Format(
                "observed {0} {1}",
                 String.Join(", ", WeekDayRules),
                 RelativeTo.ToString()
            );
        }

        protected override DateTime InstantiateImpl(UInt32 year, DateTimeKind dateTimeKind)
        {
            return ConvertForward(RelativeTo.Instantiate(year, dateTimeKind));
        }
    }
}
