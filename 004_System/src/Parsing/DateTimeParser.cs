/*
 * Parses date-time strings against an ordered list of registered formats and builds a DateTime
 * from the parts they extract. TryParse tries every format strictly, then leniently, and keeps the
 * first one whose TryRead succeeds. Parts that format did not capture come from DefaultDateTime,
 * and the AM/PM part adjusts the hour. An optional UTC offset is then subtracted, and
 * PerformConversions may convert the result to UTC. DateTimeParserSettings holds the switches and
 * the format list that AddFormat fills, and the parser reads it on every call, so changing
 * Settings between calls changes the behaviour.
 */
using System.Collections.Generic;
using System.Linq;
using System.Parsing.Internal;
using static System.Parsing.Internal.DateTimePart;

namespace System.Parsing
{
    public class DateTimeParser
    {
        public DateTimeParserSettings Settings { get; set; } = new DateTimeParserSettings();

        /// <summary>
        /// Blank input (null, empty or whitespace) yields null only when EmptyToNull is set.
        /// Otherwise it goes to TryParse, which may turn it into MinValue when EmptyToMin is set.
        /// </summary>
        public bool TryParseNullable(string str, out DateTime? ret)
        {
            if (Settings.EmptyToNull && string.IsNullOrWhiteSpace(str))
            {
                ret = null;
                return true;
            }

            if (TryParse(str, out DateTime tryParse))
            {
                ret = tryParse;
                return true;
            }

            ret = null;
            return false;
        }

        public bool TryParse(string str, out DateTime ret)
        {
            if (Settings.EmptyToMin && string.IsNullOrWhiteSpace(str))
            {
                ret = DateTime.MinValue;
                return true;
            }

            Dictionary<DateTimePart, int> values = null;
            DateTime retint;
            bool anyFormatWorked = false;

            // All formats get a strict attempt before any lenient one, so a format that matches
            // strictly beats an earlier format that would only match leniently. Once
            // anyFormatWorked is true, the inner condition also skips the whole lenient pass, and
            // values keeps the matching format's parts.
            foreach (bool lenient in new[] { false, true })
                for (int i = 0; !anyFormatWorked && i < Settings.Formats.Count; i++)
                    if (Settings.Formats[i].Item2.TryRead(str, out values, lenient))
                        anyFormatWorked = true;

            if (!anyFormatWorked)
            {
                ret = DateTime.MinValue;
                return false;
            }

            // Each missing part reads DefaultDateTime again, and that property builds a new
            // default value on every access.
            if (!values.TryGetValue(Year, out int year)) year = DefaultDateTime.Year;

            if (!values.TryGetValue(Month, out int month)) month = DefaultDateTime.Month;

            if (!values.TryGetValue(Day, out int day)) day = DefaultDateTime.Day;

            if (!values.TryGetValue(Hour, out int hour)) hour = DefaultDateTime.Hour;

            if (!values.TryGetValue(Minute, out int minute)) minute = DefaultDateTime.Minute;

            if (!values.TryGetValue(Second, out int second)) second = DefaultDateTime.Second;

            if (!values.TryGetValue(Fraction, out int fraction)) fraction = DefaultDateTime.Millisecond;

            // Example: hour 12 with 0 becomes 0, hour 3 with 12 becomes 15, and hour 12 with 12
            // stays 12.
            if (values.TryGetValue(MeridianSpecifier, out int meridians))
            {
                if (meridians == 0) /* AM = 0 */
                {
                    if (hour == 12) /* Handle 12 AM */
                        hour = 0;
                }
                else if (meridians == 12 /* PM = 12 */
                  && hour < 12) /* If its 12 PM, don't add 12 */
                    hour += 12;
            }

            // Clamps the day to the length of the month, e.g. day 31 in month 4 becomes 30, so a
            // day that is too large does not fail the constructor below.
            if (day >= DateTime.DaysInMonth(year, month))
                day = DateTime.DaysInMonth(year, month);
            // Out-of-range parts such as hour 25 or a fraction above 999 make the constructor
            // throw, and this is reported as a failed parse.
            try { retint = new DateTime(year, month, day, hour, minute, second, fraction, Settings.DateTimeKind); }
            catch (ArgumentOutOfRangeException) { ret = DateTime.MinValue; return false; }

            if (Settings.AlwaysApplyUtcOffset || retint.Kind == DateTimeKind.Utc)
            {
                // The offset is in minutes and is subtracted, so 10:00 with an offset of 120
                // becomes 08:00.
                if (values.TryGetValue(UtcOffset, out int utcOffset))
                    retint = retint.AddMinutes(-utcOffset);
            }

            // ConvertTimeToUtc throws ArgumentException when, for instance, the value's Kind
            // disagrees with the source zone or the time does not exist in that zone. That case
            // also counts as a failed parse.
            try { ret = PerformConversions(retint); }
            catch (ArgumentException) { ret = DateTime.MinValue; return false; }
            return true;
        }

        /// <summary>
        /// Precedence is DefaultToPresent, then DefaultToPresentDate (midnight today), then
        /// midnight on 1 January 1972. DefaultTo1972 then replaces only the year, so month, day,
        /// time and Kind survive, and a 29 February still fits because 1972 is a leap year.
        /// </summary>
        private DateTime DefaultDateTime
        {
            get
            {
                DateTime ret;
                if (Settings.DefaultToPresent)
                    ret = DateTime.Now;
                else if (Settings.DefaultToPresentDate)
                    ret = DateTime.Now.Date;
                else
                    ret = new DateTime(1972, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified);

                if (Settings.DefaultTo1972)
                    ret = new DateTime(1972, ret.Month, ret.Day, ret.Hour, ret.Minute, ret.Second, ret.Millisecond, ret.Kind);

                return ret;
            }
        }

        /// <summary>
        /// Only LocalToUtc and GivenToUtc convert; any other mode returns the value unchanged.
        /// </summary>
        private DateTime PerformConversions(DateTime dateTime)
        {
            switch (Settings.ConversionMode)
            {
                case DateTimeConversionMode.LocalToUtc:
                    return TimeZoneInfo.ConvertTimeToUtc(dateTime, TimeZoneInfo.Local);
                case DateTimeConversionMode.GivenToUtc:
                    return TimeZoneInfo.ConvertTimeToUtc(dateTime, Settings.GivenTimeZone);
                default:
                    return dateTime;
            }
        }
    }

    public class DateTimeParserSettings
    {
        public bool EmptyToMin { get; set; }
        public bool EmptyToNull { get; set; }

        public DateTimeKind DateTimeKind { get; set; }
        public TimeZoneInfo GivenTimeZone { get; set; } = TimeZoneInfo.Utc; /* Only used for "GivenToUtc" */

        public bool DefaultToPresent { get; set; } /* TakesPrecedence over DefaultToPresentDate */
        public bool DefaultToPresentDate { get; set; }
        public bool DefaultTo1972 { get; set; }

        public bool AlwaysApplyUtcOffset { get; set; }
        public DateTimeConversionMode ConversionMode { get; set; }

        /// <summary>
        /// The order of this list is the order in which TryParse tries the formats. Each entry
        /// keeps its source string for GetFormats.
        /// </summary>
        internal List<(string, DateTimeFormat)> Formats = new List<(string, DateTimeFormat)>();

        public bool AddFormat(string formatString)
        {
            // A string that DateTimeFormat rejects is not added, and the method returns false.
            if (!DateTimeFormat.TryParse(formatString, out DateTimeFormat format))
                return false;
            Formats.Add((formatString, format));
            return true;
        }

        public string[] GetFormats()
        {
            return Formats.Select(tuple => tuple.Item1).ToArray();
        }
    }
}
