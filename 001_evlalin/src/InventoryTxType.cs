/*
 * Inventory transaction kinds, nine members valued 0 through 8 in order.
 */
namespace evlalin;

public enum InventoryTxType
{
    Receiving,
    ReturnFromCustomer,
    TransferIn,
    Sold,
    Consume,
    ReturnToVendor,
    TransferOut,
    InventoryAdjustment,
    InventoryCount
}
