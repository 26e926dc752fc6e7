/*
 * Declares a Task-returning TableUpdated callback that carries a TableUpdatedArgs payload.
 */
using System.Threading.Tasks;

namespace evlalin.SignalR.UpdateListener
{
	public interface IUpdateListenerHubClient
	{
		Task TableUpdated(TableUpdatedArgs args);
	}
}
