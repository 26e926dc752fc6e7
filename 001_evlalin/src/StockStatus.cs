/*
 * Stock state; the unset value 0 reads as Active.
 */
namespace evlalin;

public enum StockStatus
{
    Active,
    Suspended,
    Deleted
}
