/*
 * Declares one Task-returning callback that receives a WorkOrderUpdatedArgs payload.
 */
using System.Threading.Tasks;

namespace evlalin.SignalR.WorkOrderListener
{
	public interface IWorkOrderListenerHubClient
	{
		Task WorkOrderUpdated(WorkOrderUpdatedArgs args);
	}
}
