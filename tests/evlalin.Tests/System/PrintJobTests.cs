/*
 * Builds a receipt print job, writes it to XML text, parses it back with FromXml and checks that
 * names, model, culture, font, line layout and the SRM element all survive. A second test checks
 * how printer command strings become bytes, and checks the frame check character.
 */
using System.Linq;
using System.Printing;
using System.Text;
using System.Xml.Linq;
using Xunit;

namespace evlalin.Tests.System
{
    /// <summary>J21: receipt print-job layout, its XML round trip and the printer byte strings.</summary>
    public class PrintJobTests
    {
        [Fact]
        public void LayoutSurvivesTheXmlRoundTrip()
        {
            var job = new PrintJob { JobName = "receipt", PrinterName = "front", Model = PrinterModels.TMT88, CultureName = "fr-CA" };
            job.AddFont("big", "Arial", 12.5f, true);
            job.BeginLine("big").Print("TOTAL", TextAlignment.Near, 0, 50).Print("14.50", TextAlignment.Far, 50, 50);
            // The red line gets a rule, and the two CurrentLine calls below add the barcode and
            // the image to this same line. So the job ends with three lines, not four.
            job.BeginLine(color: TextColor.Red).DrawLine(10, 80);
            job.CurrentLine().PrintBarcode("4006381333931");
            job.CurrentLine().PrintImage(new byte[] { 1, 2, 3 });
            // Printing an empty string is expected to add no print object, so the third line comes
            // back empty.
            job.BeginLine().Print("");
            job.SRMEnvelope = new XElement("SRM", new XAttribute("Id", "9"));

            var back = PrintJob.FromXml(XElement.Parse(job.ToXml().ToString()));
            Assert.Equal(("receipt", "front", PrinterModels.TMT88, "fr-CA"), (back.JobName, back.PrinterName, back.Model, back.CultureName));
            var font = back.GetFont("big");
            Assert.Equal(("Arial", 12.5f, true), (font.Family, font.Size, font.Bold));
            Assert.Equal(3, back.Lines.Count);
            var total = back.Lines[0].PrintObjects;
            Assert.Equal(new[] { "TOTAL", "14.50" }, total.Select(o => o.Text));
            Assert.Equal((TextAlignment.Far, 50, 50), (total[1].Alignment, total[1].X, total[1].Width));
            var drawn = back.Lines[1].PrintObjects;
            Assert.Equal(TextColor.Red, back.Lines[1].Color);
            Assert.True(drawn[0].IsLine() && drawn[1].IsBarcode() && drawn[2].IsImage());
            Assert.Equal((10, 80), (drawn[0].X, drawn[0].Width));
            Assert.Empty(back.Lines[2].PrintObjects);
            Assert.Equal("9", (string)back.SRMEnvelope.Attribute("Id"));
        }

        [Fact]
        public void PrinterCommandsAndFrameCheck()
        {
            Assert.Equal(new byte[] { 0x1b, 0x64, 6, 0x1b, 0x6d }, CharCode.GetBytes(PrinterModel.TM88.Cut));
            // Decimal and hex tokens both become bytes, while the trailing A yields none.
            Assert.Equal(new byte[] { 12, 0x13 }, CharCode.GetBytes("12, 0x13, A"));
            // 'A' ^ 'B' is 0x03, so a zero result means EndText adds 3 to the XOR. The next check
            // shows that characters after EndText are ignored.
            Assert.Equal((char)0, CharCode.CRC(CharCode.StartText + "AB" + CharCode.EndText));
            Assert.Equal((char)('A' ^ 'C' ^ 3), CharCode.CRC(CharCode.StartText + "AC" + CharCode.EndText + "ZZ"));
        }
    }
}
