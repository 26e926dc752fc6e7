/*
 * Four shipment stages numbered 0 to 3; an uninitialised value reads Pending.
 */
namespace evlalin
{
	public enum WorkOrderShipmentStatus
	{
		Pending = 0,
		InTransit = 1,
		Delivered = 2,
		PickedUp = 3
	}
}
