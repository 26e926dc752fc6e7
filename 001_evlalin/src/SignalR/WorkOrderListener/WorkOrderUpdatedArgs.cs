/*
 * Carries a changed work order's id and an optional time of change.
 */
using System;

namespace evlalin.SignalR.WorkOrderListener
{
    public class WorkOrderUpdatedArgs
    {
        public int WorkOrderId { get; set; }
        public DateTime? TimeOfChange { get; set; }
    }
}
