/*
 * Contract line coverage basis: Warranty is 0, OnContract 1.
 */
namespace evlalin;

public enum ContractLineType
{
    Warranty,
    OnContract,
}
