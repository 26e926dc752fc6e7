/*
 * Categories a work order tag can fall under, with explicit numbers 0 to 14 that stay fixed if
 * members are reordered; an uninitialised value is Default.
 */
namespace evlalin
{
	public enum WorkOrderTagNamespace
	{
		Default = 0,
		VisualFlag = 1,
		InjectionSource = 2,
		UpdateTracked = 3,
		CloseRequirement = 4,
		Alert = 5,
		Sybeno = 6,
		Ralsarex = 7,
		Netsuite = 8,
		FreshService = 9,
		ServiceNow = 10,
		CustomerPortal = 11,
		Infinity = 12,
		EmailSurvey = 13,
		UnassignedWoNotificaiton = 14
	}
}
