/*
 * Alert scope: AlertsForSelf 0 or AllAlerts 1, set explicitly.
 */
namespace evlalin;

public enum WorkOrderAlertSubscriptionType
{
    AlertsForSelf = 0,
    AllAlerts = 1
}
