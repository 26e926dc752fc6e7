/*
 * Represents the twelve months as shared static instances that compare, hash and convert by their
 * one-based Ordinal. A month can be looked up by ordinal, by full name or three-letter
 * abbreviation, or by a prefix that only one month name starts with. The comparison operators and
 * the Int32 and UInt32 conversions treat null as ordinal 0, so null sorts before January and two
 * nulls are equal.
 */
using System;

namespace System.Date
{
    public class Month
        : IComparable<Month>
    {
        private Month(
            String name,
            Int32 ordinal
        )
        {
            this.Name = name;
            this.Ordinal = ordinal;
        }

        /// <summary>
        /// Builds a new array on every access, so a caller may change the returned array without
        /// affecting later calls; January is at index 0.
        /// </summary>
        public static Month[] All
            => new Month[]
            {
                January, February, March, April, May, June,
                July, August, September, October, November, December
            };

        public static Month GetFromOrdinal(
            Int32 monthOrdinal
        )
        {
            // Example: ordinal 3 reads All[2], which is March; 0 and 13 throw.
            if (monthOrdinal >= 1 && monthOrdinal <= 12)
            {
                return All[monthOrdinal - 1];
            }
            else
            {
                throw new ArgumentException(
                    String.Format(
                        "no such month with ordinal value `{0}'",
                        monthOrdinal
                    )
                );
            }
        }

        /// <summary>
        /// Same as the Int32 overload, for the unsigned ordinals the date classes use.
        /// </summary>
        public static Month GetFromOrdinal(
            UInt32 monthOrdinal
        )
        {
            if (monthOrdinal >= 1 && monthOrdinal <= 12)
            {
                return All[monthOrdinal - 1];
            }
            else
            {
                throw new ArgumentException(
                    String.Format(
                        "no such month with ordinal value `{0}'",
                        monthOrdinal
                    )
                );
            }
        }

        public static Month Parse(
            String str
        )
        {
            if (!TryParse(str, out Month month))
            {
                throw new ArgumentException(
                    String.Format(
                        "cannot parse `{0}' as a month",
                        str
                    )
                );
            }
            else
            {
                return month;
            }
        }

        /// <summary>
        /// Succeeds only when exactly one month name starts with str, ignoring case. "Se" gives
        /// September, while "Ju" matches June and July and fails. An empty string matches all
        /// twelve and fails.
        /// </summary>
        public static Boolean TryParseAnyUniquelyIdentifyingPrefix(String str, out Month month)
        {
            Month theOne = null;
            month = null;

            foreach (var m in All)
            {
                if (m.Name.StartsWith(str, StringComparison.OrdinalIgnoreCase))
                {
                    if (theOne == null)
                    {
                        theOne = m;
                    }
                    else
                    {
                        // A second match ends the search at once, since the prefix is no longer
                        // unique.
                        return false;
                    }
                }
            }

            if (theOne != null)
            {
                month = theOne;
                return true;
            }

            return false;
        }

        public static Boolean TryParse(
            String str,
            out Month month
        )
        {
            // Accepts full names and three-letter abbreviations in any case, while forms such as
            // "sept" fail. Null throws rather than returning false.
            switch
            (
                str?.ToLowerInvariant()
                ??
                throw new ArgumentNullException("str")
            )
            {
                case "january":
                case "jan":
                    month = January;
                    return true;

                case "february":
                case "feb":
                    month = February;
                    return true;

                case "march":
                case "mar":
                    month = March;
                    return true;

                case "april":
                case "apr":
                    month = April;
                    return true;

                // May has no separate abbreviation because its name already has three letters.
                case "may":
                    month = May;
                    return true;

                case "june":
                case "jun":
                    month = June;
                    return true;

                case "july":
                case "jul":
                    month = July;
                    return true;

                case "august":
                case "aug":
                    month = August;
                    return true;

                case "september":
                case "sep":
                    month = September;
                    return true;

                case "october":
                case "oct":
                    month = October;
                    return true;

                case "november":
                case "nov":
                    month = November;
                    return true;

                case "december":
                case "dec":
                    month = December;
                    return true;

                default:
                    month = null;
                    return false;
            }
        }

        /// <summary>
        /// Compares ordinals only, with null taken as 0, so null &lt; January is true.
        /// </summary>
        public static Boolean operator >(
            Month left,
            Month right
        )
        {
            return
                (left?.Ordinal ?? 0) > (right?.Ordinal ?? 0);
        }

        public static Boolean operator <(
            Month left,
            Month right
        )
        {
            return
                (left?.Ordinal ?? 0) < (right?.Ordinal ?? 0);
        }

        public static Boolean operator >=(
            Month left,
            Month right
        )
        {
            return
                (left?.Ordinal ?? 0) >= (right?.Ordinal ?? 0);
        }

        public static Boolean operator <=(
            Month left,
            Month right
        )
        {
            return
                (left?.Ordinal ?? 0) <= (right?.Ordinal ?? 0);
        }

        /// <summary>
        /// Because null maps to 0, null == null is true and null == January is false; != is defined
        /// as the negation of this operator.
        /// </summary>
        public static Boolean operator ==(
            Month left,
            Month right
        )
        {
            return
                (left?.Ordinal ?? 0) == (right?.Ordinal ?? 0);
        }

        public static Boolean operator !=(
            Month left,
            Month right
        )
        {
            return !(left == right);
        }

        /// <summary>
        /// Yields the month's Name, or null for a null month.
        /// </summary>
        public static implicit operator String(
            Month month
        )
        {
            return month?.ToString();
        }

        /// <summary>
        /// Lets a Month be passed where an Int32 is expected, as with DateTime.DaysInMonth in
        /// CalendarDate's parser; null gives 0.
        /// </summary>
        public static implicit operator Int32(
            Month month
        )
        {
            return month?.Ordinal ?? 0;
        }

        /// <summary>
        /// Like the Int32 conversion, null gives 0; the date classes use this conversion to pass a
        /// parsed Month as a UInt32 ordinal.
        /// </summary>
        public static implicit operator UInt32(
            Month month
        )
        {
            return (UInt32?)month?.Ordinal ?? 0;
        }

        /// <summary>
        /// Goes through Parse, so an unknown name throws ArgumentException instead of yielding
        /// null.
        /// </summary>
        public static implicit operator Month(
            String monthName
        )
        {
            return Parse(monthName);
        }


        /// <summary>
        /// Throws for ordinals outside 1 to 12.
        /// </summary>
        public static implicit operator Month(
            Int32 monthOrdinal
        )
        {
            return GetFromOrdinal(monthOrdinal);
        }

        public static implicit operator Month(
            UInt32 monthOrdinal
        )
        {
            return GetFromOrdinal(monthOrdinal);
        }

        public String Name { get; set; }

        public Int32 Ordinal { get; set; }

        /// <summary>
        /// Each month is created once during type initialization, so All, GetFromOrdinal and the
        /// parsers all return these same instances.
        /// </summary>
        public static Month January { get; private set; } = new Month("January", 1);

        public static Month February { get; private set; } = new Month("February", 2);

        public static Month March { get; private set; } = new Month("March", 3);

        public static Month April { get; private set; } = new Month("April", 4);

        public static Month May { get; private set; } = new Month("May", 5);

        public static Month June { get; private set; } = new Month("June", 6);

        public static Month July { get; private set; } = new Month("July", 7);

        public static Month August { get; private set; } = new Month("August", 8);

        public static Month September { get; private set; } = new Month("September", 9);

        public static Month October { get; private set; } = new Month("October", 10);

        public static Month November { get; private set; } = new Month("November", 11);

        public static Month December { get; private set; } = new Month("December", 12);

        /// <summary>
        /// Equality by Ordinal, consistent with == and with GetHashCode below.
        /// </summary>
        public override Boolean Equals(Object obj)
        {
            if (obj is Month month)
            {
                return Ordinal == month.Ordinal;
            }
            return false;
        }

        public override Int32 GetHashCode()
        {
            return Ordinal;
        }

        public override String ToString()
        {
            return Name;
        }

        /// <summary>
        /// A null other counts as ordinal 0, so every month compares greater than null.
        /// </summary>
        public Int32 CompareTo(
            Month other
        )
        {
            return Ordinal.CompareTo(other?.Ordinal ?? 0);
        }
    }
}
