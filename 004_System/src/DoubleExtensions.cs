/*
 * Formatting and parsing helpers for double and float that choose a format based on whether the
 * default text shows a fraction, plus rounding of doubles into decimal.
 */
using System.Linq.Expressions;

namespace System
{
    public static class DoubleExtensions
    {
        public static string Format(this double value)
        {
            return Format(value, "0.0000");
        }
        public static string Format(this double value, string format)
        {
            string s = value.ToString();
            // Whole numbers keep their default text, e.g. 3.0 prints as "3", while 3.14159 gets
            // the format and prints as "3.1416".
            if (s.Contains("."))
            {
                s = value.ToString(format);
            }
            return s;
        }
        public static string FormatPercentage(this double value)
        {
            var dec = value * 100;
            // 0.25 scales to "25" and prints with P0, while 0.125 scales to "12.5" and uses P with
            // the culture's default decimals.
            string s = dec.ToString().TrimEnd('0').TrimEnd('.');
            if (s.Contains("."))
            {
                s = value.ToString("P");
            }
            else
            {
                s = value.ToString("P0");
            }
            return s;
        }
        public static string FormatPercentage(this float value)
        {
            var dec = value * 100;
            string s = dec.ToString();
            if (s.Contains("."))
            {
                s = value.ToString("P4");
            }
            else
            {
                s = value.ToString("P0");
            }
            return s;
        }

        public static double ToPercentage(this string s)
        {
            // "12.5 %" gives 0.125, and empty or unparsable text gives 0.
            string sn = s.Replace("%", string.Empty).Replace(" ", string.Empty);
            if (string.IsNullOrEmpty(sn))
                sn = "0";
            double val = 0;
            double.TryParse(sn, out val);
            val /= 100;
            return val;

        }
        public static double ToDouble(this string s)
        {

            double val = 0;
            double.TryParse(s, out val);
            return val;

        }
        public static decimal Round(this double d)
        {
            // Rounds to two decimals, midpoint away from zero, before converting to decimal.
            return (decimal)Math.Round(d, 2, MidpointRounding.AwayFromZero);
        }
    }

}
