/*
 * Round-trip tests for compression schemes looked up by name, including mixed case ("GZip"); an
 * unknown name is refused.
 */
using System;
using System.IO;
using System.Xml.Linq;
using Xunit;

namespace evlalin.Tests.Core
{
    public class CompressionTests
    {
        [Theory]
        [InlineData("identity")]
        [InlineData("GZip")]
        [InlineData("bzip2")]
        public void EachSchemeReadsBackWhatItWrote(string name)
        {
            var scheme = CompressionUtils.GetSchemeByName(name);
            // 2000 repeated characters compress to well under 500 bytes; the non-ASCII "é" checks
            // that the text comes back unchanged.
            var xml = new XElement("Request", new XAttribute("Code", "ReadBaseCSV"), new string('x', 2000) + " é");
            var stream = new MemoryStream();
            scheme.CompressXml(xml, stream);
            stream.Position = 0;
            Assert.Equal(xml.ToString(), scheme.DecompressToXml(stream).ToString());
            // The identity scheme writes the text as it is, so it is exempt from the size check.
            if (name != "identity")
                Assert.True(stream.Length < 500);
        }

        [Fact]
        public void AnUnknownSchemeNameIsRefused()
        {
            Assert.Throws<ArgumentException>(() => CompressionUtils.GetSchemeByName("zip"));
        }
    }
}
