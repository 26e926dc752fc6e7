/*
 * Reports NewRemark when the work order's change group holds an added eWorkOrderRemark whose
 * RemarkType parses to something other than Internal, and -1 otherwise. A remark whose type fails
 * to parse is not counted either.
 */
using System.Linq;

namespace evlalin.WorkOrders.Progression.Implementations
{
	public class WorkOrderNewRemarkProgression : WorkOrderProgression
	{
		internal static void RegisterAll()
		{
			new WorkOrderNewRemarkProgression().Register();
		}

		protected override WorkOrderProgress GetProgressImpl(WorkOrder workOrder)
		{
			var changeGroup = workOrder.ChangeGroup;
			var addChange = changeGroup.Changes.FirstOrDefault(c =>
			{
				if (c.Action != ChangeAction.Added)
					return false;
				var x = c.Current as eWorkOrderRemark;
				WorkOrderRemarkType remarkType;
				return x != null &&
					WorkOrderRemarkType.TryParse(x.RemarkType, out remarkType) &&
					remarkType != WorkOrderRemarkType.Internal;
			}) as ChangeGroup.AddChange;
			return addChange != null ? WorkOrderProgress.NewRemark : (WorkOrderProgress)(-1);
		}
	}
}
