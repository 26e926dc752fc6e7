/*
 * Reports a set progress when any updated eWorkOrderLine in the work order's change group holds a
 * different value for a named property than its original. Registration adds one instance, which
 * maps TechnicianID changes to TechAssigned. The first differing change ends the scan.
 */
using System;
using System.Linq;
using System.Reflection;

namespace evlalin.WorkOrders.Progression.Implementations
{

    class WorkOrderLinePropertyChangeProgression : WorkOrderProgression
    {
        WorkOrderProgress ProgressResponse;
        string PropertyName;

        internal static void RegisterAll()
        {
            new WorkOrderLinePropertyChangeProgression(WorkOrderProgress.TechAssigned, nameof(eWorkOrderLine.TechnicianID)).Register();
        }

        private WorkOrderLinePropertyChangeProgression(WorkOrderProgress progress, string propertyName)
        {
            ProgressResponse = progress;
            PropertyName = propertyName ?? throw new ArgumentNullException(nameof(propertyName));
        }

        protected override WorkOrderProgress GetProgressImpl(WorkOrder workOrder)
        {
            // The foreach casts each filtered change to ChangeGroup.UpdateChange.
            foreach (ChangeGroup.UpdateChange change in
                workOrder.ChangeGroup.Changes
                .Where(c => c.Action == ChangeAction.Updated)
                .Where(c => c.Current.GetType() == typeof(eWorkOrderLine)))
            {
                // A property name that does not resolve throws InvalidOperationException. The base
                // class passes that exception to its exception handler.
                var prop = typeof(eWorkOrderLine).GetProperty(PropertyName);
                if (prop == null)
                {
                    throw new InvalidOperationException($"Class `{nameof(eWorkOrderLine)}' has no property named `{PropertyName}'.");
                }
                // Equals on the boxed values treats two nulls as equal. A TechnicianID going from
                // 0 to 7 differs, so TechAssigned is returned.
                if (!Equals(prop.GetValue(change.Original), prop.GetValue(change.Current)))
                {
                    return ProgressResponse;
                }
            }

            return NoProgress;
        }

    }

}
