/*
 * How often a contract bills; None (0) is the unset value.
 */
namespace evlalin;

public enum ContractBillingSchedule
{
    None,
    Annually,
    SemiAnnually,
    Quarterly,
    Monthly
}
