/*
 * Payload naming the work order and cause of a triggered alert.
 */
namespace evlalin.SignalR.Alerts;

public class AlertTriggeredArgs
{
    public int WorkOrderID { get; set; }

    public string TriggerCause { get; set; }
}
