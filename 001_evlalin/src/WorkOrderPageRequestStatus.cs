/*
 * Work order page request states, Pending 0 through Errored 4.
 */
namespace evlalin;

public enum WorkOrderPageRequestStatus
{
    Pending,
    Sent,
    Acknowledged,
    Rescinded,
    Errored
}
