/*
 * Applies one or more database definitions to SQLite. MigrateSQLite walks each DbDef in the order
 * given, migrating every table and then recreating every view, and only after all of them stores
 * the version and creates the ID table. The connection, transaction and version are kept here and
 * are also passed to the DbMigration base.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

namespace evlalin.mobile
{
    public class SQLiteMigration : DbMigration
    {
        private Version Version { get; set; }
        private List<DbDef> DefList { get; set; }
        private DbTransaction Trans { get; set; }
        private DbConnection Connection { get; set; }
        public SQLiteMigration(DbConnection conn, DbTransaction trans, Version ver, DbDef def, params DbDef[] array) : base(conn, trans, ver, def, array)
        {
            Connection = conn;
            Trans = trans;
            Version = ver;
            DefList = new List<DbDef>();
            // def is stored first and then array, which fixes the order of migration.
            DefList.Add(def);
            DefList.AddRange(array);
        }
        public void MigrateSQLite()
        {
            foreach (var db in DefList)
            {
                foreach (var tb in db.Tables)
                {
                    MigrateTable(tb);
                }
                foreach (var v in db.Views)
                {
                    MigrateViewSQLite(v);
                }
            }
            SetVersion();
            CreateIDTable();
        }
        public void MigrateViewSQLite(ViewDef view)
        {
            // Any error from DROP VIEW, such as the view not existing yet, is ignored, so the view
            // is always recreated from its current SQL.
            try
            {
                Connection.Execute(Trans, "DROP VIEW " + view.Name);
            }
            catch
            {
            }
            // A failing view definition is passed on to the caller, so migration stops
            // before the version is stored.
            Connection.Execute(Trans, "CREATE VIEW " + view.Name + " AS " + view.SQL);
        }
    }
}
