/*
 * Three conversion choices: none, local time to UTC, or given time to UTC.
 */
namespace System.Parsing
{
    public enum DateTimeConversionMode
    {
        None,
        LocalToUtc,
        GivenToUtc
    }
}
