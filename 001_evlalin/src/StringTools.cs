using System;
using System.Collections.Generic;
using System.Globalization;
using System.IntegralEncoding;
using System.Linq;
using System.Reflection;
using System.Text;

namespace evlalin {
	public static class StringTools {

		///<summary>
		///Converts the supplied string into `null` if it is empty.
		///</summary>
		public static string NullIfEmpty(this string str) {
			if (!string.IsNullOrEmpty(str))
				return str;
			return null;
		}

		///<summary>
		///Converts the supplied string into `null` if it is nothing but whitespace.
		///</summary>
		public static string NullIfWhiteSpace(string str) {
			if (!string.IsNullOrWhiteSpace(str))
				return str;
			return null;
		}

		///<returns>
		///Returns the first of the supplied strings which is not the string empty string.
		///</returns>
		public static string CoalesceEmpty(this string first, params string[] subsequent) {
			return Coalesce(str => !string.IsNullOrEmpty(str), first, subsequent);
		}

		///<returns>
		///Returns the first of the supplied strings which is not empty nor nothing but whitespace.
		///</returns>
		public static string CoalesceWhiteSpace(this string first, params string[] subsequent) {
			return Coalesce(str => !string.IsNullOrWhiteSpace(str), first, subsequent);
		}

		/// <summary>
		/// The predicate is tried on first and then on each subsequent value in order. If none
		/// passes, defaultString is returned.
		/// </summary>
		public static string Coalesce(string defaultString, Predicate<string> predicate, string first, params string[] subsequent) {
			if (predicate(first))
				return first;

			foreach (var curr in subsequent) {
				if (predicate(curr))
					return curr;
			}

			return defaultString;
		}

		public static string Coalesce(Predicate<string> predicate, string first, params string[] subsequent) {
			// When nothing matches, the result is the empty string, never null.
			return Coalesce(string.Empty, predicate, first, subsequent);
		}

		///<summary>
		///Collapses consecutive runs of whitespace in the supplied string into a
		///single space.
		///</summary>
		public static string SimplifyWhitespace(string str) {
			return SimplifyWhitespace(str, ' ');
		}

		///<summary>
		///Similar to `SimplifyWhitespace`, but consecutive runs of whitespace in the
		///supplied string are collapsed into the given replacement character.
		///</summary>
		public static string SimplifyWhitespace(string str, char replacementCharacter) {
			if (string.IsNullOrEmpty(str))
				return str;
			var previousWhitespace = false;
			var buffer = new StringBuilder();
			foreach (var currChar in str) {
				// Each character is tested as a one-character string, so any char that
				// string.IsNullOrWhiteSpace treats as whitespace counts, not just the space
				// character.
				if (string.IsNullOrWhiteSpace(currChar.ToString()))
					previousWhitespace = true;
				else {
					// The replacement is only emitted before a non-whitespace character that
					// follows output already written. Leading and trailing whitespace are dropped
					// instead of becoming a replacement character. "  a  b  " becomes "a b".
					if (previousWhitespace && buffer.Length > 0)
						buffer.Append(replacementCharacter);
					buffer.Append(currChar);
					previousWhitespace = false;
				}
			}
			return buffer.ToString();
		}

		///<summary>
		///Collapses consecutive runs of line-breaks in the supplied string into a
		///fewer (default: 2) number of line-breaks.
		///</summary>
		public static string ReformLines(string str, int maxLines = 2) {
			var buffer = new StringBuilder();
			var emptyLines = new StringBuilder();
			var counter = 0;
			foreach (var currChar in str) {
				switch (currChar) {
				// '\r' is skipped entirely, so "\r\n", a lone "\n" and a stray '\r' all count the
				// same. A lone '\r' never counts as a break.
				case '\r':
					//Do nothing: will be read on the next iteration.
					break;
				case '\n':
					counter++;
					// Whitespace gathered on a line that turns out to be blank is discarded. Only
					// the indentation of the line holding the next visible character survives.
					emptyLines.Clear();
					break;
				default:
					// Pending breaks are only written once a non-whitespace character arrives.
					// Trailing line breaks at the end of the input are therefore dropped.
					if (counter > 0) {
						if (string.IsNullOrWhiteSpace(currChar.ToString())) {
							emptyLines.Append(currChar);
							continue;
						}
						else {
							if (maxLines != 0)
								buffer.Append('\n', Math.Min(counter, maxLines));
							counter = 0;
						}
					}
					// Indentation collected after the last break is written after the breaks
					// themselves, so it stays in front of the character it preceded.
					if (emptyLines.Length > 0) {
						buffer.Append(emptyLines.ToString());
						emptyLines.Clear();
					}
					buffer.Append(currChar);
					break;
				}
			}
			return buffer.ToString();
		}

		///<summary>
		///Cuts off the supplied string so that it is no longer than the specified maximum length.
		///Note that maxLength is defined with respect to UTF-16 code points; characters outside
		///the Basic Multilingual Plane are encoded in terms of multiple code points, and so
		///such characters may be cut off in the middle. If you wish to preserve such characters,
		///simply make sure that your max length parameter is long enough that they will not be
		///cut off.
		///</summary>
		///<returns>
		///The string truncated so that its length is less than or equal to the specified maximum
		///length, or the original object if the provided string's length is already less than or
		///equal to the max length.
		///</returns>
		public static string CutOff(this string str, int maxLength) {
			return CutOffImpl(str, maxLength, false);
		}

		///<summary>
		///Performs the same operations as `StringTools.CutOff', but appends an ellipsis "…" if
		///the string was cut off.
		///</summary>
		public static string CutOffWithEllipsis(string str, int maxLength) {
			return CutOffImpl(str, maxLength, true);
		}

		//Actual implementation behind both CutOff(...) and CutOffWithEllipsis(...)
		private static string CutOffImpl(string str, int maxLength, bool withEllipsis) {
			// A negative length is rejected before the null check, so CutOff(null, -1) throws
			// rather than returning null.
			if (maxLength < 0)
				throw new ArgumentException(string.Format("max length must be non-negative ({0} < 0)", maxLength));
			if (string.IsNullOrEmpty(str))
				return str;
			// With a limit of zero, the empty string is returned and no ellipsis is added, even
			// with withEllipsis set.
			if (maxLength == 0)
				return string.Empty;
			// The string is cut to exactly maxLength characters, and the ellipsis is added after
			// the cut. The result can therefore be maxLength + 1 characters long.
			if (str.Length <= maxLength)
				return str;
			else
				return str.Substring(0, maxLength) + (withEllipsis ? "…" : "");
		}

		public static bool IsConsonant(char character) {
			// Case is folded first, so 'B' counts as a consonant. 'y' is always treated as a
			// consonant.
			switch (char.ToLowerInvariant(character)) {
				case 'b':
				case 'c':
				case 'd':
				case 'f':
				case 'g':
				case 'h':
				case 'j':
				case 'k':
				case 'l':
				case 'm':
				case 'n':
				case 'p':
				case 'q':
				case 'r':
				case 's':
				case 't':
				case 'v':
				case 'w':
				case 'x':
				case 'y':
				case 'z':
					return true;
				default:
					return false;
			}
		}

		public static string ConsonantsOnly(string str) {
			return Only(str, IsConsonant);
		}

		public static string CapitalsOnly(string str) {
			return Only(str, char.IsUpper);
		}

		public static string DigitsOnly(string str) {
			return Only(str, char.IsDigit);
		}

		public static string Only(string str, Func<char, bool> predicate) {
			if (predicate == null)
				throw new ArgumentNullException(nameof(predicate));
			if (str == null)
				return null;
			var sb = new StringBuilder();
			foreach (var currChar in str) {
				if (predicate(currChar))
					sb.Append(currChar);
			}
			return sb.ToString();
		}

		public static bool TryParse<T>(string str, out T value) {
			object temp;
			if (TryParse(str, typeof(T), out temp)) {
				// The boxed result of the non-generic overload is unboxed to T. A Nullable T that
				// parsed empty text gets null.
				value = (T) temp;
				return true;
			}
			else {
				value = default(T);
				return false;
			}
		}

		public static bool TryParse(string str, Type type, out object value) {
			// The out value starts as the type's default, so every early false return leaves a
			// default instance or null.
			value = type.IsValueType ? Activator.CreateInstance(type) : null;

			if (type == null)
				throw new ArgumentNullException(nameof(type));
			// For a Nullable type, null or empty text parses successfully as null. Other text is
			// parsed as the underlying type.
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>)) {
				if (string.IsNullOrEmpty(str)) {
					value = null;
					return true;
				}
				else
					return TryParse(str, type.GenericTypeArguments[0], out value);
			}
			else if (type == typeof(string))
				value = str;
			else if (type == typeof(byte)) {
				// The numeric branches use NumberStyles.Number with the invariant culture. This
				// accepts thousands separators, a decimal point and leading or trailing signs, so
				// "1,000" parses as 1000 whatever the current culture. Float and double also accept
				// an exponent, as in "1E-05".
				var temp = byte.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out byte output);
				if (temp)
					value = output;
				else
					return false;
			}
			else if (type == typeof(short)) {
				var temp = short.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out short output);
				if (temp)
					value = output;
				else
					return false;
			}
			else if (type == typeof(int)) {
				var temp = int.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out int output);
				if (temp)
					value = output;
				else
					return false;
			}
			else if (type == typeof(long)) {
				var temp = long.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out long output);
				if (temp)
					value = output;
				else
					return false;
			}
			else if (type == typeof(sbyte)) {
				var temp = sbyte.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out sbyte output);
				if (temp)
					value = output;
				else
					return false;
			}
			else if (type == typeof(ushort)) {
				var temp = ushort.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out ushort output);
				if (temp)
					value = output;
				else
					return false;
			}
			else if (type == typeof(uint)) {
				var temp = uint.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out uint output);
				if (temp)
					value = output;
				else
					return false;
			}
			else if (type == typeof(ulong)) {
				var temp = ulong.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out ulong output);
				if (temp)
					value = output;
				else
					return false;
			}
			else if (type == typeof(float)) {
				var temp = float.TryParse(str, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out float output);
				if (temp)
					value = output;
				else
					return false;
			}
			else if (type == typeof(double)) {
				var temp = double.TryParse(str, NumberStyles.Number | NumberStyles.AllowExponent, CultureInfo.InvariantCulture, out double output);
				if (temp)
					value = output;
				else
					return false;
			}
			else if (type == typeof(decimal)) {
				var temp = decimal.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out decimal output);
				if (temp)
					value = output;
				else
					return false;
			}
			else if (type == typeof(char)) {
				if (str.Length == 1)
					value = str[0];
				else
					return false;
			}
			else if (type == typeof(bool)) {
				var temp = bool.TryParse(str, out bool output);
				if (temp)
					value = output;
				else
					return false;
			}
			else if (type.IsEnum) {
				try {
					// Enum.Parse also accepts numeric text and comma-separated names. Any
					// exception it raises is reported as a failed parse.
					value = Enum.Parse(type, str);
				}
				catch (Exception) {
					return false;
				}
			}
			else if (type == typeof(DateTime)) {
				// Only the round-trip "o" format is accepted, which is the format TryRender writes
				// for DateTime.
				var temp = DateTime.TryParseExact(str, "o", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime output);
				if (temp)
					value = output;
				else
					return false;
			}
			else if (type == typeof(TimeSpan)) {
				// A TimeSpan is read as a number of milliseconds, which matches what TryRender
				// writes. This parse uses the current culture, not the invariant one.
				if (double.TryParse(str, out double milliseconds))
					value = TimeSpan.FromMilliseconds(milliseconds);
				else
					return false;
			}
			else if (type == typeof(byte[])) {
				try {
					value = Base94.Decode(str);
				}
				catch (ArgumentException) {
					return false;
				}
			}
			else {
				// For any other type, a public static TryParse(string, out T) is looked up by
				// reflection and invoked. The parsed value comes back through args[1].
				var tryParse = type.GetMethod("TryParse", BindingFlags.Static | BindingFlags.Public, null, new[] { typeof(string), type.MakeByRefType() }, null);
				if (tryParse != null) {
					if (tryParse.ReturnType != typeof(bool)) {
						// This throws instead of returning false, because a type whose TryParse
						// has the wrong shape cannot be parsed at all.
						throw new ArgumentException("Cannot parse object `" + str + "' of type `" + type.FullName + "' (TryParse method does not return type `bool').");
					}
					var args = new object[] { str, null };
					var success = (bool) tryParse.Invoke(null, args);
					if (success) {
						value = args[1];
					}
					else {
						return false;
					}
				}
				else {
					// Unsupported types throw instead of returning false, so callers can tell a
					// bad type from bad text.
					throw new ArgumentException("Cannot parse object `" + str + "' of type `" + type.FullName + "' (type unsupported).");
				}
			}
			return true;
		}

		///<summary>
		///Parses the supplied string object into an object of the specified type, or
		///throws an exception if this could not be done.
		///</summary>
		public static object Parse(string str, Type type) {
			if (type == null)
				throw new ArgumentNullException(nameof(type));
			if (TryParse(str, type, out object value))
				return value;
			else
				throw new ArgumentException(string.Format("cannot parse `{0}' as type `{1}'", str, type.Name));
		}

		///<summary>
		///Parses the supplied string object into an object of the specified type, or
		///throws an exception if this could not be done.
		///</summary>
		public static T Parse<T>(string str) {
			if (TryParse<T>(str, out T value))
				return value;
			else
				throw new ArgumentException(string.Format("cannot parse `{0}' as type `{1}'", str, typeof(T).Name));
		}

		public static string Render(this object obj, Type type) {
			if (TryRender(obj, type, out string str))
				return str;
			else
				throw new ArgumentException(string.Format("cannot render object `{0}' of type `{1}'", obj, type.FullName));
		}

		public static string Render<T>(T obj) {
			return Render(obj, typeof(T));
		}

		public static bool TryRender(object obj, Type type, out string rendered) {
			if (type == null)
				throw new ArgumentNullException(nameof(type));
			// A null Nullable renders as the empty string, which TryParse turns back into null.
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>)) {
				if (obj == null) {
					rendered = string.Empty;
					return true;
				}
				else
					return TryRender(obj, type.GenericTypeArguments[0], out rendered);
			} else if (
				type == typeof(string) ||
				type == typeof(byte) ||
				type == typeof(short) ||
				type == typeof(int) ||
				type == typeof(long) ||
				type == typeof(sbyte) ||
				type == typeof(ushort) ||
				type == typeof(uint) ||
				type == typeof(ulong) ||
				type == typeof(float) ||
				type == typeof(double) ||
				type == typeof(decimal) ||
				type == typeof(char) ||
				type == typeof(bool) ||
				type.IsEnum) {
				// These types are rendered with the invariant culture, matching the
				// invariant-culture parse.
				rendered = obj != null ? Convert.ToString(obj, CultureInfo.InvariantCulture) : null;
				return true;
			}
			else if (type == typeof(DateTime)) {
				var value = (DateTime)obj;
				rendered = value.ToString("o", CultureInfo.InvariantCulture);
				return true;
			}
			else if (type == typeof(TimeSpan)) {
				var value = (TimeSpan)obj;
				var milliseconds = value.TotalMilliseconds;
				rendered = milliseconds.ToString();
				return true;
			}
			else if (type == typeof(byte[])) {
				rendered = Base94.Encode((byte[])obj);
				return true;
			}
			else {
				// See if a static method named op_Implicit that takes this object as its single
				// parameter and returns a string exists. If so, use that to convert the object
				// into a string.
				var method = type.GetMethods(BindingFlags.Public | BindingFlags.Static).FirstOrDefault(methodInfo => {
					return methodInfo.Name == "op_Implicit" && methodInfo.ReturnType == typeof(string) &&
					methodInfo.GetParameters().Length == 1 && methodInfo.GetParameters()[0].ParameterType == type;
				});
				if (method != null) {
					rendered = (string) method.Invoke(null, new[] { obj });
					return true;
				}
				rendered = null;
				return false;
			}
		}

		public static bool TryRender<T>(T obj, out string rendered) {
			return TryRender(obj, typeof(T), out rendered);
		}

		public static string StringifyException(Exception exception) {
			var exc = exception ?? throw new ArgumentNullException(nameof(exception));
			var sb = new StringBuilder();
			do {
				if (sb.Length > 0)
					sb.AppendFormat("{0}{0}{0}Caused By:{0}", Environment.NewLine);
				sb.AppendFormat("{0} message: `{1}'{2}{3}", exc.GetType().FullName, exc.Message, Environment.NewLine, exc.StackTrace);
				// Inner exceptions are followed until none remain, so every level of the chain is
				// written out.
				exc = exc.InnerException;
			} while (exc != null);
			return sb.ToString();
		}

		///<summary>
		///Computes a hash code for the given string. Unlike .NET Core's String.GetHashCode
		///(as of version 2.0.7), this method consistently generates the same value for the
		///same strings (the method is deterministic).
		///</summary>
		public static int GetHashCode(string str) {
			// A null string hashes to 0, the same value any caller would get for a missing key.
			if (str == null)
				return 0;
			//From https://referencesource.microsoft.com/#mscorlib/system/string.cs,fb86b1dee26b74a0
			//(which is part of gitsrc - note that mscorlib was renamed to System.Private.CoreLib)

				int hash1 = (5381<<16) + 5381;
				int hash2 = hash1;

				int currIndex = 0;
				// The loop walks the string two characters at a time. Even indices feed hash1 and
				// odd indices feed hash2. It stops before the last character when the length is
				// odd, and the branch below hashes that one.
				for ( ; currIndex < str.Length - 1; currIndex += 2) {
					// The shift by 5 plus the original value multiplies by 33. Adding the value
					// shifted right by 27 puts high bits back into the low end before the
					// character is XORed in.
					hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ str[currIndex];
					hash2 = ((hash2 << 5) + hash2 + (hash2 >> 27)) ^ str[currIndex+1];
				}

				// If odd length, hash last char
				if (currIndex < str.Length) {
					hash1 = ((hash1 << 5) + hash1 + (hash1 >> 27)) ^ str[currIndex];
				}

				// hash2 is folded in after scaling by a fixed multiplier, so the two interleaved
				// streams don't cancel when both halves of a string match. The multiply is
				// unchecked and wraps instead of throwing.
				return hash1 + unchecked((int)(hash2*(int)0x5d588b65));
		}

		///<summary>
		///Computes a low-cost, deterministic, one-byte-length hash code for the supplied string.
		///</summary>
		public static byte GetByteHashCode(string str) {
			byte hash = 0;
			foreach (var currChar in str)
				hash = (byte)((37 * hash + currChar) & 0xff);
			return hash;
		}

		///<summary>
		///Returns true if and only if the supplied string consists of no characters outside
		///of the ASCII range. That is, no characters codepoints are greater than or equal to
		///128.
		///</summary>
		public static bool IsAscii(string str) {
			// The check is on UTF-16 code units. A surrogate pair is never ASCII, and an empty
			// string returns true.
			return str.All(character => character < 128);
		}

		///<summary>
		///Returns true if and only if every character in the supplied string is either a
		///letter, digit, underscore, or space (_, 0-9, A-Z, a-z).
		///</summary>
		public static bool IsNormal(string str) {
			return str.All(character => IsNormal(character));
		}

		///<summary>
		///Returns true if and only if the supplied character is either a letter, digit,
		///underscore, or space (_, 0-9, A-Z, a-z).
		///</summary>
		public static bool IsNormal(char character) {
			if (
				'A' <= character && character <= 'Z' ||
				'a' <= character && character <= 'z' ||
				'0' <= character && character <= '9' ||
				character == '_' ||
				character == ' ')
				return true;
			else
				return false;
		}

		//Based on https://stackoverflow.com/questions/1156616/idea-for-a-substring-occurrence-count-algorithm
		///<summary>
		///Returns an IEnumerable of indices of every occurrence of the provided needle in the
		///supplied haystack string. If the needle cannot be found in the haystack, the returned
		///enumerable will contain zero elements; if a zero-length string is supplied as a needle,
		///an ArgumentException will be thrown.
		///</summary>
		public static IEnumerable<int> IndicesOf(string haystack, string needle, StringComparison stringComparison = StringComparison.Ordinal) {
			if (haystack == null)
				throw new ArgumentNullException(nameof(haystack));
			if (needle == null)
				throw new ArgumentNullException(nameof(needle));
			if (needle.Length < 1)
				throw new ArgumentException($"Provided `{nameof(needle)}' must be of length 1 or greater.", nameof(needle));

			var indices = new List<int>();
			// A match can only start where a full needle still fits. For haystack length 5 and
			// needle length 2, the last start tried is index 3.
			for (var currIndex = 0; currIndex + needle.Length - 1 < haystack.Length; currIndex++) {
				if (haystack.Substring(currIndex, needle.Length).Equals(needle, stringComparison)) {
					indices.Add(currIndex);
					// After a match the scan skips past it, so occurrences never overlap. "aaaa"
					// searched for "aa" gives 0 and 2, not 0, 1 and 2.
					currIndex += needle.Length - 1; //-1 because of the increment when the loop continues.
				}
			}
			return indices;
		}

		//Based on https://rosettacode.org/wiki/Levenshtein_distance#C.23
		///<summary>
		///Returns the number of edits to get from str0 to str1 or vice versa. Note that
		///Levenshtein distance does count as a substitution, so if str0 = "abc" and str1 = "aef",
		///LevenshteinDistance(str0, str1) yields 2.
		///</summary>
		public static int LevenshteinDistance(string str0, string str1) {
			if (str0 == null)
				throw new ArgumentNullException("str0");
			if (str1 == null)
				throw new ArgumentNullException("str1");
			return LevenshteinDistanceImpl(str0, str1, str0.Length, str1.Length);
		}

		/// <summary>
		/// length0 and length1 are prefix lengths, so the recursion compares str0[0..length0) with
		/// str1[0..length1). When one prefix is empty, the distance is the length of the other.
		/// </summary>
		private static int LevenshteinDistanceImpl(string str0, string str1, int length0, int length1) {
			if (length0 == 0) {
				return length1;
			}
			else if (length1 == 0) {
				return length0;
			}
			else {
				int deletion = LevenshteinDistanceImpl(str0, str1, length0 - 1, length1) + 1;
				int insertion = LevenshteinDistanceImpl(str0, str1, length0, length1 - 1) + 1;
				// The last characters of both prefixes are compared. A match costs nothing, and a
				// mismatch counts as one substitution.
				int substitution = LevenshteinDistanceImpl(str0, str1, length0 - 1, length1 - 1) +
					((str0[length0 - 1] == str1[length1 - 1]) ? 0 : 1);
				return Math.Min(deletion, Math.Min(insertion, substitution));
			}
		}

		public static double LevenshteinDistanceFraction(string str0, string str1) {
			// The distance is divided by the longer length, so the result lies in 0–1. "abc"
			// against "aef" has distance 2 over 3, which gives 0.667.
			var denominator = Math.Max(str0.Length, str1.Length);
			if (denominator == 0)
				return 1.0;
			return (double) LevenshteinDistance(str0, str1) / (double) denominator;
		}

		///<summary>
		///Returns a list of all contiguous sequences "letters and digits" in the given string,
		///and the index of their position in said string as tuples. Adjacent newlines and
		///punctuation are ignored, as with various quotation marks and accents (such as "’"
		///and "ä").
		///</summary>
		public static List<(string, int)> GetWords(string str) {
			var sb = new StringBuilder();
			var words = new List<(string, int)>();
			for (var i = 0; i < str.Length; i++) {
				if (char.IsLetterOrDigit(str[i]))
					sb.Append(str[i]);
				else if (sb.Length > 0) {
					// A word's index is where it started, which is the current position minus the
					// word's length. In "hi there", "there" gets index 3.
					words.Add((sb.ToString(), i - sb.Length));
					sb.Clear();
				}
			}
			// A word that runs to the end of the string has no delimiter after it, so it is added
			// here.
			if (sb.Length > 0) {
				words.Add((sb.ToString(), str.Length - sb.Length));
				sb.Clear();
			}
			return words;
		}

		///<summary>
		///Returns the supplied string with the given addition tacked onto the end if and only
		///if the given string doesn't already end in that string.
		///</summary>
		///<example>
		///Calling AppendIfAbsent("abc", "def") produces the string "abcdef", while calling
		///it with a first parameterof "abcdef" produces the string "abcdef".
		///</example>
		public static string AppendIfAbsent(string str, string addition, StringComparison stringComparison = StringComparison.Ordinal) {
			if (str == null)
				throw new ArgumentNullException(nameof(str));
			if (addition == null)
				throw new ArgumentNullException(nameof(addition));
			if (str.EndsWith(addition, stringComparison))
				return str;
			return str + addition;
		}

		///<summary>
		///Returns the supplied string with the given addition added to the beginning if and
		///only if the given string doesn't already start with that string.
		///</summary>
		///<example>
		///Calling PrependIfAbsent("abc", "def") produces the string "defabc", while calling
		///it with a first parameterof "defabc" produces the string "defabc".
		///</example>
		public static string PrependIfAbsent(string str, string addition, StringComparison stringComparison = StringComparison.Ordinal) {
			if (str == null)
				throw new ArgumentNullException(nameof(str));
			if (addition == null)
				throw new ArgumentNullException(nameof(addition));
			if (str.StartsWith(addition, stringComparison))
				return str;
			return addition + str;
		}

		///<summary>
		///If the given string ends with the given suffix, then the given suffix is removed and
		///the truncated string is returned; otherwise, the provided string is returned unchanged.
		///</summary>
		///<example>
		///Calling StringTools.RemoveSuffix("abcdef", "def") produces the result string "abc", while
		///calling it with a first parameter of "abcdefghi", "abc" produces the string "abcdefghi".
		///</example>
		public static string RemoveSuffix(string str, string suffix, StringComparison stringComparison = StringComparison.Ordinal) {
			if (str == null)
				throw new ArgumentNullException(nameof(str));
			if (suffix == null)
				throw new ArgumentNullException(nameof(suffix));
			// An empty suffix always matches and removes nothing.
			return str.EndsWith(suffix, stringComparison) ? str.Substring(0, str.Length - suffix.Length) : str;
		}

		///<summary>
		///If the given string starts with the given prefix, then the given prefix is removed and
		///the truncated string is returned; otherwise, the provided string is returned unchanged.
		///</summary>
		///<example>
		///Calling StringTools.RemovePrefix("defghi", "def") produces the result string "ghi", while
		///calling StringTools.RemovePrefix("abcdefghi", "abc") produces the string "defghi".
		///</example>
		public static string RemovePrefix(string str, string prefix, StringComparison stringComparison = StringComparison.Ordinal) {
			if (str == null)
				throw new ArgumentNullException(nameof(str));
			if (prefix == null)
				throw new ArgumentNullException(nameof(prefix));
			// The prefix is removed at most once. "abab" with prefix "ab" gives "ab".
			return str.StartsWith(prefix, stringComparison) ? str.Substring(prefix.Length) : str;
		}

		private static string[] SplitImpl(string str, int resultCount, string separator, StringSplitOptions stringSplitOptions, bool trim) {
			if (str == null)
				throw new ArgumentNullException(nameof(str));
			if (separator == null)
				throw new ArgumentNullException(nameof(separator));
			if (separator == "")
				throw new ArgumentException("Separator cannot be the empty string", nameof(separator));
			// Passing resultCount as the count caps the number of parts. Any extra separators stay
			// inside the last part: "a:b:c" split into 2 gives "a" and "b:c".
			var parts = str.Split(new string[] { separator }, resultCount, stringSplitOptions);
			// Null means there were fewer parts than required. RemoveEmptyEntries can also cause
			// this by dropping empty parts.
			if (parts.Length != resultCount)
				return null;
			if (trim) {
				for (var i = 0; i < parts.Length; i++)
					parts[i] = parts[i].Trim();
			}
			return parts;
		}

		///<summary>
		///Splits the given string into two strings by using the provided separator string; returns
		///null if the number of parts after splitting the string isn't exactly equal to two.
		///</summary>
		public static (string, string) Split2(this string str, string separator, StringSplitOptions splitOptions = StringSplitOptions.None, bool trim = false) {
			var result = SplitImpl(str, 2, separator, splitOptions, trim);
			// On failure every element of the tuple is null, not the tuple itself.
			return result == null ? (null, null) : (result[0], result[1]);
		}

		///<summary>
		///Splits the given string into three strings by using the provided separator string; returns
		///null if the number of parts after splitting the string isn't exactly equal to three.
		///</summary>
		public static (string, string, string) Split3(this string str, string separator, StringSplitOptions splitOptions = StringSplitOptions.None, bool trim = false) {
			var result = SplitImpl(str, 3, separator, splitOptions, trim);
			return result == null ? (null, null, null) : (result[0], result[1], result[2]);
		}

		///<summary>
		///Splits the given string into four strings by using the provided separator string; returns
		///null if the number of parts after splitting the string isn't exactly equal to four.
		///</summary>
		public static (string, string, string, string) Split4(this string str, string separator, StringSplitOptions splitOptions = StringSplitOptions.None, bool trim = false) {
			var result = SplitImpl(str, 4, separator, splitOptions, trim);
			return result == null ? (null, null, null, null) : (result[0], result[1], result[2], result[3]);
		}

		///<summary>
		///Splits the given string into five strings by using the provided separator string; returns
		///null if the number of parts after splitting the string isn't exactly equal to five.
		///</summary>
		public static (string, string, string, string, string) Split5(this string str, string separator, StringSplitOptions splitOptions = StringSplitOptions.None, bool trim = false) {
			var result = SplitImpl(str, 5, separator, splitOptions, trim);
			return result == null ? (null, null, null, null, null) : (result[0], result[1], result[2], result[3], result[4]);
		}

		///<summary>
		///Returns the index of the first substring in the `anyOf' array that is also a substring of
		///the current string, along with the actual matching substring. Note that the matching
		///substring is adjusted for the `comparisonType` (e.g., if `comparisonType` is `OrdinalIgnoreCase`
		///then the `anyOf` array will store the actual matching substring adjusted to that case).
		///</summary>
		///<param name="startIndex">
		///Determines the index of the string at which to start the search from.
		///</param>
		///<returns>
		///The index of the first substring in the `anyOf' array which matches a
		///substring in the current string (with respect to the supplied comparisonType),
		///or -1 if none of the elements of `anyOf' are substrings of the current
		///string (with respect to the supplied comparisonType), and the actual matching substring.
		///</returns>
		///<example>
		///Calling "abcd".IndexOfAny(new [] { "foo", "bar", "blah", "c", "jk" }, 0, StringComparison.OrdinalIgnoreCase)
		///will return (2, "c").
		///</example>
		public static (int, string) IndexOfAny(this string str, string[] anyOf, int startIndex = 0, StringComparison comparisonType = StringComparison.Ordinal) {
			if (str == null)
				throw new ArgumentNullException(nameof(str));
			if (anyOf == null)
				throw new ArgumentNullException(nameof(anyOf));
			if (startIndex < 0)
				throw new ArgumentException("Start index must be non-negative", nameof(startIndex));
			// The empty-array check comes after the null check so that each problem gets its own
			// exception type.
			if (anyOf.Length == 0)
				throw new ArgumentException("Given array search substrings must have at least on element", nameof(anyOf));
			var resultsFromSubstrings = new List<(int, string)>();
			foreach (var currString in anyOf) {
				var tempIndex = str.IndexOf(currString, startIndex, comparisonType);
				if (tempIndex >= 0) {
					// The matched text is cut from str, not taken from anyOf, so it keeps the case
					// found in str under case-insensitive comparisons.
					resultsFromSubstrings.Add((tempIndex, str.Substring(tempIndex, currString.Length)));
				}
			}
			if (!resultsFromSubstrings.Any())
				return (-1, null);
			// The earliest position in str wins. On ties, OrderBy is stable, so the earlier entry
			// in anyOf wins.
			var resultsOrdered = resultsFromSubstrings.OrderBy(tuple => tuple.Item1);
			return resultsOrdered.FirstOrDefault();
		}

		///<summary>
		///Returns a string representation of the items in a series using lexical conjunctions, e.g.,
		///with a first parameter of [ "a", "b", "c", "d" ] and a second parameter of "or" produces
		///the string "a, b, c or d". If no conjunction is provided (null or empty string), the elements
		///are simply listed separated by commas.
		///Note that each element is represented by whatever its ToString method returns when called.
		///If the supplied elements contain Environment.NewLine, the result is multi-lined.
		///Note that this method avoids using Linq's Aggregate method so as to avoid generating
		///any extraneous enumerations.
		///</summary>
		///<param name="conjunction">
		///The lexical conjunction to use in the last element of the generated string. For instance,
		///I would use "and" if I were listing the elements purchased, e.g., "today I bought apples,
		///oranages, and asparagus". I would use "or" if I wanted to describe choices, e.g., "would you
		///like apples, oranges, or asparagus?" If the conjunction is the empty string or null, the
		///result will not contain a conjunction (the last element will simply be separated by a comma).
		///</param>
		public static string LexicalSeries(IEnumerable<object> elements, string conjunction = "or", bool oxfordComma = false) {
			if (elements == null)
				throw new ArgumentNullException(nameof(elements));
			// The count is used to pick the form: empty gives "", one element gives its text, and
			// more get the conjunction before the last element.
			var count = elements.Count();
			switch (count) {
				case 0: return "";
				case 1: return elements.FirstOrDefault()?.ToString() ?? "";
				default: {
					if (string.IsNullOrEmpty(conjunction))
						return string.Join(", ", elements);
					// All but the last element are joined with ", ". The last one follows the
					// optional Oxford comma and the conjunction: "a, b or c", or "a, b, or c" with
					// the comma.
					var first = elements.Take(elements.Count() - 1);
					var sb = new StringBuilder();
					sb.Append(string.Join(", ", first.Select(obj => obj?.ToString() ?? "")));
					if (oxfordComma) {
						sb.Append(",");
					}
					sb.AppendFormat(" {0} ", conjunction);
					sb.Append(elements.LastOrDefault()?.ToString() ?? "");
					return sb.ToString();
				}
			}
		}

		///<summary>
		///Returns the first line of the given string.
		///</summary>
		///<return>
		///The substring of the given string which comes before the first occurence of
		///"\r" or "\n" in that string, or the entire string if no such newline characters are found.
		///</return>
		public static string FirstLine(string str) {
			if (str == null)
				throw new ArgumentNullException(nameof(str));
			// A line ends at the first '\r' or '\n', so "\r\n" ends the line at the '\r'.
			var index = str.IndexOfAny(new char[] { '\r', '\n' });
			return index < 0 ? str : str.Substring(0, index);
		}

		///<summary>
		///Splits the supplied string into lines using "\r", "\n", and "\r\n" as line splitters,
		///and returns the first line satisfying the given predicate. If no such line exists,
		///null is returned.
		///</summary>
		public static string FirstLine(string str, Func<string, bool> predicate) {
			if (str == null)
				throw new ArgumentNullException(nameof(str));
			if (predicate == null)
				throw new ArgumentNullException(nameof(predicate));
			// Only "\r\n" and "\n" split lines here. A lone '\r' stays inside a line.
			var lines = str.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None);
			return lines.FirstOrDefault(predicate);
		}

		///<summary>
		///Splits the supplied string by spaces, with the caveat that substrings delimited
		///by quotes (including escaping quotes with a backslash, e.g., `\'` or `\"`) are
		///preserved. In the resulting array, the enclosing quotes will have been removed.
		///</summary>
		public static string[] SplitBySpaceAllowingQuotes(string str) {
			if (str == null)
				throw new ArgumentNullException(nameof(str));
			var returnValue = new List<string>();
			var buffer = new StringBuilder();

			var lexer = new SimpleLexer(str);
			char? currentQuote = null; // Either null, a single quote, or a double quote
			while (!lexer.AtEnd) {
				// Appends everything until a corresponding endQuote is found and, when one is, it
				// skips the endQuote and sets currentQuote to null until the next start quote is seen.
				if (currentQuote != null) {
					// Only the same quote character closes the quote. The other kind of quote is
					// kept as literal text inside it.
					if (lexer.Accept(currentQuote.Value)) {
						currentQuote = null;
					} else {
						buffer.Append(lexer.Current);
						lexer.MoveForward(1);
					}
				// Checks the start quotes, then adds a new string to the result starting wherever the
				// most recent string ended (the buffer).
				} else if (lexer.Accept('"')) {
					currentQuote = '"';
				} else if (lexer.Accept('\'')) {
					currentQuote = '\'';
				} else if (lexer.Accept(' ')) {
					// Consecutive spaces produce empty entries, and those are filtered out at the
					// end.
					returnValue.Add(buffer.ToString());
					buffer = new StringBuilder();
				} else {
					buffer.Append(lexer.Current);
					lexer.MoveForward(1);
				}
			}

			// The last token is added here because there is no space after it. An unterminated
			// quote still yields the text gathered so far.
			if (buffer.Length > 0)
				returnValue.Add(buffer.ToString());
			// Empty tokens are removed, so an empty pair of quotes "" yields nothing.
			return returnValue.Where(s => !string.IsNullOrEmpty(s)).ToArray();
		}

		public static string GetPropertyDescription(object obj) {
			if (obj == null)
				return "(null)";
			var sb = new List<string>();
			foreach (var property in obj.GetType().GetProperties()) {
				// Every public instance property getter is called. An exception thrown by a getter
				// propagates out of this method.
				sb.Add(string.Format("{0}={1}", property.Name, property.GetValue(obj)));
			}
			return obj.GetType().Name + "{" + string.Join(", ", sb) + "}";
		}

		///<returns>
		///Returns a string which represents the given number as an English ordinal. For
		///instance, 21 would produce the string "21st".
		///</returns>
		///<param name="number">
		///The number to render as an English ordinal. Must be non-negative.
		///</param>
		public static string MakeOrdinal(int number) {
			if (number < 0)
				throw new ArgumentException(string.Format("Number must be non-negative ({0} < 0).", number), nameof(number));
			// 11, 12 and 13 (and 111, 212 and so on) take "th" despite their last digit. Hence the
			// checks on number % 100: 21 gives "21st", but 11 gives "11th".
			switch (number % 10) {
				case 1:
					if (number % 100 != 11)
						return string.Format("{0}st", number);
					else
						break;
				case 2:
					if (number % 100 != 12)
						return string.Format("{0}nd", number);
					else
						break;
				case 3:
					if (number % 100 != 13)
						return string.Format("{0}rd", number);
					else
						break;
				default:
					break;
			}
			return string.Format("{0}th", number);
		}
	}
}
