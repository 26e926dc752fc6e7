/*
 * Abstract base for typed CSV serialization of T: it reflects over T's public properties, keeps
 * those that can be both read and written, pairs them with caller-supplied extra properties, and
 * formats the header names for both kinds. The constructor loads properties before it validates
 * the extras, so the duplicate and clash checks see the final property list. Any property whose
 * type fails TypeIsValidForProperty aborts construction, even one that would be skipped as
 * read-only.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using static System.Text.CsvUtils;
using System.Collections;
using System.Collections.Concurrent;


namespace System.Text
{
	public abstract class CsvTypedSerializationBase<T> : CsvSerializationBase
	{
		protected PropertyInfo[] Properties { get; private set; }
		protected ICsvExtraProperty<T>[] ExtraProperties { get; private set; }

		protected CsvTypedSerializationBase(IEnumerable<ICsvExtraProperty<T>> extraProperties) {
			LoadProperties();

			var properExtraProperties = extraProperties?.ToArray();
			if(properExtraProperties == null) {
				throw new ArgumentNullException(nameof(extraProperties));
			}
			ExtraProperties = properExtraProperties;
			
			if(extraProperties.Any(extraProperty => extraProperty == null)) {
				throw new ArgumentException($"`extraProperties' cannot contain null");
			}

			// Names are compared ordinally and case-sensitively, so "Id" and "id" may coexist, but
			// an extra named like another extra or like a loaded real property throws.
			for(int i = 0; i < ExtraProperties.Length; ++i) {
				if(i < (ExtraProperties.Length - 1)) {
					for(int j = (i + 1); j < ExtraProperties.Length; ++j) {
						if(String.Compare(ExtraProperties[i].Name, ExtraProperties[j].Name, StringComparison.Ordinal) == 0) {
							throw new ArgumentException($"`extraProperties' cannot contain duplicate names ({ExtraProperties[i].Name})");
						}
					}
				}

				foreach(var property in Properties) {
					if(String.Compare(property.Name, ExtraProperties[i].Name, StringComparison.Ordinal) == 0) {
						throw new ArgumentException($"`extraProperties' name cannot conflict with real property name ({property.Name})");
					}
				}
			}
		}

		private void LoadProperties() {
			List<PropertyInfo> properties = new List<PropertyInfo>();
			foreach(var property in typeof(T).GetProperties()) {
				if(!TypeIsValidForProperty(property.PropertyType)) {
					throw new InvalidOperationException($"bad property: `{property.Name}' (type: `{property.PropertyType.FullName}')");
				}
				if(property.CanRead && property.CanWrite) {
					properties.Add(property);
				}
			}
			Properties = properties.ToArray();
		}

		/// <summary>
		/// The header is the TypeToChar character for the declared type followed by the property
		/// name.
		/// </summary>
		protected string GetPropertyHeaderName(PropertyInfo propertyInfo) {
			return string.Format("{0}{1}", TypeToChar(propertyInfo.PropertyType), propertyInfo.Name);
		}

		protected string GetPropertyHeaderNameUsingNullableConjugateType(PropertyInfo propertyInfo) {
			return string.Format("{0}{1}", TypeToChar(NullableConjugateOfType(propertyInfo.PropertyType)), propertyInfo.Name);
		}

		protected string GetExtraPropertyHeaderName(ICsvExtraProperty<T> extraProperty) {
			// The leading '#' sets extra-property headers apart from real ones.
			return string.Format("{0}{1}{2}", '#', TypeToChar(extraProperty.PropertyType), extraProperty.Name);
		}
	}
}
