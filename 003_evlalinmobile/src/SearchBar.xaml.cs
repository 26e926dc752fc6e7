/*
 * Declares the fixed set of categories a search can be typed by.
 */
namespace evlalin.mobile
{
    public enum SearchType
    {
        Tech,
        Team,
        WorkOrderID,
        AccountNumber,
        Customer,
        Other, 
    }
}
