/*
 * Builds two-column HTML table rows as LINQ to XML elements for callers to put together into a
 * table. Bold cells use an inline font-weight style rather than th elements, and a header row is
 * one bold cell that spans both columns.
 */
using System.Xml.Linq;

namespace evlalin.mobile
{
    public static class HtmlHelper
    {
        public static XElement FormatRow(string val1, string val2)
        {
            return new XElement("tr", new XElement("td", val1), new XElement("td", val2));
        }

        public static XElement FormatRowBold(string val1, string val2)
        {
            return new XElement("tr",
                FormatBoldCell(val1),
                FormatBoldCell(val2)
                );
        }

        public static XElement FormatHeader(string val)
        {
            var cell = FormatBoldCell(val);
            // A colspan of 2 matches the two cells that the other row builders produce.
            cell.SetAttributeValue("colspan", 2);

            return new XElement("tr", cell);
        }

        private static XElement FormatBoldCell(string val)
        {
            var cell = new XElement("td", val);
            cell.SetAttributeValue("style", "font-weight:bold");

            return cell;
        }
    }
}
