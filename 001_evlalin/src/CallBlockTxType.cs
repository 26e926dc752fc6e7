/*
 * Call block transaction kinds: load, redeem, adjust, and voiding a redeem.
 */
namespace evlalin;

public enum CallBlockTxType
{
    Load,
    Redeem,
    Adjust,
    VoidRedeem
}
