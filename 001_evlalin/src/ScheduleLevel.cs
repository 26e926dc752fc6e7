/*
 * Defines three fixed schedule levels, each pairing an integer with a display name. Conversions
 * and parsing map between levels, integers and strings: strings match a level's name or its
 * integer, ignoring case and surrounding spaces. Levels compare by their integer, so Level1 <
 * Level2 < Supervisor.
 */
using System;
using System.Collections.Generic;

namespace evlalin
{
    /// <summary>Enum-like class for schedule level.</summary>
    public class ScheduleLevel : IComparable, IComparable<ScheduleLevel>
    {
        /// <summary>
        /// A new array is built on every call, in ascending integer order; both TryParse overloads
        /// scan it in this order and return the first match.
        /// </summary>
        public static IEnumerable<ScheduleLevel> Values { get { return new[] { Level1, Level2, Supervisor }; } }

        public static ScheduleLevel Level1 { get; } = new ScheduleLevel(1, "Level 1");
        public static ScheduleLevel Level2 { get; } = new ScheduleLevel(2, "Level 2");
        public static ScheduleLevel Supervisor { get; } = new ScheduleLevel(3, "Supervisor");

        /// <summary>
        /// A null level converts to 0, which no level uses, so converting that 0 back through Parse
        /// throws.
        /// </summary>
        public static implicit operator int(ScheduleLevel scheduleLevel) { return scheduleLevel == null ? 0 : scheduleLevel.IntegerRepresentation; }
        public static explicit operator ScheduleLevel(int integerRepresentation) { return Parse(integerRepresentation); }
        public static implicit operator string(ScheduleLevel scheduleLevel) { return scheduleLevel?.ToString(); }
        public static explicit operator ScheduleLevel(string str) { return Parse(str); }

        public static bool TryParse(string str, out ScheduleLevel outScheduleLevel)
        {
            // Null becomes an empty string, which matches no name or number. For example, " level
            // 2 " and "2" both give Level2, and "4" gives false.
            string trimmedStr = str?.Trim() ?? "";
            foreach (ScheduleLevel scheduleLevel in Values)
                if (scheduleLevel.Name.Equals(trimmedStr, StringComparison.OrdinalIgnoreCase) || scheduleLevel.IntegerRepresentation.ToString().Equals(trimmedStr, StringComparison.OrdinalIgnoreCase))
                {
                    outScheduleLevel = scheduleLevel;
                    return true;
                }
            outScheduleLevel = null;
            return false;
        }

        public static ScheduleLevel Parse(string str)
        {
            // The exception message quotes the original string, not the trimmed one.
            if (TryParse(str, out ScheduleLevel outScheduleLevel))
                return outScheduleLevel;
            else
                throw new ArgumentException("Cannot parse `" + str + "' as a schedule level.");
        }

        /// <summary>
        /// Only an exact integer match succeeds: 3 gives Supervisor, and 0 or 4 gives false with a
        /// null result.
        /// </summary>
        public static bool TryParse(int integerRepresentation, out ScheduleLevel outScheduleLevel)
        {
            foreach (ScheduleLevel scheduleLevel in Values)
                if (scheduleLevel.IntegerRepresentation == integerRepresentation)
                {
                    outScheduleLevel = scheduleLevel;
                    return true;
                }
            outScheduleLevel = null;
            return false;
        }

        public static ScheduleLevel Parse(int integerRepresentation)
        {
            if (TryParse(integerRepresentation, out ScheduleLevel outScheduleLevel))
                return outScheduleLevel;
            else
                throw new ArgumentException($"Cannot parse `{integerRepresentation}' as integer representation of schedule level.");
        }

        public int IntegerRepresentation { get; }
        public string Name { get; }

        /// <summary>
        /// The constructor is private, so the three static properties are the only instances and
        /// reference equality identifies a level. A name is required because parsing and ToString
        /// read it.
        /// </summary>
        ScheduleLevel(int integerRepresentation, string name)
        {
            IntegerRepresentation = integerRepresentation;
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }

        public override string ToString() { return Name; }

        /// <summary>
        /// Any object that is not a ScheduleLevel, including null, compares as equal (0).
        /// </summary>
        public int CompareTo(object obj) { return obj is ScheduleLevel ? CompareTo((ScheduleLevel)obj) : 0; }
        public int CompareTo(ScheduleLevel other) { return IntegerRepresentation.CompareTo(other.IntegerRepresentation); }
    }
}
