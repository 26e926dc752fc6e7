using ICSharpCode.SharpZipLib.BZip2;
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace evlalin
{
    /// <summary>
    ///     Defines a compression scheme using the BZip2 compression/decompression algorithm.
    /// </summary>
    public class BZip2CompressionScheme : ICompressionScheme
    {
        /// <inheritdoc />
        /// <exception cref="ArgumentNullException"><paramref name="element" /> is <see langword="null" />.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="stream" /> is <see langword="null" />.</exception>
        /// <exception cref="IOException"><paramref name="stream" /> is closed.</exception>
        /// <exception cref="NotSupportedException"><paramref name="stream" /> is closed.</exception>
        public void CompressXml(XElement element, Stream stream)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));
            if (stream == null) throw new ArgumentNullException(nameof(stream));
            // IsStreamOwner = false and CloseOutput = false leave the caller's stream open after
            // both are disposed.
            using (var compressionStream = new BZip2OutputStream(stream) { IsStreamOwner = false })
            using (var xmlWriter = XmlWriter.Create(compressionStream, new XmlWriterSettings { CloseOutput = false, Encoding = Encoding.UTF8 }))
            {
                // The writer is disposed first, flushing XML into the BZip2 stream. That stream is
                // then disposed and writes the end of the compressed data. Reversing the usings
                // would lose the tail.
                element.WriteTo(xmlWriter);
            }
        }

        /// <inheritdoc />
        /// <exception cref="ArgumentNullException"><paramref name="stream" /> is <see langword="null" />.</exception>
        /// <exception cref="IOException"><paramref name="stream" /> is closed.</exception>
        /// <exception cref="XmlException">The source contains invalid XML.</exception>
        public XElement DecompressToXml(Stream stream)
        {
            if (stream == null) throw new ArgumentNullException(nameof(stream));
            // The caller's stream stays open. Its position afterwards may be past the compressed
            // data, since the decoder reads ahead.
            using (var decompressionStream = new BZip2InputStream(stream) { IsStreamOwner = false })
                return XElement.Load(decompressionStream);
        }
    }
}
