/*
 * Dispatch event payload: work order, cause, optional change time, and acknowledge flag.
 */
using System;

namespace evlalin.SignalR.Dispatch;

public class DispatchTriggeredArgs
{
    public int WorkOrderID { get; set; }

    public string TriggerCause { get; set; }

    public DateTime? TimeOfChange { get; set; }

    public bool IsAcknowledge { get; set; }
}
