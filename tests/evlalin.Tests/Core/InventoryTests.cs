/*
 * Tests InventoryManager against the shared server: average costing on receipt, consuming a work
 * order's stock at that cost, reversing the consumption, and moving serial numbers between
 * warehouses.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class InventoryTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public InventoryTests(ServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public async Task ReceiptsAverageTheCostAndAWorkOrderConsumesAtThatCost()
        {
            var access = await m_Server.LoginAsync();
            var inventory = new InventoryManager(access);
            // Item 2 is received into warehouse 1 twice: 10 units costing 100.00 in all, then 5
            // units costing 60.00.
            await inventory.UpdateInventory(1, InventoryTxType.Receiving, 2, null, 10, 100m, 0);
            await inventory.UpdateInventory(1, InventoryTxType.Receiving, 2, null, 5, 60m, 0);
            var stock = (await access.ReadWhere<eInventory>("StockItemID = 2 and WarehouseID = 1")).Single();
            // 160.00 / 15 = 10.667, kept as unit cost 10.67.
            Assert.Equal((15, 160m, 10.67m), (stock.TotalQty, stock.TotalCost, stock.UnitCost));

            await access.Insert(new eWorkOrderLineAction { WorkOrderID = 1001, LineNumber = 1, ActionNumber = 1, ActionType = WorkOrderActionType.Consume.ToString(),
                WarehouseID = 1, StockItemID = 2, Quantity = 3 });
            // Consume turns the work order's Consume actions into inventory transactions and links
            // each action to its transaction.
            Assert.Equal((true, "OK"), await inventory.Consume(1001));
            var action = (await access.ReadWhere<eWorkOrderLineAction>("WorkOrderID = 1001")).Single();
            var consumed = (await access.ReadWhere<eInventoryTx>("InventoryTxID = {0}", action.InventoryTxID)).Single();
            // 3 × 10.67 = 32.01 leaves the stock, and 15 − 3 = 12 units remain.
            Assert.Equal((-3, -32.01m, 12), (consumed.Qty, consumed.Cost, consumed.EndQty));

            await inventory.Consume(1001);
            // A second Consume adds nothing: two receipts and one consumption make three
            // transactions.
            Assert.Equal(3, (await access.ReadWhere<eInventoryTx>("StockItemID = 2")).Count);
            // Reversing the consumption restores quantity 15 and cost 160.00.
            await inventory.Reverse(action.InventoryTxID);
            stock = (await access.ReadWhere<eInventory>("StockItemID = 2 and WarehouseID = 1")).Single();
            Assert.Equal((15, 160m), (stock.TotalQty, stock.TotalCost));
        }

        [Fact]
        public async Task ASerialNumberFollowsItsTransfers()
        {
            var access = await m_Server.LoginAsync();
            var inventory = new InventoryManager(access);
            // Places SN-1 and SN-2 of stock item 1 in warehouse 2.
            await inventory.AddInventoryToWarehouse(2, 0, 1, "SN-1, SN-2");
            // A transfer takes two calls, out of warehouse 2 with −1 and into warehouse 1 with +1,
            // each naming the serial.
            await inventory.UpdateInventory(2, InventoryTxType.TransferOut, 1, "SN-1", -1, null, 0);
            await inventory.UpdateInventory(1, InventoryTxType.TransferIn, 1, "SN-1", 1, null, 0);

            var details = await access.ReadWhere<eInventoryDetail>("StockItemID = 1");
            Assert.Equal(new[] { ("SN-1", 1), ("SN-2", 2) }, details.OrderBy(d => d.SerialNumber).Select(d => (d.SerialNumber, d.WarehouseID)));
            // Only SN-2 is still counted in warehouse 2.
            Assert.Equal(1, (await access.ReadWhere<eInventory>("StockItemID = 1 and WarehouseID = 2")).Single().TotalQty);
        }
    }
}
