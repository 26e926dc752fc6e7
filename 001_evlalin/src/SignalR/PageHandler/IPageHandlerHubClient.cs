/*
 * Declares one Task-returning callback that receives a PageRequestedArgs payload.
 */
using System.Threading.Tasks;

namespace evlalin.SignalR.PageHandler
{
	public interface IPageHandlerHubClient
	{
		Task PageRequested(PageRequestedArgs args);
	}
}
