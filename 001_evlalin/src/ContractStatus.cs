/*
 * Contract lifecycle states; the unset value 0 reads as Quote.
 */
namespace evlalin;

public enum ContractStatus
{
    Quote,
    Active,
    Canceled,
    Void
}
