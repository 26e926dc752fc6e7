/*
 * Base for the CSV serializers; it maps each supported column type to a one-character code used in
 * header names, and maps codes back to types. TypeToCharMap is the source table. The static
 * constructor derives CharToTypeMap from it and throws if two types share a code, so a newly added
 * type needs an unused character. Enums are not in the table: TypeToChar gives them ENUM_CHAR, and
 * CharToSpecialType is how a reader recognises that character before looking up a type.
 */
using System;
using System.Collections.Generic;

namespace System.Text {
	public class CsvSerializationBase {

		/// <summary>
		/// EXTRA_CHAR is the prefix that marks an extra column in a header name. ENUM_CHAR is the
		/// type character for enum columns; it differs from every code below, because those codes
		/// are lowercase letters and digits.
		/// </summary>
		protected const char EXTRA_CHAR = '#';
		protected const char ENUM_CHAR = 'E';

		/// <summary>
		/// Each nullable type has its own code next to its non-nullable form, so a header records
		/// whether nulls were allowed. byte[] is the only reference type in the table besides
		/// string.
		/// </summary>
		protected const char
			STRING_TYPE_CHAR = '0',
			DATE_TIME_NULLABLE_TYPE_CHAR = '1',
			DATE_TIME_TYPE_CHAR = '2',
			DECIMAL_NULLABLE_TYPE_CHAR = '3',
			DECIMAL_TYPE_CHAR = '4',
			DOUBLE_NULLABLE_TYPE_CHAR = '5',
			DOUBLE_TYPE_CHAR = '6',
			FLOAT_NULLABLE_TYPE_CHAR = '7',
			FLOAT_TYPE_CHAR = '8',
			ULONG_NULLABLE_TYPE_CHAR = '9',
			ULONG_TYPE_CHAR = 'a',
			LONG_NULLABLE_TYPE_CHAR = 'b',
			LONG_TYPE_CHAR = 'c',
			UINT_NULLABLE_TYPE_CHAR = 'd',
			UINT_TYPE_CHAR = 'e',
			INT_NULLABLE_TYPE_CHAR = 'f',
			INT_TYPE_CHAR = 'g',
			USHORT_NULLABLE_TYPE_CHAR = 'h',
			USHORT_TYPE_CHAR = 'i',
			SHORT_NULLABLE_TYPE_CHAR = 'j',
			SHORT_TYPE_CHAR = 'k',
			BYTE_NULLABLE_TYPE_CHAR = 'l',
			BYTE_TYPE_CHAR = 'm',
			SBYTE_NULLABLE_TYPE_CHAR = 'n',
			SBYTE_TYPE_CHAR = 'o',
			BOOL_NULLABLE_TYPE_CHAR = 'p',
			BOOL_TYPE_CHAR = 'q',
			GUID_NULLABLE_TYPE_CHAR = 'r',
			GUID_TYPE_CHAR = 's',
			TIME_SPAN_NULLABLE_TYPE_CHAR = 't',
			TIME_SPAN_TYPE_CHAR = 'u',
			DATE_TIME_OFFSET_NULLABLE_TYPE_CHAR = 'v',
			DATE_TIME_OFFSET_TYPE_CHAR = 'w',
			BYTE_ARRAY_TYPE_CHAR = 'x';

		static private Dictionary<char, Type> CharToTypeMap;
		static private Dictionary<Type, char> TypeToCharMap;

		/// <summary>
		/// The forward table is written by hand. The loop then inverts it and throws on a duplicate
		/// character, so two types can never share a header code.
		/// </summary>
		static CsvSerializationBase() {
			TypeToCharMap = new Dictionary<Type, char>() {
				{ typeof(string), STRING_TYPE_CHAR },
				{ typeof(DateTime?), DATE_TIME_NULLABLE_TYPE_CHAR },
				{ typeof(DateTime), DATE_TIME_TYPE_CHAR },
				{ typeof(decimal?), DECIMAL_NULLABLE_TYPE_CHAR },
				{ typeof(decimal), DECIMAL_TYPE_CHAR },
				{ typeof(double?), DOUBLE_NULLABLE_TYPE_CHAR },
				{ typeof(double), DOUBLE_TYPE_CHAR },
				{ typeof(float?), FLOAT_NULLABLE_TYPE_CHAR },
				{ typeof(float), FLOAT_TYPE_CHAR },
				{ typeof(ulong?), ULONG_NULLABLE_TYPE_CHAR },
				{ typeof(ulong), ULONG_TYPE_CHAR },
				{ typeof(long?), LONG_NULLABLE_TYPE_CHAR },
				{ typeof(long), LONG_TYPE_CHAR },
				{ typeof(uint?), UINT_NULLABLE_TYPE_CHAR },
				{ typeof(uint), UINT_TYPE_CHAR },
				{ typeof(int?), INT_NULLABLE_TYPE_CHAR },
				{ typeof(int), INT_TYPE_CHAR },
				{ typeof(ushort?), USHORT_NULLABLE_TYPE_CHAR },
				{ typeof(ushort), USHORT_TYPE_CHAR },
				{ typeof(short?), SHORT_NULLABLE_TYPE_CHAR },
				{ typeof(short), SHORT_TYPE_CHAR },
				{ typeof(byte?), BYTE_NULLABLE_TYPE_CHAR },
				{ typeof(byte), BYTE_TYPE_CHAR },
				{ typeof(sbyte?), SBYTE_NULLABLE_TYPE_CHAR },
				{ typeof(sbyte), SBYTE_TYPE_CHAR },
				{ typeof(bool?), BOOL_NULLABLE_TYPE_CHAR },
				{ typeof(bool), BOOL_TYPE_CHAR },
				{ typeof(Guid?), GUID_NULLABLE_TYPE_CHAR },
				{ typeof(Guid), GUID_TYPE_CHAR },
				{ typeof(TimeSpan?), TIME_SPAN_NULLABLE_TYPE_CHAR },
				{ typeof(TimeSpan), TIME_SPAN_TYPE_CHAR },
				{ typeof(DateTimeOffset?), DATE_TIME_OFFSET_NULLABLE_TYPE_CHAR },
				{ typeof(DateTimeOffset), DATE_TIME_OFFSET_TYPE_CHAR },
				{ typeof(byte[]), BYTE_ARRAY_TYPE_CHAR }
			};
			CharToTypeMap = new Dictionary<char, Type>();
			foreach (Type key in TypeToCharMap.Keys) {
				if (CharToTypeMap.ContainsKey(TypeToCharMap[key])) {
					throw new Exception($"duplicate string to type mapping: `{TypeToCharMap[key]}'");
				}
				else {
					CharToTypeMap[TypeToCharMap[key]] = key;
				}
			}
		}

		protected bool TypeIsValidForProperty(Type type) {
			return TypeToCharMap.ContainsKey(type);
		}

		/// <summary>
		/// True for any Nullable&lt;X&gt;, even when X is not in the table, and for any value type
		/// whose nullable form is in the table. For example, int gives true, while char, which has
		/// no entry, gives false.
		/// </summary>
		protected bool TypeHasNullableConjugate(Type type) {
			return
				type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>)
				||
				type.IsValueType && TypeToCharMap.ContainsKey(typeof(Nullable<>).MakeGenericType(type));
		}

		/// <summary>
		/// Swaps between the two forms: int gives int?, and int? gives int.
		/// </summary>
		protected Type NullableConjugateOfType(Type type) {
			if (!TypeHasNullableConjugate(type)) {
				throw new ArgumentNullException($"type `{type.Name}' does not have a nullable conjugate", nameof(type));				
			}
			else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>)) {
				return type.GenericTypeArguments[0];
			}
			else {
				return typeof(Nullable<>).MakeGenericType(type);			
			}
		}

		/// <summary>
		/// Enums are checked first, so every enum type gets ENUM_CHAR. Any other type that is not
		/// in the table throws.
		/// </summary>
		protected char TypeToChar(Type type) {
			if (type.IsEnum) {
				return ENUM_CHAR;
			}
			else if (TypeToCharMap.TryGetValue(type, out char character)) {
				return character;
			}
			throw new ArgumentException($"bad type `{type.FullName}'");
		}

		protected Type CharToType(char character) {
			if (CharToTypeMap.TryGetValue(character, out Type type)) {
				return type;
			}
			else {
				throw new ArgumentException($"bad type char `{character}'");
			}
		}
		/// <summary>
		/// Only ENUM_CHAR is special. Every other character, whether or not it is a valid code,
		/// reports None and is left to CharToType.
		/// </summary>
		protected CsvSpecialType CharToSpecialType(char character) {
			if (character == ENUM_CHAR) {
				return CsvSpecialType.Enum;
			}
			return CsvSpecialType.None;
		}
	}
}
