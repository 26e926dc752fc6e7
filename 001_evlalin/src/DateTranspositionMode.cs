/*
 * Date periods; each Last variant equals its base plus 5, e.g. LastMonth 8 = Month 3 + 5.
 */
namespace evlalin;

public enum DateTranspositionMode
{
    Year,
    FiscalYear,
    Quarter,
    Month,
    Week,
    LastYear,
    LastFiscalYear,
    LastQuarter,
    LastMonth,
    LastWeek
}
