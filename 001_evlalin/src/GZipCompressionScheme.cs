using System.IO;
using System.IO.Compression;
using System.Xml.Linq;

namespace evlalin
{
    /// <summary>
    /// Provides a compression scheme that serializes a document into an XML stream,
    /// and then compresses this stream using the GZip (deflate) algorithm.
    /// </summary>
    public class GZipCompressionScheme : ICompressionScheme
    {
        /// <summary>
        /// Serializes <paramref name="element"/> into an XML document. The stream is then
        /// compressed using <see cref="GZip"/>.
        /// </summary>
        /// <param name="element">The XML document.</param>
        /// <param name="stream">The stream to serialize into.</param>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown if <paramref name="element"/> or <paramref name="stream"/> are
        /// <c>null</c>.
        /// </exception>
        public void CompressXml(XElement element, Stream stream)
        {
            // Both arguments are checked before any work, so a null never causes a partial write.
            if (element == null) throw new System.ArgumentNullException(nameof(element));
            if (stream == null) throw new System.ArgumentNullException(nameof(stream));
            // The zipped stream is disposed after copying; the target stream is left open for the
            // caller.
            using (var zipped = GZip.Zip(element))
                zipped.CopyTo(stream);
        }

        /// <summary>
        /// Decompresses and deserializes the XML document from <paramref name="stream"/>.
        /// </summary>
        /// <param name="stream">The stream to decompress and deserialize.</param>
        /// <exception cref="System.ArgumentNullException">
        /// Thrown if <paramref name="stream"/> is <c>null</c>.
        /// </exception>
        public XElement DecompressToXml(Stream stream)
        {
            // Checked here so the caller gets an ArgumentNullException naming this parameter.
            if (stream == null) throw new System.ArgumentNullException(nameof(stream));
            // The stream must hold the format written by CompressXml.
            return GZip.UnzipXml(stream);
        }
    }
}
