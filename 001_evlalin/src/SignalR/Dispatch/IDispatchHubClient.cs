/*
 * Declares one Task-returning callback that receives a DispatchTriggeredArgs payload.
 */
using System.Threading.Tasks;

namespace evlalin.SignalR.Dispatch
{
	public interface IDispatchHubClient
	{
		Task DispatchTriggered(DispatchTriggeredArgs args);
	}
}
