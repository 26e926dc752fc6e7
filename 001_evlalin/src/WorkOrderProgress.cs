/*
 * Work order and task milestone events, fourteen members valued 0 through 13 by position.
 */
namespace evlalin;

public enum WorkOrderProgress
{
    NewOrder,
    OrderClosed,
    OrderBilled,
    OrderCanceled,
    NewTaskCreated,
    TechAssigned,
    TechDispatched,
    TechArrivedOnSite,
    TaskFinished,
    TaskCanceled,
    TaskETAChanged,
    NewRemark,
    EquipmentShipped,
    EquipmentArrived
}
