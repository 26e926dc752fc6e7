/*
 * Declares a Task-returning TableUpdated callback that carries a ServicePointUpdatedArgs payload.
 */
using System.Threading.Tasks;

namespace evlalin.SignalR.ServicePointListener
{
	public interface IServicePointListenerHubClient
	{
		Task TableUpdated(ServicePointUpdatedArgs args);
	}
}
