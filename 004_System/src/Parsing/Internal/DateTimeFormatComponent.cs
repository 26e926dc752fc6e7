namespace System.Parsing.Internal
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;

    /// <summary>
    ///   Encapsulates behavior for parsing DateTime objects from strings based upon templates that mimic
    ///   .NET DateTime format strings.
    /// </summary>
    [SuppressMessage("Microsoft.StyleCop.CSharp.NamingRules", "SA1313:ParameterNamesMustBeginWithLowerCaseLetter", Justification = "DateTime hungarian notation.")]
    internal class DateTimeFormatComponent
    {
        /// <summary>
        ///   Gets the DateTime Part.
        /// </summary>
        /// <value>The component's date time part.</value>
        public DateTimePart DateTimePart { get; private set; }

        /// <summary>
        ///   Gets or sets the separator.
        /// </summary>
        public string SpecificText { get; set; }

        /// <summary>
        ///   Gets or sets the Requested Length.
        ///   If this value is greater than the number of digits actually present, the parser eats additional 
        ///   decorations (e.g. AM/PM, -/0, :/0, etc).
        /// </summary>
        public int RequestedLength;

        /// <summary>
        ///   Gets or sets a value indicating whether this template component is followed by a separator or EOF 
        ///   (end of format string). This property is used to figure out whether requested lengths should 
        ///   be strictly obeyed (e.g. yyyyMMdd => exactly 4 digit year, 2 digit month, 2 digit day) or whether 
        ///   they are `min' lengths (e.g. yyyy/M/d => at least 4 digits should be present). We often parse 
        ///   digits as a sequence, but template lengths for single-digit fields are the same. This bool is 
        ///   used to make the discrimination between a min-length-followed-by-separator-or-EOF and a 
        ///   type-system-required-two-digit-length-followed-by-other-stuff.
        /// </summary>
        public bool FollowedBySeparatorOrEOF { get; set; }

        /// <summary>
        ///   Generates a new DateTimeFormatComponen of the specified type and requested length.
        /// </summary>
        /// <param name="dateTimePart">Component type.</param>
        /// <param name="requestedLength">Requested component length.</param>
        /// <param name="specificText">The alternative name.</param>
        protected DateTimeFormatComponent(DateTimePart dateTimePart, int requestedLength, string specificText = null)
        {
            this.DateTimePart = dateTimePart;
            this.RequestedLength = requestedLength;
            this.SpecificText = specificText;
        }

        /// <summary>
        ///   Parse a string buffer to detect the next date-time token.
        /// </summary>
        /// <param name="lexer">Input Stream.</param>
        /// <returns>Generated date time format component.</returns>
        public static DateTimeFormatComponent Parse(SimpleLexer lexer)
        {
            if (lexer.AtEnd)
            {
                return null;
            }

            return CharToDateTimePart(lexer.Current) == DateTimePart.None ? ParseAsSeparator(lexer) : ParseAsNormalComponent(lexer);
        }

        /// <summary>
        ///   Parses as separator.
        /// </summary>
        /// <param name="lexer">The lexer.</param>
        /// <returns>DateTimeFormatComponent.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "DateTime", Justification = "Yes, want to match acronyms")]
        private static DateTimeFormatComponent ParseAsSeparator(SimpleLexer lexer)
        {
            var acceptingCharacters = true;
            var charactersParsed = 0;

            var separatorText = new StringBuilder();
            do
            {
                if (lexer.Accept('\\') || CharToDateTimePart(lexer.Current) == DateTimePart.None)
                {
                    if (!lexer.AtEnd)
                    {
                        separatorText.Append(lexer.Current);
                        lexer.MoveForward(1);
                        charactersParsed++;
                    }
                }
                else
                {
                    acceptingCharacters = false;
                }
            }
            while (acceptingCharacters && !lexer.AtEnd);

            return new DateTimeFormatComponent(DateTimePart.Separator, charactersParsed, separatorText.ToString());
        }

        /// <summary>
        ///   Parses as normal component.
        /// </summary>
        private static DateTimeFormatComponent ParseAsNormalComponent(SimpleLexer lexer)
        {
            var requestedComponentLength = 0;

            var characterToMatch = lexer.Current;
            while (lexer.Accept(characterToMatch))
            {
                ++requestedComponentLength;
            }

            return new DateTimeFormatComponent(CharToDateTimePart(characterToMatch), requestedComponentLength);
        }

        /// <summary>
        /// Converts the character to date time part.
        /// </summary>
        /// <param name="character">The character to convert.</param>
        /// <returns>DateTimePart.</returns>
        [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "",
            Justification = "All acceptable character assignments are equal across VB.NET and C#.")]
        private static DateTimePart CharToDateTimePart(char character)
        {
            switch (character)
            {
                case 'y':
                    return DateTimePart.Year;
                case 'M':
                    return DateTimePart.Month;
                case 'd':
                    return DateTimePart.Day;
                case 'H':
                case 'h':
                    return DateTimePart.Hour;
                case 'm':
                    return DateTimePart.Minute;
                case 's':
                    return DateTimePart.Second;
                case 't':
                    return DateTimePart.MeridianSpecifier;
                case 'f':
                    return DateTimePart.Fraction;
                case 'z':
                    return DateTimePart.UtcOffset;
                default:
                    return DateTimePart.None;
            }
        }

        /// <summary>
        /// Converts the date time part to character.
        /// </summary>
        /// <param name="dateTimePart">The date time part to convert.</param>
        /// <returns>Character.</returns>
        private static char DateTimePartToChar(DateTimePart dateTimePart)
        {
            switch (dateTimePart)
            {
                case DateTimePart.Year:
                    return 'y';
                case DateTimePart.Month:
                    return 'M';
                case DateTimePart.Day:
                    return 'd';
                case DateTimePart.Hour:
                    return 'H';
                case DateTimePart.Minute:
                    return 'm';
                case DateTimePart.Second:
                    return 's';
                case DateTimePart.MeridianSpecifier:
                    return 't';
                case DateTimePart.Fraction:
                    return 'f';
                case DateTimePart.UtcOffset:
                    return 'z';
                default:
                    return '\0';
            }
        }

        /// <summary>
        ///   Parses a single part of the date-time out of a date-time input.
        /// </summary>
        /// <param name="lexer">DateTime input being lexed.</param>
        /// <param name="lenient">Whether to apply lenient parsing or not.</param>
        /// <returns>The value that was parsed.</returns>
        public int ParsePart(DateTimeLexer lexer, bool lenient)
        {
            switch (this.DateTimePart)
            {
                case DateTimePart.Year:
                    return lexer.ReadYear(this.RequestedLength, this.FollowedBySeparatorOrEOF, lenient);
                case DateTimePart.Month:
                    return lexer.ReadMonth(this.RequestedLength, this.FollowedBySeparatorOrEOF, lenient);
                case DateTimePart.Day:
                    return lexer.ReadNumeric(this.RequestedLength, this.FollowedBySeparatorOrEOF, 2, 1, 31, lenient);
                case DateTimePart.Hour:
                    return lexer.ReadNumeric(this.RequestedLength, this.FollowedBySeparatorOrEOF, 2, 0, 23, lenient);
                case DateTimePart.Minute:
                    return lexer.ReadNumeric(this.RequestedLength, this.FollowedBySeparatorOrEOF, 2, 0, 59, lenient);
                case DateTimePart.Second:
                    return lexer.ReadNumeric(this.RequestedLength, this.FollowedBySeparatorOrEOF, 2, 0, 60, lenient);
                case DateTimePart.Fraction:
                    return lexer.ReadFraction(this.RequestedLength, this.FollowedBySeparatorOrEOF, lenient);
                case DateTimePart.MeridianSpecifier:
                    return lexer.ReadMeridiemSpecifier(lenient);
                case DateTimePart.Separator:
                    if (string.IsNullOrEmpty(this.SpecificText) || !lexer.Accept(this.SpecificText, StringComparison.Ordinal))
                    {
                        lexer.ClearDecoration();
                    }

                    return 0;
                case DateTimePart.UtcOffset:
                    return lexer.ReadUtcOffset(this.RequestedLength, this.FollowedBySeparatorOrEOF, lenient);
                default:
                    throw new Exception("bad date time part: " + this.DateTimePart);
            }
        }
    }
}
