/*
 * Two implementations of ICsvExtraProperty, each giving a named, typed column whose value is
 * computed from a primary object. One takes the column type from its generic argument; the other
 * takes it from a Type passed at runtime. The name-only constructors leave the accessor null,
 * which DefinesGet reports as false.
 */
using System;

namespace System.Text {
	public class CsvExtraProperty<TypeOfPrimary, TypeOfProperty> : ICsvExtraProperty<TypeOfPrimary> {
		private readonly Func<TypeOfPrimary, TypeOfProperty> Accessor;

		public CsvExtraProperty(string name, Func<TypeOfPrimary, TypeOfProperty> accessor)
		: this(name) {
			Accessor = accessor ?? throw new ArgumentNullException(nameof(accessor));
		}

		public CsvExtraProperty(string name) {
			Name = name ?? throw new ArgumentNullException(nameof(name));
			Accessor = null;
		}

		public string Name {
			private set;
			get;
		}

		public Type PropertyType => typeof(TypeOfProperty);

		public bool DefinesGet => Accessor != null;

		/// <summary>
		/// Requires DefinesGet, because with no accessor this call fails. The result is returned as
		/// object, so value types are boxed.
		/// </summary>
		public object Get(TypeOfPrimary primary) {
			return Accessor(primary);
		}
	}

	public class CsvExtraPropertyReflective<TypeOfPrimary> : ICsvExtraProperty<TypeOfPrimary> {
		private readonly Func<TypeOfPrimary, object> Accessor;

		public CsvExtraPropertyReflective(string name, Type propertyType, Func<TypeOfPrimary, object> accessor)
		: this(name, propertyType) {
			Accessor = accessor ?? throw new ArgumentNullException(nameof(accessor));
		}

		public CsvExtraPropertyReflective(string name, Type propertyType) {
			Name = name ?? throw new ArgumentNullException(nameof(name));
			PropertyType = propertyType ?? throw new ArgumentNullException(nameof(propertyType));
			Accessor = null;
		}

		public string Name {
			private set;
			get;
		}

		public Type PropertyType {
			private set;
			get;
		}

		public bool DefinesGet => Accessor != null;

		/// <summary>
		/// The returned value is not checked against PropertyType, so the accessor must return
		/// something of that type.
		/// </summary>
		public object Get(TypeOfPrimary primary) {
			return Accessor(primary);
		}
	}
}
