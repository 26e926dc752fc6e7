/*
 * Item lifecycle state; the unset value 0 reads as Active.
 */
namespace evlalin;

public enum ItemStatus
{
    Active,
    Discontinued,
    Suspended,
    Deleted
}
