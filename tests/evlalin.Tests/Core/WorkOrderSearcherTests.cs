/*
 * Runs WorkOrderSearcher queries over orders 1002 and 1003, inserted here, plus order 1001 from
 * the server's data. Each Query reads SearchText and Settings as they stand and replaces Results.
 */
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class WorkOrderSearcherTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public WorkOrderSearcherTests(ServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public async Task SearchFindsOrdersByTextAndStatus()
        {
            var access = await m_Server.LoginAsync();
            await access.Insert(new eCustomer { CustomerID = 30, AccountNumber = "BETA-1" });
            await access.Insert(new eStore { StoreID = 31, CustomerID = 30, SiteID = "S-31" });
            await access.Insert(new eWorkOrder { WorkOrderID = 1002, StoreID = 31, StoreName = "Beta Uptown", Status = "Closed", Severity = 2 });
            await access.Insert(new eWorkOrder { WorkOrderID = 1003, StoreName = "Acme Airport", Status = "Canceled", Severity = 2 });
            var searcher = new WorkOrderSearcher(access);
            // Reset sets the default filters, under which the canceled order is left out and the
            // closed one is kept.
            searcher.Settings.Reset();

            searcher.SearchText = "acme";
            await searcher.Query();
            Assert.Equal(1001, Assert.Single(searcher.Results).WorkOrderID);

            searcher.Settings.WorkOrderStatusCanceled = true;
            await searcher.Query();
            // With canceled orders included, 1003 also matches acme and comes first.
            Assert.Equal(new[] { 1003, 1001 }, searcher.Results.Select(r => r.WorkOrderID));

            searcher.SearchText = "1002";
            await searcher.Query();
            var found = Assert.Single(searcher.Results);
            // Searching by number also brings the store's SiteID and the customer's AccountNumber
            // into the result.
            Assert.Equal((1002, "S-31", "BETA-1"), (found.WorkOrderID, found.SiteID, found.AccountNumber));
            // This drops the 1002 text match but keeps the status filters, so all three orders
            // come back.
            await searcher.QueryWithoutSearchTextCondition();
            Assert.Equal(3, searcher.Results.Count);

            // Reset turns the item columns, switched on with the other line columns, off again.
            await access.Insert(new eItem { ItemID = 32, ItemName = "Widget" });
            await access.Insert(new eWorkOrderLine { WorkOrderID = 1002, LineNumber = 1, ItemID = 32 });
            searcher.Settings.IncludedProperties.AllLineProperties = true;
            searcher.Settings.Reset();
            searcher.SearchText = "widget";
            await searcher.Query();
            // Reset after AllLineProperties leaves item names unsearched, so the widget on 1002's
            // line finds nothing.
            Assert.Empty(searcher.Results);

            searcher.Settings.Clear();
            // With the settings cleared, Query throws instead of returning results.
            await Assert.ThrowsAsync<SearchException>(() => searcher.Query());
        }
    }
}
