using System;

namespace evlalin
{
    /// <summary>
    /// Finds the <see cref="ICompressionScheme"/> that goes by a given name.
    /// </summary>
    public static class CompressionUtils
    {
        /// <summary>
        /// Gets the scheme named "identity", "gzip" or "bzip2" (case-insensitive).
        /// </summary>
        /// <exception cref="ArgumentException">Thrown for any other name.</exception>
        public static ICompressionScheme GetSchemeByName(string name)
        {
            switch (name?.ToLowerInvariant())
            {
                case "identity":
                    return new IdentityCompressionScheme();
                case "gzip":
                    return new GZipCompressionScheme();
                case "bzip2":
                    return new BZip2CompressionScheme();
                default:
                    throw new ArgumentException($"Unknown compression scheme `{name}'.", nameof(name));
            }
        }
    }
}
