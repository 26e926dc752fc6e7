/*
 * Item tax treatment; Default (0) sits beside explicit Taxable and NonTaxable.
 */
namespace evlalin;

public enum ItemTaxCodeType
{
    Default,
    Taxable,
    NonTaxable
}
