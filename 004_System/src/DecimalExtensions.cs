/*
 * Extension methods for money and price decimals: display formats, unit rounding, parsing of typed
 * amounts and ratio helpers. The static properties hold the decimals and rounding units that the
 * format and rounding methods read on each call. MoneyRound, RoundChange, RoundTotal, PriceRound,
 * CalcRate, CalcMargin and CalcWeight all end in the private Round(value, unit), which rounds to
 * the nearest multiple with halves going away from zero.
 */
using System;
using System.Text;

namespace System
{
    public static class DecimalExtensions
    {
        #region Display format

        /// <summary>
        /// A negative value keeps the culture's own currency decimals by using the plain c format.
        /// </summary>
        public static int MoneyDecimals { get; set; } = -1;
        public static int PriceDecimals { get; set; } = 4;
        public static decimal MoneyRoundingUnit { get; set; } = 0.01M;
        public static decimal PriceRoundingUnit { get; set; } = 0.001M;
        public static decimal MarginCalculatedPriceRoundingUnit { get; set; } = 0.001M;
        public static decimal DEFAULT_CURRENCY_ROUNDING = 0.01m;


        #endregion



        public static string MoneyFormat(this decimal value)
        {
            if (MoneyDecimals >= 0)
                return value.ToString("c" + MoneyDecimals.ToString());

            return value.ToString("c");
        }
       
        public static string PriceFormat(this decimal value)
        {
            if (PriceDecimals >= 0)
                return value.ToString("c" + PriceDecimals.ToString());

            return value.ToString("c");
        }


        public static decimal MoneyRound(this decimal value)
        {
            return value.Round(MoneyRoundingUnit);
        }
        public static decimal RoundChange(this decimal value, decimal unit)
        {
            return value.Round(unit);
        }
        public static decimal RoundTotal(this decimal value, decimal unit)
        {
            return value.Round(unit);
        }

        
        public static decimal PriceRound(this decimal value)
        {
            return Round(value, PriceRoundingUnit);
        }
        public static decimal MarginCalculatedPriceRound(this decimal value)
        {
            if (MarginCalculatedPriceRoundingUnit == 0)
                return value;

            return value.PriceRoundUp(MarginCalculatedPriceRoundingUnit);
        }
        public static decimal PriceRoundUp(this decimal value, decimal unit)
        {
            if (unit == 0)
                unit = .01M;

            var modulus = value % unit;
            // A remainder that PriceRound turns into zero is dropped, rounding the price down; any
            // other remainder is topped up to the next multiple. With unit 0.05, 1.2301 has
            // remainder 0.0301 and rises to 1.25, while 1.2502 has remainder 0.0002, which rounds
            // to 0.000, so it falls to 1.25.
            var roundup = PriceRound(modulus) == 0 ? -modulus : unit - modulus;

            return value + roundup;
        }
        



        //Rounds to the nearest unit, midpoint away from zero
        private static decimal Round(this decimal value, decimal unit)
        {
            // A zero unit falls back to 0.01 instead of failing on the modulo.
            if (unit == 0)
                unit = .01M;

            decimal r = value % unit;
            decimal value2 = value - r;
            // The remainder keeps the sign of value, so halves go away from zero: 2.345 at 0.01
            // gives 2.34 plus 0.01, which is 2.35, and -2.345 gives -2.34 minus 0.01, which is
            // -2.35.
            if (Math.Abs(r) >= (unit / 2))
            {
                if (value < 0)
                    value2 -= unit;
                else
                    value2 += unit;
            }
            return value2;
        }

        public static decimal Parse(string s, int decimalpoints = -1)
        {
            //Parse out all but the number
            StringBuilder sb = new StringBuilder();
            foreach (char ch in s)
            {
                // Commas and currency symbols are dropped, so "$1,234.56" becomes 1234.56; text
                // that still fails to parse gives 0.
                if (char.IsNumber(ch) || ch == '.' || ch == '-')
                    sb.Append(ch);
            }
            string sn = sb.ToString();
            decimal value = 0;
            Decimal.TryParse(sn, out value);

            // Text without a period is taken as a count of the smallest unit, so with two decimals
            // "1234" becomes 12.34.
            if (!s.Contains("."))
            {
                //Need to do decimal places
                if (decimalpoints < 0)
                {
                    // The decimal count comes from how the current culture writes zero as
                    // currency, counting the characters after its period.
                    string sv = 0.0M.ToString("C");
                    if (sv.IndexOf(".") < 0)
                        decimalpoints = 0;
                    else
                        decimalpoints = sv.Length - sv.IndexOf(".") - 1;

                }
                decimal divisor = 1M;
                for (int n = 0; n < decimalpoints; n++)
                {
                    divisor *= 10;
                }
                value /= divisor;
            }
            
            // Accounting-style parentheses make the amount negative, e.g. "(12.50)" gives -12.50.
            if (s.StartsWith("(") && s.EndsWith(")"))
            {
                value *= -1;
            }

            return value;
        }
        public static decimal ToDecimal(this string s)
        {
            return Parse(s);
        }
        public static decimal ToDec(this string s)
        {
            decimal result;
            // Unlike ToDecimal, no characters are stripped and no decimal scaling applies; failure
            // gives 0.
            if (Decimal.TryParse(s, out result))
                return result;

            return 0;
        }

        private static decimal Round(this decimal value)
        {
            return value.Round(DEFAULT_CURRENCY_ROUNDING);
        }

        public static decimal RoundDown(this decimal value, decimal unit)
        {
            if (unit == 0)
                unit = .01m;

            decimal r = value % unit;
            // The remainder keeps the sign of value, so this truncates toward zero: -1.237 at 0.01
            // gives -1.23.
            return value - r;
        }
        public static decimal Multiply(this decimal value, double factor)
        {
            return value * (decimal)factor;
        }
        public static decimal Divide(this decimal value, double factor)
        {
            // A zero factor returns 0 instead of throwing.
            if (factor == 0)
                return 0M;

            return value / (decimal)factor;
        }

        public static decimal Multiply(this decimal value, float factor)
        {
            return value * (decimal)factor;
        }
        public static decimal Divide(this decimal value, float factor)
        {
            if (factor == 0f)
                return 0M;

            return value / (decimal)factor;
        }
        

        public static double CalcRate(this decimal value1, decimal value2)
        {
            if (value2 == 0)
                return (double)value1;

            // Ratios are rounded to 0.01 through DEFAULT_CURRENCY_ROUNDING, e.g. 1/3 gives 0.33.
            return (double)(value1 / value2).Round();
        }

        public static double CalcMargin(this decimal profit, decimal revenue)
        {
            if (revenue == 0)
                return 0;

            return (double)(profit / revenue).Round();
        }
        public static double CalcWeight(this decimal amount, decimal price)
        {
            return CalcWeight(amount, price, 0.001M);
        }

        public static double CalcWeight(this decimal amount, decimal price, decimal rounding)
        {
            if (price == 0)
                return 0;

            // A rounding of zero falls back to 0.01 inside Round.
            return (double)(amount / price).Round(rounding);
        }
        

        
    }
}
