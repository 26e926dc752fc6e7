/*
 * PerItem (0) or PerSection (1) pricing for a contract section.
 */
namespace evlalin;

public enum ContractSectionPricingType
{
    PerItem,
    PerSection
}
