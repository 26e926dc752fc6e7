/*
 * Work order categories with explicit numbers 0 to 10 that stay fixed if members are reordered; an
 * uninitialised value is Uncategorized.
 */
namespace evlalin
{
	public enum WorkOrderType
	{
		Uncategorized = 0,
		CashAndCharge = 1,
		CashAndChargeFirstLineMaintenence = 2,
		DeInstallation = 3,
		FirstLineMaintenence = 4,
		Installation = 5,
		Maintenence = 6,
		Predictive = 7,
		PreventativeMaintenence = 8,
		Retrofit = 9,
		MagCardPurchase = 10
	}
}
