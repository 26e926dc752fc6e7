using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class AccessTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public AccessTests(ServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public async Task LinqQueriesBecomeFilteredSortedReads()
        {
            var access = await m_Server.LoginAsync();
            var consumables = await access.Query<eStockItem>().Where(i => i.Consumable && i.StockItemID > 1).OrderByDescending(i => i.ItemName).Fetch();
            Assert.Equal(new[] { "Paper roll", "Cable" }, consumables.Select(i => i.ItemName));
            Assert.Equal("Cable", (await access.Query<eStockItem>().Where(i => i.Consumable).OrderBy(i => i.ItemName).FetchOne()).ItemName);
            Assert.Null(await access.Query<eStockItem>().Where(i => i.StockItemID == 99).FetchOne());
            var second = await access.Query<eStockItem>().OrderBy(i => i.StockItemID).Skip(1).Take(1).Fetch2();
            Assert.Equal(2, Assert.Single(second).StockItemID);
        }

        [Fact]
        public async Task QuerySetNamesEachTableAfterItsSource()
        {
            var access = await m_Server.LoginAsync();
            var set = await access.QuerySet()
                .Query("SELECT [ItemName] FROM [eStockItem] WHERE [Serialized] <> 0")
                .Query("SELECT COUNT(*) AS [Lines] FROM [eWorkOrderLine] WHERE [WorkOrderID] = {0}", 1001).Named("Counts")
                .Fetch();
            Assert.Equal("Receipt printer", Assert.Single(set.Tables["eStockItem"].Rows.Cast<global::System.Data.DataRow>())["ItemName"]);
            Assert.Equal(1L, Convert.ToInt64(set.Tables["Counts"].Rows[0]["Lines"]));
        }

        [Fact]
        public async Task AGroupReadWithNewMultiUploadsItsDeletions()
        {
            var access = await m_Server.LoginAsync();
            await access.Insert(new eWorkOrderRemark { WorkOrderRemarkID = 61, WorkOrderID = 1001, Content = "Old" });
            var group = await access.QueryGroup(Query.NewMulti<eWorkOrderLine, eWorkOrderRemark>("WHERE [WorkOrderID] = {0}", 1001));
            Assert.Single(group.Get<eWorkOrderLine>());
            group.Get<eWorkOrderRemark>().RemoveAt(0);
            await group.Upload();
            Assert.Empty(await access.ReadWhere<eWorkOrderRemark>("WorkOrderID = {0}", 1001));
        }

        [Fact]
        public async Task BulkUpdateIsSentInChunks()
        {
            var access = new ChunkCountingAccess(m_Server.Server.BaseUrl);
            var rows = Enumerable.Range(1, 600).Select(i => new eBusyReason { BusyReasonID = i });
            Assert.Equal(600, await access.BulkUpdateOrInsertBuffered("[BusyReasonID] = {BusyReasonID}", rows, "BusyReasonID", null));
            Assert.Equal(new[] { 255, 255, 90 }, access.Chunks);
            Assert.Equal(0, await access.BulkUpdateOrInsertBuffered("", new eBusyReason[0], "BusyReasonID", null));
            Assert.Equal(3, access.Chunks.Count);
        }

        /// <summary>
        /// Counts the rows of each bulk call instead of sending it.
        /// </summary>
        class ChunkCountingAccess : HttpCsvAccess
        {
            public List<int> Chunks { get; } = new List<int>();

            public ChunkCountingAccess(string host) : base(host) { }

            public override Task<int> BulkUpdateOrInsert<T>(string discoveryCriteria, IEnumerable<T> values, string createColumnId,
                Predicate<string> overwritePredicate, BulkUpdateMode mode = BulkUpdateMode.INSERT_OR_UPDATE)
            {
                Chunks.Add(values.Count());
                return Task.FromResult(values.Count());
            }
        }
    }
}
