/*
 * Offsets a base Date by a fixed number of days, as in "3 days after Easter" or "1 day before 25
 * December". Date.TryParse passes in the leading number and the next two tokens, and the remaining
 * tokens are parsed recursively as the base. Matches shifts a candidate back by the offset and
 * asks the base; instantiation shifts the base's DateTime forward by the offset.
 */
namespace System.Date
{
    public class RelativeDate : Date
    {
        public static Boolean TryParseRelativeDate(
            UInt32 offset,
            String day,
            String beforeAfter,
            String[] latter,
            out Date date)
        {
            date = null;

            // Either "day" or "days" is accepted whatever the count, so "1 days after Easter"
            // parses too.
            if (
                String.Compare(
                    day,
                    "day",
                    StringComparison.OrdinalIgnoreCase
                ) != 0
                &&
                String.Compare(
                    day,
                    "days",
                    StringComparison.OrdinalIgnoreCase
                ) != 0

            )
            {
                return false;
            }

            // The base needs at least one token.
            if (latter.Length == 0)
            {
                return false;
            }

            Int32 sign;
            if (
                String.Compare(
                    beforeAfter,
                    "before",
                    StringComparison.OrdinalIgnoreCase
                ) == 0
            )
            {
                // "before" negates the offset and "after" keeps it, so the stored Offset carries
                // the direction as its sign.
                sign = -1 * (int)offset;
            }
            else if (
                String.Compare(
                    beforeAfter,
                    "after",
                    StringComparison.OrdinalIgnoreCase
                ) == 0
            )
            {
                sign = +1 * (int)offset;
            }
            else
            {
                return false;
            }

            Date relativeTo;
            if (
                Date.TryParse(
                    String.Join(
                        " ",
                        latter
                    ),
                    out relativeTo
                )
            )
            {
                date = new RelativeDate(
                    relativeTo: relativeTo,
                    offset: sign
                );
                return true;
            }
            else
            {
                return false;
            }
        }

        public Date RelativeTo { get; private set; }

        public Int32 Offset { get; private set; }  // could be positive or it could be negative

        public RelativeDate(Date relativeTo, Int32 offset)
        {
            this.RelativeTo = relativeTo ?? throw new ArgumentNullException("relativeTo");
            this.Offset = offset;
        }

        /// <summary>
        /// Only the base is checked, so the instantiated day can fall in a neighbouring year, as
        /// with 3 days after 30 December.
        /// </summary>
        public override Boolean Exists(UInt32 year)
        {
            return RelativeTo.Exists(year);
        }

        public override Boolean Matches(DateTime dateTime)
        {
            // Example: with Offset 3, dateTime 7 April is tested against the base as 4 April.
            return
                RelativeTo.Matches(
                    dateTime.AddDays(
                        -Offset
                    )
                );
        }

        public override String ToString()
        {
            // Prints the form the parser reads, using the singular "day" only for a magnitude of
            // 1. An Offset of 0 prints the base alone.
            if (this.Offset > 0)
            {
                return String.Format(
                    "{0} day{1} after {2}",
                    this.Offset,
                    this.Offset > 1 ? "s" : "",
                    this.RelativeTo
                );
            }
            else if (this.Offset < 0)
            {
                return String.Format(
                    "{0} day{1} before {2}",
                    -this.Offset,
                    this.Offset < -1 ? "s" : "",
                    this.RelativeTo
                );
            }
            else
            {
                return this.RelativeTo.ToString();
            }
        }

        protected override DateTime InstantiateImpl(UInt32 year, DateTimeKind dateTimeKind)
        {
            // Instantiates the base with the kind the caller asked for.
            return
                RelativeTo.Instantiate(
                    year,
                    dateTimeKind
                )
                .AddDays(Offset);
        }
    }
}
