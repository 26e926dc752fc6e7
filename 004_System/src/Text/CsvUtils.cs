/*
 * Converts single CSV cell values to and from strings by exact type, using invariant culture and
 * fixed formats so that StringToValue reads back what ValueToString writes. Nullable types map
 * null to an empty cell and recurse on their underlying type. DateTime is written as a kind letter
 * plus the tick count, so its kind survives the round trip.
 */
using System.Globalization;
using System.Reflection;


namespace System.Text
{
    public static class CsvUtils
    {
        /// <summary>
        /// Checks run in order and stop at the first exact type match. Types without a case fall
        /// through to IFormattable with invariant culture, then to plain ToString, and a null value
        /// becomes an empty string.
        /// </summary>
        public static string ValueToString(object value, Type type) {
            if(type == typeof(string))
                return (string)value;
            if(type == typeof(DateTime))
                return DateTimeToString((DateTime)value);
            if(type == typeof(Guid))
                return ((Guid)value).ToString("N");
            if(type == typeof(TimeSpan))
                return ((TimeSpan)value).ToString("c");
            if(type == typeof(DateTimeOffset))
                return ((DateTimeOffset)value).ToString("o", CultureInfo.InvariantCulture);
            // Booleans are a single letter, and StringToValue treats only Y, in any case, as true.
            if(type == typeof(bool))
                return ((bool)value) ? "Y" : "N";
            if(type == typeof(float))
                return ((float)value).ToString("R", CultureInfo.InvariantCulture);
            if(type == typeof(double))
                return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            if(type == typeof(byte[]))
                return IntegralEncoding.Base94.Encode((byte[])value);
            if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>)) {
                if(value == null) {
                    return "";
                }
                return ValueToString(value, type.GetGenericArguments()[0]);
            }
            if(type.IsEnum) {
                return value.ToString();
            }

			return (value as IFormattable)?.ToString(null, CultureInfo.InvariantCulture) ?? value?.ToString() ?? "";
		}

	    /// <summary>
	    /// For example, a UTC value with 5 ticks becomes "U5".
	    /// </summary>
	    public static string DateTimeToString(DateTime dateTime) {
		    return $"{DateTimeKindToChar(dateTime.Kind)}{dateTime.Ticks}";
	    }

	    public static char DateTimeKindToChar(DateTimeKind kind) {
		    switch(kind) {
				case DateTimeKind.Local:
					return 'L';
				case DateTimeKind.Unspecified:
					return '?';
				case DateTimeKind.Utc:
					return 'U';
		    }

			// This is reached only for a kind outside the three defined members, such as an
			// integer cast to DateTimeKind.
			throw new ArgumentException($"unknown DateTimeKind: `{kind}'");
	    }

	    public static object StringToValue(string str, Type type) {
		    if(type == typeof(string)) {
			    return str;
		    }
		    if(type == typeof(byte[])) {
			    return IntegralEncoding.Base94.Decode(str);
		    }
		    if(type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>)) {
			    if(String.IsNullOrEmpty(str)) {
				    return null;
			    }
			    return StringToValue(str, type.GetGenericArguments()[0]);
		    }
		    // An empty cell for a non-nullable value type yields its default, such as 0, false or
		    // DateTime.MinValue, and reference types get null. String and byte[] are checked
		    // earlier and never reach this point.
		    if(str == "") {
			    if(type.IsValueType) {
                    return Activator.CreateInstance(type);
                }
			    return null;
		    }
		    if(type == typeof(DateTime)) {
				return StringToDateTime(str);
		    }
		    if(type == typeof(Guid)) {
			    return Guid.ParseExact(str, "N");
		    }
		    if(type == typeof(TimeSpan)) {
			    return TimeSpan.ParseExact(str, "c", CultureInfo.InvariantCulture);
		    }
		    if(type == typeof(DateTimeOffset)) {
			    return DateTimeOffset.ParseExact(str, "o", CultureInfo.InvariantCulture);
		    }
		    if(type == typeof(bool)) {
			    // Any text other than Y or y, including "true" or "1", parses as false rather than
			    // throwing.
			    return String.Compare(str, "Y", StringComparison.OrdinalIgnoreCase) == 0;
		    }
		    if(type == typeof(sbyte)) {
			    return sbyte.Parse(str, NumberStyles.Number, CultureInfo.InvariantCulture);
		    }
		    if(type == typeof(byte)) {
			    return byte.Parse(str, NumberStyles.Number, CultureInfo.InvariantCulture);
		    }
		    if(type == typeof(short)) {
			    return short.Parse(str, NumberStyles.Number, CultureInfo.InvariantCulture);
		    }
		    if(type == typeof(ushort)) {
			    return ushort.Parse(str, NumberStyles.Number, CultureInfo.InvariantCulture);
		    }
		    // NumberStyles.Number allows group separators, signs and surrounding white space, so "
		    // 1,000 " parses as 1000. An out-of-range value throws from Parse.
		    if(type == typeof(int)) {
			    return int.Parse(str, NumberStyles.Number, CultureInfo.InvariantCulture);
		    }
		    if(type == typeof(uint)) {
			    return uint.Parse(str, NumberStyles.Number, CultureInfo.InvariantCulture);
		    }
		    if(type == typeof(long)) {
			    return long.Parse(str, NumberStyles.Number, CultureInfo.InvariantCulture);
		    }
		    if(type == typeof(ulong)) {
			    return ulong.Parse(str, NumberStyles.Number, CultureInfo.InvariantCulture);
		    }
		    if(type == typeof(float)) {
			    return float.Parse(str, CultureInfo.InvariantCulture);
		    }
		    if(type == typeof(double)) {
			    return double.Parse(str, CultureInfo.InvariantCulture);
		    }
		    if(type == typeof(decimal)) {
			    return decimal.Parse(str, CultureInfo.InvariantCulture);
		    }
		    if(type.IsEnum) {
			    // Enum.Parse here is case-sensitive and also accepts numeric text.
			    return Enum.Parse(type, str);
		    }
		    throw new ArgumentException($"bad type `{type.FullName}'");
	    }

	    public static DateTime StringToDateTime(string str) {
		    // The first character carries the kind, and the rest must parse as a long tick count.
		    // An empty or non-numeric remainder throws ArgumentException, and a tick count outside
		    // the DateTime range throws from the constructor.
		    if(str == null || str.Length < 1 || !long.TryParse(str.Substring(1), NumberStyles.Number, CultureInfo.InvariantCulture, out var ticks)) {
				throw new ArgumentException($"`{str}' is not a valid DateTime", nameof(str));
		    }
		    var dateTimeKind = CharToDateTimeKind(str[0]);
		    return new DateTime(ticks, dateTimeKind);
	    }

	    public static DateTimeKind CharToDateTimeKind(char c) {
		    switch(c) {
				case 'L':
				case 'l':
					return DateTimeKind.Local;
				case 'U':
				case 'u':
					return DateTimeKind.Utc;
				// Any unrecognized first character falls back to Unspecified rather than failing.
				case '?':
				default:
					return DateTimeKind.Unspecified;
		    }
	    }
    }
}
