/*
 * Sunday is 1, Saturday 7, Holiday 8; System.DayOfWeek values for the days are one lower.
 */
namespace evlalin;

public enum CoverageDay
{
    Sunday = 1,
    Monday,
    Tuesday,
    Wednesday,
    Thursday,
    Friday,
    Saturday,
    Holiday
}
