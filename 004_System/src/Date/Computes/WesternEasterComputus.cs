namespace System.Date.Computes
{
    /// <summary>
    /// Western Easter Computus.
    /// https://en.wikipedia.org/wiki/Computus
    /// </summary>
    /// <remarks>
    /// Computation may be invalid if year is less than 1583 because of date skip.
    /// </remarks>
    public class WesternEasterComputus : IComputus
    {
        /// <summary>
        /// This display name identifies the computus.
        /// </summary>
        public string Name => "Easter (Western)";

        public Date GetDate(uint year)
        {
            // Anonymous Gregorian algorithm
            uint golden = year % 19;
            uint century = year / 100;
            uint yearInCentury = year % 100;
            // The epact is the moon's age adjusted for the Gregorian century corrections:
            // century/4 drops the skipped leap years and (century-(century+8)/25+1)/3 is the lunar
            // correction.
            uint epact = (19 * golden + century - century / 4 - (century - (century + 8) / 25 + 1) / 3 + 15) % 30;
            uint weekday = (32 + 2 * (century % 4) + 2 * (yearInCentury / 4) - epact - yearInCentury % 4) % 7;
            // monthDay packs month and day as month*31 + (day-1). For 2024 this gives 103, so
            // March (103/31=3) and day 103%31+1=11, adjusted below.
            uint monthDay = epact + weekday - 7 * ((golden + 11 * epact + 22 * weekday) / 451) + 114;

            // The month is 3 or 4 and the day runs 1 to 31; the packing relies on the divisor 31.
            return new CalendarDate(monthDay / 31, monthDay % 31 + 1);
        }
    }
}
