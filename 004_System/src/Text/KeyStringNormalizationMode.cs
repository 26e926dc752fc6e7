/*
 * A flag set choosing which key-string normalizations apply; the values combine bitwise.
 */
using System;

namespace System.Text
{
    [Flags]
    public enum KeyStringNormalizationMode
    {
        None = 0x00,
        Trim = 0x01,
        CaseInvariant = 0x02,
        RemoveWhiteSpace = 0x04,
        RemoveGrammar = 0x08,

        /// <summary>
        /// -1 has every bit set, so All includes each flag above.
        /// </summary>
        All = -1
    }
}
