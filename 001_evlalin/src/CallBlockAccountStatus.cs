/*
 * Call block account state; zero, the unset value, is Active.
 */
namespace evlalin;

public enum CallBlockAccountStatus
{
    Active,
    Inactive
}
