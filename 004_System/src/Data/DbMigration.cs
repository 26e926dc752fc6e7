/*
 * Brings a database schema up to a target version described by one or more DbDef objects.
 * IsOutdated compares the target with the version text in the eVersion table. Only when the target
 * is newer, or that read fails, does Migrate go through each def: it drops empty tables, creates
 * missing tables or adds missing columns, creates the non-key indexes and recreates the views. The
 * version row is written after all tables and views, and the eID table is created last. Most
 * statements run on the connection and transaction given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Common;

namespace System.Data {
    /// <summary>
    /// This class is for you to check if a database is up to date when you change a local
    /// database. You can describe the tables, including their columns and indexes, and 
    /// views in your database def. This class will migrate the local database automatically
    /// if it needs be.
    /// </summary>
    public class DbMigration {
        /// <summary>
        /// The target version from the constructor; only its major, minor and build parts are
        /// compared and stored, through StoredVersion.
        /// </summary>
        Version Version { get; set; }
        // The three parts that SetVersion stores; a two-part version gets build 0.
        Version StoredVersion => new Version(Version.Major, Version.Minor, Math.Max(Version.Build, 0));
        /// <summary>
        /// The first def is required and the params array follows it, so migration walks the defs
        /// in argument order.
        /// </summary>
        List<DbDef> DefList { get; set; }
        DbTransaction Trans { get; set; }
        DbConnection Connection { get; set; }
        public DbMigration(DbConnection conn, DbTransaction trans, 
                Version ver, DbDef def, params DbDef[] array) {
            Connection = conn;
            Trans = trans;
            Version = ver;
            DefList = new List<DbDef>();
            DefList.Add(def);
            DefList.AddRange(array);
        }
        /// <summary>
        /// Builds one column clause: the quoted name, the DataType text as given, "(Length)" only
        /// when Length is above 0, then NULL or NOT NULL. Example: Name, nvarchar, 50, required
        /// gives the quoted name followed by "nvarchar(50) NOT NULL".
        /// </summary>
        string FormatColumn(ColumnDef col) {
            // Not using DB provider, but SQL server here, therefore
            // we need to make sure it's consistent with the DDB when 
            // we migrate.
            var sb = new StringBuilder();
            sb.Append(DbCommandHelper.QuotePrefix + col.Name + DbCommandHelper.QuoteSuffix);
            sb.Append(" ");
            if (col.DataType.ToLower() == "datetime") {
                sb.Append(col.DataType);
            }
            else if (col.DataType.ToLower() == "ntext") {
                sb.Append(col.DataType);
            }
            else if (col.DataType.ToLower() == "money") {
                sb.Append(col.DataType);
            }
            else {
                sb.Append(col.DataType);
            }
            if (col.Length > 0) {
                sb.Append("(");
                sb.Append(col.Length.ToString());
                sb.Append(")");
            }
            sb.Append(" ");
            if (col.Required) {
                sb.Append("NOT NULL");
            }
            else {
                sb.Append("NULL");
            }
            return sb.ToString();
        }
        /// <summary>
        /// Uses the first index marked Key and brackets each comma-separated column, e.g. "Id,Code"
        /// gives "[Id],[Code]". With no key index it returns an empty string.
        /// </summary>
        string PrimaryKeysColumns(TableDef table) {
            foreach (var index in table.Indexes) {
                if (index.Key) {
                    var cols = index.Columns.Split(new char[] { ',' });
                    var columns = "";
                    for (var i = 0; i < cols.Length; i++) {
                        if (i > 0) columns += ",";
                        columns += "[" + cols[i] + "]";
                    }
                    return columns;
                }
            }
            return string.Empty;
        }
        public void Migrate() {
            if (!IsOutdated) {
                return;
            }
            // We need to create tables firstly.
            foreach (var def in DefList) {
                // Create tables
                foreach (var table in def.Tables) {
                    // Selecting from a table that does not exist yet fails; that failure is
                    // ignored so that MigrateTable can create the table.
                    try {
                        DropEmptyTable(table.Name);
                    }catch(Exception) {

                    }
                    MigrateTable(table);
                }
                // Create views
                foreach (var view in def.Views) {
                    // Views are rebuilt after the same def's tables, so a view over a newly
                    // created column finds it.
                    MigrateView(view);
                }
            }
            // The version is written only after every table and view step has passed. An exception
            // earlier leaves the old version in place, so the next run tries again.
            SetVersion();
            CreateIDTable();
        }
        /// <summary>
        /// An empty table is dropped so that MigrateTable recreates it from the def with its
        /// current types and keys; a table with rows is kept and only gains missing columns.
        /// </summary>
        void DropEmptyTable(string name) {
            var dt = Connection.QueryTable($"select top 1 * from {name}");
            if (dt.Rows.Count == 0) {
                Connection.Execute($"drop table {name}");
            }
        }
        public void MigrateTable(TableDef table) {
            var migrateCreateTable = false;
            try {
                // The query matches no rows and only probes for the table; any failure is taken to
                // mean the table is missing.
                DbConnectionExtensions.ReadToXml(Connection, Trans, table.Name, "*", "where 1=0");
            }catch {
                MigrateCreateTable(table);
                migrateCreateTable = true;
            }
            if (!migrateCreateTable) {
                MigrateUpdateTable(table);
            }
            // Create all indexes that are not the primary key.
            foreach (var index in table.Indexes) {
                if (index.Key) continue;
                MigrateCreateIndex(table, index);
            }
        }
        private void MigrateUpdateTable(TableDef table) {
            // The "where 1=0" query returns no rows but still exposes the column names.
            using (var cmd = Connection.CreateDbCommand(Trans, "select * from " + table.Name + " where 1=0")) {
                var columns = new List<string>();
                using (var reader = cmd.ExecuteReader()) {
                    for (int i = 0; i < reader.FieldCount; i++) {
                        columns.Add(reader.GetName(i));
                    }
                }
                foreach (var col in table.Columns) {
                    // Names compare case-insensitively. Columns are only added, so existing ones
                    // keep their type and columns absent from the def stay.
                    if (!columns.Any(c => string.Compare(col.Name, c, StringComparison.OrdinalIgnoreCase) == 0)) {
                        MigrateAddColumn(table, col);
                    }
                }
            }
        }
        void MigrateAddColumn(TableDef table, ColumnDef col) {
            string sql = "ALTER TABLE [" + table.Name + "] ADD " + FormatColumn(col);
            try {
                Connection.Execute(Trans, sql);
            }catch {
                // A failed nullable column is rethrown. A required one is retried with
                // EmptyDefault; e.g. a required int Qty retries as "... int NOT NULL DEFAULT 0".
                if (!col.Required) throw;
                Connection.Execute(Trans, sql + EmptyDefault(col));
            }
        }
        /// <summary>
        /// A table that holds rows takes a required column only with a default, which gives those
        /// rows the type's empty value: '' for text, 1900-01-01 for a date, else 0.
        /// </summary>
        internal static string EmptyDefault(ColumnDef col) {
            var type = col.DataType.ToLower();
            // Matching is by substring on the lower-cased type, with text checked before date:
            // nvarchar and ntext give '', datetime gives '1900-01-01', and money or int give 0.
            return " DEFAULT " + (type.Contains("char") || type.Contains("text") ? "''" : type.Contains("date") ? "'1900-01-01'" : "0");
        }
        /// <summary>
        /// Changes an existing column's type, length and nullability to the def's values in one
        /// ALTER COLUMN statement.
        /// </summary>
        void MigrateAlterColumn(TableDef table, ColumnDef col) {
            string sql = "ALTER TABLE [" + table.Name + "] ALTER COLUMN " + FormatColumn(col);
            Connection.Execute(Trans, sql);
        }
        /// <summary>
        /// Columns are written in def order, followed by a PRIMARY KEY clause built by
        /// PrimaryKeysColumns.
        /// </summary>
        void MigrateCreateTable(TableDef table) {
            var sb = new StringBuilder();
            sb.Append("CREATE TABLE ");
            sb.Append(DbCommandHelper.QuotePrefix);
            sb.Append(table.Name);
            sb.Append(DbCommandHelper.QuoteSuffix);
            sb.Append(" (");
            for (int i = 0; i < table.Columns.Count(); i++) {
                var col = table.Columns.ElementAt(i);
                if (i > 0) {
                    sb.Append(", ");
                }
                sb.Append(FormatColumn(col));
            }
            sb.Append(", PRIMARY KEY (");
            sb.Append(PrimaryKeysColumns(table));
            sb.Append(")");
            sb.Append(")");
            try {
                Connection.Execute(Trans, sb.ToString());
            }catch(Exception e) {
                throw e;
            }
        }
        /// <summary>
        /// The view is dropped and recreated so its SQL always matches the def; a failed drop is
        /// ignored and a failed create is rethrown.
        /// </summary>
        public void MigrateView(ViewDef view) {
            try {
                Connection.Execute(Trans, "DROP VIEW " + view.Name);
            }catch {
            }
            Connection.Execute(Trans, "CREATE VIEW " + view.Name + " AS " + view.SQL);
        }
        /// <summary>
        /// The index is named "IX_" + table + "_" + index name, and index.Columns is inserted as
        /// written. Failures are ignored, so an index already present on a rerun does not stop the
        /// migration.
        /// </summary>
        void MigrateCreateIndex(TableDef table, IndexDef index) {

            var sb = new StringBuilder();
            if (index.Unique) {
                sb.Append("CREATE UNIQUE INDEX ");
            }
            else {
                sb.Append("CREATE INDEX ");
            }
            sb.Append(DbCommandHelper.QuotePrefix);
            sb.Append("IX_" + table.Name + "_" + index.Name);
            sb.Append(DbCommandHelper.QuoteSuffix);
            sb.Append(" ON ");
            sb.Append(DbCommandHelper.QuotePrefix);
            sb.Append(table.Name);
            sb.Append(DbCommandHelper.QuoteSuffix);
            sb.Append(" (");
            sb.Append(index.Columns);
            sb.Append(")");
            try {
                Connection.Execute(Trans, sb.ToString());
            }catch {
            }
        }
        /// <summary>
        /// Outdated only when StoredVersion is above the database's version. An equal or newer
        /// database is left alone, and any failure while reading the version counts as outdated.
        /// </summary>
        public bool IsOutdated {
            get {
                try {
                    var dv = DbVersion;
                    if (StoredVersion > dv) {
                        return true;
                    }else {
                        return false;
                    }
                }catch {
                    return true;
                }
            }
        }
        public Version DbVersion {
            get {
                try {
                    // A missing eVersion table lands in the catch, which creates it, so this
                    // getter can change the schema. An empty value and a newly created table both
                    // give 0.0.
                    var ver = Connection.ExecuteScalar<string>(Trans, "select [Version] from [eVersion]");
                    if (string.IsNullOrEmpty(ver)) {
                        return new Version();
                    }
                    return Version.Parse(ver);
                }catch {
                    Connection.Execute(Trans, "CREATE TABLE eVersion ([Version] nvarchar(100) NOT NULL PRIMARY KEY)");
                    return new Version();
                }
            }
        }
        public void SetVersion() {
            // DELETE then INSERT keeps a single row. The value is written in three parts, e.g.
            // "2.1.0".
            Connection.Execute(Trans, "DELETE FROM eVersion");
            Connection.Execute(Trans, "INSERT INTO eVersion (Version) Values({0})", StoredVersion.ToString(3));
        }
        public void CreateIDTable() {
            try {
                // Any error, such as eID already existing, is ignored.
                Connection.Execute(Trans, "CREATE TABLE eID (IDName nvarchar(100) not null primary key, CurrentID int not null)");
            }catch {
            }
        }
        public static Version GetDbVersion(DbConnection conn) {
            try {
                // Reads without a transaction and never creates eVersion; unlike DbVersion, any
                // failure simply gives 0.0.
                var ver = conn.ExecuteScalar<string>((DbTransaction)null, "select [Version] from [eVersion]").ToString();
                if (string.IsNullOrEmpty(ver)) {
                    return new Version();
                }
                return Version.Parse(ver);
            }catch {
                return new Version();
            }
        }
    }
}
