/*
 * Keys for per-branch text blocks, with the terms keys in English and French variants.
 */
namespace evlalin;

public enum BranchSpecificTextName
{
    ContractPaymentInformation,
    ContractStandardTMRates,
    ContractOutOfScopeOfContract,
    TermAndConditions_EN,
    TermAndConditions_FR,
    FurtherTermAndConditions_EN,
    FurtherTermAndConditions_FR
}
