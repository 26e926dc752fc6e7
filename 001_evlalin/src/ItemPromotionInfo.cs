/*
 * Carries one item's ID, name, part number and its original and promotional unit costs.
 */
namespace evlalin
{
	public class ItemPromotionInfo
	{
		public int ItemID { get; set; }
		public string ItemName { get; set; }
		public string PartNumber { get; set; }
		public string OriginalUnitCost { get; set; }
		public string PromotionUnitCost { get; set; }
	}
}
