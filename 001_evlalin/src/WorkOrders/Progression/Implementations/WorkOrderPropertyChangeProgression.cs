/*
 * Watches one eWorkOrder property, registered here only for Eta, and reports TaskETAChanged when
 * an update changes its value.
 */
using System;
using System.Reflection;
using System.Linq;

namespace evlalin.WorkOrders.Progression.Implementations
{
	public class WorkOrderPropertyChangeProgression : WorkOrderProgression
	{
		internal static void RegisterAll()
		{
			new WorkOrderPropertyChangeProgression(WorkOrderProgress.TaskETAChanged, nameof(eWorkOrder.Eta)).Register();
		}

		private readonly WorkOrderProgress ProgressResponse;
		private readonly string PropertyName;
		
		private WorkOrderPropertyChangeProgression(WorkOrderProgress progress, string propertyName)
		{
			this.ProgressResponse = progress;
			this.PropertyName = propertyName;
		}
		
		protected override WorkOrderProgress GetProgressImpl(WorkOrder workOrder)
		{
			// GetType equality skips updates whose Current is a subclass of eWorkOrder, not only
			// updates of other types.
			foreach (var updateChange in workOrder.ChangeGroup.Changes.Where(c => c.Action == ChangeAction.Updated && c.Current.GetType() == typeof(eWorkOrder)))
			{
				var change = updateChange as ChangeGroup.UpdateChange;
				if (change == null)
					continue;
				// Because the property is looked up by name here, a missing property throws only
				// once an eWorkOrder update is present, not at registration.
				var property = typeof(eWorkOrder).GetProperty(PropertyName);
				if (property == null)
					throw new InvalidOperationException(string.Format("Class `{0}' has no property named `{1}'.", typeof(eWorkOrder).Name, PropertyName));
				// Values are compared with object.Equals, so two null Eta values count as
				// unchanged; the first update with differing values returns.
				if (object.Equals(property.GetValue(change.Original), property.GetValue(change.Current)) == false)
					return this.ProgressResponse;
			}
			return (WorkOrderProgress)(-1);
		}
	}
}
