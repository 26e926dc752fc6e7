/*
 * Store item state: Active 0, Inactive 1, EOL 2.
 */
namespace evlalin;

public enum StoreItemStatus
{
    Active,
    Inactive,
    EOL
}
