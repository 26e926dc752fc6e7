using System;

namespace evlalin
{
    /// <summary>
    /// Extension methods for local times and durations.
    /// </summary>
    public static class TimeTools
    {
        /// <summary>
        /// Converts a UTC time to the local time of the named zone (any name or alias <see cref="TimeZones.GetTimeZone"/> knows).
        /// </summary>
        /// <exception cref="ArgumentException">Thrown when the zone is unknown.</exception>
        public static DateTime UtcToLocal(this DateTime utc, string timeZoneName)
        {
            var timeZone = TimeZones.GetTimeZone(timeZoneName)
                ?? throw new ArgumentException($"Unknown time zone `{timeZoneName}'.", nameof(timeZoneName));
            return TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utc, DateTimeKind.Utc), timeZone);
        }

        /// <summary>
        /// Converts a UTC time to the local time of the named zone; null stays null.
        /// </summary>
        public static DateTime? UtcToLocal(this DateTime? utc, string timeZoneName)
        {
            return utc?.UtcToLocal(timeZoneName);
        }

        /// <summary>
        /// Shows a duration in whole minutes as days, hours and minutes, e.g. "1d 2h 5m", "2h 0m" or "45m".
        /// </summary>
        public static string ToDisplay(this TimeSpan value)
        {
            var sign = value < TimeSpan.Zero ? "-" : "";
            value = value.Duration();
            if (value.Days > 0)
                return $"{sign}{value.Days}d {value.Hours}h {value.Minutes}m";
            if (value.Hours > 0)
                return $"{sign}{value.Hours}h {value.Minutes}m";
            return $"{sign}{value.Minutes}m";
        }
    }
}
