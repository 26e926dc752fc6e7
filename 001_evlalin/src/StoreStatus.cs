/*
 * Store state: Active 0, Closed 1, Deleted 2.
 */
namespace evlalin;

public enum StoreStatus
{
    Active,
    Closed,
    Deleted
}
