/*
 * Maps a resource type name to an ordered list of remark type names, each with a color held as a
 * 0xRRGGBB integer; names that have no entry fall back to a default list. Get converts each color
 * into a caller-chosen color type through a four-byte callback, and GetColorInteger returns the
 * raw integer for one remark type. The generic overloads only turn a type argument into its short
 * type name and delegate.
 */
using System.Collections.Generic;
using System.Linq;

namespace evlalin
{
    /// <summary>
    ///     Sets an authority on the remark type and color classes 
    ///     that should be usable by specific resource name 
    ///     (like External, Internal, etc...)
    /// </summary>
    public static class RemarkTypesAndColors
    {
        /// <summary>
        /// The fallback list for any name missing from TypeNamesAndColors, shared by both Get and
        /// GetColorInteger.
        /// </summary>
        private static List<(string, int)> DefaultTypes = new List<(string, int)>()
        {
            (StandardRemarkType.External.ToString(), 0xbfbfbf),
            (StandardRemarkType.Internal.ToString(), 0xffc0cb),
        };

        /// <summary>
        /// Keys are short type names, matched exactly and case-sensitively by the dictionary's
        /// default comparer.
        /// </summary>
        private static Dictionary<string, List<(string, int)>> TypeNamesAndColors = new Dictionary<string, List<(string, int)>>()
        {
            [typeof(eCustomerRemark).Name] = new List<(string, int)>()
            {
                (CustomerRemarkType.External.ToString(), 0xbfbfbf),
                (CustomerRemarkType.Internal.ToString(), 0xffc0cb),
                (nameof(CustomerRemarkType.WorkOrder), 0xc0ffcb),
            },
        };

        /// <summary>
        /// The converter is called once per entry, in list order, and must not be null.
        /// </summary>
        public static List<(string, ColorType)> Get<ColorType>(string name, System.Func<byte,byte,byte,byte,ColorType> quadripartiteConverter)
        {
            if(quadripartiteConverter == null)
            {
                throw new System.ArgumentNullException("quadripartiteConverter");
            }

            // A null name makes TryGetValue throw ArgumentNullException; an unknown name silently
            // uses DefaultTypes.
            if (!TypeNamesAndColors.TryGetValue(name, out var typesAndColors))
            {
                typesAndColors = DefaultTypes;
            }

            // The converter receives 0xff first, then the red, green and blue bytes; 0xffc0cb
            // becomes (0xff, 0xff, 0xc0, 0xcb), and 0xbfbfbf becomes (0xff, 0xbf, 0xbf, 0xbf).
            return typesAndColors
                .Select((item) =>
                {
                    // 0xRRGGBB
                    //       B
                    //    G
                    // R

                    return (
                        item.Item1,
                        quadripartiteConverter(0xff, (byte)(((item.Item2 >> 16) & 0xff)), (byte)(((item.Item2 >> 8) & 0xff)), (byte)(((item.Item2 >> 0) & 0xff)))
                    );
                })
                .ToList();
        }

        public static List<(string, ColorType)> Get<ResourceType, ColorType>(System.Func<byte, byte, byte, byte, ColorType> quadripartiteConverter)
        {
            return Get<ColorType>(typeof(ResourceType).Name, quadripartiteConverter);
        }

        /// <summary>
        /// Matches the remark type without regard to case and returns 0 when nothing matches. With
        /// the default list, "internal" gives 0xffc0cb and "Other" gives 0.
        /// </summary>
        public static int GetColorInteger(string name, string remarkType)
        {
            if(!TypeNamesAndColors.TryGetValue(name, out var typesAndColors))
            {
                typesAndColors = DefaultTypes;
            }

            // The lookup reads the list found above, and the first match wins.
            return typesAndColors
                .Where(type => string.Compare(type.Item1, remarkType, System.StringComparison.OrdinalIgnoreCase) == 0)
                .Select(type => type.Item2)
                ?.FirstOrDefault() ?? 0;
        }

        public static int GetColorInteger<ResourceType>(string remarkType)
        {
            return GetColorInteger(typeof(ResourceType).Name, remarkType);
        }
    }
}
