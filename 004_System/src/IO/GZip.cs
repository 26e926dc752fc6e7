/*
 * Converts XML to and from gzip-compressed bytes in memory. Both directions keep the stream open
 * and rewind it to position 0, so the caller owns the stream and can read it from the start.
 */
using System.IO;
using System.IO.Compression;
using System.Xml.Linq;

namespace System.IO
{
    public static class GZip
    {
        public static XElement UnzipXml(byte[] data)
        {
            using (var stream = new MemoryStream(data))
                return GZip.UnzipXml(stream);
        }

        public static XElement UnzipXml(Stream stream)
        {
            // Rewinding means the stream must be seekable, and any bytes before position 0 are
            // never read.
            stream.Position = 0;

            using (var zip = new GZipStream(stream, CompressionMode.Decompress, true))
                return XElement.Load(zip);
        }

        public static MemoryStream Zip(XElement xml)
        {
            MemoryStream stream = new MemoryStream();

            // The GZipStream has to be disposed before the rewind so it writes its final block and
            // footer into the MemoryStream.
            using (var zip = new GZipStream(stream, CompressionMode.Compress, true))
            {
                xml.Save(zip, SaveOptions.DisableFormatting);
            }

            stream.Position = 0;

            return stream;
        }
    }
}
