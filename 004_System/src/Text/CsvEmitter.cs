/*
 * Formats rows of strings as CSV text and writes them to the stream wrapped by Bind, which must be
 * called before any Emit or EmitEndOfFile. Each row is joined with Delimiter, followed by NewLine
 * and flushed at once. QuotingMode decides how each cell is written: quoting wraps cells in
 * StartQuote and EndQuote and doubles any embedded EndQuote, while Sanitize deletes every
 * character that would need quoting. The generic overloads build a row by calling one accessor per
 * column on each object.
 */
using System.IO;

using System.Linq;
using System.Collections.Generic;

namespace System.Text {
    public class CsvEmitter : CsvBase {
        private StreamWriter StreamWriter;

        /// <summary>
        /// True only for printable ASCII, space through tilde. Any other character, including tab
        /// and every non-ASCII letter, counts as needing quotes.
        /// </summary>
        private static bool IsNonControlAscii(char character) {
            return ' ' <= character && character <= '~';
        }

        public string NewLine {
            get; set;
        }

        public CsvQuotingMode QuotingMode {
            get; set;
        }

        /// <summary>
        /// Defaults: comma delimiter, double-quote character, line-feed line ending, and every cell
        /// quoted.
        /// </summary>
        public CsvEmitter() {
            Delimiter = ",";
            Quote = "\"";
            NewLine = "\n";
            QuotingMode = CsvQuotingMode.All;
        }

        private string TwoEndQuotes {
            get { return EndQuote + EndQuote; }
        }

        public CsvEmitter Bind(Stream stream) {
            if (stream == null) {
                throw new ArgumentNullException("stream");
            }
            StreamWriter = new StreamWriter(stream);
            return this;
        }

        public void Emit(IEnumerable<string> row) {
            if (row == null) {
                throw new ArgumentNullException("row");
            }
            StreamWriter.Write(string.Join(Delimiter, row.Select(element => FormatEntry(element))));
            StreamWriter.Write(NewLine);
            StreamWriter.Flush();
        }

        public void EmitEndOfFile() {
            if (!string.IsNullOrEmpty(EndOfFile)) {
                StreamWriter.Write(EndOfFile);
                StreamWriter.Flush();
            }
        }

        private string FormatEntry(string entry) {
            if (QuotingMode == CsvQuotingMode.Sanitize) {
                return SanitizeEntry(entry);
            }
            else {
                return QuoteEntry(entry);
            }
        }

        /// <summary>
        /// Example with double quotes: He said "hi" becomes "He said ""hi""". A null entry that
        /// must be quoted becomes an empty quoted cell. An unquoted null passes through, and
        /// string.Join writes it as empty.
        /// </summary>
        private string QuoteEntry(string entry) {
            if (ShouldQuoteEntry(entry)) {
                return StartQuote + (entry?.Replace(EndQuote, TwoEndQuotes) ?? string.Empty) + EndQuote;
            }
            return entry;
        }

        /// <summary>
        /// Characters are dropped rather than escaped. With a comma delimiter, "a,b" becomes "ab",
        /// and any non-ASCII text loses those characters.
        /// </summary>
        private string SanitizeEntry(string entry) {
            return new string((entry ?? string.Empty).ToCharArray().Where(c => !NeccessaryToQuote(c)).ToArray());
        }

        /// <summary>
        /// AllNonEmptyFields leaves null and empty cells bare. OnlyWhenNecessary quotes a cell only
        /// when some character matches NeccessaryToQuote.
        /// </summary>
        private bool ShouldQuoteEntry(string entry) {
            switch (QuotingMode) {
                case CsvQuotingMode.All:
                    return true;
                case CsvQuotingMode.AllNonEmptyFields:
                    return !string.IsNullOrEmpty(entry);
                case CsvQuotingMode.OnlyWhenNecessary:
                    return entry != null && entry.Any(character => NeccessaryToQuote(character));
                case CsvQuotingMode.Never:
                case CsvQuotingMode.Sanitize:
                    return false;
                default:
                    throw new InvalidOperationException(string.Format("bad `QuotingMode' property: {0}", QuotingMode));
            }
        }

        private bool NeccessaryToQuote(char character) {
            return Delimiter.Contains(character) || StartQuote.Contains(character) || EndQuote.Contains(character) || NewLine.Contains(character) || !IsNonControlAscii(character);		
        }

		public void Emit(params string[] row) {
			this.Emit((IEnumerable<string>) (row ?? new string[] {}));
		}

		/// <summary>
		/// The required first accessor guarantees at least one column. A null accessor throws
		/// before anything is written for that object, since the row is only emitted after all
		/// accessors have run.
		/// </summary>
		public void Emit<T>(T obj, Func<T, string> firstAccessor, params Func<T, string>[] accessors) {
			List<string> row = new List<string>();
			if (firstAccessor == null) {
				throw new ArgumentException("first accessor must not be null");
			}
			row.Add(firstAccessor(obj));
			foreach (Func<T, string> accessor in accessors) {
				if (accessor == null) {
					throw new ArgumentException("accessor array must not contain nulls");
				}
				row.Add(accessor(obj));
			}
			this.Emit(row);
		}

		public void Emit<T>(IEnumerable<T> objects, Func<T, string> firstAccessor, params Func<T, string>[] accessors) {
			foreach (T obj in objects) {
				this.Emit(obj, firstAccessor, accessors);
			}
		}
	}
}
