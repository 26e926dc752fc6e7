/*
 * Tests the data access layer against the shared server fixture: LINQ queries sent as filtered and
 * sorted reads, a query set whose tables are named, a group read whose deletions are uploaded, and
 * bulk update-or-insert sent in chunks. Each test logs in through the fixture and works on its
 * seeded rows, such as stock items and work order 1001. The bulk test uses its own subclass of
 * HttpCsvAccess so that it can count the rows of each call.
 */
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
            // Both conditions must reach the read: only consumables past id 1 are expected, and
            // descending name order puts "Paper roll" before "Cable".
            var consumables = await access.Query<eStockItem>().Where(i => i.Consumable && i.StockItemID > 1).OrderByDescending(i => i.ItemName).Fetch();
            Assert.Equal(new[] { "Paper roll", "Cable" }, consumables.Select(i => i.ItemName));
            // FetchOne gives the first row in the requested order, so ascending names give
            // "Cable".
            Assert.Equal("Cable", (await access.Query<eStockItem>().Where(i => i.Consumable).OrderBy(i => i.ItemName).FetchOne()).ItemName);
            // A query that matches nothing makes FetchOne give null rather than throw.
            Assert.Null(await access.Query<eStockItem>().Where(i => i.StockItemID == 99).FetchOne());
            // After ordering by id, Skip(1).Take(1) leaves only the second row, which is id 2.
            var second = await access.Query<eStockItem>().OrderBy(i => i.StockItemID).Skip(1).Take(1).Fetch2();
            Assert.Equal(2, Assert.Single(second).StockItemID);
        }

        [Fact]
        public async Task QuerySetNamesEachTableAfterItsSource()
        {
            var access = await m_Server.LoginAsync();
            // The unnamed first query's table takes the name "eStockItem" from its FROM clause,
            // Named sets the second table's name to "Counts", and {0} takes the argument 1001.
            var set = await access.QuerySet()
                .Query("SELECT [ItemName] FROM [eStockItem] WHERE [Serialized] <> 0")
                .Query("SELECT COUNT(*) AS [Lines] FROM [eWorkOrderLine] WHERE [WorkOrderID] = {0}", 1001).Named("Counts")
                .Fetch();
            Assert.Equal("Receipt printer", Assert.Single(set.Tables["eStockItem"].Rows.Cast<global::System.Data.DataRow>())["ItemName"]);
            // COUNT may come back as any integer type, so Convert.ToInt64 keeps the comparison
            // from depending on which one.
            Assert.Equal(1L, Convert.ToInt64(set.Tables["Counts"].Rows[0]["Lines"]));
        }

        [Fact]
        public async Task AGroupReadWithNewMultiUploadsItsDeletions()
        {
            var access = await m_Server.LoginAsync();
            // Remark 61 gives the group something to delete; the seed has one line for work order
            // 1001.
            await access.Insert(new eWorkOrderRemark { WorkOrderRemarkID = 61, WorkOrderID = 1001, Content = "Old" });
            // NewMulti reads both tables with the same criterion.
            var group = await access.QueryGroup(Query.NewMulti<eWorkOrderLine, eWorkOrderRemark>("WHERE [WorkOrderID] = {0}", 1001));
            Assert.Single(group.Get<eWorkOrderLine>());
            // Removing the remark from the group's list is enough: Upload deletes its row, which
            // the read below confirms.
            group.Get<eWorkOrderRemark>().RemoveAt(0);
            await group.Upload();
            Assert.Empty(await access.ReadWhere<eWorkOrderRemark>("WorkOrderID = {0}", 1001));
        }

        [Fact]
        public async Task BulkUpdateIsSentInChunksThatUpdateFoundRowsAndInsertTheRest()
        {
            // The subclass logs in on its own against the fixture's base URL so that every chunk
            // passes through its override.
            var access = new ChunkCountingAccess(m_Server.Server.BaseUrl);
            await access.Login("tech@example.com", "Secret#1");
            // Ids 1-600 are taken from the counter, so a row inserted without an id gets 601.
            await access.CreateID("BusyReasonID", int.MaxValue, 600);
            await access.Insert(new eBusyReason { BusyReasonID = 7, BusyReasonName = "Old", DefaultDuration = 15 });
            // 600 rows with ids 1 to 600, each named "R" plus its id, with a duration of 30.
            var rows = Enumerable.Range(1, 600).Select(i => new eBusyReason { BusyReasonID = i, BusyReasonName = "R" + i, DefaultDuration = 30 });
            // The 600 rows go out as 255 + 255 + 90, and the result is the total count; the
            // predicate lets only BusyReasonName be overwritten on rows that are found.
            Assert.Equal(600, await access.BulkUpdateOrInsertBuffered("[BusyReasonID] = {BusyReasonID}", rows, "BusyReasonID", name => name == "BusyReasonName"));
            Assert.Equal(new[] { 255, 255, 90 }, access.Chunks);
            // Empty input sends no chunk and gives 0, so Chunks keeps its 3 entries.
            Assert.Equal(0, await access.BulkUpdateOrInsertBuffered("", new eBusyReason[0], "BusyReasonID", null));
            Assert.Equal(3, access.Chunks.Count);
            // Row 7 was found: only the name may be overwritten.
            var seven = (await access.ReadWhere<eBusyReason>("[BusyReasonID] = 7"))[0];
            // Row 7 keeps its duration of 15, and the table holds 600 rows: row 7 updated in place
            // and the 599 others inserted.
            Assert.Equal(("R7", 15, 600), (seven.BusyReasonName, seven.DefaultDuration, (await access.ReadAll<eBusyReason>()).Count));

            // Insert only: found rows are left alone, and under STRICT they fail the chunk.
            var again = new[] { new eBusyReason { BusyReasonID = 7, BusyReasonName = "New" }, new eBusyReason { BusyReasonName = "Created" } };
            // The result counts only the row that was inserted, not row 7, which was found and
            // left alone.
            Assert.Equal(1, await access.BulkUpdateOrInsert("", again, "BusyReasonID", null, BulkUpdateMode.INSERT));
            Assert.Equal("Created", (await access.ReadWhere<eBusyReason>("[BusyReasonID] = 601"))[0].BusyReasonName);
            // Row 7 alone is found again, which under STRICT makes the call throw.
            await Assert.ThrowsAnyAsync<Exception>(() => access.BulkUpdateOrInsert("", again.Take(1), "BusyReasonID", null, BulkUpdateMode.INSERT | BulkUpdateMode.STRICT));
        }

        /// <summary>
        /// Counts the rows of each bulk call it sends.
        /// </summary>
        class ChunkCountingAccess : HttpCsvAccess
        {
            public List<int> Chunks { get; } = new List<int>();

            public ChunkCountingAccess(string host) : base(host) { }

            public override Task<int> BulkUpdateOrInsert<T>(string discoveryCriteria, IEnumerable<T> values, string createColumnId,
                Predicate<string> overwritePredicate, BulkUpdateMode mode = BulkUpdateMode.INSERT_OR_UPDATE)
            {
                // Records the size and then passes the rows and the mode on unchanged.
                Chunks.Add(values.Count());
                return base.BulkUpdateOrInsert(discoveryCriteria, values, createColumnId, overwritePredicate, mode);
            }
        }
    }
}
