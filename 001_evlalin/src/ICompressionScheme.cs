/*
 * Writes an XElement compressed to a stream and reads one back.
 */
using System.IO;
using System.Xml.Linq;

namespace evlalin;

public interface ICompressionScheme
{
    void CompressXml(XElement element, Stream stream);

    XElement DecompressToXml(Stream stream);
}
