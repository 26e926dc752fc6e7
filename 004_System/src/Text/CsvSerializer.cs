/*
 * Writes objects of T as CSV rows through a bound CsvEmitter. The columns are the PropertyInfo
 * entries in Properties followed by the extra properties, and GetHeaderRow and GetRow walk them in
 * the same order so that header names and cells line up. Each value is turned into text by
 * CsvUtils.ValueToString using the column's declared type. Bind must be called before the Emit
 * methods, while the Get methods work unbound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace System.Text {
	public class CsvSerializer<T> : CsvTypedSerializationBase<T> {

		private CsvEmitter BoundEmitter = null;

		public CsvSerializer(params ICsvExtraProperty<T>[] extraProperties)
		: this((IEnumerable<ICsvExtraProperty<T>>) extraProperties) {}

		/// <summary>
		/// The base constructor runs first. This check then rejects any extra property without a
		/// getter, because GetRow calls Get on every one of them.
		/// </summary>
		public CsvSerializer(IEnumerable<ICsvExtraProperty<T>> extraProperties)
		: base (extraProperties) {
			if (extraProperties.Any(extraProperty => !extraProperty.DefinesGet)) {
				throw new ArgumentException("`extraProperties' must all define getter");
			}
		}

		public CsvSerializer<T> Bind(CsvEmitter emitter) {
			this.BoundEmitter = emitter ?? throw new ArgumentNullException(nameof(emitter));
			return this;
		}

		public void EmitHeaderRow() {
			if (this.BoundEmitter == null) {
				throw new InvalidOperationException("no CsvEmitter is bound to this serializer");			
			}
			this.BoundEmitter.Emit(this.GetHeaderRow());
		}

		public void EmitRow(T obj) {
			if (obj == null) {
				throw new ArgumentNullException(nameof(obj));			
			}
			if (this.BoundEmitter == null) {
				throw new InvalidOperationException("no CsvEmitter is bound to this serializer");			
			}
			this.BoundEmitter.Emit(this.GetRow(obj));
		}

		/// <summary>
		/// With withHeader set, the header is written first, even for an empty sequence. A null
		/// element makes EmitRow throw partway through, after the earlier rows have been written.
		/// </summary>
		public void EmitAll(IEnumerable<T> list, bool withHeader = true) {
			if (withHeader) {
				this.EmitHeaderRow();
			}
			foreach (T obj in list) {
				this.EmitRow(obj);
			}
		}

		public List<string> GetHeaderRow() {
			List<string> headerRow = new List<string>();
			foreach (PropertyInfo propertyInfo in this.Properties) {
				headerRow.Add(this.GetPropertyHeaderName(propertyInfo));
			}
			foreach (ICsvExtraProperty<T> extraProperty in this.ExtraProperties) {
				headerRow.Add(this.GetExtraPropertyHeaderName(extraProperty));
			}
			return headerRow;
		}

		public List<string> GetRow(T obj) {
			if (obj == null) {
				throw new ArgumentNullException(nameof(obj));			
			}
			List<string> row = new List<string>();
			foreach (PropertyInfo propertyInfo in this.Properties) {
				row.Add(CsvUtils.ValueToString(propertyInfo.GetValue(obj), propertyInfo.PropertyType));
			}
			foreach (ICsvExtraProperty<T> extraProperty in this.ExtraProperties) {
				row.Add(CsvUtils.ValueToString(extraProperty.Get(obj), extraProperty.PropertyType));
			}
			return row;
		}
	}
}
