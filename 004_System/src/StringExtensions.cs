/*
 * String helpers for testing content, parsing, title-casing, splitting, joining, escaping
 * non-printable characters to bracketed hex and back, computing a mod-10 check digit, and taking
 * left or right substrings. The Titleize overloads chain down: culture to three-letter language
 * code, code to a predicate that skips short function words, and finally the predicate overload
 * that does the work. NormalizeWords is what enum formatting uses to space out names.
 * EncodeInvisableToHex and DecodeHexToInvisable are meant to be used as a pair.
 */
namespace System
{
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Text;

    public static class StringExtensions
    {
        /// <summary>
        /// Determines if a string contains a letter.
        /// </summary>
        /// <param name="s">String to examine</param>
        /// <returns>True if the string contains a letter.</returns>
        public static bool ContainsLetter(this string s)
        {
            if (string.IsNullOrEmpty(s))
                return false;
            foreach (var c in s)
            {
                if (Char.IsLetter(c))
                    return true;
            }
            return false;
        }

        public static int ToInt(this string s)
        {
            if (string.IsNullOrEmpty(s))
                return 0;
            var val = 0;
            // TryParse leaves 0 on failure, so "12a" or an out-of-range number yields 0 just as
            // null or empty does.
            Int32.TryParse(s, out val);
            return val;
        }


        /// <summary>
        /// Returns a string whose words are titleized.
        /// </summary>
        public static string Titleize(this string str, CultureInfo cultureInfo)
        {
            // ThreeLetterISOLanguageName gives codes such as "eng" or "fra"; a null culture passes
            // null, which falls through to titleizing every word.
            return str.Titleize(cultureInfo?.ThreeLetterISOLanguageName);
        }

        /// <summary>
        /// Returns a string whose words are titleized.
        /// </summary>
        public static string Titleize(this string str, string isoLanguageCode)
        {
            // Codes match case-insensitively and any other code titleizes every word. For "eng",
            // "the lord of the rings" becomes "The Lord Of the Rings": the first word is always
            // capitalized and "of" is not in the list.
            switch ((isoLanguageCode ?? string.Empty).ToLowerInvariant())
            {
                case "eng":
                    return str.Titleize(word =>
                        (string.Compare(word, "a", StringComparison.CurrentCultureIgnoreCase) != 0) &&
                        (string.Compare(word, "an", StringComparison.CurrentCultureIgnoreCase) != 0) &&
                        (string.Compare(word, "and", StringComparison.CurrentCultureIgnoreCase) != 0) &&
                        (string.Compare(word, "or", StringComparison.CurrentCultureIgnoreCase) != 0) &&
                        (string.Compare(word, "the", StringComparison.CurrentCultureIgnoreCase) != 0) &&
                        (string.Compare(word, "but", StringComparison.CurrentCultureIgnoreCase) != 0) &&
                        (string.Compare(word, "to", StringComparison.CurrentCultureIgnoreCase) != 0));

                case "fra":
                // Both the fra and fre forms of the French code are accepted.
                case "fre":
                    return str.Titleize(word =>
                        (string.Compare(word, "un", StringComparison.CurrentCultureIgnoreCase) != 0) &&
                        (string.Compare(word, "une", StringComparison.CurrentCultureIgnoreCase) != 0) &&
                        (string.Compare(word, "et", StringComparison.CurrentCultureIgnoreCase) != 0) &&
                        (string.Compare(word, "ou", StringComparison.CurrentCultureIgnoreCase) != 0) &&
                        (string.Compare(word, "le", StringComparison.CurrentCultureIgnoreCase) != 0) &&
                        (string.Compare(word, "la", StringComparison.CurrentCultureIgnoreCase) != 0) &&
                        (string.Compare(word, "les", StringComparison.CurrentCultureIgnoreCase) != 0) &&
                        (string.Compare(word, "mais", StringComparison.CurrentCultureIgnoreCase) != 0) &&
                        (string.Compare(word, "à", StringComparison.CurrentCultureIgnoreCase) != 0));

            }

            return str.Titleize();
        }

        public static string Titleize(this string str)
        {
            // A predicate that always returns true capitalizes every word.
            return str.Titleize(word =>
            {
                return true;
            });
        }

        /// <param name="ShouldTitleizePredicate">Determines if a word should be titleized.</param>
        public static string Titleize(this string str, Func<string, bool> ShouldTitleizePredicate)
        {
            // The separators are characters 0 through 32, every ASCII control character plus
            // space, so tabs and newlines also split words and any run of them becomes one space
            // in the output.
            var chars = new char[33];
            for (int cnt = 0; cnt < chars.Length; cnt++)
                chars[cnt] = (char)cnt;

            var words = str.Split(chars, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return string.Empty;

            var sb = new StringBuilder();
            for (int cnt = 0; cnt < words.Length; cnt++)
            {
                if (cnt != 0)
                    sb.Append(" ");

                // A null predicate counts as true. Empty entries were removed, so each word has at
                // least one character and [0] and Substring(1) stay in range; "hELLO wORLD"
                // becomes "Hello World".
                if ((cnt == 0) || (ShouldTitleizePredicate?.Invoke(words[cnt]) ?? true))
                {
                    sb.AppendFormat("{0}{1}", Char.ToUpperInvariant(words[cnt][0]), words[cnt].Substring(1).ToLowerInvariant());
                }
                else
                {
                    sb.Append(words[cnt].ToLowerInvariant());
                }
            }
            return sb.ToString();
        }


        public static string NormalizeWords(this string s)
        {
            var retVal = string.Empty;
            for (int i = 0; i < s.Length; i++)
            {
                var c = s[i];
                retVal += c.ToString();

                // When a lowercase letter follows an uppercase one, a space goes before that
                // uppercase letter: "FooBar" becomes "Foo Bar" and "HTTPServer" becomes "HTTP
                // Server". The length check keeps a lowercase second letter from putting a space
                // before the first.
                if (Char.IsLower(c) && retVal.Length > 2 && Char.IsUpper(retVal[retVal.Length - 2]))
                    retVal = retVal.Insert(retVal.Length - 2, " ");
            }
            return retVal;
        }


        /// <summary>
        /// Converts a delimited string into a list of 
        /// items of the type denoted by the Type
        /// argument. 
        /// </summary>
        public static List<T> Split<T>(this string s, string separator)
        {
            var result = new List<T>();
            if (string.IsNullOrEmpty(s))
                return result;
            // Each separator character splits on its own, so ", " splits on comma or space and "1,
            // 2" gives "1", "", "2"; empty items are kept and passed to ChangeType.
            s = s.Replace(Environment.NewLine, "\r");
            separator = separator.Replace(Environment.NewLine, "\r");
            var Items = s.Split(separator.ToCharArray(), StringSplitOptions.None);
            foreach (var Item in Items)
            {
                result.Add((T)Convert.ChangeType(Item, typeof(T)));
            }
            return result;
        }


        public static List<string> ToLines(this string s)
        {
            var result = new List<string>();
            if (string.IsNullOrEmpty(s))
                return result;
            // Where NewLine is "\r\n", "a\r\nb\nc" becomes a, b, c; a trailing line break adds a
            // final empty line.
            s = s.Replace(System.Environment.NewLine, "\r");
            s = s.Replace("\n", "\r");
            var Items = s.Split(new char[] { '\r' });
            foreach (var Item in Items)
            {
                result.Add(Item);
            }
            return result;
        }


        public static bool IsDigitsOnly(this string s)
        {
            // An empty string returns true; Char.IsDigit accepts any Unicode decimal digit, not
            // only 0 to 9.
            foreach (var c in s)
            {
                if (!Char.IsDigit(c))
                    return false;
            }
            return true;
        }


        public static string Join(string separator, params int[] values)
        {
            var result = "";
            foreach (var v in values)
            {
                // Every int renders non-empty, so a separator goes between each pair: Join("-", 1,
                // 2, 3) gives "1-2-3".
                if (result != "")
                    result += separator;

                result += v.ToString();
            }
            return result;
        }

        public static string Join(string separator, params string[] values)
        {
            var result = "";
            foreach (var v in values)
            {
                // Null or empty values are dropped with no separator: Join(", ", "a", "", "b")
                // gives "a, b".
                if (!string.IsNullOrEmpty(v))
                {
                    if (result != "")
                        result += separator;

                    result += v;
                }
            }
            return result;
        }


        /// <summary>
        /// This will also encode chars > 127 and the brackets themselves as [hex code]
        /// This allows <see cref="DecodeHexToInvisable"/> to translate when decoded.
        /// </summary>
        public static string EncodeInvisableToHex(this string str)
        {
            var sb = "";
            foreach (var c in str)
            {
                // Characters below 32 or above 127, and "[" and "]", become "[xx]" in lowercase
                // hex, e.g. tab becomes "[09]"; codes above 255 produce more digits.
                if ((c < 32 || c > 127 || c == '[' || c == ']'))
                {
                    sb += "[" + ((int)c).ToString("x02") + "]";
                }
                else
                {
                    sb += c.ToString();
                }
            }
            return sb;
        }

        public static string DecodeHexToInvisable(this string str)
        {
            var sb = "";
            var hex = "";
            foreach (var c in str)
            {
                // A new "[" first writes any partial "[..." collected so far as plain text, then
                // starts a fresh group.
                if (c == '[')
                {
                    sb += hex;
                    hex = "[";
                }
                else if (c == ']' && hex != "")
                {
                    // Text between the brackets that is not valid hex is kept as written.
                    int code;
                    // "[09]" becomes a tab and "[5b]" becomes "[", reversing the encoder's
                    // escaping.
                    if (Int32.TryParse(hex.Substring(1), System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                        sb += ((char)code).ToString();
                    else
                        sb += hex + "]";
                    hex = "";
                }
                else if (hex != "")
                {
                    hex += c.ToString();
                }
                else
                {
                    sb += c.ToString();
                }
            }
            // An unclosed "[" group at the end is appended as written.
            return sb + hex;
        }


        public static string CalcMod10CheckDigit(this string str)
        {
            if (string.IsNullOrEmpty(str))
                return "";

            // Digits are read from the right; any non-digit character makes Int32.Parse throw
            // FormatException.
            var reversed = str.Reverse();
            var sum = 0;
            var count = 0;
            foreach (var ch in reversed)
            {
                int val = Int32.Parse(ch.ToString());

                // The rightmost digit and every second one after it are doubled; a doubled value
                // of 10 or more adds its two digits, so 8 gives 16, which adds 7.
                if ((count % 2) == 0)
                {
                    val = val * 2;
                    if (val >= 10)
                    {
                        sum += 1 + (val - 10);
                    }
                    else
                    {
                        sum += val;
                    }
                }
                else
                {
                    sum += val;
                }

                count++;
            }
            // For "7992739871" the sum is 67; 67 % 10 is 7, so the check digit is 10 - 7 = 3, and
            // a sum ending in 0 gives "0".
            var ret = sum % 10;
            if (ret != 0)
            {
                ret = 10 - ret;
            }

            return ret.ToString();
        }


        public static string AddCsv(this string s1, object s2)
        {
            // "a".AddCsv(5) gives "a,5"; an empty start gives "5" with no leading comma.
            if (s1 != "")
                s1 += ",";
            s1 += s2.ToString();
            return s1;
        }

        public static string AddFilter(this string f1, string f2)
        {
            // "x=1".AddFilter("y=2") gives "x=1 and y=2".
            if (f1 != "")
                f1 += " and ";
            f1 += f2;
            return f1;
        }


        public static string Right(this string s, int n)
        {
            // When n reaches the length the whole string comes back: "abc".Right(5) is "abc",
            // while "abcdef".Right(2) is "ef".
            if (s.Length <= n)
                return s;
            return s.Substring(s.Length - n);
        }

        public static string Left(this string s, int n)
        {
            // "abcdef".Left(2) is "ab"; an n at or above the length returns the string unchanged.
            if (s.Length <= n)
                return s;
            return s.Substring(0, n);
        }
    }
}
