namespace System.Parsing.Internal
{
    using System.Globalization;
    using System.Date;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;

    /// <summary>
    ///   A lexer for date-time inputs.
    /// </summary>
    internal class DateTimeLexer : SimpleLexer
    {
        /// <summary>The constant value of the AM meridiem (0).</summary>
        public const int AM = 0;

        /// <summary>The constant value of the PM meridiem (12).</summary>
        public const int PM = 12;

        /// <summary>
        ///   Initializes a new instance of the DateTimeLexer class.
        /// </summary>
        /// <param name="str">DateTime input to lex.</param>
        public DateTimeLexer(string str)
         : base(str)
        {
        }

        /// <summary>
        /// Gets a description of the current character (input).
        /// </summary>
        private string DescriptionOfCurrent
        {
            get
            {
                if (this.AtEnd)
                {
                    return "EOF";
                }

                if (this.Current < ' ')
                {
                    return string.Format(CultureInfo.InvariantCulture, "(char) 0x{0:X2}", (int)this.Current);
                }

                return string.Format(CultureInfo.InvariantCulture, "`{0}'", this.Current);
            }
        }

        /// <summary>Gets a value indicating whether the current character (input) is a decoration.</summary>
        /// <value><c>true</c> if the current character is not an ASCII alphaumeric character; otherwise, <c>false</c>.</value>
        public bool CurrentIsDecoration
        {
            get
            {
                return '0' > this.Current || this.Current > '9' && 'A' > this.Current || this.Current > 'Z' && 'a' > this.Current || this.Current > 'z';
            }
        }

        /// <summary>Reads an numeric year.</summary>
        /// <param name="requestedLength">Required number of digits. Or at least the length of a following separator.</param>
        /// <param name="followedBySeparatorOrEOF">Whether the year is followed by a separator or not.</param>
        /// <param name="lenient">Whether to allow lenient parsing or not.</param>
        /// <returns>The year.</returns>
        public int ReadYear(int requestedLength, bool followedBySeparatorOrEOF, bool lenient)
        {
            var yearText = new StringBuilder();
            for (var i = 0; !this.AtEnd && i < 4 && (i < requestedLength || followedBySeparatorOrEOF) && this.AcceptRange(
                '0',
                '9'); ++i)
            {
                yearText.Append(this.Previous);
            }

            var str = yearText.ToString();

            if (str.Length == 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Expected year, not {0}.", this.DescriptionOfCurrent));
            }

            int year;
            if (!int.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out year))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Could not read `{0}' as a numeric.", str));
            }

            if (year < 100 && str.Length < 3)
            {
                year += (DateTime.Now.Year / 100) * 100;
            }

            if (year < 1900)
            {
                year = 1900;
            }

            if (year > 2100)
            {
                year = 2100;
            }


            return year;
        }

        /// <summary>Reads a numeric component.</summary>
        /// <param name="requestedLength">Required number of digits. At least the length of a separator if <c>followedBySeparatorOrEOF</c> is true.</param>
        /// <param name="followedBySeparatorOrEOF">Whether the numeric component is followed by a separator or not.</param>
        /// <param name="maxLength">Maximum number of digits.</param>
        /// <param name="minimumValue">Minimum value.</param>
        /// <param name="maximumValue">Maximum value.</param>
        /// <param name="lenient">Whether to perform lenient parsing or not.</param>
        /// <returns>The numeric value.</returns>
        public int ReadNumeric(
            int requestedLength, bool followedBySeparatorOrEOF, int maxLength, int minimumValue, int maximumValue, bool lenient)
        {
            var numberText = new StringBuilder();
            for (var i = 0; !this.AtEnd && i < maxLength && (i < requestedLength || followedBySeparatorOrEOF) && this.AcceptRange(
                '0',
                '9'); ++i)
            {
                numberText.Append(this.Previous);
            }

            var str = numberText.ToString();

            if (str.Length == 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Expected numeral, not {0}.", this.DescriptionOfCurrent));
            }

            int value;
            if (!int.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out value))
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Could not read `{0}' as a numeric.", str));
            }

            if (value < minimumValue)
            {
                if (lenient)
                {
                    value = minimumValue;
                }
                else
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Expected month, not {0}.", value));
                }
            }

            if (value > maximumValue)
            {
                if (lenient)
                {
                    value = maximumValue;
                }
                else
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Expected month, not {0}.", value));
                }
            }

            return value;
        }

        /// <summary>Reads a fractional component.</summary>
        /// <param name="requestedLength">Required number of digits. At least the lenght of the separator when <c>followedBySeparatorOrEOF</c> is true.</param>
        /// <param name="followedBySeparatorOrEOF">Whether the fraction is followed by a separator or not.</param>
        /// <param name="lenient">Whether to perform lenient parsing.</param>
        /// <returns>The fraction value.</returns>
        public int ReadFraction(int requestedLength, bool followedBySeparatorOrEOF, bool lenient)
        {
            var numberText = new StringBuilder();
            for (var i = 0; !this.AtEnd && i < 9 && (i < requestedLength || followedBySeparatorOrEOF) && this.AcceptRange(
                '0',
                '9'); ++i)
            {
                numberText.Append(this.Previous);
            }

            var str = numberText.ToString();
            if (str.Length == 0)
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Expected numeral, not {0}.", this.DescriptionOfCurrent));
            }

            long value;
            if (!long.TryParse(str, NumberStyles.Number, CultureInfo.InvariantCulture, out value) || value < 0L || value > 999999999L)
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, "Could not read `{0}' as a valid numeric.", str));
            }

            return (int)Math.Round(Math.Pow(10d, 3 - str.Length) * value, MidpointRounding.AwayFromZero);
        }

        /// <summary>Reads a numeric or named month.</summary>
        /// <param name="requestedLength">Required number of digits. At least the length of a following separator if <c>followedBySeparatorOrEOF</c> is true.</param>
        /// <param name="followedBySeparatorOfEOF">Whether the month is followed by a separator or not.</param>
        /// <param name="lenient">Whether to perform lenient parsing or not.</param>
        /// <returns>The month.</returns>
        public int ReadMonth(int requestedLength, bool followedBySeparatorOfEOF, bool lenient)
        {
            if (this.AtEnd)
            {
                throw new ArgumentException("Expected month, not EOF");
            }

            if (this.Current >= '0' && this.Current <= '9')
            {
                return this.ReadNumeric(requestedLength, followedBySeparatorOfEOF, 2, 1, 12, lenient);
            }

            if (char.ToUpperInvariant(this.Current) == 'J' || char.ToUpperInvariant(this.Current) == 'F' || char.ToUpperInvariant(this.Current) == 'M' || char.ToUpperInvariant(this.Current) == 'A' || char.ToUpperInvariant(this.Current) == 'S' || char.ToUpperInvariant(this.Current) == 'O' || char.ToUpperInvariant(this.Current) == 'N' || char.ToUpperInvariant(this.Current) == 'D')
            {
                return this.ReadNamedMonth();
            }

            throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Expected month, not {0}.", this.DescriptionOfCurrent));
        }

        /// <summary>Reads a named month.</summary>
        /// <returns>The month (index starts at 1).</returns>
        public int ReadNamedMonth()
        {
            var monthText = new StringBuilder();
            for (var i = 0; !this.AtEnd && i < 9 && (this.AcceptRange('a', 'z') || this.AcceptRange('A', 'Z')); ++i)
            {
                monthText.Append(this.Previous);
            }

            var str = monthText.ToString();

            Month month;
            if (Month.TryParseAnyUniquelyIdentifyingPrefix(str, out month))
            {
                return month.Ordinal;
            }

            throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Expected month, not `{0}'.", str));
        }

        /// <summary>Reads a meridiem specifier.</summary>
        /// <param name="lenient">Whether to perform lenient parsing or not.</param>
        /// <returns>Either <c>DateTimeLexer.AM</c> or <c>DateTimeLexer.PM</c>.</returns>
        public int ReadMeridiemSpecifier(bool lenient)
        {
            if (this.Accept("AM", StringComparison.OrdinalIgnoreCase) || this.Accept("A", StringComparison.OrdinalIgnoreCase))
            {
                return AM;
            }

            if (this.Accept("PM", StringComparison.OrdinalIgnoreCase) || this.Accept("P", StringComparison.OrdinalIgnoreCase))
            {
                return PM;
            }

            throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Expected meridiem specifier, not {0}.", this.DescriptionOfCurrent));
        }

        /// <summary>
        /// Moves forward past any decoration characters.
        /// </summary>
        public void ClearDecoration()
        {
            while (!this.AtEnd && this.CurrentIsDecoration)
            {
                this.MoveForward(1);
            }
        }

        /// <summary>Reads a UTC offset.</summary>
        /// <param name="requestedLength">Required number of digits.</param>
        /// <param name="followedBySeparatorOrEOF">Whether the UTC offset is followed by a separator or not.</param>
        /// <param name="lenient">Whether to perform lenient parsing or not.</param>
        /// <returns>A UTC offset (where values such as <c>420</c> mean +07:00, and -420 means -07:00).</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes",
            Justification = "We don't care _what_ happens, we just of whether TryParse returns true or false.")]
        public int ReadUtcOffset(int requestedLength, bool followedBySeparatorOrEOF, bool lenient)
        {
            if (this.AcceptAny(new[] { 'Z', 'z' }))
            {
                return 0;
            }

            int sign;
            if (this.Accept('+'))
            {
                sign = 1;
            }
            else if (this.Accept('-'))
            {
                sign = -1;
            }
            else
            {
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Expected UTC offset, not {0}", this.DescriptionOfCurrent));
            }

            var hour = new StringBuilder();
            var minute = new StringBuilder();

            if (!this.AcceptRange('0', '9'))
            {
                throw new ArgumentException(string.Format(
                    CultureInfo.InvariantCulture, "Expected start of UTC offset hour, not {0}.", this.DescriptionOfCurrent));
            }

            hour.Append(this.Previous);
            if (this.AcceptRange('0', '9'))
            {
                hour.Append(this.Previous);
            }

            if (requestedLength > 2)
            {
                var seenColon = this.Accept(':');

                if (this.AcceptRange('0', '9'))
                {
                    minute.Append(this.Previous);
                    if (this.AcceptRange('0', '9'))
                    {
                        minute.Append(this.Previous);
                    }
                }
                else if (seenColon)
                {
                    throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Expected start of UTC offset minute after `:', not {0}.", this.DescriptionOfCurrent));
                }
            }

            int hourParsed;
            if (!int.TryParse(hour.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out hourParsed) || hourParsed < 0 || hourParsed > 23)
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, "Could not parse `{0}' as hour component of UTC offset.", hour));
            }

            int minuteParsed = 0;
            if (minute.Length > 0 && (!int.TryParse(minute.ToString(), NumberStyles.Number, CultureInfo.InvariantCulture, out minuteParsed) || minuteParsed < 0 || minuteParsed > 59))
            {
                throw new ArgumentException(
                    string.Format(CultureInfo.InvariantCulture, "Could not parse `{0}' as minute component of UTC offset.", minute));
            }

            return sign * (hourParsed * 60 + minuteParsed);
        }
    }
}
