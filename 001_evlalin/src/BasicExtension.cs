using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Text;
using field = System.String;

namespace evlalin
{
    /// <summary>
    /// Contains basic Extensions
    /// </summary>
    public static class BasicExtension
    {
        /// <summary>
        /// Remove all characters except [A-Z], [a-z], [0-9], '.' and '_'.
        /// </summary>
        public static field RemoveSpecialCharacters(this field s)
        {
            // Only ASCII letters and digits are kept; accented or other non-ASCII letters are
            // dropped, so "Café-1" becomes "Caf1". A null string throws on enumeration.
            StringBuilder sb = new StringBuilder();
            foreach (var c in s)
            {
                if ((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') ||
                    ((c == '.') || (c == '_')))
                {
                    sb.Append(c);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// From a string return a int list.
        /// </summary>
        public static List<int> CsvToList(this field s)
        {
            List<int> r = new List<int>();
            foreach (var item in s.Split(','))
            {
                // Every comma-separated piece is converted, including empty ones, so "1,,2" yields
                // three entries; how an empty or non-numeric piece converts depends on ToInt.
                r.Add(item.ToInt());
            }
            return r;
        }

        /// <summary>
        /// From a string, return a list base on the separator.
        /// </summary>
        public static List<string> ToList(this field s)
        {
            List<string> r = new List<string>();
            foreach (var item in s.Split(','))
            {
                // Blank pieces are dropped after trimming, so " a, ,b," gives ["a", "b"].
                string i = item.Trim();
                if (i != "") { r.Add(i); }
            }
            return r;
        }
    }
}
