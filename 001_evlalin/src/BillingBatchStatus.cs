/*
 * Billing batch state, Open (0) or Closed (1); an unset value reads as Open.
 */
namespace evlalin;

public enum BillingBatchStatus
{
    Open,
    Closed
}
