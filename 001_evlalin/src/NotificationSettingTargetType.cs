/*
 * Which id a notification setting targets: work order, store, or customer.
 */
namespace evlalin;

public enum NotificationSettingTargetType
{
    WorkOrderID,
    StoreID,
    CustomerID
}
