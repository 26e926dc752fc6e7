/*
 * Two queue visibility modes; Global is zero, so an unset value reads Global.
 */
namespace evlalin
{
	public enum WorkOrderQueueVisibility
	{
		Global = 0,
		UserListOnly = 1
	}
}
