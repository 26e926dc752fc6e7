/*
 * Internal labels for each component a date-time text can contain, from year through fraction to
 * UTC offset, plus None and Separator.
 */
namespace System.Parsing.Internal
{
    //
    // DateTimePart
    //
    internal enum DateTimePart
    {
        None,
        Year,
        Month,
        Day,
        Hour,
        Minute,
        Second,
        MeridianSpecifier,
        Separator,
        Fraction,
        UtcOffset
    }
}
