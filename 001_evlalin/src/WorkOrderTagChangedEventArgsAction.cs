/*
 * Kinds of tag change: added, removed or changed; zero means Added.
 */
namespace evlalin
{
	public enum WorkOrderTagChangedEventArgsAction
	{
		Added = 0,
		Removed = 1,
		Changed = 2
	}
}
