/*
 * Fixed list of seven remark element labels in set order.
 */
namespace evlalin.mobile
{
	public static class RemarkElement
	{
		public static string[] Items = { "Tech", "Customer Name", "Arrival Time", "Complete Time", "Travel Time", "SR Number", "Activity Number" };
	}
}
