/*
 * Declares one Task-returning callback that receives an AlertTriggeredArgs payload.
 */
using System.Threading.Tasks;

namespace evlalin.SignalR.Alerts
{
	public interface IAlertHubClient
	{
		Task AlertTriggered(AlertTriggeredArgs args);
	}
}
