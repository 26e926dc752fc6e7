/*
 * Checks DbMigration against SQLite. A table and a view described as DbDef XML are created, rows
 * written through DbList land in the table and read back through the view, and the target version
 * is stored as text in eVersion. A second migration on the same file adds required columns, and
 * the test expects existing rows to receive zero or empty values. The last test migrates an empty
 * in-memory database.
 */
using System.Data;
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

namespace evlalin.Tests.System
{
    public class DbMigrationTests
    {
        /// <summary>
        /// The schema shared by both tests is one table keyed on Id with columns of several types,
        /// plus a view that upper-cases Name. Upper-case results therefore prove the rows were read
        /// through the view and not straight from the table.
        /// </summary>
        const string Def = @"<DbDef>
  <Tables>
    <TableDef><Name>eTestRow</Name>
      <Indexes><IndexDef><Name>PK</Name><Key>true</Key><Columns>Id</Columns></IndexDef></Indexes>
      <Columns>
        <ColumnDef><Name>Id</Name><DataType>int</DataType><Required>true</Required></ColumnDef>
        <ColumnDef><Name>Name</Name><DataType>nvarchar</DataType><Length>50</Length></ColumnDef>
        <ColumnDef><Name>Amount</Name><DataType>money</DataType></ColumnDef>
        <ColumnDef><Name>When</Name><DataType>datetime</DataType></ColumnDef>
        <ColumnDef><Name>Done</Name><DataType>bit</DataType></ColumnDef>
        <ColumnDef><Name>Count</Name><DataType>int</DataType></ColumnDef>
        <ColumnDef><Name>Data</Name><DataType>varbinary</DataType><Length>100</Length></ColumnDef>
      </Columns>
    </TableDef>
  </Tables>
  <Views><ViewDef><Name>vTestRow</Name><SQL>select Id, upper(Name) as Name from eTestRow</SQL></ViewDef></Views>
</DbDef>";

        [Fact]
        public void MigrationCreatesTableAndViewThatWrittenRowsReadBackFrom()
        {
            // A file database with a unique name is used here, so the same file can be migrated
            // twice. The finally block removes the file.
            var file = Path.Combine(Path.GetTempPath(), global::System.Guid.NewGuid() + ".db");
            try
            {
                using (var conn = new SqliteConnection("Data Source=" + file))
                {
                    conn.Open();
                    // The second constructor argument is null here and in every migration below.
                    new DbMigration(conn, null, new global::System.Version(1, 0, 0), DbDef.Parse(Def)).Migrate();

                    var list = new DbList<eTestRow>();
                    list.Add(new eTestRow { Id = 1, Name = "first", Amount = 2.5m });
                    list.Add(new eTestRow { Id = 2, Name = "second" });
                    conn.Write(list);

                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = "select Id, Name from vTestRow order by Id";
                        using (var reader = cmd.ExecuteReader())
                        {
                            Assert.True(reader.Read());
                            // SQLite hands integers back as 64-bit values, hence the long literal.
                            Assert.Equal(1L, reader.GetInt64(0));
                            Assert.Equal("FIRST", reader.GetString(1));
                            Assert.True(reader.Read());
                            Assert.Equal("SECOND", reader.GetString(1));
                            Assert.False(reader.Read());
                        }
                        cmd.CommandText = "select Version from eVersion";
                        Assert.Equal("1.0.0", cmd.ExecuteScalar());
                    }

                    // Required columns added to a table with rows give those rows empty values.
                    var required = "<Length>100</Length></ColumnDef><ColumnDef><Name>Kind</Name><DataType>int</DataType><Required>true</Required></ColumnDef>"
                        + "<ColumnDef><Name>Note</Name><DataType>nvarchar</DataType><Length>9</Length><Required>true</Required></ColumnDef>";
                    // Splicing the two required columns in after the Data column's closing tag
                    // yields the 1.1.0 definition. Kind and Note arrive while both rows already
                    // exist.
                    new DbMigration(conn, null, new global::System.Version(1, 1, 0), DbDef.Parse(Def.Replace("<Length>100</Length></ColumnDef>", required))).Migrate();
                    Assert.Equal(2, conn.ExecuteScalar<int>("select count(*) from eTestRow where Kind = 0 and Note = ''"));
                }
            }
            finally
            {
                // Pooled connections can keep the file open, so clearing the pools first lets
                // File.Delete remove it.
                SqliteConnection.ClearAllPools();
                File.Delete(file);
            }
        }

        [Fact]
        public void MigrationToATwoPartVersionStoresIt()
        {
            using (var conn = new SqliteConnection("Data Source=:memory:"))
            {
                conn.Open();
                // Nothing exists yet in this fresh database, so the whole schema is created.
                // Version(2, 1) has no third part, and eVersion is expected to read "2.1.0".
                new DbMigration(conn, null, new global::System.Version(2, 1), DbDef.Parse(Def)).Migrate();
                Assert.Equal("2.1.0", conn.ExecuteScalar<string>("select Version from eVersion"));
            }
        }
    }
}
