using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace evlalin
{
    /// <summary>
    /// Encodes values for URLs so that they are not readable at a glance.
    /// </summary>
    public static class ObfuscationTools
    {
        /// <summary>
        /// Encodes the parameters as one URL-safe token: the form-encoded query "name=value&amp;..." in UTF-8, as
        /// base64url without padding.
        /// </summary>
        public static string HttpQueryEncode(Dictionary<string, string> parameters)
        {
            var query = string.Join("&", parameters.Select(pair => $"{Uri.EscapeDataString(pair.Key)}={Uri.EscapeDataString(pair.Value ?? "")}"));
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(query)).TrimEnd('=').Replace('+', '-').Replace('/', '_');
        }
    }
}
