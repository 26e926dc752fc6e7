/*
 * Writes several CSV sequences to one bound CsvEmitter and separates them with the emitter's
 * EndOfFile marker. Every EmitComponent call goes through the delegate overload, which writes the
 * marker before each component except the first. So components A, B and C produce A, marker, B,
 * marker, C, with no trailing marker. The typed overloads create a new CsvSerializer for each
 * component and write its header when EmitHeaders is set.
 */
using System;

namespace System.Text {
	public class CsvMultiSerializer {

		private CsvEmitter BoundEmitter = null;
		/// <summary>
		/// Shared across all components. It turns false when the first component starts, before its
		/// delegate runs, so it changes even if that delegate throws.
		/// </summary>
		private bool First = true;

		public bool EmitHeaders { get; set; }

		public CsvMultiSerializer() {
			this.EmitHeaders = true;
		}

		/// <summary>
		/// An empty EndOfFile would make EmitEndOfFile write nothing, which would leave the
		/// components unseparated, so it is rejected here.
		/// </summary>
		public CsvMultiSerializer Bind(CsvEmitter emitter) {
			if (emitter == null) {
				throw new ArgumentNullException(nameof(emitter));
			}
			if (string.IsNullOrEmpty(emitter.EndOfFile)) {
				throw new ArgumentException($"Emitter does not specify `{nameof(CsvEmitter.EndOfFile)}', which is required for use with a multi-serializer.");
			}
			this.BoundEmitter = emitter;
			return this;
		}

		private void EmitSequenceDelimiterIfNotFirst() {
			if (this.First) {
				this.First = false;
			}
			else {
				this.BoundEmitter.EmitEndOfFile();
			}
		}

		public void EmitComponent(Action<CsvEmitter> emissionDelegate) {
			if (emissionDelegate == null) {
				throw new ArgumentNullException(nameof(emissionDelegate));
			}
			if (this.BoundEmitter == null) {
				throw new InvalidOperationException("No CsvEmitter is bound to this multi-serializer.");
			}
			this.EmitSequenceDelimiterIfNotFirst();
			emissionDelegate(this.BoundEmitter);
		}

		public void EmitComponent<T>(T obj, params ICsvExtraProperty<T>[] extraProperties) {
			this.EmitComponent(obj, (System.Collections.Generic.IEnumerable<ICsvExtraProperty<T>>) extraProperties);
		}

		public void EmitComponent<T>(T obj, System.Collections.Generic.IEnumerable<ICsvExtraProperty<T>> extraProperties) {
			this.EmitComponent(delegate (CsvEmitter emitter) {
				CsvSerializer<T> serializer = new CsvSerializer<T>(extraProperties).Bind(emitter);
				if (this.EmitHeaders) {
					serializer.EmitHeaderRow();
				}
				serializer.EmitRow(obj);
			});
		}

		public void EmitComponent<T>(System.Collections.Generic.IEnumerable<T> list, params ICsvExtraProperty<T>[] extraProperties) {
			this.EmitComponent(list, (System.Collections.Generic.IEnumerable<ICsvExtraProperty<T>>) extraProperties);
		}

		public void EmitComponent<T>(System.Collections.Generic.IEnumerable<T> list, System.Collections.Generic.IEnumerable<ICsvExtraProperty<T>> extraProperties) {
			this.EmitComponent(delegate (CsvEmitter emitter) {
				new CsvSerializer<T>(extraProperties).Bind(emitter).EmitAll(list, this.EmitHeaders);
			});
		}
	}
}
