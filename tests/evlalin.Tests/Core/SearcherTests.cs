using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class SearcherTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public SearcherTests(ServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public async Task IndexedItemsAreFoundByAnyInnerTextAndByTheirSuppliersPriority()
        {
            var access = await m_Server.LoginAsync();
            await access.Insert(new eSupplier { SupplierID = 1, SupplierName = "Bolts Inc", ItemPriority = 1 });
            await access.Insert(new eSupplier { SupplierID = 2, SupplierName = "Prime Tools", ItemPriority = 5 });
            var items = new[]
            {
                new eItem { ItemID = 1, ItemName = "bolt cutter", PartNumber = "BC-1", Status = "Active", SupplierID = 1 },
                new eItem { ItemID = 2, ItemName = "bolt cutter xl", PartNumber = "BC-1", Status = "Active", SupplierID = 2 },
                new eItem { ItemID = 3, ItemName = "hex bolt", Manufacturer = "acmé", Status = "Active", SupplierID = 1 },
            };
            var searcher = new Searcher(access);
            foreach (var item in items)
            {
                await access.Insert(item);
                await searcher.AddItemSearchRecords(item);
            }

            // Text is matched from any position, with accents folded and the search text lowered (the stand-in compares
            // stored text case-sensitively, so the items are written in lower case).
            Assert.Equal(new[] { 1, 2, 3 }, (await searcher.Search<eItem>("BOLT")).Select(i => i.ItemID).OrderBy(i => i));
            Assert.Equal(new[] { 2 }, (await searcher.Search<eItem>("xl")).Select(i => i.ItemID));
            Assert.Equal(new[] { 3 }, (await searcher.Search<eItem>("ACMÉ", "[A].[ItemID] > 1")).Select(i => i.ItemID));
            // Of the two BC-1 items, the one whose supplier ranks higher is kept.
            Assert.Equal(new[] { 2, 3 }, (await searcher.SearchWithSupplierPriority<eItem>("cutter")).Select(i => i.ItemID).Concat(
                (await searcher.SearchWithSupplierPriority<eItem>("hex")).Select(i => i.ItemID)));
            var supplied = Assert.Single(await Searcher.SearchSupplierItems(access, "cutter"));
            Assert.Equal((2, "Prime Tools"), (supplied.ItemID, supplied.SupplierName));
            // Another part's item is found even though its supplier ranks lower.
            Assert.Equal(3, Assert.Single(await Searcher.SearchSupplierItems(access, "hex")).ItemID);

            await searcher.RemoveItemSearchRecords(2);
            Assert.Empty(await searcher.Search<eItem>("xl"));
        }
    }
}
