/*
 * Drives a purchase order through its life against the shared server. The order is created, given
 * lines, and saved. It is then reopened, partly received and partly un-received, and each Save
 * posts the stock change to inventory. A separate test shows that deleting depends on the header
 * status and removes both the header and detail rows. The expected costs come from a supplier cost
 * row inserted at the start of the first test.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class PurchaseOrderTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public PurchaseOrderTests(ServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public async Task ReceivingAnOrderPostsStockAndRemovingAReceiptReversesIt()
        {
            var access = await m_Server.LoginAsync();
            await access.Insert(new eSupplier { SupplierID = 1, SupplierName = "Paper Co", CurrencyCode = "CAD" });
            // This supplier cost of 2 is used by the awaited AddDetail below. Ten units of item 2
            // at 2 is 20, plus 4 units of item 3 at 2.5 is 10, for the subtotal of 30.
            await access.Insert(new eStockItemSupplier { StockItemID = 2, SupplierID = 1, UnitCost = 2m });
            var items = await access.ReadAll<eStockItem>();

            var po = new PurchaseOrder(access);
            await po.Create();
            po.Header.SupplierID = 1;
            po.Header.WarehouseID = 1;
            await po.AddDetail(items.Single(i => i.StockItemID == 2), 10);
            // This overload takes the cost directly, so it looks nothing up and needs no await.
            po.AddDetail(items.Single(i => i.StockItemID == 3), 4, 2.5m);
            Assert.Equal(30m, po.Header.SubTotal);
            await po.Save();
            // Save fills the supplier name and the name of the logged-in user into the header.
            Assert.Equal(("Paper Co", "Tina Tech"), (po.Header.SupplierName, po.Header.UserName));
            // Saving with an explicit cost for item 3 leaves a supplier cost row of 2.5 for it.
            Assert.Equal(2.5m, (await access.ReadWhere<eStockItemSupplier>("StockItemID = 3 and SupplierID = 1")).Single().UnitCost);

            var opened = new PurchaseOrder(access);
            await opened.Open(po.Header.PurchaseID);
            var line = opened.Details.Single(d => d.StockItemID == 2).Line;
            // Receiving 4 of the 10 units at cost 2 adds a quantity of 4 and a cost of 8 to
            // warehouse 1's inventory, leaving 6 on back order.
            opened.Receive(line, 4, null, "A1", null);
            await opened.Save();
            var stock = (await access.ReadWhere<eInventory>("StockItemID = 2 and WarehouseID = 1")).Single();
            Assert.Equal((4, 8m), (stock.TotalQty, stock.TotalCost));
            Assert.Equal((4.0, 6.0), (opened.Details.Single(d => d.Line == line).ReceivedQty, opened.Details.Single(d => d.Line == line).BackOrder));
            // A line still on back order keeps the order from being completed.
            Assert.False(opened.CanComplete());

            // Removing 1 received unit reverses one unit at 2, giving a quantity of 3 and a cost
            // of 6. The single receiving row drops to 3.
            opened.RemoveReceiving(line, 1);
            await opened.Save();
            stock = (await access.ReadWhere<eInventory>("StockItemID = 2 and WarehouseID = 1")).Single();
            Assert.Equal((3, 6m), (stock.TotalQty, stock.TotalCost));
            Assert.Equal(3.0, (await access.ReadWhere<ePurchaseReceiving>("PurchaseID = {0}", po.Header.PurchaseID)).Single().Qty);
        }

        [Fact]
        public async Task OnlyACreatedOrPendingOrderCanBeDeleted()
        {
            var access = await m_Server.LoginAsync();
            var po = new PurchaseOrder(access);
            await po.Create();
            po.AddDetail(new eStockItem { StockItemID = 3 }, 1, 1m);
            await po.Save();
            var id = po.Header.PurchaseID;

            // A Completed status makes DeletePO throw, while Created lets it go ahead.
            po.Header.STS = POStatus.Completed.ToString();
            await Assert.ThrowsAsync<AppException>(() => po.DeletePO());
            po.Header.STS = POStatus.Created.ToString();
            await po.DeletePO();
            // Deleting removes both the header row and its detail rows.
            Assert.Empty(await access.ReadWhere<ePurchase>("PurchaseID = {0}", id));
            Assert.Empty(await access.ReadWhere<ePurchaseDetail>("PurchaseID = {0}", id));
        }
    }
}
