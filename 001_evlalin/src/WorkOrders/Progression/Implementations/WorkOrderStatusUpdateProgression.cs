/*
 * Three instances map the Billed, Canceled and Closed statuses to their progress values. Each
 * fires only when the work order now has that status and the header's update record shows a
 * different original status, so saving an already-closed order again reports nothing.
 */
using System.Linq;

namespace evlalin.WorkOrders.Progression.Implementations
{
	internal class WorkOrderStatusUpdateProgression : WorkOrderProgression
	{
		internal static void RegisterAll()
		{
			new WorkOrderStatusUpdateProgression(WorkOrderProgress.OrderBilled, WorkOrderStatus.Billed).Register();
			new WorkOrderStatusUpdateProgression(WorkOrderProgress.OrderCanceled, WorkOrderStatus.Canceled).Register();
			new WorkOrderStatusUpdateProgression(WorkOrderProgress.OrderClosed, WorkOrderStatus.Closed).Register();
		}

		private WorkOrderProgress ProgressResponse;
		private WorkOrderStatus Status;
		
		private WorkOrderStatusUpdateProgression(WorkOrderProgress progress, WorkOrderStatus status)
		{
			this.ProgressResponse = progress;
			this.Status = status;
		}
		
		protected override WorkOrderProgress GetProgressImpl(WorkOrder workOrder)
		{
			if(workOrder.WorkOrderStatus == Status)
			{
				// The header is found by reference equality; if the header was not updated in this
				// group, no progress is reported even when the status matches.
				var stateChangedRecord = workOrder.ChangeGroup.Changes.FirstOrDefault(c => c.Action == ChangeAction.Updated && c.Current == workOrder.Header) as ChangeGroup.UpdateChange;
				if(stateChangedRecord != null)
				{
					var originalStart = ((eWorkOrder)stateChangedRecord.Original)?.Status;
					if(originalStart != Status.ToString())
						return this.ProgressResponse;
				}
			}
			return (WorkOrderProgress)(-1);
		}
	}
}
