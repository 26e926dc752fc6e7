/*
 * Kinds of billable lines: travel, return travel, labor, parts, expense, misc.
 */
namespace evlalin;

public enum BillingItemType
{
    Travel,
    ReturnTravel,
    Labor,
    Parts,
    Expense,
    Misc
}
