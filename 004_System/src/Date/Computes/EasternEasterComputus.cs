/*
 * Computes the Julian-calendar Easter date for a year and converts it to a Gregorian month and
 * day.
 */
using System.Date.Computes;

namespace System.Date.Computes
{
    public class EasternEasterComputus : IComputus
    {
        public String Name => "Easter (Eastern)";

        public Date GetDate(UInt32 year)
        {
            var a = year % 4;
            var b = year % 7;
            var c = year % 19;
            // Trace for 2021: d=28, e=0 and f=142, so Julian 19 April (month 4, day 19), which
            // converts to 2 May.
            var d = (19 * c + 15) % 30;
            var e = (2 * a + 4 * b - d + 34) % 7;
            var f = d + e + 114;
            var month = f / 31;
            var day = f % 31 + 1;

            ComputusTools.JulianToGregorian(ref month, ref day, year);

            return new CalendarDate(month, day);
        }
    }
}
