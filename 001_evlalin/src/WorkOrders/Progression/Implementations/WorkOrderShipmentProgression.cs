/*
 * Two instances turn shipment changes into progress: InTransit into EquipmentShipped and Delivered
 * into EquipmentArrived. The first qualifying eWorkOrderLineShipment change in the group decides
 * the result, and -1 means none qualified.
 */
using System.Linq;

namespace evlalin.WorkOrders.Progression.Implementations
{
	public class WorkOrderShipmentProgression : WorkOrderProgression
	{
		internal static void RegisterAll()
		{
			new WorkOrderShipmentProgression(WorkOrderShipmentStatus.InTransit, WorkOrderProgress.EquipmentShipped).Register();
			new WorkOrderShipmentProgression(WorkOrderShipmentStatus.Delivered, WorkOrderProgress.EquipmentArrived).Register();
		}

		private WorkOrderProgress ProgressResponse;
		private WorkOrderShipmentStatus ShipmentStatus;

		private WorkOrderShipmentProgression(WorkOrderShipmentStatus status, WorkOrderProgress progress)
		{
			this.ShipmentStatus = status;
			this.ProgressResponse = progress;
		}

		protected override WorkOrderProgress GetProgressImpl(WorkOrder workOrder)
		{
			// The type match is exact, so subclasses of eWorkOrderLineShipment are ignored.
			foreach (var linkChange in workOrder.ChangeGroup.Changes.Where(c =>
				(c.Action == ChangeAction.Updated || c.Action == ChangeAction.Added) && c.Current.GetType() == typeof(eWorkOrderLineShipment)))
			{
				{
					var change = linkChange as ChangeGroup.AddChange;
					if (change != null)
					{
						var linkCurrent = change.Current as eWorkOrderLineShipment;
						// An added shipment counts as soon as its status text equals the enum
						// member's name.
						if (linkCurrent.Status != this.ShipmentStatus.ToString())
							continue;

						return this.ProgressResponse;
					}
				}
				{
					var change = linkChange as ChangeGroup.UpdateChange;
					if (change != null)
					{
						var linkCurrent = change.Current as eWorkOrderLineShipment;
						var linkOriginal = change.Original as eWorkOrderLineShipment;

						// An update counts only on a transition into the status: Delivered to
						// Delivered returns nothing, while InTransit to Delivered triggers
						// EquipmentArrived.
						if (linkCurrent.Status == this.ShipmentStatus.ToString() && linkOriginal.Status != this.ShipmentStatus.ToString())
							return this.ProgressResponse;
					}
				}
			}
			return (WorkOrderProgress)(-1);
		}
	}
}
