/*
 * Runs the row-to-object layer against an in-memory SQLite database. It covers Insert, Read,
 * Update, Delete and UpdateOrInsert on eTestRow, Write of a tracked DbList as one transaction, the
 * async forms, and ID blocks kept in the eID table. Each test opens its own connection and the
 * database lives only as long as that connection, so no rows pass between tests.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Data.Sqlite;
using Xunit;
using A = System.Data.Async.DbConnectionExtensions;

namespace evlalin.Tests.System
{
    /// <summary>J3, J4, J7: rows to objects and back over SQLite, as 001's DbAccess calls them.</summary>
    public class DataAccessTests
    {
        /// <summary>
        /// Shared with the query and DataTable tests; eID keeps one current value per ID name for
        /// CreateID.
        /// </summary>
        internal const string Table = "create table eTestRow (Id int primary key, Name nvarchar(50), Amount money, [When] datetime, Done bit, Count int, Data varbinary(100));"
            + "create table eID (IDName nvarchar(50) primary key, CurrentID int not null)";

        static SqliteConnection Open()
        {
            // An in-memory SQLite database exists only while this connection stays open.
            var conn = new SqliteConnection("Data Source=:memory:");
            conn.Open();
            conn.Execute(Table);
            return conn;
        }

        static readonly DateTime When = new DateTime(2024, 5, 6, 7, 8, 9);

        [Fact]
        public void CrudRoundTripConvertsSqliteValuesToPropertyTypes()
        {
            using var conn = Open();
            Assert.True(conn.Insert(new eTestRow { Id = 1, Name = "one", Amount = 9.99m, When = When, Done = true, Count = 3, Data = new byte[] { 1, 2 } },
                new eTestRow { Id = 2, Name = "" }));

            // {0} is filled from the trailing argument as a command parameter.
            var rows = conn.Read<eTestRow>("*", "WHERE Id > {0} ORDER BY Id", 0);
            // A freshly read list holds no pending changes.
            Assert.False(rows.HasChanges());
            Assert.Equal(new[] { 1, 2 }, rows.Select(r => r.Id));
            var r1 = rows[0];
            Assert.Equal(("one", 9.99m, When, true, (int?)3), (r1.Name, r1.Amount, r1.When, r1.Done, r1.Count));
            Assert.Equal(new byte[] { 1, 2 }, r1.Data);
            // "" and DateTime.MinValue are stored as NULL and come back as the defaults.
            Assert.Null(rows[1].Name);
            Assert.Null(rows[1].Count);

            r1.Name = "uno";
            Assert.True(conn.Update(r1));
            // Delete returns the number of rows removed.
            Assert.Equal(1, conn.Delete(rows[1]));
            // UpdateOrInsert returns true when it inserts and false when it updates an existing
            // row, as for Id 5 on the second call.
            Assert.True(conn.UpdateOrInsert(new eTestRow { Id = 5, Name = "five" }));
            Assert.False(conn.UpdateOrInsert(new eTestRow { Id = 5, Name = "FIVE" }));

            // Left are Id 1, renamed uno, and Id 5, renamed FIVE.
            Assert.Equal(2, conn.ExecuteScalar<int>("select count(*) from eTestRow"));
            var xml = conn.ReadToXml("[eTestRow]", "Id, Name", "ORDER BY Id").ToList();
            Assert.Equal(new[] { "uno", "FIVE" }, xml.Select(x => (string)x.Attribute("Name")));
            // Elements are named after the table without its brackets.
            Assert.Equal("eTestRow", xml[0].Name.LocalName);
        }

        [Fact]
        public void WriteSavesAChangeSetInOneTransaction()
        {
            using var conn = Open();
            conn.Insert(new eTestRow { Id = 1, Name = "a" }, new eTestRow { Id = 2, Name = "b" });
            var rows = conn.Read<eTestRow>("*", "ORDER BY Id");
            // Changing the key means the update must find the row by its read-time Id 1.
            // Afterwards only Ids 3 and 10 remain.
            rows[0].Id = 10;
            rows.Remove(rows[1]);
            rows.Add(new eTestRow { Id = 3, Name = "c" });
            // The pending update, delete and insert are saved together and then cleared from the
            // list.
            conn.Write(rows);

            Assert.False(rows.HasChanges());
            Assert.Equal(new[] { 3, 10 }, conn.Read<eTestRow>("Id", "ORDER BY Id").Select(r => r.Id));

            // A failing insert rolls back the whole set and keeps the pending states.
            rows.Add(new eTestRow { Id = 3 });
            rows[0].Name = "changed";
            // Id 3 already exists, so this insert breaks the primary key.
            Assert.ThrowsAny<Exception>(() => conn.Write(rows));
            Assert.True(rows.HasChanges());
            // The rename was rolled back along with the failed insert.
            Assert.Equal("a", conn.ExecuteScalar<string>("select Name from eTestRow where Id = 10"));
        }

        [Fact]
        public async global::System.Threading.Tasks.Task AsyncCrudAndIdAllocation()
        {
            using var conn = Open();
            var list = new DbList<eTestRow> { new eTestRow { Id = 1, Name = "x", Amount = 1.5m, Done = true } };
            // WriteAsync inserts the added row and clears its pending state.
            await A.WriteAsync(conn, list);
            Assert.False(list.HasChanges());
            Assert.True(await A.UpdateOrInsertAsync(conn, new eTestRow { Id = 2, Name = "y" }));

            var rows = await A.ReadAsync<eTestRow>(conn, "*", "ORDER BY Id");
            Assert.Equal(new[] { "x", "y" }, rows.Select(r => r.Name));
            Assert.Equal(1.5m, rows[0].Amount);
            Assert.True(rows[0].Done);
            Assert.Equal(1, await A.DeleteAsync(conn, rows[1]));
            // The count is read as long. Only Id 1 is left, and it has Done set.
            Assert.Equal(1L, await A.ExecuteScalarAsync<long>(conn, null, "select count(*) from eTestRow where Done = {0}", true));

            using (var cmd = conn.CreateCommand())
            {
                cmd.CommandText = "select Id, Amount, Done from eTestRow";
                using var reader = cmd.ExecuteReader();
                // Reading from a reader maps only the columns that the query returned.
                var row = (await A.ReadAsync<eTestRow>(reader)).Single();
                Assert.Equal((1, 1.5m, true), (row.Id, row.Amount, row.Done));
            }

            // IDs are reserved in blocks: the first call starts at 1, the next after the block.
            Assert.Equal(1, await A.CreateIDAsync(conn, "TxID", int.MaxValue, 5));
            // The first call reserved a block of 5, IDs 1 to 5, so this call starts at 6.
            Assert.Equal(6, await A.CreateIDAsync(conn, "TxID"));
            // CurrentID holds the last ID handed out.
            Assert.Equal(6, conn.ExecuteScalar<int>("select CurrentID from eID where IDName = {0}", "TxID"));
        }

        [Fact]
        public void ByteParametersMapToSqlServerTinyint()
        {
            // SqlClient has no mapping for DbType.SByte, so a tinyint column could not be saved.
            var cmd = new SqlCommand();
            DbCommandHelper.AddParameter(cmd, 1, (byte)7);
            Assert.Equal(SqlDbType.TinyInt, cmd.Parameters[0].SqlDbType);
        }
    }
}
