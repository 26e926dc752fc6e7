/*
 * Formats, rounds and parses currency decimals using one shared digit count,
 * CurrencyDecimalDigits, which comes from the current culture when the type is first used.
 * Round(value) turns that count into a unit such as 0.01 and passes it to Round(value, unit).
 * Parse uses the same count to scale input that has no separator, so changing the field changes
 * all three.
 */
using System.Text;

namespace System
{
    public class Currency
    {
        public static int CurrencyDecimalDigits;

        static Currency()
        {
            CurrencyDecimalDigits = 2;
            CurrencyDecimalDigits = Globalization.CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalDigits;
        }

        public static string Format(decimal value)
        {
            // Counts the significant fraction digits: 12.345 gives "0.345", length 5, minus 2 for
            // "0." is 3, so the format becomes C3; 12.50 trims to "0.5" and gives 1, so the
            // culture count wins.
            int decimalpoints = (Math.Abs(value % 1).ToString().TrimEnd('0').Length) - 2;
            return value.ToString("C" + Math.Max(CurrencyDecimalDigits, decimalpoints).ToString());
        }

        public static decimal Round(decimal value, decimal unit)
        {
            // Works on the absolute value and restores the sign afterwards, so halves round away
            // from zero: -2.345 with unit 0.01 gives r 0.005, then 2.34, then 2.35, then -2.35.
            decimal r = Math.Abs(value) % unit;
            decimal rounded = Math.Abs(value) - r;

            if (Math.Abs(r) >= (unit / 2))
                rounded += unit;

            if (value < 0)
                rounded *= -1;

            return rounded;
        }
        public static decimal Round(decimal value)
        {
            decimal unit = 1;
            for (int n = 0; n < CurrencyDecimalDigits; n++)
            {
                unit /= 10;
            }
            return Round(value, unit);
        }



        public static decimal Parse(string s)
        {
            return Parse(s, Globalization.CultureInfo.CurrentCulture);
        }

        public static decimal Parse(string s, Globalization.CultureInfo culture)
        {
            if (string.IsNullOrEmpty(s))
                return decimal.Zero;

            bool haddecimalpoint = false;
            StringBuilder sb = new StringBuilder();
            for (int index = 0; index < s.Length; index++)
            {
                char ch = s[index];
                if (char.IsNumber(ch) || ch == '-')
                    sb.Append(ch);

                if (ch == '.' || ch == ',')
                {
                    sb.Append(ch);
                    haddecimalpoint = true;
                }
            }

            decimal value = decimal.Parse(sb.ToString(), Globalization.NumberStyles.Any, culture);

            // With two digits, "1234" becomes 12.34.
            if (!haddecimalpoint)
            {
                //assume value entered was in whole units, scale to decimal place.
                for (int n = 0; n < CurrencyDecimalDigits; n++)
                {
                    value /= 10;
                }
            }

            return value;
        }


        public static decimal Multiply(decimal value, double factor)
        {
            return value * (decimal)factor;
        }
        public static decimal Divide(decimal value, double factor)
        {
            return value / (decimal)factor;
        }
    }
}
