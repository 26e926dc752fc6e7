/*
 * Reports NewTaskCreated when the change group holds an added eWorkOrderLine. Only the first added
 * line change is examined, and the pattern checks confirm that it is an AddChange carrying a line.
 */
using System;
using System.Linq;

namespace evlalin.WorkOrders.Progression.Implementations
{

    class WorkOrderNewLineProgression : WorkOrderProgression
    {
        internal static void RegisterAll() => new WorkOrderNewLineProgression().Register();

        protected override WorkOrderProgress GetProgressImpl(WorkOrder workOrder)
        {
            var newLine = workOrder.ChangeGroup.Changes
               .Where(c => c.Action == ChangeAction.Added)
               .Where(c => c.Current.GetType() == typeof(eWorkOrderLine));

            if (newLine.FirstOrDefault() is ChangeGroup.AddChange addChange
                && addChange.Current is eWorkOrderLine line)
            {
                return WorkOrderProgress.NewTaskCreated;
            }

            return NoProgress;
        }
    }

}
