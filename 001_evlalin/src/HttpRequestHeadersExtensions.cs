using System;
using System.Linq;
using System.Net.Http.Headers;
using System.Text;

namespace evlalin
{
    /// <summary>
    /// Helpers that replace, rather than append to, a header's values on an outgoing request.
    /// </summary>
    public static class HttpRequestHeadersExtensions
    {
        /// <summary>
        /// Adds the header name value pair to the current set of headers.
        /// If there is already a value associated with the name, then it is overwritten.
        /// If value is <c>null</c>, no values are added for the given name.
        /// </summary>
        /// <param name="headers">The headers to modify.</param>
        /// <param name="name">The header name.</param>
        /// <param name="value">The header value.</param>
        public static void Set(this HttpRequestHeaders headers, string name, string value)
        {
            if (headers == null)
                throw new ArgumentNullException(nameof(headers));
            // Nothing to do if the only existing value already equals the new one.
            if (headers.TryGetValues(name, out var values) &&
                values.Count() <= 1 &&
                values.FirstOrDefault() == value)
                return;
            // Removing first makes the call an overwrite, since Add would otherwise append another
            // value to the existing ones.
            headers.Remove(name);
            // A null value leaves the header absent, which is how a caller clears it.
            if (value != null)
                headers.Add(name, value);
        }

        /// <summary>
        /// Adds the header name base64 encoded value pair to the current set of
        /// headers.
        /// If there is already a value associated with the name, then it is overwritten.
        /// If value is <c>null</c>, no values are added for the given name.
        /// </summary>
        /// <param name="headers">The headers to modify.</param>
        /// <param name="name">The header name.</param>
        /// <param name="value">The header value.</param>
        public static void SetBase64(this HttpRequestHeaders headers,
            string name,
            string value)
        {
            if (headers == null)
                throw new ArgumentNullException(nameof(headers));
            // The value is UTF-8 encoded before base64, so "é" becomes "w6k=", and the result
            // always consists of ASCII characters valid in a header.
            Set(headers, name, value == null
                ? null
                : Convert.ToBase64String(Encoding.UTF8.GetBytes(value)));
        }
    }
}
