/*
 * Shared helpers for movable-feast dates: a lookup from accepted names to IComputus
 * implementations, month-and-day arithmetic, and a Julian-to-Gregorian conversion.
 */
using System;

namespace System.Date.Computes
{
    public static class ComputusTools
    {
        public static IComputus GetNamedComputus(String name)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }
            // Matching ignores case. An unknown name returns null rather than throwing, which
            // Date.TryParse relies on to fall through to the other forms.
            switch (name.ToLowerInvariant())
            {
                case "easter":
                case "easter (western)":
                case "(western) easter":
                case "western easter":
                    return new WesternEasterComputus();

                case "easter (eastern)":
                case "(eastern) easter":
                case "eastern easter":
                    return new EasternEasterComputus();

                default:
                    return null;
            }
        }

        public static String[] AvailableComputes
        {
            get
            {
                // A new array is built on each access; each entry, lowercased, is one of the names
                // GetNamedComputus accepts.
                return
                    new String[]
                    {
                        "Easter (Western)",
                        "Easter (Eastern)"
                    };
            }
        }

        /// <summary>
        /// year is passed by value, so stepping past December changes only the local copy used for
        /// later month lengths. Example: 30 January 2021 plus 5 days gives day 35, which becomes 4
        /// February.
        /// </summary>
        public static void RollForward(ref UInt32 month, ref UInt32 day, UInt32 year, UInt32 numberOfDays)
        {
            day += numberOfDays;

            while (day > DateTime.DaysInMonth((Int32)year, (Int32)month)) {
                day -= (UInt32)DateTime.DaysInMonth((Int32)year, (Int32)month);
                month++;
                if (month > 12)
                {
                    month = 1;
                    year++;
                }
            }
        }

        public static void RollBackward(ref UInt32 month, ref UInt32 day, UInt32 year, UInt32 numberOfDays)
        {
            // Example: 2 March 2021 minus 5 days gives -3, and adding February's 28 days gives 25
            // February.
            Int32 signedDay = (Int32)day - (Int32)numberOfDays;

            while (signedDay < 1)
            {
                if (month == 1)
                {
                    month = 12;
                    year--;
                }
                else
                {
                    month--;
                }
                signedDay += DateTime.DaysInMonth((Int32)year, (Int32)month);
            }

            day = (UInt32)signedDay;
        }

        /// <summary>
        /// Builds the DateTime from Julian-calendar components and reads the month and day back in
        /// Gregorian terms; only month and day are updated.
        /// </summary>
        public static void JulianToGregorian(ref UInt32 month, ref UInt32 day, UInt32 year)
        {
            var date = new DateTime((Int32)year, (Int32)month, (Int32)day, new System.Globalization.JulianCalendar());
            var cal = new System.Globalization.GregorianCalendar();
            month = (UInt32)cal.GetMonth(date);
            day = (UInt32)cal.GetDayOfMonth(date);
        }
    }
}
