/*
 * Reports a set progress when an updated line's Status string changes to the name of
 * WorkOrderLineStatus.Closed. Registration creates two instances, each pairing a progress value
 * with Closed, and each reports its own value independently.
 */
using System;
using System.Linq;

namespace evlalin.WorkOrders.Progression.Implementations
{

    class WorkOrderLineStatusUpdatedProgression : WorkOrderProgression
    {
        WorkOrderProgress ProgressResponse;
        WorkOrderLineStatus Status;

        internal static void RegisterAll()
        {
            new WorkOrderLineStatusUpdatedProgression(WorkOrderProgress.TaskFinished, WorkOrderLineStatus.Closed).Register();
            new WorkOrderLineStatusUpdatedProgression(WorkOrderProgress.TaskCanceled, WorkOrderLineStatus.Closed).Register();
        }

        private WorkOrderLineStatusUpdatedProgression(WorkOrderProgress progress, WorkOrderLineStatus status)
        {
            ProgressResponse = progress;
            Status = status;
        }

        protected override WorkOrderProgress GetProgressImpl(WorkOrder workOrder)
        {
            foreach (var change in
                workOrder.ChangeGroup.Changes
                .Where(c => c.Action == ChangeAction.Updated)
                .Where(c => c.Current.GetType() == typeof(eWorkOrderLine))
                .Select(c => c as ChangeGroup.UpdateChange))
            {
                // Status is stored as a string, so it is compared with the enum's name. A change
                // from Open to Closed matches, while Closed to Closed does not. The
                // null-conditional reads treat a missing line as a null status.
                var origLine = (eWorkOrderLine)change.Original;
                var newLine = (eWorkOrderLine)change.Current;
                if (origLine?.Status != newLine?.Status
                    && newLine?.Status == WorkOrderLineStatus.Closed.ToString())
                {
                    return ProgressResponse;
                }
            }
            return NoProgress;
        }

    }

}
