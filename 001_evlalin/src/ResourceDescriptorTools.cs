/*
 * Builds and reads resource descriptor strings of the form TYPE:id or TYPE:id1,id2, and turns
 * single-key descriptors into display text. Create and CreateFromHeaderType produce descriptors,
 * and Parse and ParseMultiKey split them back at the first colon. ToNiceString relies on Parse, so
 * it accepts only single-identifier descriptors.
 */
using System;
using System.Linq;
using System.Globalization;
using System.Collections.Generic;

namespace evlalin
{
    public static class ResourceDescriptorTools
    {
        #region find/parse

        /// <summary>
        /// Splits at the first colon only, so in "WO:12:3" the identifier part is "12:3" and
        /// parsing fails. Group separators are excluded, so "WO:1,234" is rejected rather than read
        /// as 1234. On failure, typeName may already be set.
        /// </summary>
        public static bool Parse(string str, out string typeName, out int identifier)
        {
            typeName = null;

            identifier = -1;


            string[] tokens = str.Split(new char[] { ':' }, 2);

            if (tokens.Length != 2)
                return false;

            // nothing to do, just pass it along
            typeName = tokens[0];


            bool ok = int.TryParse(tokens[1], NumberStyles.Number & ~NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out identifier);

            if (!ok)
                return false;

            return true;
        }

        public static bool ParseMultiKey(string str, out string typeName, out int[] identifiers)
        {
            typeName = null;

            identifiers = null;

            string[] tokens = str.Split(new char[] { ':' }, 2);

            if (tokens.Length != 2)
                return false;

            // nothing to do, just pass it along
            typeName = tokens[0];

            string[] possibleIdentifiers = tokens[1].Split(new char[] { ',' });

            if (possibleIdentifiers.Length == 0)
                return false;

            identifiers = new int[possibleIdentifiers.Length];

            // Every comma-separated part must parse as an int, and one bad part, such as the empty
            // one in "WO:3,", fails the whole call. "CONTRACT-GROUP:3,7" gives [3, 7].
            for (int i = 0; i < possibleIdentifiers.Length; ++i)
            {
                bool ok = int.TryParse(possibleIdentifiers[i], NumberStyles.Number, CultureInfo.InvariantCulture, out int identifier);

                if (ok)
                    identifiers[i] = identifier;
                else
                    return false;
            }

            return true;
        }
        #endregion

        #region create
        /// <summary>
        /// Maps a known entity type to its descriptor prefix, so eCustomer with 42 gives "CUST:42".
        /// Any other type throws ArgumentException.
        /// </summary>
        public static string CreateFromHeaderType<T>(int identifier)
        {
            string typeName;

            if (typeof(T) == typeof(eWorkOrder))
            {
                // no collision here, really
                typeName = "WO";
            }
            else if (typeof(T) == typeof(eCallBlockAccount))
            {
                typeName = "CALL-BLOCKS-ACCOUNT";
            }
            else if (typeof(T) == typeof(eContract))
            {
                typeName = "CONTRACT";
            }
            else if (typeof(T) == typeof(eContractGroup))
            {
                typeName = "CONTRACT-GROUP";
            }
            else if (typeof(T) == typeof(eCustomer))
            {
                typeName = "CUST";
            }
            else
            {
                throw new ArgumentException($"Unknown or un-programmed type: `{typeof(T).Name}'");
            }

            return Create(typeName, identifier);
        }

        public static string Create(string objectTypeName, params object[] keyElements)
        {
            // The cast sends the array to the IEnumerable overload instead of back into this
            // params overload.
            return Create(objectTypeName, (IEnumerable<object>)keyElements);
        }

        public static string Create(string objectTypeName, IEnumerable<object> keyElements)
        {
            // Each key element is written with ToString and the elements are joined by commas, so
            // Create("X", 3, 7) yields "X:3,7".
            return $"{objectTypeName}:{string.Join(",", keyElements.Select(keyElement => keyElement.ToString()))}";
        }
        #endregion

        /// <summary>
        /// Prefix matching ignores case, so "wo:5" is shown as a work order. Prefixes without their
        /// own branch fall back to the titleized type name followed by the id. Descriptors that
        /// Parse rejects throw ArgumentException.
        /// </summary>
        public static string ToNiceString(string resourceIdentifier)
        {
            if (!Parse(resourceIdentifier, out string typeName, out int id))
                throw new ArgumentException($"Given string `{resourceIdentifier}' is not a valid resource identifier.", nameof(resourceIdentifier));

            if (string.Compare(typeName, "WO", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return $"Work Order {WorkOrder.FormatReferenceNumber(id)}";
            }
            else if (string.Compare(typeName, "CUST", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return $"Customer {id}";
            }
            else if (string.Compare(typeName, "CONTRACT", StringComparison.OrdinalIgnoreCase) == 0)
            {
                return $"AM/PM Contract {id}";
            }
            else
            {
                return $"{typeName.Titleize()} {id}";
            }
        }
    }
}
