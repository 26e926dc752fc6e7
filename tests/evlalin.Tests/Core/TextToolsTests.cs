/*
 * Server-free checks of the string helpers. StringTools must parse back what it renders for
 * several types, including in a decimal-comma culture, and must count edit distance.
 * TextDemarcationTools must find URLs and work order numbers with their bounds, and
 * ValidationTools must accept only bare addresses and ten-digit phones.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

namespace evlalin.Tests.Core
{
    public class TextToolsTests
    {
        [Fact]
        public void ParseReadsBackWhatRenderWrote()
        {
            // DateTime equality compares ticks only, so this checks the instant and not the Kind.
            var when = new DateTime(2024, 2, 29, 13, 5, 0, DateTimeKind.Utc);
            Assert.Equal(when, StringTools.Parse<DateTime>(StringTools.Render(when)));
            var bytes = new byte[] { 0, 1, 200, 255, 34, 44 };
            Assert.Equal(bytes, StringTools.Parse<byte[]>(StringTools.Render(bytes)));
            Assert.Equal(TimeSpan.FromMinutes(90), StringTools.Parse<TimeSpan>(StringTools.Render(TimeSpan.FromMinutes(90))));
            Assert.Null(StringTools.Parse<int?>(StringTools.Render<int?>(null)));
            // The default .NET string form of 0.00001 uses exponent notation, so the round trip
            // has to survive that form.
            Assert.Equal(0.00001, StringTools.Parse<double>(StringTools.Render(0.00001)));
            Assert.Equal(1000, StringTools.Parse<int>("1,000"));
            Assert.False(StringTools.TryParse("12x", out int _));
            Assert.Throws<ArgumentException>(() => StringTools.Parse<Uri>("http://a"));
        }

        [Fact]
        public void ParseReadsBackWhatRenderWroteInADecimalCommaCulture()
        {
            // CurrentCulture is thread state; the finally block puts it back so later tests on
            // this thread keep their culture.
            var culture = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                // In de-DE the comma is the decimal separator, so Render and Parse must agree on
                // the culture they use.
                Assert.Equal(1.5m, StringTools.Parse<decimal>(StringTools.Render(1.5m)));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void LevenshteinDistanceCountsEdits()
        {
            // kitten to sitting takes two substitutions and one insertion; abc to aef two
            // substitutions; empty to abcd four insertions.
            Assert.Equal(3, StringTools.LevenshteinDistance("kitten", "sitting"));
            Assert.Equal(2, StringTools.LevenshteinDistance("abc", "aef"));
            Assert.Equal(4, StringTools.LevenshteinDistance("", "abcd"));
        }

        [Fact]
        public void FindUrlsStopsAtWhitespaceAndTrailingPunctuation()
        {
            var urls = TextDemarcationTools.FindUrls("See https://a.example/x?y=1, or FTP://files.example/f.zip.", "http", "https", "ftp").ToList();
            // Each hit is the URL and its start index: "See " puts the first at 4, and its 23
            // characters plus ", or " put the second at 32. Trailing comma and period are left
            // out, and upper-case FTP still matches the ftp scheme.
            Assert.Equal(new[] { ("https://a.example/x?y=1", 4), ("FTP://files.example/f.zip", 32) }, urls);
            Assert.Empty(TextDemarcationTools.FindUrls("no links here", "http"));
            Assert.Equal(("https://a.example/x", 4), Assert.Single(TextDemarcationTools.FindUrls("See https://a.example/x.\n", "https")));
        }

        [Fact]
        public void FindWorkOrderIdsTakesSevenOrEightDigitsAfterALabel()
        {
            var ids = TextDemarcationTools.FindWorkOrderIds("Work Order 1234567, WO#12345678, wo 123456789, Workorder  ##7654321 and WO 12").ToList();
            // The nine-digit and two-digit numbers are skipped rather than cut; labels may vary in
            // case and spacing and may repeat #.
            Assert.Equal(new[] { 1234567, 12345678, 7654321 }, ids);
        }

        [Fact]
        public void ValidationAcceptsPlainAddressesAndTenDigitPhones()
        {
            Assert.True(ValidationTools.IsEmail("tech@example.com"));
            Assert.False(ValidationTools.IsEmail("Tina <tech@example.com>"));
            Assert.False(ValidationTools.IsEmail("tech@"));
            Assert.True(ValidationTools.IsPhoneNumber("(514) 555-0199"));
            Assert.False(ValidationTools.IsPhoneNumber("555-0199"));
            Assert.False(ValidationTools.IsPhoneNumber("+1 514 555 0199"));
        }
    }
}
