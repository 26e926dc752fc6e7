/*
 * Moves data through DataTables over System.Data.SQLite. A DbList's change set is written as XML,
 * replayed into an empty schema table and saved. A loaded table is edited, saved and copied
 * through XML, and the synchronous CreateID reserves ID blocks. Open sets the static
 * DbTableExtensions.Instance factory before any table call and seeds rows 1 and 2.
 */
using System.Data;
using System.Data.SQLite;
using System.Linq;
using Xunit;

namespace evlalin.Tests.System
{
    /// <summary>J5 and the sync J7: DataTables through a provider with a DataAdapter, as 001's DbAccess saves change sets.</summary>
    public class DataTableTests
    {
        static SQLiteConnection Open()
        {
            // The factory is static, so every test sets it again before it uses a table.
            DbTableExtensions.Instance = SQLiteFactory.Instance;
            var conn = new SQLiteConnection("Data Source=:memory:");
            conn.Open();
            conn.Execute(DataAccessTests.Table);
            conn.Insert(new eTestRow { Id = 1, Name = "a" }, new eTestRow { Id = 2, Name = "b" });
            return conn;
        }

        [Fact]
        public void ChangeSetXmlReplaysIntoATableAndSaves()
        {
            using var conn = Open();
            var list = conn.Read<eTestRow>("*", "ORDER BY Id");
            list[0].Id = 10;
            list[0].Amount = 4.25m;
            list.Remove(list[1]);
            list.Add(new eTestRow { Id = 3, Name = "c", Done = true, Data = new byte[] { 0, 9 } });

            // 001 DbAccess.Write: ChangesToXml -> QueryTable -> XmlWrite -> SaveTable.
            var table = conn.QueryTable("select * from eTestRow where 1=0");
            // A query that matches no rows still brings the schema, the table name and the key.
            Assert.Equal("eTestRow", table.TableName);
            Assert.Equal("Id", table.PrimaryKey.Single().ColumnName);
            // The XML replays the key change, the deletion and the insert into the empty table.
            table.XmlWrite(list.ChangesToXml());
            conn.SaveTable(table);

            var back = conn.Read<eTestRow>("*", "ORDER BY Id");
            Assert.Equal(new[] { 3, 10 }, back.Select(r => r.Id));
            // Ordered by Id, the row now keyed 10 comes second.
            Assert.Equal(4.25m, back[1].Amount);
            Assert.True(back[0].Done);
            Assert.Equal(new byte[] { 0, 9 }, back[0].Data);
        }

        [Fact]
        public void CommandBuilderSaveAndXmlInterchange()
        {
            using var conn = Open();
            var table = conn.Query("eTestRow");
            // Find by key works because the loaded table has its primary key set.
            table.Rows.Find(2).SetValue("Name", "B");
            table.Add(new eTestRow { Id = 4, Name = "d" });
            conn.Save(table);
            Assert.Equal("B", conn.ExecuteScalar<string>("select Name from eTestRow where Id = 2"));
            Assert.Equal(3, conn.ExecuteScalar<int>("select count(*) from eTestRow"));
            // max over no rows is NULL, which comes back as 0.
            Assert.Equal(0, conn.ExecuteScalar<int>("select max(Id) from eTestRow where Id > 100"));

            var copy = DbTableExtensions.FromXml(conn.Query("eTestRow").ToXml());
            // The copy keeps the row order along with the edited and added names.
            Assert.Equal(new[] { "a", "B", "d" }, copy.Rows.Cast<DataRow>().Select(r => r.Value<string>("Name")));
        }

        [Fact]
        public void SyncCreateIdReservesBlocks()
        {
            using var conn = Open();
            Assert.Equal(1, conn.CreateID("WorkOrderID", int.MaxValue, 10));
            // The first call reserved IDs 1 to 10.
            Assert.Equal(11, conn.CreateID("WorkOrderID"));
            // Each ID name keeps its own counter.
            Assert.Equal(1, conn.CreateID("OtherID"));
        }
    }
}
