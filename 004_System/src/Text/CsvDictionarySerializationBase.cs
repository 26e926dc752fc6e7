/*
 * Keeps an ordered, validated list of column specifications for dictionary serialization, and
 * turns each specification into header text and back. A header name is an optional EXTRA_CHAR
 * prefix, then one type character, then the name. The type character is ENUM_CHAR for enum-masked
 * columns and the TypeToChar code otherwise. ParseCsvPropertySpecification reverses
 * GetPropertyHeaderName. SetProperties must run before Properties is read, because the array is
 * only assigned there.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Text {
	public class CsvDictionarySerializationBase : CsvSerializationBase {
		protected CsvPropertySpecification[] Properties { get; private set; }

		/// <summary>
		/// Copies the input into an array, then rejects null entries and any two names that are
		/// equal under ordinal, case-sensitive comparison. An empty sequence is accepted. The
		/// pairwise check compares every pair once.
		/// </summary>
		protected void SetProperties(IEnumerable<CsvPropertySpecification> properties) {
			if (properties == null) {
				throw new ArgumentNullException(nameof(properties));
			}
			Properties = properties.ToArray();
			if (Properties.Any(property => property == null)) {
				throw new ArgumentException("no property specification may be null");
			}
			for (int i = 0; i < Properties.Length-1; i++) {
				for (int j = i+1; j < Properties.Length; j++) {
					if (String.Compare(Properties[i].Name, Properties[j].Name, StringComparison.Ordinal) == 0) {
						throw new ArgumentException($"property specification may not have duplicate names ({Properties[i].Name})");
					}
				}			
			}
		}

		/// <summary>
		/// Example: an extra int column named Count yields "#gCount", and a masked enum column Kind
		/// yields "EKind". An unmasked column of a type outside the table makes TypeToChar throw.
		/// </summary>
		protected string GetPropertyHeaderName(CsvPropertySpecification propertySpecification) {
			return string.Format("{0}{1}{2}",
				propertySpecification.Extra ? $"{EXTRA_CHAR}" : "",
				propertySpecification.MaskingEnum ? $"{ENUM_CHAR}" : $"{TypeToChar(propertySpecification.PropertyType)}",
				propertySpecification.Name
			);
		}

		public CsvPropertySpecification ParseCsvPropertySpecification(string str) {
			string handle = str;
			bool extra;
			if (str.StartsWith($"{EXTRA_CHAR}", StringComparison.Ordinal)) {
				extra = true;
				handle = handle.Substring(1);
			}
			else {
				extra = false;
			}
			if (str.Length < 2) {
				throw new ArgumentException($"bad property specification string: `{str}'");			
			}
			char typeChar = handle[0];
			handle = handle.Substring(1);
			// A leading ENUM_CHAR gives a masked column typed as string; any other character must
			// be a known type code, or CharToType throws. Example: "#gCount" sets extra, reads 'g'
			// as int and keeps "Count" as the name.
			switch (CharToSpecialType(typeChar)) {
				case CsvSpecialType.None:
					return new CsvPropertySpecification(handle, CharToType(typeChar), extra, false);
				case CsvSpecialType.Enum:
					return new CsvPropertySpecification(handle, typeof(string), extra, true);
				default:
					throw new ArgumentException($"bad {nameof(CsvSpecialType)}: `{CharToSpecialType(typeChar)}'");
			}
		}
	}
}
