/*
 * Checks decimal and double rounding helpers, currency parsing and formatting under en-US, phone
 * and postal code cleanup and layout, and barcode check digits, UPC-A/UPC-E conversion and price
 * extraction. Every expectation is a fixed literal, so the tests pin exact results.
 */
using System;
using System.Barcodes;
using System.Globalization;
using Xunit;
using SysCurrency = System.Currency;

namespace evlalin.Tests.System
{
    /// <summary>J16 money rounding, J17 phone and postal formatting, J18 barcode check digits.</summary>
    public class NumberFormatTests
    {
        [Fact]
        public void MoneyRoundsHalfAwayFromZero()
        {
            // 2.345 lies exactly halfway and goes up to 2.35, and -2.345 goes to -2.35, both away
            // from zero. 2.3449 is below halfway and goes down.
            Assert.Equal(2.35m, 2.345m.MoneyRound());
            Assert.Equal(-2.35m, (-2.345m).MoneyRound());
            Assert.Equal(2.34m, 2.3449m.MoneyRound());
            // Rounding to the nearest 0.05: 1.23 is 0.02 from 1.25 and 0.03 from 1.20, so it
            // becomes 1.25. 1.22 is nearer to 1.20.
            Assert.Equal(1.25m, 1.23m.RoundChange(0.05m));
            Assert.Equal(1.20m, 1.22m.RoundChange(0.05m));
            Assert.Equal(1.23m, 1.239m.RoundDown(0.01m));
            // PriceRound keeps three decimals, and 1.2345 is halfway, so it goes up to 1.235.
            Assert.Equal(1.235m, 1.2345m.PriceRound());
            // PriceRoundUp lifts 1.2341 to the next 0.01 step, 1.24.
            Assert.Equal(1.24m, 1.2341m.PriceRoundUp(0.01m));
            Assert.Equal(1.20m, 1.2003m.PriceRoundUp(0.01m));
            Assert.Equal(-2.35m, SysCurrency.Round(-2.345m, 0.01m));
            Assert.Equal(2.5, 2.57.RoundDown(0.5));
        }

        [Fact]
        public void CurrencyParsesAndFormatsByCulture()
        {
            var culture = CultureInfo.CurrentCulture;
            try
            {
                // Format takes no culture argument, so CurrentCulture is set here and restored in
                // finally.
                CultureInfo.CurrentCulture = new CultureInfo("en-US");
                var us = CultureInfo.CurrentCulture;
                Assert.Equal(1234.50m, SysCurrency.Parse("$1,234.50", us));
                // Without a separator the digits are cents.
                Assert.Equal(12.34m, SysCurrency.Parse("1234", us));
                Assert.Equal(0m, SysCurrency.Parse("", us));
                // Format keeps a third decimal when one is present, so 0.125 stays $0.125, and it
                // pads 3.1 to two decimals.
                Assert.Equal("$0.125", SysCurrency.Format(0.125m));
                Assert.Equal("$3.10", SysCurrency.Format(3.1m));
                Assert.Equal("$1,234.50", 1234.5m.MoneyFormat());
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void PhoneAndPostalLayouts()
        {
            // ToPhone keeps only the digits and drops the plus sign, spaces, brackets and dash.
            Assert.Equal("16045551234", "+1 (604) 555-1234".ToPhone());
            // The layout depends on the digit count. With 11 digits the leading 1 stays in front,
            // 10 digits put the area code in brackets, and 7 digits get a dash. Other lengths,
            // such as 5, come back unchanged.
            Assert.Equal("1(604)555-1234", "16045551234".FormatPhone());
            Assert.Equal("(604) 555-1234", "6045551234".FormatPhone());
            Assert.Equal("555-1234", "5551234".FormatPhone());
            Assert.Equal("12345", "12345".FormatPhone());
            Assert.Equal("V6B1A1", "v6b-1a1".ToPostal());
            // Six characters are split after the third, nine digits become 5 plus 4 joined by a
            // dash, and five digits come back unchanged.
            Assert.Equal("V6B 1A1", "v6b1a1".FormatPostal());
            Assert.Equal("12345-6789", "123456789".FormatPostal());
            Assert.Equal("12345", "12345".FormatPostal());
        }

        [Fact]
        public void BarcodeCheckDigitsAndUpcForms()
        {
            // Weighting these 12 digits 1, 3, 1, 3 and so on from the left gives a sum of 89. The
            // check digit is 90 - 89 = 1, and MakeEAN13 appends it.
            Assert.Equal("1", Barcode.GetCheckDigit("400638133393"));
            Assert.Equal("4006381333931", Barcode.MakeEAN13("400638133393"));
            // Short input is padded with leading zeros to 12 digits first. 000000000050 gives a
            // weighted sum of 5, so the check digit is 5.
            Assert.Equal("0000000000505", Barcode.MakeEAN13("50"));
            Assert.Equal("0012345000678", Barcode.MakeUPC("", "12345", "678"));
            // UPC-E 0 425261 4 is UPC-A 042100005264.
            Assert.Equal("042100005264", Barcode.EtoA("04252614"));
            Assert.Equal("425261", Barcode.AtoE("042100005264"));
            // P marks the price digits in the pattern, here 01250, which read with two decimals
            // give 12.50. Input too short for the pattern gives 0.
            Assert.Equal(12.50m, Barcode.ExtractPrice("2123456012508", "XXXXXXXPPPPPC"));
            Assert.Equal(0m, Barcode.ExtractPrice("212", "XXXXXXXPPPPPC"));
        }
    }
}
