/*
 * Which kind of entity an auto-billing setting targets, valued 0 to 4.
 */
namespace evlalin;

public enum AutoBillingSettingTargetType
{
    MajorAccount,
    ChargeAccountNumber,
    AccountNumber,
    Customer,
    Store
}
