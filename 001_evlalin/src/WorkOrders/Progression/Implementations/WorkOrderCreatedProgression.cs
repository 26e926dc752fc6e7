/*
 * Reports NewOrder when the work order is flagged New and no progress otherwise. RegisterAll adds
 * one instance to the shared registry.
 */
namespace evlalin.WorkOrders.Progression.Implementations
{
    class WorkOrderCreatedProgression : WorkOrderProgression
    {
        internal static void RegisterAll() => new WorkOrderCreatedProgression().Register();

        protected override WorkOrderProgress GetProgressImpl(WorkOrder workOrder)
        {
            return workOrder.New ? WorkOrderProgress.NewOrder : NoProgress;
        }
    }

}
