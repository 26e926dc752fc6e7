/*
 * Line progress states, Entered 0 through Driving 7, valued by declaration order.
 */
namespace evlalin;

public enum WorkOrderLineProgressStatus
{
    Entered,
    Assigned,
    Dispatched,
    Arrived,
    Completed,
    Waiting,
    TroubleShooting,
    Driving
}
