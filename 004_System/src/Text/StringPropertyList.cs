/*
 * Holds an ordered multimap of string key/value pairs, parsed from and written back to a
 * "key=value;key=value" text form in which a backslash escapes the next character. Entries are
 * grouped under a normalized key, so lookups, Contains and Remove match according to the
 * KeyStringNormalizationMode flags, while the key as given is kept for output. A running counter
 * stamps each added entry, which lets Properties, GetMany and ToString return entries in insertion
 * order across all keys. The typed getters read the first value under a key and either return null
 * or throw when it is absent or cannot be parsed.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;


namespace System.Text
{


    public class StringPropertyList
    {
        /// <summary>
        /// Maps each normalized key to every entry added under it.
        /// </summary>
        private Dictionary<string, List<StringProperty>> PropertiesDictionary;
        /// <summary>
        /// Increases by one on each Add and is never reset, so Order values are unique within a
        /// list.
        /// </summary>
        private int GlobalOrder;  // For ordering purposes


        private class StringProperty
        {
            public string Key { get; set; }
            public string Value { get; set; }
            public int Order { get; set; }
        }


        public static StringPropertyList Parse(string str, KeyStringNormalizationMode keyNormalizationMode = KeyStringNormalizationMode.CaseInvariant) {
            if(str == null) {
                throw new ArgumentNullException("str");
            }

            var lex = new SimpleLexer(str);
            var ret = new StringPropertyList(keyNormalizationMode);
            // Each pass consumes one property up to and including its ';', so the loop always
            // advances. Entries with blank keys, such as those from ";;", are dropped.
            while(!lex.AtEnd) {
                var (key, value) = ParseProperty(lex);
                if(String.IsNullOrWhiteSpace(key)) continue;
                // Because of this trimming, leading and trailing spaces of keys and values are not
                // kept.
                ret.Add(key.Trim(), value.Trim());
            }
            return ret;
        }

        private static (string key, string value) ParseProperty(SimpleLexer lexer) {
            // The key ends at the first unescaped '=' or ';', and only '=' starts a value. The
            // value then runs to the next ';'. So "a=b=c" gives key "a" and value "b=c", while
            // "flag;" gives key "flag" and an empty value.
            var (key, terminator) = ParseString(lexer, '=', ';');
            string value;
            if(terminator == '=') {
                var temp = ParseString(lexer, ';');
                value = temp.returned;
            } else {
                value = "";
            }
            return (key, value);
        }

        // This will never throw an exception! Everything is a valid string, even if incomplete, with strange characters, etc!
        private static (string returned, char terminator) ParseString(SimpleLexer lexer, params char[] terminators) {
            var sb = new StringBuilder();
            bool continueParsing = true;
            // This stays '\0' when the input ends before any terminator is found.
            char terminator = '\0';
            while(continueParsing) {
                if(lexer.AtEnd) {
                    continueParsing = false;
                    continue;
                }
                var currentCharacter = lexer.Current;
                // A matched terminator is consumed and reported but not appended.
                if(lexer.AcceptAny(terminators)) {
                    terminator = currentCharacter;
                    continueParsing = false;
                    continue;
                }
                // A backslash makes the next character literal, including '=', ';' and another
                // backslash. A backslash at the very end is kept as it is.
                if(lexer.Accept('\\')) {
                    if(lexer.AtEnd) {
                        sb.Append(@"\");
                    } else {
                        sb.Append(lexer.Current);
                        lexer.MoveForward(1);
                    }
                } else {
                    sb.Append(lexer.Current);
                    lexer.MoveForward(1);
                }
            }
            return (sb.ToString(), terminator);
        }


        public KeyStringNormalizationMode KeyNormalizationMode { get; private set; }


        // This effectively configures the undelying Dictionary's behavior.
        public StringPropertyList(KeyStringNormalizationMode keyNormalizationMode) {
            PropertiesDictionary = new Dictionary<string, List<StringProperty>>();
            this.KeyNormalizationMode = keyNormalizationMode;
            GlobalOrder = 0;
        }


        private string NormalizeKey(string key) {
            var normalizedKey = key ?? throw new ArgumentNullException(nameof(key));

            // The steps run in a fixed order: trim, upper-case, strip white space, strip
            // punctuation. For example, with CaseInvariant and RemoveWhiteSpace set, " My Key "
            // becomes "MYKEY".
            if((KeyNormalizationMode & KeyStringNormalizationMode.Trim) != 0)
                normalizedKey = normalizedKey.Trim();

            if((KeyNormalizationMode & KeyStringNormalizationMode.CaseInvariant) != 0)
                normalizedKey = normalizedKey.ToUpperInvariant();

            if((KeyNormalizationMode & KeyStringNormalizationMode.RemoveWhiteSpace) != 0)
                normalizedKey = Regex.Replace(normalizedKey, @"\s+", ""); // Eliminate one or more white-space characters.

            if((KeyNormalizationMode & KeyStringNormalizationMode.RemoveGrammar) != 0)
                normalizedKey = Regex.Replace(normalizedKey, @"[`~!@#\$%\^&*()_+\-={}[\]|\\:;""'<>?,\./]", ""); // Eliminate things that look like grammar symbols.

            return normalizedKey;
        }


        /// <summary>
        /// Flattens all groups and re-sorts them by Order, so pairs come back in the order they
        /// were added, with keys as originally given.
        /// </summary>
        public IEnumerable<(string key, string value)> Properties => PropertiesDictionary.Values.SelectMany(a => a).OrderBy(property => property.Order).Select(property => (property.Key, property.Value));


        public void Add(string key, string value) {
            if(key == null) {
                throw new ArgumentNullException(nameof(key));
            }
            if(value == null) {
                throw new ArgumentNullException(nameof(value));
            }

            var normalizedKey = NormalizeKey(key);

            // Creates the group the first time a normalized key is seen. Later Adds under a
            // matching key append to it rather than replace it.
            if(!PropertiesDictionary.TryGetValue(normalizedKey, out var properties)) {
                PropertiesDictionary[normalizedKey] = properties = new List<StringProperty>();
            }

            properties.Add(new StringProperty() {
                Key = key,
                Value = value,
                Order = GlobalOrder++
            });
        }


        public bool Remove(string key) {
            if(key == null) {
                throw new ArgumentNullException(nameof(key));
            }

            var normalizedKey = NormalizeKey(key);
            // Removes every entry under the normalized key at once, and returns false if none
            // existed.
            return PropertiesDictionary.Remove(normalizedKey);
        }


        public string[] GetMany(string key) {
            if(key == null) {
                throw new ArgumentNullException(nameof(key));
            }

            var normalizedKey = NormalizeKey(key);
            if(PropertiesDictionary.TryGetValue(normalizedKey, out var entries)) {
                // Values come back oldest first. An unknown key gives an empty array rather than
                // null.
                return entries.OrderBy(property => property.Order).Select(property => property.Value).ToArray();
            }

            return new string[] { };
        }


        public bool Contains(string key) {
            if(key == null) {
                throw new ArgumentNullException(nameof(key));
            }

            return PropertiesDictionary.ContainsKey(NormalizeKey(key));
        }


        public string GetOrNull(string key) {
            // Returns the first value added under the key. A null key throws through GetMany.
            return GetMany(key).FirstOrDefault() ?? null;
        }

        public string GetAnyOrNull(string firstKey, params string[] fallbackKeys) {
            if(fallbackKeys == null) {
                throw new ArgumentNullException(nameof(fallbackKeys));
            }

            // Combines firstKey and the fallbacks into one array so the array overload can try
            // them in order.
            var keysList = new string[fallbackKeys.Length + 1];
            keysList[0] = firstKey;
            Array.Copy(fallbackKeys, 0, keysList, 1, fallbackKeys.Length);

            return GetAnyOrNull(keysList);
        }

        public string GetAnyOrNull(string[] keys) {
            if(keys == null) {
                throw new ArgumentNullException(nameof(keys));
            }

            string value;
            foreach(var key in keys) {
                // The first key with any value wins, so later keys are consulted only when earlier
                // ones are absent.
                if((value = GetOrNull(key)) != null) return value;
            }
            return null;
        }

        public string Get(string key) => GetOrNull(key) ?? throw new ArgumentException($"No property of key `{key}' within property list.", nameof(key));

        public string GetAny(string firstKey, params string[] fallbackKeys) {
            if(fallbackKeys == null) {
                throw new ArgumentNullException(nameof(fallbackKeys));
            }

            var keysList = new string[fallbackKeys.Length + 1];
            keysList[0] = firstKey;
            Array.Copy(fallbackKeys, 0, keysList, 1, fallbackKeys.Length);

            return GetAny(keysList);
        }

        /// <summary>
        /// The error message names every key that was tried.
        /// </summary>
        public string GetAny(string[] keys) => GetAnyOrNull(keys) ?? throw new ArgumentException($"No property of any of the given keys ({String.Join(", ", keys.Select(key => $"`{key}'"))}) within the property list.");


        public int? GetIntOrNull(string key) {
            var str = GetOrNull(key);
            // A value that is present but not a valid int, such as "12abc", yields null, as does a
            // missing key. "1,000" parses as 1000.
            if(str != null && int.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out var value)) {
                return value;
            }

            return null;
        }

        public int GetInt(string key) {
            return (GetIntOrNull(key) ?? throw new ArgumentException($"First property of key `{key}' cannot be parsed as a 32-bit integer or does not exist.", nameof(key)));
        }

        public ushort? GetUShortOrNull(string key) {
            var str = GetOrNull(key);
            if(str != null && ushort.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out var value)) {
                return value;
            }

            return null;
        }

        public ushort GetUShort(string key) {
            return (GetUShortOrNull(key) ?? throw new ArgumentException($"First property of key `{key}' cannot be parsed as a 16-bit unsigned integer or does not exist.", nameof(key)));
        }


        public bool? GetBoolOrNull(string key) {
            // Upper-casing makes the match case-insensitive. A missing key becomes "", which falls
            // to the default case and yields null.
            var loweredStr = GetOrNull(key)?.ToUpperInvariant() ?? "";
            switch(loweredStr) {
                case "YES":
                case "TRUE":
                case "ON":
                case "1":
                case "T":
                case "Y":
                    return true;
                case "OFF":
                case "NO":
                case "FALSE":
                case "0":
                case "F":
                case "N":
                    return false;
                default:
                    return null;
            }
        }

        public bool GetBool(string key) {
            return (GetBoolOrNull(key) ?? throw new ArgumentException($"First property of key `{key}' cannot be parsed as a boolean or does not exist.", nameof(key)));
        }


        public override string ToString() {
            // Entries are written in insertion order as escaped Key=Value pairs joined by ';'.
            // Parse on the result gives back the same pairs, apart from whitespace it trims and
            // entries with blank keys.
            return PropertiesDictionary.Values.SelectMany(propertyList => propertyList).OrderBy(property => property.Order).Select(property => $"{Escape(property.Key)}={Escape(property.Value)}").Aggregate("", (acc, propertyString) => acc + (acc == "" ? "" : ";") + propertyString);
        }

        private string Escape(string str) {
            if(str == null) {
                throw new ArgumentNullException(nameof(str));
            }
            // Backslashes are doubled first, so the backslashes added before '=' and ';' are not
            // doubled again.
            return str.Replace(@"\", @"\\").Replace("=", @"\=").Replace(";", @"\;");
        }
    }
}
