/*
 * Builds a printable document as an ordered list of lines, plus a table of named fonts. Each line
 * holds text objects with an alignment, a horizontal position and a width. Special content is
 * carried in an object's Text, either as the exact marker {draw_line} or {draw_logo} or as a
 * prefix such as draw_barcode: followed by data, and the Is* checks recognise these. BeginLine
 * appends a new line and returns it for chained Print calls. ToXml writes the job as attributes
 * and elements, and FromXml reads the same names back.
 */
using System.Collections.ObjectModel;
using System.Xml.Linq;

namespace System.Printing
{
    public class TextFont
    {
        public string Name { get; set; }
        public string Family { get; set; }
        public float Size { get; set; }
        public bool Bold { get; set; }
    }

    public class PrintJobObject
    {
        public string Text { get; set; }
        public TextAlignment Alignment { get; set; }
        public int X { get; set; }
        public int Width { get; set; }

        /// <summary>
        /// A new object is empty, Near-aligned, at position 0 and spans width 100.
        /// </summary>
        public PrintJobObject()
        {
            Text = "";
            Alignment = TextAlignment.Near;
            X = 0;
            Width = 100;
        }

        public bool IsLine()
        {
            // This is an exact match, unlike the image, barcode and QR checks, which test only the
            // prefix and leave the rest of Text as payload.
            return this.Text == "{draw_line}";
        }

        public bool IsLogo()
        {
            return this.Text == "{draw_logo}";
        }

        public bool IsImage()
        {
            return this.Text.StartsWith("draw_image:");
        }

        public bool IsBarcode()
        {
            return this.Text.StartsWith("draw_barcode:");
        }

        public bool IsQrCode()
        {
            return this.Text.StartsWith("draw_qrcode:");
        }
    }

    public class PrintJobLine
    {
        public TextColor Color { get; set; }
        public string FontName { get; set; }
        public ObservableCollection<PrintJobObject> PrintObjects { get; set; } = new ObservableCollection<PrintJobObject>();

        public PrintJobLine Print(string s, TextAlignment alignment = TextAlignment.Near, int x = 0, int width = 100)
        {
            // Null or empty text adds nothing, but the line is still returned so chained calls
            // keep working.
            if (!string.IsNullOrEmpty(s))
            {
                var job = new PrintJobObject() { Text = s, Alignment = alignment, X = x, Width = width };
                this.Add(job);
            }
            return this;
        }

        public void Add(PrintJobObject item)
        {
            PrintObjects.Add(item);
        }

        /// <summary>
        /// Width 100 Percent 0-100
        /// </summary>
        public void DrawLine(int x, int width)
        {
            // Produces the exact marker text that IsLine matches.
            this.Print("{draw_line}", TextAlignment.Near, x, width);
        }

        public void PrintBarcode(string s)
        {
            this.Print($"draw_barcode:{s}", TextAlignment.Near, 0, 100);
        }

        public void PrintLogo()
        {
            // The doubled braces in the interpolated string produce the literal {draw_logo}, which
            // is what IsLogo compares against.
            this.Print($"{{draw_logo}}", TextAlignment.Near, 0, 100);
        }

        public void PrintImage(byte[] data)
        {
            // The bytes travel as base64 after the draw_image: prefix so the object's text stays a
            // plain string.
            string base64 = Convert.ToBase64String(data);
            this.Print($"draw_image:{base64}", TextAlignment.Near, 0, 100);
        }

        public void PrintQRCode(string s)
        {
            this.Print($"draw_qrcode:{s}", TextAlignment.Near, 0, 100);
        }
    }

    public class PrintJob
    {
        public string JobName { get; set; }
        public string PrinterName { get; set; }
        public string CultureName { get; set; }
        public bool PrintAsGraphics { get; set; }
        public PrinterModels Model { get; set; }
        public XElement SRMEnvelope { get; set; }
        public ObservableCollection<PrintJobLine> Lines { get; set; } = new ObservableCollection<PrintJobLine>();
        public ObservableCollection<TextFont> Fonts { get; set; } = new ObservableCollection<TextFont>();


        public PrintJob()
        {
            JobName = "Print Job";
            PrinterName = "Receipt";
            CultureName = "en-US";
            // Every new job starts with a font named Default, though FromXml later replaces the
            // whole collection.
            AddFont("Default", "Arial", 10, false);

            SRMEnvelope = null;
        }

        public void AddFont(string name, string family, float size, bool bold)
        {
            // Names are unique: adding a name that already exists is ignored, and the first
            // definition is kept.
            if( GetFont(name) == null)
            {
                var f = new TextFont() { Name = name, Family=family, Size=size, Bold = bold };
                Fonts.Add(f);
            }
        }

        public TextFont GetFont(string name)
        {
            // A linear, case-sensitive search that returns the first font with the given name, or
            // null.
            foreach (var f in Fonts)
                if (f.Name == name)
                    return f;
            return null;
        }

        public void Add(PrintJobLine line)
        {
            Lines.Add(line);
        }

        public PrintJobLine BeginLine(string fontname = "", TextColor color = TextColor.Black)
        {
            var proint = new PrintJobLine() { FontName = fontname, Color = color };
            this.Add(proint);
            return proint;
        }

        public PrintJobLine CurrentLine()
        {
            // Throws when no line has been added yet, because the index would be -1.
            return this.Lines[this.Lines.Count - 1];
        }

        public XElement ToXml()
        {
            var job = new XElement("PrintJob");

            job.SetAttributeValue("JobName", this.JobName);
            job.SetAttributeValue("PrinterName", this.PrinterName);
            job.SetAttributeValue("PrintAsGraphics", this.PrintAsGraphics);
            job.SetAttributeValue("Model", this.Model);
            job.SetAttributeValue("CultureName", this.CultureName);

            // Fonts are written before lines, and the SRM envelope is written last.
            foreach (var font in this.Fonts)
            {
                var firstLine = font.FromObject();
                job.Add(firstLine);
            }

            foreach(var line in this.Lines)
            {
                var x = new XElement("Line");
                x.SetAttributeValue("Color", line.Color);
                x.SetAttributeValue("FontName", line.FontName);

                foreach (var jobLine in line.PrintObjects)
                {
                    var jobNode = jobLine.FromObject();
                    x.Add(jobNode);
                }

                job.Add(x);
            }

            if(this.SRMEnvelope != null)
            {
                // The envelope is wrapped in an extra SRMEnvelope element, which is why FromXml
                // takes that element's first node.
                var xSrm = new XElement("SRMEnvelope", this.SRMEnvelope);
                job.Add(xSrm);
            }

            return job;
        }

        public static PrintJob FromXml(XElement xml)
        {
            // Starts from a constructed job, so the default font is discarded when Fonts is
            // reassigned below. A missing PrintAsGraphics, Model or Color attribute makes the bool
            // cast or Enum.Parse throw.
            var job = new PrintJob();
            job.JobName = (string)xml.Attribute("JobName");
            job.PrinterName = (string)xml.Attribute("PrinterName");
            job.PrintAsGraphics = (bool)xml.Attribute("PrintAsGraphics");
            job.Model = (PrinterModels)Enum.Parse(typeof(PrinterModels), (string)xml.Attribute("Model"));
            job.CultureName = (string)xml.Attribute("CultureName");
            job.Fonts = xml.Read<TextFont>();

            foreach(var line in xml.Elements("Line"))
            {
                var printLine = new PrintJobLine();
                printLine.Color = (TextColor)Enum.Parse(typeof(TextColor),  (string)line.Attribute("Color"));
                printLine.FontName = (string)line.Attribute("FontName");
                printLine.PrintObjects = line.Read<PrintJobObject>();
                job.Lines.Add(printLine);
            }

            var srm = xml.Element("SRMEnvelope");
            if (srm != null)
                job.SRMEnvelope = srm.FirstNode as XElement;

            return job;
        }

        public void Merge(PrintJob job)
        {
            // Lines are added by reference, so both jobs share the same PrintJobLine objects
            // afterwards. The other job's fonts are not copied.
            foreach (var line in job.Lines)
                this.Add(line);
        }
    }
}
