using System;
using System.Collections.Generic;

namespace evlalin.mobile
{
    /// <summary>
    /// How the app shows dates and times, and the list helper its pages call as an extension.
    /// </summary>
    public static class DisplayExtensions
    {
        /// <summary>
        /// The date alone, e.g. "2024-03-05".
        /// </summary>
        public static string ToDisplay(this DateTime value)
        {
            return value.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// The date and time to the minute, e.g. "2024-03-05 14:30".
        /// </summary>
        public static string ToDisplayWithTime(this DateTime value)
        {
            return value.ToString("yyyy-MM-dd HH:mm");
        }

        /// <summary>
        /// As <see cref="ToDisplayWithTime(DateTime)"/>; no time shows as "".
        /// </summary>
        public static string ToDisplayWithTime(this DateTime? value)
        {
            return value.HasValue ? value.Value.ToDisplayWithTime() : "";
        }

        public static List<int> ExtractIDList<T>(this IEnumerable<T> list, string propertyName)
        {
            return CRCUtil.ExtractIDList(list, propertyName);
        }
    }
}
