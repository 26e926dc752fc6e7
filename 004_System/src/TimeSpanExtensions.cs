namespace System
{
    public static class TimeSpanExtensions
    {
        /// <summary>
        /// Returns a string in the format of the time (e.g. 01:12:15 or 03:15)
        /// </summary>
        /// <returns>String that is formatted in the %H:MM:SS or %m:ss format.</returns>
        public static string CountingFormat(this TimeSpan value)
        {
            // Days are folded into hours, so 1 day 2 hours shows as 26.
            var hour = value.Hours + (value.Days * 24);
            if (hour > 0)
            {
                return string.Format("{0:00}:{1:00}:{2:00}", hour, value.Minutes, value.Seconds);
            }
            return string.Format("{0:00}:{1:00}", value.Minutes, value.Seconds);
        }

        /// <summary>
        /// Returns a string in the format of the time (e.g. 11:15   or   03:15)
        /// </summary>
        /// <returns>String that is formatted in the %H:MM format.</returns>
        public static string ShortFormat(this TimeSpan value)
        {
            var hour = value.Hours + (value.Days * 24);
            return string.Format("{0:00}:{1:00}", hour, value.Minutes);
        }

        /// <summary>
        /// Formats the offset as a time of day, so a value of 24 hours or more wraps past midnight;
        /// zero takes the negative branch.
        /// </summary>
        public static string UtcOffsetFormat(this TimeSpan value)
        {
            if (value > TimeSpan.Zero)
            {
                var d = DateTime.Now.Date;
                return d.Add(value).Format("+H:mm");
            }
            else
            {
                var d = DateTime.Now.Date;
                return d.Add(value.Negate()).Format("-H:mm");
            }
        }


        public static string Format(this TimeSpan value)
        {
            return value.ToString();
        }

        public static TimeSpan ToTimeSpan(this string s)
        {
            // Only the empty string maps to zero; null goes on and throws at Contains.
            if (s == string.Empty)
                return TimeSpan.Zero;

            if (s.Contains("_"))
                s = s.Replace("_", "0");

            if (!s.Contains(":"))
            {
                // e.g. 132 = 1 minute 32 seconds
                if (s.Length < 6)
                    s = s.PadLeft(6, '0');
                // Colons go in every two digits from the right: "132" padded to "000132" becomes
                // "00:01:32".
                for (var i = s.Length - 2; i > 0; i -= 2)
                {
                    s = s.Insert(i, ":");
                }
            }

            return TimeSpan.Parse(s);
        }

        /// <summary>
        /// Converts a timespan to a pretty string.  The colon format is not used because colon format doesn't 
        /// display small timespans well.
        /// </summary>
        /// <param name="timeSpan">The timespan to convert to a pretty string.</param>
        /// <returns>The pretty string representation of the timespan.</returns>
        public static string ToPrettyString(this TimeSpan timeSpan)
        {
            long count;
            string measurement;
            // The largest unit below which the span fits is chosen; counts are truncated, so 90
            // seconds reads "1 minute".
            if (timeSpan.TotalSeconds < 1)
            {
                count = (long)timeSpan.TotalMilliseconds;
                measurement = "millisecond";
            }
            else if (timeSpan.TotalMinutes < 1)
            {
                count = (long)timeSpan.TotalSeconds;
                measurement = "second";
            }
            else if (timeSpan.TotalHours < 1)
            {
                count = (long)timeSpan.TotalMinutes;
                measurement = "minute";
            }
            else if (timeSpan.TotalDays < 1)
            {
                count = (long)timeSpan.TotalHours;
                measurement = "hour";
            }
            else
            {
                count = (long)timeSpan.TotalDays;
                measurement = "day";
            }

            string prefix;
            // Negative spans always take the millisecond branch, since every total is below 1.
            if (count < 0)
            {
                prefix = "negative ";
                count = -count;
            }
            else
            {
                prefix = "";
            }

            return $"{prefix}{count} {measurement}{(count == 1 ? "" : "s")}";
        }
    }
}
