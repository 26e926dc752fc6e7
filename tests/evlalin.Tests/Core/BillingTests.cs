/*
 * Tests billing: a batch that checks, locks, saves and releases closed work orders, the conversion
 * of labor and actions into work order items, and the sorting of closed work orders into billing
 * groups by target and delay. A second login ("super") checks locks, so a lock that the first
 * session holds shows as refused there.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class BillingTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public BillingTests(ServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public async Task ABatchLocksClosedOrdersAndSavesThemBilled()
        {
            var access = await m_Server.LoginAsync();
            // Work order 2001 is closed and has a closed line completed four days ago, so it can
            // be billed; seeded order 1001 cannot.
            await access.Insert(new eWorkOrder { WorkOrderID = 2001, StoreName = "Acme", Status = WorkOrderStatus.Closed.ToString() });
            await access.Insert(new eWorkOrderLine { WorkOrderID = 2001, LineNumber = 1, Status = "Closed", CompleteTime = DateTime.UtcNow.AddDays(-4) });
            var closed = new WorkOrder(access);
            await closed.Load(2001);
            var open = new WorkOrder(access);
            await open.Load(1001);

            var batch = new BillingBatch();
            // AddWorkOrder gives null when the order is added and a message when it is refused.
            Assert.Null(await batch.AddWorkOrder(closed));
            Assert.Contains("cannot be billed", await batch.AddWorkOrder(open));
            // Adding the same order twice is refused.
            Assert.Contains("already present", await batch.AddWorkOrder(closed));

            var super = await m_Server.LoginAsync("super@example.com", "Secret#2");
            var elsewhere = new WorkOrder(super);
            await elsewhere.Load(2001);
            // The first batch holds the lock on 2001, so another user's batch cannot add it.
            Assert.Contains("is locked", await new BillingBatch().AddWorkOrder(elsewhere));

            // Saving marks each order in the batch Billed and writes one batch row.
            await batch.Save();
            Assert.Equal("Billed", (await access.ReadWhere<eWorkOrder>("WorkOrderID = 2001")).Single().Status);
            Assert.Single(await access.ReadAll<eBillingBatch>());
            // Release empties the batch and frees the lock, so the other user can now take it.
            await batch.Release();
            Assert.Equal(0, batch.Count);
            Assert.True((await super.LockResource(closed.ResourceDescriptor)).Successful);
        }

        [Fact]
        public async Task LaborIsBilledByTheHourAndActionsAsOneLine()
        {
            // 90 minutes at 80 an hour gives quantity 1.5 at unit price 80, not one line of 120;
            // the argument 10 becomes the tax code, and AfterHours is marked in the description.
            var labor = new BillableLaborIntermediate(await m_Server.LoginAsync()) { LineNumber = 2, ItemType = BillingItemType.Labor, HourlyRate = 80m, Duration = TimeSpan.FromMinutes(90), AfterHours = true }.ToWorkOrderItem(10);
            Assert.Equal((1.5m, 80m, 10, "Labor"), (labor.Quantity, labor.UnitPrice, labor.TaxCodeID, labor.ItemType));
            Assert.EndsWith("(After Hours)", labor.Description);
            // An action is billed as one unit at its price, and its description joins the action
            // type and the item's description.
            var action = new BillableActionIntermediate { ActionType = WorkOrderActionType.Consume, ItemDescription = "Paper roll", ItemType = BillingItemType.Parts, Price = 4.5m }.ToWorkOrderItem(11);
            Assert.Equal(("Consume Paper roll", 1m, 4.5m), (action.Description, action.Quantity, action.UnitPrice));
        }

        [Fact]
        public async Task ClosedOrdersGoToTheGroupOfTheirStrongestTargetAfterTheDelay()
        {
            var access = await m_Server.LoginAsync();
            // Five days back is past the 24-hour appearance delay used below.
            var old = DateTime.UtcNow.AddDays(-5);
            await access.Insert(new eCustomer { CustomerID = 60, BizName = "Acme", AccountNumber = "AC-123" });
            await access.Insert(new eStore { StoreID = 50, CustomerID = 60, StoreName = "Acme East" });
            await access.Insert(new eWorkOrder { WorkOrderID = 3001, StoreID = 50, Country = "Canada", Status = "Closed", ClosedTime = old });
            await access.Insert(new eWorkOrder { WorkOrderID = 3002, Country = "USA", Status = "Closed", ClosedTime = old });
            await access.Insert(new eWorkOrder { WorkOrderID = 3003, StoreID = 50, Country = "Canada", Status = "Closed", ClosedTime = DateTime.UtcNow.AddHours(-1) });
            await access.Insert(new eWorkOrder { WorkOrderID = 3004, Country = "Mexico", Status = "Closed", ClosedTime = old });
            // Canada and Mexico are targets of group 1, the account prefix "AC-" of group 2, and
            // Mexico also of group 3.
            foreach (var (group, type, text) in new[] { (1, "Country", "Canada"), (1, "Country", "Mexico"), (2, "AccountPrefix", "AC-"), (3, "Country", "Mexico") })
                await access.Insert(new eBillingGroupTarget { BillingGroupID = group, TargetType = type, TextValue = text });

            // 3001 matches Canada (group 1) and its account prefix (group 2): the account wins. Mexico
            // is a target of groups 1 and 3: the lower id wins. 3003 closed too recently.
            foreach (var (id, expected) in new[] { (1, new[] { 3004 }), (2, new[] { 3001 }), (3, new int[0]) })
                Assert.Equal(expected, (await BillingGroupTools.GetViewHeadersForGroup(access, new eBillingGroup { BillingGroupID = id, AppearanceDelayHours = 24 })).Select(w => w.WorkOrderID));
            // 3002 is in the USA and has no store, so no target matches it.
            Assert.Equal(new[] { 3002 }, (await BillingGroupTools.GetHeadersOutsideAllGroups(access)).Select(w => w.WorkOrderID));
        }
    }
}
