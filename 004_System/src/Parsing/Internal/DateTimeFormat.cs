/*
 * Turns a format string into a sequence of components, then uses those components to read a
 * date-time string into a dictionary of part values. TryParse builds the components from one
 * lexer, and the constructor records which components end before a separator or the end of the
 * format. TryRead runs every component in order over a second lexer built from the input.
 */
using System.Parsing.Internal;
using System.Collections.Generic;
using static System.Parsing.Internal.DateTimePart;

namespace System.Parsing.Internal
{
    class DateTimeFormat
    {
        private DateTimeFormatComponent[] Components;

        public static bool TryParse(string str, out DateTimeFormat format)
        {
            var comps = new List<DateTimeFormatComponent>();
            DateTimeFormatComponent comp;
            var lexer = new SimpleLexer(str);

            // Reading stops at the first null component. Success needs the whole format consumed
            // and at least one component, but format is assigned either way.
            while ((comp = DateTimeFormatComponent.Parse(lexer)) != null)
                comps.Add(comp);

            format = new DateTimeFormat(comps.ToArray());
            return lexer.AtEnd && comps.Count != 0;
        }

        private DateTimeFormat(DateTimeFormatComponent[] components)
        {
            this.Components = components;
            for (int i = 0; i < Components.Length; i++)
            {
                // True for the last component or for one directly followed by a Separator.
                Components[i].FollowedBySeparatorOrEOF = (i + 1 >= Components.Length
                    || Components[i + 1].DateTimePart == Separator);
            }
        }

        internal bool TryRead(string str, out Dictionary<DateTimePart, int> dateTimeParts, bool lenient)
        {
            var lexer = new DateTimeLexer(str);
            dateTimeParts = new Dictionary<DateTimePart, int>();

            try
            {
                // A part that appears twice keeps the later value, and any ArgumentException from
                // a component rejects the input.
                foreach (var component in Components)
                    dateTimeParts[component.DateTimePart] = component.ParsePart(lexer, lenient);
            }
            catch (ArgumentException)
            {
                return false;
            }
            // Leftover input is accepted only when it is whitespace.
            if (!lexer.AtEnd)
                return string.IsNullOrWhiteSpace(lexer.UnlexedText);
            return true;
        }
    }
}
