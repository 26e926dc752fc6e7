/*
 * Covers the async DbMigration against in-memory SQLite, query results written as CSV, scalar
 * queries inside a transaction, and merging one DbList's changes into another. Def builds a
 * one-table schema with a key, a plain index and a view. It splices optional extra column
 * definitions into the column list, so the same text serves both the first version and the
 * upgrade.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Data.Sqlite;
using Xunit;
using AsyncMigration = System.Data.Async.DbMigration;
using Version = System.Version;

namespace evlalin.Tests.System
{
    /// <summary>Branches of J6 (async migration, upgrade adding a column), J1/J2 (CSV of query results, list merge) and J3 in a transaction.</summary>
    public class MigrationAndCsvTests
    {
        static string Def(string extraColumn) => @"<DbDef><Tables><TableDef><Name>eNote</Name>
  <Indexes><IndexDef><Name>PK</Name><Key>true</Key><Columns>Id</Columns></IndexDef><IndexDef><Name>Text</Name><Columns>Text</Columns></IndexDef></Indexes>
  <Columns><ColumnDef><Name>Id</Name><DataType>int</DataType><Required>true</Required></ColumnDef>
    <ColumnDef><Name>Text</Name><DataType>nvarchar</DataType><Length>40</Length></ColumnDef>" + extraColumn + @"</Columns></TableDef></Tables>
  <Views><ViewDef><Name>vNote</Name><SQL>select Id from eNote</SQL></ViewDef></Views></DbDef>";

        [Fact]
        public async global::System.Threading.Tasks.Task AsyncMigrationCreatesThenUpgradesKeepingRows()
        {
            // An in-memory database lives only as long as its connection, so each test starts
            // empty.
            using var conn = new SqliteConnection("Data Source=:memory:");
            conn.Open();
            var v1 = new AsyncMigration(conn, null, new Version(1, 0, 0), DbDef.Parse(Def("")));
            // Before any migration the database is expected to count as outdated; after
            // MigrateAsync the same object no longer does.
            Assert.True(await v1.IsOutdatedAsync());
            await v1.MigrateAsync();
            Assert.False(await v1.IsOutdatedAsync());
            // Values go in as {0} and {1} placeholders with separate arguments rather than being
            // written into the SQL text.
            conn.Execute("insert into eNote (Id, Text) values ({0}, {1})", 1, "kept");
            Assert.Equal(1, conn.ExecuteScalar<int>("select count(*) from vNote"));
            // The non-key Text index is expected under the name IX_eNote_Text, made of the table
            // name followed by the index name.
            Assert.Equal(1, conn.ExecuteScalar<int>("select count(*) from sqlite_master where name = 'IX_eNote_Text'"));

            // Parsing, writing back with ToXml and parsing again checks that the definition
            // survives that round trip before it drives the upgrade.
            var def2 = DbDef.Parse(DbDef.Parse(Def("<ColumnDef><Name>Due</Name><DataType>datetime</DataType></ColumnDef><ColumnDef><Name>Made</Name><DataType>datetime</DataType><Required>true</Required></ColumnDef>")).ToXml().ToString());
            var v2 = new AsyncMigration(conn, null, new Version(1, 1, 0), def2);
            Assert.True(await v2.IsOutdatedAsync());
            await v2.MigrateAsync();
            Assert.Equal(new Version(1, 1, 0), await v2.GetVersionAsync());
            Assert.Equal("kept", conn.ExecuteScalar<string>("select Text from eNote where Due is null"));
            // The existing row gets null in the optional Due column and 1900-01-01 in the required
            // Made column.
            Assert.Equal(1, conn.ExecuteScalar<int>("select count(*) from eNote where Made = '1900-01-01'"));
            // eID is expected to exist after migration and to be empty. A count on a missing table
            // would throw instead of returning 0.
            Assert.Equal(0, conn.ExecuteScalar<int>("select count(*) from eID"));
        }

        [Fact]
        public async global::System.Threading.Tasks.Task AsyncMigrationToATwoPartVersionRuns()
        {
            using var conn = new SqliteConnection("Data Source=:memory:");
            conn.Open();
            // The first migration goes straight to 2.1, with no earlier version stored.
            var v2 = new AsyncMigration(conn, null, new Version(2, 1), DbDef.Parse(Def("")));
            Assert.True(await v2.IsOutdatedAsync());
            await v2.MigrateAsync();
            Assert.Equal(new Version(2, 1, 0), await v2.GetVersionAsync());
        }

        [Fact]
        public void QueryResultsAsCsvAndTransactionScalars()
        {
            using var conn = new SqliteConnection("Data Source=:memory:");
            conn.Open();
            // The eTestRow table SQL comes from DataAccessTests, so both classes use the same
            // schema.
            conn.Execute(DataAccessTests.Table);
            using (var trans = conn.BeginTransaction())
            {
                trans.Insert(new eTestRow { Id = 1, Name = "a, \"quoted\"" }, new eTestRow { Id = 2, Name = "b" });
                Assert.Equal(2, trans.ExecuteScalar<int>("select count(*) from eTestRow"));
                // max over no rows is SQL null, and ExecuteScalar<int> is expected to give 0 for
                // it.
                Assert.Equal(0, trans.ExecuteScalar<int>("select max(Id) from eTestRow where Id > 100"));
                trans.Commit();
            }
            var stream = new MemoryStream();
            // The table name is given in brackets and the options string supplies the ORDER BY, so
            // the data lines come back ordered by Id.
            conn.ReadToCsv(stream, "[eTestRow]", "Id, Name, Id", "ORDER BY Id");
            var lines = Encoding.UTF8.GetString(stream.ToArray()).Trim().Split('\n').Select(l => l.TrimEnd('\r')).ToArray();
            // The repeated column is written once; the header carries each column's type code.
            Assert.Equal(3, lines.Length);
            Assert.EndsWith("Name", lines[0]);
            // Splitting the header on commas gives two fields, which shows Id appears only once.
            Assert.Equal(2, lines[0].Split(',').Length);
            // A field that holds a comma or a quote is wrapped in quotes, and each inner quote is
            // doubled.
            Assert.Equal("1,\"a, \"\"quoted\"\"\"", lines[1]);
        }

        [Fact]
        public void MergeBringsInAnotherListsChanges()
        {
            var mine = DbList<eTestRow>.FromEnumerable(new[] { new eTestRow { Id = 1, Name = "a" }, new eTestRow { Id = 2, Name = "b" } });
            var theirs = DbList<eTestRow>.FromEnumerable(new[] { new eTestRow { Id = 1, Name = "a" } });
            // Their copy of row 1 is modified and row 3 is added, so theirs carries a Modified and
            // an Added state for mine to take in.
            theirs[0].Name = "A";
            theirs.Add(new eTestRow { Id = 3, Name = "c" });
            mine.MergeWith(theirs);
            Assert.True(mine.HasChanges());
            Assert.Contains(mine, r => r.Id == 3 && mine.GetItemState(r).State == ItemState.Added);
            // ChangesToXml yields one element per change, with the state as a child element and
            // the field values as attributes.
            var xml = mine.ChangesToXml().ToList();
            Assert.Contains(xml, x => (string)x.Element("state") == "Added" && (string)x.Attribute("Name") == "c");
        }

        [Fact]
        public void MergeBringsInAnotherListsDeletion()
        {
            var mine = DbList<eTestRow>.FromEnumerable(new[] { new eTestRow { Id = 1, Name = "a" } });
            var theirs = DbList<eTestRow>.FromEnumerable(new[] { new eTestRow { Id = 2, Name = "b" } });
            // theirs removes row 2, which mine never held. After merging, mine still has its
            // single row but records a Deleted change.
            theirs.Remove(theirs[0]);
            mine.MergeWith(theirs);
            Assert.Single(mine);
            Assert.Contains(mine.ChangesToXml(), x => (string)x.Element("state") == "Deleted");
        }
    }
}
