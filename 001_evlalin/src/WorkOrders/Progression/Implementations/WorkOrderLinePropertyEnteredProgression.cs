/*
 * Reports a set progress when a named line property is first given a value. On an added line, any
 * non-null value counts. On an updated line, the original must be null and the current must not
 * be. Registration maps DispatchTime to TechDispatched and ArrivalTime to TechArrivedOnSite, so
 * each instance returns on the first qualifying change.
 */
using System;
using System.Linq;

namespace evlalin.WorkOrders.Progression.Implementations
{

    public class WorkOrderLinePropertyEnteredProgression : WorkOrderProgression
    {
        WorkOrderProgress ProgressResponse;
        string PropertyName;

        internal static void RegisterAll()
        {
            new WorkOrderLinePropertyEnteredProgression(WorkOrderProgress.TechDispatched, nameof(eWorkOrderLine.DispatchTime)).Register();
            new WorkOrderLinePropertyEnteredProgression(WorkOrderProgress.TechArrivedOnSite, nameof(eWorkOrderLine.ArrivalTime)).Register();
        }

        private WorkOrderLinePropertyEnteredProgression(WorkOrderProgress progress, string propertyName)
        {
            ProgressResponse = progress;
            PropertyName = propertyName;
        }

        protected override WorkOrderProgress GetProgressImpl(WorkOrder workOrder)
        {
            foreach (var change in
                workOrder.ChangeGroup.Changes
                .Where(c => c.Action == ChangeAction.Updated || c.Action == ChangeAction.Added)
                .Where(c => c.Current.GetType() == typeof(eWorkOrderLine)))
            {
                if (change is ChangeGroup.AddChange addChange)
                {
                    //Handle Added Line
                    var property = typeof(eWorkOrderLine).GetProperty(PropertyName);
                    // A property name that does not resolve is skipped silently here and never
                    // throws.
                    if (property != null)
                    {
                        var newTime = property.GetValue(addChange.Current);
                        // A null nullable DateTime boxes to null, so this tests only for presence.
                        // A DateTime.MinValue time counts as entered here, even though
                        // WorkOrderLine's Has checks treat it as absent.
                        if (newTime != null)
                        {
                            return ProgressResponse;
                        }
                    }
                }
                else if (change is ChangeGroup.UpdateChange updateChange)
                {
                    var line = typeof(eWorkOrderLine).GetProperty(PropertyName);
                    if (line != null)
                    {
                        var originalTime = line.GetValue(updateChange.Original);
                        var newTime = line.GetValue(updateChange.Current);
                        // Moving from one time to another does not count; only the first entry of
                        // a value does.
                        if (newTime != null && originalTime == null)
                        {
                            return ProgressResponse;
                        }
                    }
                }
            }
            return NoProgress;
        }
    }
}
