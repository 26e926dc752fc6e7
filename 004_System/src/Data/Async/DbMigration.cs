using System.Data.Common;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace System.Data.Async
{
    /// <summary>
    /// Intended to execute commands at the beginning of a program
    /// to create or update the database tables and columns in the 
    /// database to the current program needs.  It will not remove
    /// columns and only drops tables that hold no rows, so it is save to use on collection of programs
    /// which may have older or fewer columns/tables.  This is not intended 
    /// to migrate data which will be the responsiblity of developers
    /// as they have specific data requirements and should be tested independently
    /// during Unit Testing.
    /// </summary>
    public class DbMigration
    {
        /// <summary>
        /// Holds the main definition first, then any extra definitions in the order given. Tables
        /// and views are migrated in this order.
        /// </summary>
        private DbDef[] DefList
        {
            get; set;
        } = new DbDef[0];

        private Version Version { get; set; }
        // The three parts that SetVersionAsync stores; a two-part version gets build 0.
        private Version StoredVersion => new Version(Version.Major, Version.Minor, Math.Max(Version.Build, 0));
        private DbTransaction Trans { get; set; }
        private DbConnection Connection { get; set; }

        /// <summary>
        /// Create an object that can migrate a database by supplying a schema definition of the database.
        /// </summary>
        /// <param name="conn">The connection to use to establish the schema</param>
        /// <param name="trans">The transaction to use. Transaction should be closed externally.</param>
        /// <param name="ver">The schema version of the definitions.</param>
        /// <param name="def">We can combine multiple database definitions into one schema.</param>
        /// <param name="array">Other database definitions.</param>
        public DbMigration(DbConnection conn, DbTransaction trans, Version ver, DbDef def, params DbDef[] array)
        {
            Connection = conn;
            Trans = trans;
            Version = ver;
            DefList = new DbDef[] { def }.Concat(array).ToArray();
        }

        private string FormatColumn(ColumnDef col)
        {
            var sb = new StringBuilder();
            // The column name is quoted so reserved words can be used as column names.
            sb.Append(DbCommandHelper.QuotePrefix + col.Name + DbCommandHelper.QuoteSuffix);
            sb.Append(" ");
            // just support SQLite and MSSQL for now
            if (col.DataType.ToLower() == "datetime")
            {
                sb.Append(col.DataType);
            }
            else if (col.DataType.ToLower() == "ntext")
            {
                sb.Append(col.DataType);
            }
            else if (col.DataType.ToLower() == "money")
            {
                sb.Append(col.DataType);
            }
            else
            {
                sb.Append(col.DataType);
            }

            // The length is added only when it is positive; for example, nvarchar with length 50
            // gives "nvarchar(50)".
            if (col.Length > 0)
            {
                sb.Append("(");
                sb.Append(col.Length.ToString());
                sb.Append(")");
            }

            sb.Append(" ");
            if (col.Required)
            {
                sb.Append("NOT NULL");
            }
            else
            {
                sb.Append("NULL");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Uses the first index marked Key and brackets each of its comma-separated column names;
        /// for example, "A,B" gives "[A],[B]". With no key index the result is empty.
        /// </summary>
        private string PrimaryKeysColumns(TableDef table)
        {
            foreach (IndexDef index in table.Indexes)
            {
                if (index.Key)
                {
                    string[] parts = index.Columns.Split(new char[] { ',' });
                    string sql = "";
                    for (int i = 0; i < parts.Length; i++)
                    {
                        if (i > 0)
                        {
                            sql += ",";
                        }

                        sql += "[" + parts[i] + "]";
                    }

                    return sql;
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Update the database schema to the current definition if outdated
        /// </summary>
        public async Task MigrateAsync()
        {
            // consider higher versions in intial design in case
            // users downgrade.
            if (!await IsOutdatedAsync())
            {
                // Nothing is changed unless the stored version is lower. A database at a higher
                // version is left as it is.
                return;
            }

            foreach (DbDef sql in DefList)
            {
                foreach (TableDef table in sql.Tables)
                {
                    try
                    {
                        // Tables with no rows are dropped and then created again from the
                        // definition. An error here, such as the table not existing yet, is
                        // ignored.
                        await DropEmptyTable(table.Name);
                    }
                    catch (Exception)
                    {
                    }

                    await MigrateTableAsync(table);
                }

                foreach (ViewDef view in sql.Views)
                {
                    await MigrateView(view);
                }
            }

            // The version is saved only after all tables and views are done.
            await SetVersionAsync();
            await CreateIDTableAsync();
        }

        private async Task DropEmptyTable(string name)
        {
            int count = await DbConnectionExtensions.ExecuteScalarAsync<int>(Connection, Trans, "select count(*) from [" + name + "]");
            if (count == 0)
            {
                // This drop runs outside the migration's transaction, unlike the count above it.
                Connection.Execute("drop table " + name);
            }
        }

        // If the table exists, then we can try to add columns (or alter) and we are
        // migrating up.  If the table doesn't exist, it is created.
        private async Task MigrateTableAsync(TableDef table)
        {
            bool create = false;
            try
            {
                // Reading no rows is used as an existence test: if it throws, the table is taken
                // to be missing and is created.
                await DbConnectionExtensions.ReadToXmlAsync(Connection, Trans, table.Name, "*", "where 1=0");
            }
            catch
            {
                await MigrateCreateTable(table);
                create = true;
            }

            if (!create)
            {
                await MigrateUpdateTable(table);
            }

            // The key index is used for the primary key when a table is created, so only the other
            // indexes are created here.
            foreach (IndexDef index in table.Indexes)
            {
                if (!index.Key)
                {
                    await MigrateCreateIndex(table, index);
                }
            }
        }

        // this algo will probably only last through SQLite and MS SQL compatability.  
        // Going from SQLite to ORCLE would require a new SQL migration algorithm when other databases
        // are added.  
        private async Task MigrateUpdateTable(TableDef table)
        {
            // The existing column names are read from a query that returns no rows.
            using (var dbc = DbConnectionExtensions.CreateDbCommand(Connection, Trans, "select * from " + table.Name + " where 1=0"))
            {
                var columns = new System.Collections.Generic.List<string>();

                using (var reader = dbc.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        columns.Add(reader.GetName(i));
                    }
                }

                foreach (ColumnDef col in table.Columns)
                {
                    // check if exists
                    if (!columns.Any(c => string.Compare(col.Name, c, StringComparison.OrdinalIgnoreCase) == 0))
                    {
                        await MigrateAddColumn(table, col);
                    }
                }
            }
        }

        private async Task MigrateAddColumn(TableDef table, ColumnDef col)
        {
            string cmd = "ALTER TABLE [" + table.Name + "] ADD " + FormatColumn(col);
            try
            {
                // Errors from adding an optional column are ignored, so one failed column does not
                // stop the others.
                await DbConnectionExtensions.ExecuteAsync(Connection, Trans, cmd);
            }
            catch
            {
                // A required column is added again with its type's empty value as default.
                if (col.Required)
                {
                    await DbConnectionExtensions.ExecuteAsync(Connection, Trans, cmd + System.Data.DbMigration.EmptyDefault(col));
                }
            }
        }

        private async Task MigrateAlterColumn(TableDef table, ColumnDef col)
        {
            string cmd = "ALTER TABLE [" + table.Name + "] ALTER COLUMN " + FormatColumn(col);
            await DbConnectionExtensions.ExecuteAsync(Connection, Trans, cmd);
        }

        private async Task MigrateCreateTable(TableDef table)
        {
            var sb = new StringBuilder();

            sb.Append("CREATE TABLE ");
            sb.Append(DbCommandHelper.QuotePrefix);
            sb.Append(table.Name);
            sb.Append(DbCommandHelper.QuoteSuffix);
            sb.Append(" (");
            for (int i = 0; i < table.Columns.Count(); i++)
            {
                ColumnDef col = table.Columns.ElementAt(i);
                if (i > 0)
                {
                    sb.Append(", ");
                }

                sb.Append(FormatColumn(col));
            }

            // The primary key clause is always written; its columns come from the definition's key
            // index.
            sb.Append(", PRIMARY KEY (");
            sb.Append(PrimaryKeysColumns(table));
            sb.Append(")");
            sb.Append(")");

            try
            {
                await DbConnectionExtensions.ExecuteAsync(Connection, Trans, sb.ToString());
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        private async Task MigrateView(ViewDef view)
        {
            try
            {
                // The view is dropped and created again each time, so a change to its SQL takes
                // effect. A missing view on the drop is ignored.
                await DbConnectionExtensions.ExecuteAsync(Connection, Trans, "DROP VIEW " + view.Name);
            }
            catch
            {
            }

            await DbConnectionExtensions.ExecuteAsync(Connection, Trans, "CREATE VIEW " + view.Name + " AS " + view.SQL);
        }

        private async Task MigrateCreateIndex(TableDef table, IndexDef index)
        {
            // MSSQL - format - IX_table_indexname
            // use unique keyword for unique indexes
            // CREATE UNIQUE NONCLUSTERED INDEX [UQ_eAdresses_Postal] ON [eAdresses] (Postal)
            var sb = new StringBuilder();
            if (index.Unique)
            {
                sb.Append("CREATE UNIQUE INDEX ");
            }
            else
            {
                sb.Append("CREATE INDEX ");
            }

            sb.Append(DbCommandHelper.QuotePrefix);
            // Index names are "IX_" plus the table name and index name, so the same index name can
            // be used on different tables without a clash.
            sb.Append("IX_" + table.Name + "_" + index.Name);
            sb.Append(DbCommandHelper.QuoteSuffix);
            sb.Append(" ON ");
            sb.Append(DbCommandHelper.QuotePrefix);
            sb.Append(table.Name);
            sb.Append(DbCommandHelper.QuoteSuffix);
            sb.Append(" (");

            // The column list is written exactly as given, without quoting.
            sb.Append(index.Columns);

            sb.Append(")");

            // Errors are ignored, such as when the index already exists.
            try
            {
                await DbConnectionExtensions.ExecuteAsync(Connection, Trans, sb.ToString());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Determine if the current database structure matches the current definition
        /// </summary>
        public async Task<bool> IsOutdatedAsync()
        {
            Version ver = await GetVersionAsync();
            // Only major, minor and build are compared; revision is ignored, which matches the
            // three parts SetVersionAsync saves. An error is passed to the caller.
            var checkVer = StoredVersion;
            if (checkVer > ver)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Determine the current version of the database schema
        /// </summary>
        public async Task<Version> GetVersionAsync()
        {
            try
            {
                string version = await DbConnectionExtensions.ExecuteScalarAsync<string>(Connection, Trans, "select [Version] from [eVersion]");
                if (string.IsNullOrEmpty(version))
                {
                    // An empty or NULL version reads as 0.0, which is lower than any real version.
                    return new Version();
                }

                return Version.Parse(version);
            }
            catch
            {
                // If the version cannot be read, the eVersion table is created and the version is
                // treated as 0.0.
                await DbConnectionExtensions.ExecuteAsync(Connection, Trans, "CREATE TABLE eVersion ([Version] nvarchar(100) NOT NULL PRIMARY KEY)");
                return new Version();
            }
        }

        /// <summary>
        /// Change the current databse's schema version
        /// </summary>
        public async Task SetVersionAsync()
        {
            // The old row is deleted first, so the table only ever holds one version.
            await DbConnectionExtensions.ExecuteAsync(Connection, Trans, "DELETE FROM eVersion");
            await DbConnectionExtensions.ExecuteAsync(Connection, Trans, "INSERT INTO eVersion (Version) Values({0})", StoredVersion.ToString(3));
        }

        /// <summary>
        /// Needed if using the CreateID instrinsic command
        /// </summary>
        public async Task CreateIDTableAsync()
        {
            try
            {
                // Errors are ignored, such as when the table already exists.
                await DbConnectionExtensions.ExecuteAsync(Connection, Trans, "CREATE TABLE eID (IDName nvarchar(100) not null primary key, CurrentID int not null)");
            }
            catch
            {
            }
        }
    }
}
