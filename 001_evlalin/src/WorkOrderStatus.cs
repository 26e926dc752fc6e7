/*
 * Six work order statuses with explicit numbers; an uninitialised value reads Pending.
 */
namespace evlalin
{
	public enum WorkOrderStatus
	{
		Pending = 0,
		Open = 1,
		Closed = 2,
		Billed = 3,
		Canceled = 4,
		Assigned = 5
	}
}
