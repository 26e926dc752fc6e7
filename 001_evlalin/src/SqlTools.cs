/*
 * Builds fragments of SQL text: quoted string and date literals, parenthesised value lists,
 * bracketed column names taken from a type's properties, LIKE escaping, a predicate that matches
 * one entry of a comma-separated column, and full-text CONTAINS terms. Each helper only returns a
 * string for the caller to put into a query. Dates are limited to the SQL Server datetime range
 * held in the two constants.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace evlalin {
    public static class SqlTools {
        /// <summary>
        /// These bounds are the range of the SQL Server datetime type; MakeDateTime and
        /// IsRepresentable test against them.
        /// </summary>
        public static readonly DateTime DateTimeMax = new DateTime(9999, 12, 31, 23, 59, 59, DateTimeKind.Unspecified);
        public static readonly DateTime DateTimeMin = new DateTime(1753, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);

		public static string[] GetPropertiesAsColumns<T>() {
			return GetPropertiesAsColumnsExcept<T>();
		}
		
		public static string AsSqlArray(params int[] values) {
			// The cast sends the call to the IEnumerable overload. Without it, the int[] argument
			// would bind back to this params overload and recurse forever.
			return AsSqlArray((IEnumerable<int>)values);
		}
		public static string AsSqlArray(this IEnumerable<int> values) {
			return AsSqlArrayImpl(values, value => value.ToString());
		}
		
		public static string AsSqlArray(params string[] values) {
			return AsSqlArray((IEnumerable<string>)values);
		}
		public static string AsSqlArray(this IEnumerable<string> values) {
			return AsSqlArrayImpl(values, MakeString);
		}
		
		public static string AsSqlArray(params DateTime[] values) {
			return AsSqlArray((IEnumerable<DateTime>)values);
		}
		public static string AsSqlArray(this IEnumerable<DateTime> values) {
			return AsSqlArrayImpl(values, value => MakeString(value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)));
		}
		
		public static string AsSqlArray<TEnum>(params TEnum[] values) where TEnum : Enum {
			return AsSqlArray((IEnumerable<TEnum>)values);
		}
		/// <summary>
		/// Enum values are written as their quoted names, not their numbers.
		/// </summary>
		public static string AsSqlArray<TEnum>(this IEnumerable<TEnum> values) where TEnum : Enum {
			return AsSqlArrayImpl(values, value => MakeString(value.ToString()));
		}
		
		/// <summary>
		/// For example, [3, 5] gives "(3,5)" and ["a'b"] gives "('a''b')". An empty input throws,
		/// because "()" is not a valid SQL list.
		/// </summary>
		private static string AsSqlArrayImpl<T>(IEnumerable<T> values, Func<T, string> stringifier) {
			StringBuilder commaled_values = new StringBuilder();
			commaled_values.Append("(");
			bool first = true;
			foreach (T value in values) {
				if (first) {
					commaled_values.Append(stringifier.Invoke(value));
					first = false;
				} else
					commaled_values.AppendFormat(",{0}", stringifier.Invoke(value));
			}
			if (first)
				throw new ArgumentException("Given enumerable `values' does not contain any elements and thereby cannot be translated into an SQL array.");
			commaled_values.Append(")");
			return commaled_values.ToString();
		}

		/// <summary>
		/// Omissions are matched by name, ignoring case, and any "]" in a name is doubled inside
		/// the brackets.
		/// </summary>
		public static string[] GetPropertiesAsColumnsExcept<T>(params string[] omissions) {
			List<string> columnList = new List<string>();
			bool shouldSkipThisProperty;
			foreach (PropertyInfo property_info in typeof(T).GetProperties()) {
				shouldSkipThisProperty = false;
				foreach (string omission in omissions)
					if (string.Compare(omission, property_info.Name, true) == 0)
						shouldSkipThisProperty = true;
				if (!shouldSkipThisProperty)
					columnList.Add("[" + property_info.Name.Replace("]", "]]") + "]");
			}
			return columnList.ToArray();
		}
		
		/// <summary>
		/// Ignores case and trailing spaces, and two nulls count as equal.
		/// </summary>
		public static bool Equal(string left, string right) {
			return string.Compare(left?.TrimEnd(' '), right?.TrimEnd(' '), StringComparison.OrdinalIgnoreCase) == 0;
		}

		/// <summary>
		/// The four alternatives match the needle as the whole value, a middle entry, the first
		/// entry, or the last entry of a comma list. For example, "b" matches "b", "a,b,c", "b,c"
		/// and "a,b". The needle's \, % and _ are escaped in SQL so they match literally. When
		/// stringEscapeNeedle is false, the needle is inserted as a SQL expression.
		/// </summary>
		public static string GetCommaSeparatedSearchPredicate(string haystack, string needle, bool stringEscapeNeedle = false) {
			if (haystack == null)
				throw new ArgumentNullException("haystack");
			if (needle == null)
				throw new ArgumentNullException("needle");
			string target;
			if (stringEscapeNeedle)
				target = "'" + needle.Replace("'", "''") + "'";
			else
				target = needle;
			return string.Format("({0} = {1} OR " +
			                     "{0} LIKE CONCAT('%,', REPLACE(REPLACE(REPLACE({1}, '\\', '\\\\'), '%', '\\%'), '_', '\\_'), ',%') ESCAPE '\\' OR " +
			                     "{0} LIKE CONCAT(REPLACE(REPLACE(REPLACE({1}, '\\', '\\\\'), '%', '\\%'), '_', '\\_'), ',%') ESCAPE '\\' OR " +
			                     "{0} LIKE CONCAT('%,', REPLACE(REPLACE(REPLACE({1}, '\\', '\\\\'), '%', '\\%'), '_', '\\_')) ESCAPE '\\')",
				haystack, target);
		}
		
		public static string EscapeLikePredicate(string str, char escapeChar = '\\') {
			// The escape character is doubled first so that the escapes added afterwards are not
			// doubled. For example, "50%_a" becomes "50\%\_a".
			return str.Replace(escapeChar.ToString(), string.Format("{0}{1}", escapeChar, escapeChar)).Replace("_", string.Format("{0}_", escapeChar)).Replace("%", string.Format("{0}%", escapeChar));
		}

		public static string MakeString(string str) {
			return "'" + str.Replace("'", "''") + "'";
		}

		/// <summary>
		/// A null value fails both lifted comparisons, so it returns "NULL", as do out-of-range
		/// dates. The format drops fractional seconds.
		/// </summary>
		public static string MakeDateTime(DateTime? dateTime) {
			if (DateTimeMin <= dateTime && dateTime <= DateTimeMax)
				return MakeString(dateTime.Value.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
			else
				return "NULL";
		}

		/// <summary>
		/// For example, ["bolt", "m8*"] gives "bolt" AND "m8*", with each term in double quotes.
		/// </summary>
		public static string MakeConjunctiveContainsPredicate(IEnumerable<string> substrings) {
			return string.Join(" AND ",
				substrings.Select(s => "\"" + StripContainsPredicatePunctuation(s) + "\"")
			);
		}

		/// <summary>
		/// Keeps only ASCII letters, digits, underscore and space. A trailing "*" is put back as a
		/// prefix wildcard, and an input with nothing left but blanks returns "".
		/// </summary>
		public static string StripContainsPredicatePunctuation(string str) {
			StringBuilder s = new StringBuilder();
			foreach (char chr in str) {
				if (
					chr >= '0' && chr <= '9' ||
					chr >= 'a' && chr <= 'z' ||
					chr >= 'A' && chr <= 'Z' ||
					chr == '_' ||
					chr == ' '
				)
					s.Append(chr);
			}
			if (string.IsNullOrWhiteSpace(s.ToString()))
				return "";
			else
				return s.ToString() + (str.EndsWith("*") ? "*" : "");
		}

		public static bool IsRepresentable(DateTime dateTime) {
			return DateTimeMin <= dateTime && dateTime <= DateTimeMax;
		}
	}
}
