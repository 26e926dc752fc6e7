using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace evlalin
{
    /// <summary>
    /// Provides a compression scheme that does not compress the data.
    /// </summary>
    public class IdentityCompressionScheme : ICompressionScheme
    {
        /// <summary>
        /// Serializes <paramref name="element"/> into an XML document, which is
        /// then output into the stream.
        /// </summary>
        /// <param name="element">The XML document.</param>
        /// <param name="stream">The stream to serialize into.</param>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown if <paramref name="element"/> or <paramref name="stream"/> are
        /// <c>null</c>.
        /// </exception>
        public void CompressXml(XElement element, Stream stream)
        {
            // Both arguments are checked before the writer touches the stream.
            if (element == null) throw new System.ArgumentNullException(nameof(element));
            if (stream == null) throw new System.ArgumentNullException(nameof(stream));
            // CloseOutput false leaves the caller's stream open when the writer is disposed, and
            // the output is UTF-8.
            var settings = new XmlWriterSettings { CloseOutput = false, Encoding = Encoding.UTF8 };
            // Disposing the writer flushes buffered output to the stream.
            using (var writer = XmlWriter.Create(stream, settings))
            {
                element.WriteTo(writer);
            }
        }

        /// <summary>
        /// Deserializes the XML document from <paramref name="stream"/>.
        /// </summary>
        /// <param name="stream">The stream to deserialize.</param>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown if <paramref name="stream"/> is <c>null</c>.
        /// </exception>
        public XElement DecompressToXml(Stream stream)
        {
            // Checked here so the caller gets an ArgumentNullException naming this parameter.
            if (stream == null) throw new System.ArgumentNullException(nameof(stream));
            // Reads an uncompressed document as written by CompressXml.
            return XElement.Load(stream);
        }
    }
}
