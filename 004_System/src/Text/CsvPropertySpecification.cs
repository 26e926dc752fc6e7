/*
 * Immutable description of one dictionary column: its name, its value type, whether its header
 * carries the extra prefix, and whether its header uses the enum marker instead of a type code.
 * The name and type must not be null.
 */
using System;

namespace System.Text {
	public class CsvPropertySpecification {
		public string Name { private set; get; }

		public Type PropertyType { private set; get; }

		public bool Extra { private set; get; }

		public bool MaskingEnum { private set; get; }

		public CsvPropertySpecification(string name, Type propertyType, bool extra = false, bool maskingEnum = false) {
			Name = name ?? throw new ArgumentNullException(nameof(name));
			PropertyType = propertyType ?? throw new ArgumentNullException(nameof(propertyType));
			Extra = extra;
			MaskingEnum = maskingEnum;
		}
	}
}
