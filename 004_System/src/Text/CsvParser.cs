/*
 * Reads CSV rows from a bound stream, one row per NextRow call, using a push-back buffer so it can
 * peek at characters and un-read them. Current peeks at the next character, Forward consumes it,
 * and Backward pushes characters back to the front; the Accept helpers combine these to consume
 * input only when it matches. The end of the stream is reported as the EOF sentinel, and a
 * non-empty EndOfFile string also counts as an end, which lets one stream carry several sequences.
 * Bind must be called before NextRow.
 */
using System.IO;

using System.Collections.Generic;

namespace System.Text {
    public class CsvParser : CsvBase {

        /// <summary>
        /// Sentinel char that ReadOffStream substitutes for the reader's -1 at the end of the
        /// stream.
        /// </summary>
        public const char EOF = (char) 0xFFFF;

        /// <summary>
        /// Characters that have been peeked or pushed back but not yet consumed; index 0 is the
        /// next character to read.
        /// </summary>
        private List<char> Buffer;

        private StreamReader StreamReader;

        /// <summary>
        /// Peeking stores the character in the buffer, so Forward later consumes it from the buffer
        /// instead of reading the stream a second time.
        /// </summary>
        private char Current {
            get {
                char result;
                if (Buffer.Count == 0) {
                    result = ReadOffStream();
                    Buffer.Add(result);
                }
                else {
                    result = Buffer[0];
                }
                return result;
            }
        }

        public CsvParser() {
            Delimiter = ",";
            Quote = "\"";
            Buffer = new List<char>();
        }

        public CsvParser Bind(Stream stream) {
            if (stream == null) {
                throw new ArgumentNullException("stream");
            }
            StreamReader = new StreamReader(stream);
            return this;
        }

        /// <summary>
        /// Returns false with an empty row at the end of input, including after trailing blank
        /// lines, which are skipped. A row must end with a line break or the end of input,
        /// otherwise it throws. Example with a comma delimiter and double quotes: a, "b""c"
        /// followed by a line feed yields the cells a and b"c.
        /// </summary>
        public bool NextRow(out List<string> nextRow) {
            nextRow = new List<string>();
            if (AcceptEOF()) {
                return false;
            }
            do {} while (AcceptNewLine());
            if (AcceptEOF()) {
                return false;
            }
            do {
                nextRow.Add(ReadEntry());
            } while (Accept(Delimiter));
            if (!AcceptNewLine() && !AcceptEOF()) {
                throw new InvalidDataException($"expected new-line or EOF/EOT, not `{Current}' (hex {(int)Current:x})");
            }
            return true;
        }

        /// <summary>
        /// Spaces, tabs and vertical tabs before a cell are skipped unless one of them is the
        /// delimiter. An empty cell is found by peeking: the delimiter or line break is pushed back
        /// so NextRow still sees it. A CRLF is pushed back as a lone line feed, which AcceptNewLine
        /// accepts as well.
        /// </summary>
        private string ReadEntry() {
            while (true) {
                if (Delimiter != $"{' '}" && Accept(' ')) continue;
                if (Delimiter != $"{'\t'}" && Accept('\t')) continue;
                if (Delimiter != $"{'\v'}" && Accept('\v')) continue;
                break;
            }
            if (Accept(Delimiter)) {
                Backward(Delimiter);
                return "";
            }
            if (AcceptNewLine()) {
                Backward('\n');
                return "";
            }
            if (Accept(StartQuote)) {
                return ReadQuotedEntry();
            }
            if (Current >= (char)0x20 /* SPACE */) {
                return ReadNonQuotedEntry();
            }
            throw new InvalidDataException($"did not expect `{Current}' (hex {(int)Current:x})");
        }

        /// <summary>
        /// Two EndQuotes in a row stand for one literal EndQuote, and a single one ends the cell.
        /// Line breaks and delimiters inside the quotes are kept. Reaching the end of input before
        /// the closing quote throws.
        /// </summary>
        private string ReadQuotedEntry() {
            StringBuilder entry = new StringBuilder();
            bool looping = true;
            do {
                if (Accept(EndQuote)) {
                    if (Accept(EndQuote)) {
                        entry.Append(EndQuote);
                    }
                    else {
                        looping = false;
                    }
                }
                else if (AcceptEOF()) {
                    throw new InvalidDataException($"Expected Terminating `{EndQuote}' character, not EOF");
                }
                else {
                    entry.Append(Current);
                    Forward();
                }
            } while (looping);
            return entry.ToString();
        }

        /// <summary>
        /// Stops before a line break or delimiter and pushes it back for NextRow, but consumes an
        /// end marker. A quote or control character inside the cell throws.
        /// </summary>
        private string ReadNonQuotedEntry() {
            StringBuilder entry = new StringBuilder();
            bool looping = true;
            do {
                if (Accept(StartQuote)) {
                    throw new InvalidDataException($"Did not expect `{StartQuote}' in non-quoted entry");
                }
                else if (AcceptNewLine()) {
                    Backward('\n');
                    looping = false;
                }
                else if (AcceptEOF()) {
                    looping = false;
                }
                else if (Accept(Delimiter)) {
                    Backward(Delimiter);
                    looping = false;
                }
                else if (Current < (char)0x20 /* SPACE */) {
                    throw new InvalidDataException($"Did not expect control character (hex: {(int)Current:x}) in non-quoted entry");                    
                }
                else {
                    entry.Append(Current);
                    Forward();
                }
            } while (looping);
            return entry.ToString();
        }

        /// <summary>
        /// A NUL argument never matches, so NUL is never consumed through this method.
        /// </summary>
        private bool Accept(char c) {
            if (c == (char)0) {
                return false;
            }
            if (Current == c) {
                Forward();
                return true;
            }
            else {
                return false;
            }
        }

        /// <summary>
        /// When the buffer is empty, the character is read straight from the stream and discarded.
        /// </summary>
        private void Forward() {
            if (Buffer.Count != 0) {
                Buffer.RemoveAt(0);
            } else {
                StreamReader.Read();
            }
        }

        private void Backward(char replacement) {
            Buffer.Insert(0, replacement);
        }

        /// <summary>
        /// Pushes the characters in reverse so that replacement[0] ends up first, which restores
        /// the original order.
        /// </summary>
        private void Backward(string replacement) {
            for (int i = replacement.Length-1; i >= 0; i--) {
                Buffer.Insert(0, replacement[i]);
            }
        }

        private char ReadOffStream() {
            int rValue = StreamReader.Read();
            if (rValue == -1) {
                rValue = (int)CsvParser.EOF;
            }
            return (char) rValue;
        }

        /// <summary>
        /// Accepts CRLF or LF. A lone CR is pushed back and is not treated as a line break.
        /// </summary>
        private bool AcceptNewLine() {
            if (Accept('\r')) {
                if (Accept('\n')) {
                    return true;
                } else {
                    Backward('\r');
                    return false;
                }
            }
            else if (Accept('\n')) {
                return true;
            }
            return false;
        }

        private bool AcceptRange(char low, char high) {
            if (low <= this.Current && this.Current <= high) {
                this.Forward();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The custom EndOfFile marker is tried before the end-of-stream sentinel.
        /// </summary>
        private bool AcceptEOF() {
            bool acceptsNonDefaultEof = (!string.IsNullOrEmpty(EndOfFile) && Accept(EndOfFile));
            return acceptsNonDefaultEof || Accept(CsvParser.EOF);
        }

        /// <summary>
        /// Matches the whole string or nothing: on a mismatch at position i, the characters 0 to
        /// i-1 that were already consumed are pushed back. Example: matching "ab" against input
        /// "ac" consumes 'a', fails on 'c', and then pushes 'a' back. The one-character NUL string
        /// never matches.
        /// </summary>
        private bool Accept(string str) {
            if (str == "\0") {
                return false;
            }
            for (int i = 0; i < str.Length; i++) {
                if (!Accept(str[i])) {
                    // step back to the last accepted character
                    i--;
                    // push the accepted characters back
                    for (; i >= 0; i--) {
                        Backward(str[i]);
                    }
                    return false;
                }
            }
            return true;
        }
    }
}
