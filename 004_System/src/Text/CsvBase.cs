/*
 * Holds the delimiter, quote and end-of-file strings of a CSV format. Setting Quote sets both
 * StartQuote and EndQuote; reading it throws InvalidOperationException unless the two are equal.
 */
using System;

namespace System.Text
{
    public abstract class CsvBase
    {
        public string Delimiter { get; set; }

        public string Quote
        {
            get
            {
                if (StartQuote == EndQuote)
                {
                    return StartQuote;
                }

                throw new InvalidOperationException(
                    "Quote property is not defined when StartQuote and EndQuote are not equal"
                );
            }
            set
            {
                StartQuote = value;
                EndQuote = value;
            }
        }

        public string StartQuote { get; set; }
        public string EndQuote { get; set; }

        public string EndOfFile { get; set; }

    }
}
