/*
 * Hands a bound CsvParser to caller-supplied delegates, one per component of a stream that holds
 * several CSV sequences. Bind requires a non-empty EndOfFile because the parser's NextRow returns
 * false at that marker. That is what lets each delegate stop at the end of its own component.
 */
using System;

namespace System.Text {
	public class CsvMultiDeserializer {

		private CsvParser BoundParser = null;

		public bool ExpectHeaders { get; set; }

		public CsvMultiDeserializer() {
			this.ExpectHeaders = true;
		}

		public CsvMultiDeserializer Bind(CsvParser parser) {
			if (parser == null) {
				throw new ArgumentNullException(nameof(parser));
			}
			if (string.IsNullOrEmpty(parser.EndOfFile)) {
				throw new ArgumentException("Parser does not specify `EndOfFile', which is required for use with a multi-deserializer");
			}
			this.BoundParser = parser;
			return this;
		}

		public void ParseComponent(Action<CsvParser> parsingDelegate) {
			if (parsingDelegate == null) {
				throw new ArgumentNullException(nameof(parsingDelegate));
			}
			if (this.BoundParser == null) {
				throw new InvalidOperationException("No CsvParser is bound to this multi-deserializer.");
			}
			parsingDelegate(this.BoundParser);
		}
	}
}
