/*
 * Writes dictionaries as CSV rows through a bound CsvEmitter, with one column per property
 * specification given at construction, in that order. Bind must be called before any Emit method,
 * while GetHeaderRow and GetRow only build string lists and also work unbound. Each dictionary key
 * is matched to a specification name, and the value is formatted by CsvUtils.ValueToString using
 * that specification's type.
 */
using System;
using System.Collections.Generic;

namespace System.Text {
	public class CsvDictionarySerializer : CsvDictionarySerializationBase {

		private CsvEmitter BoundEmitter = null;

		public CsvDictionarySerializer(params CsvPropertySpecification[] properties)
		: this((IEnumerable<CsvPropertySpecification>) properties) {}
		public CsvDictionarySerializer(IEnumerable<CsvPropertySpecification> properties) {
			this.SetProperties(properties);
		}

		public CsvDictionarySerializer Bind(CsvEmitter emitter) {
			this.BoundEmitter = emitter ?? throw new ArgumentNullException(nameof(emitter));
			return this;
		}

		public void EmitHeaderRow() {
			if (this.BoundEmitter == null) {
				throw new InvalidOperationException("no CsvEmitter is bound to this serializer");			
			}
			this.BoundEmitter.Emit(this.GetHeaderRow());
		}

		public void EmitRow(Dictionary<string, object> dictionary) {
			if (dictionary == null) {
				throw new ArgumentNullException(nameof(dictionary));			
			}
			if (this.BoundEmitter == null) {
				throw new InvalidOperationException("no CsvEmitter is bound to this serializer");			
			}
			this.BoundEmitter.Emit(this.GetRow(dictionary));
		}

		/// <summary>
		/// With withHeader set, the header is written even when the sequence is empty, so a bound
		/// emitter is needed in that case as well.
		/// </summary>
		public void EmitAll(IEnumerable<Dictionary<string, object>> list, bool withHeader = true) {
			if (withHeader) {
				this.EmitHeaderRow();
			}
			foreach (Dictionary<string, object> dictionary in list) {
				this.EmitRow(dictionary);
			}
		}

		public List<string> GetHeaderRow() {
			List<string> headerRow = new List<string>();
			foreach (CsvPropertySpecification propertySpecification in this.Properties) {
				headerRow.Add(this.GetPropertyHeaderName(propertySpecification));
			}
			return headerRow;
		}

		/// <summary>
		/// A cell is left empty when the key is absent, the value is null, or the value is not an
		/// instance of the declared type. For example, a string "42" under an int column gives an
		/// empty cell rather than an error, so every row keeps the header's column count.
		/// </summary>
		public List<string> GetRow(Dictionary<string, object> dictionary) {
			if (dictionary == null) {
				throw new ArgumentNullException(nameof(dictionary));			
			}
			object value;
			List<string> row = new List<string>();
			foreach (CsvPropertySpecification propertySpecification in this.Properties) {
				if (!dictionary.TryGetValue(propertySpecification.Name, out value) || value == null || !propertySpecification.PropertyType.IsInstanceOfType(value)) {
					row.Add(string.Empty);
				}
				else {
					row.Add(CsvUtils.ValueToString(value, propertySpecification.PropertyType));
				}
			}
			return row;
		}
	}
}
