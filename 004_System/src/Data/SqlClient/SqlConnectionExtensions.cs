/*
 * Opens SQL Server connections and creates a database or a credential on request. Connection
 * strings are built either from server, database, user and password, where an empty user selects
 * integrated security, or from a given string whose database can be overridden. Database creation
 * runs through a connection to master: sys.databases is queried for the name, and CREATE DATABASE
 * runs only when no row comes back. Names in generated statements go through QuoteIdentifier and
 * text values through QuoteLiteral.
 */
using System;
using System.Data.Common;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

namespace System.Data.SqlClient
{
    public static class SqlConnectionExtensions
    {
        public static SqlConnection CreateIfNotExist(string server, string name, string user, string password, string folder)
        {
            var builder = new SqlConnectionStringBuilder() { InitialCatalog = name, DataSource = server, };

            if (string.IsNullOrEmpty(user))
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = user;
                builder.Password = password;
            }

            return CreateIfNotExist(builder.ConnectionString, folder);
        }

        public static SqlConnection CreateIfNotExist(string connectionString, string folder)
        {
            // The target database name is kept and the catalog is switched to master, so the check
            // and the create run there. The using block closes the master connection, and a new
            // connection to the original database is returned open for the caller to dispose.
            var builder = new SqlConnectionStringBuilder(connectionString);
            var name = builder.InitialCatalog;

            builder.InitialCatalog = "master";
            using (var conn = new SqlConnection(builder.ConnectionString))
            {
                conn.Open();
                conn.CreateIfNotExist(name, folder);

                return SqlConnectionExtensions.Open(connectionString);
            }
        }

        public static void CreateIfNotExist(this SqlConnection master, string name, string folder)
        {
            var dt = master.QueryTable("select * from sys.databases where name = {0}", name);
            if (dt.Rows.Count == 0)
            {
                // With folder D:/data and name Shop the files are D:/data/Shop.mdf and
                // D:/data/Shop.ldf, with logical names [Shop_dat] and [Shop_log]. The single
                // quotes around the paths come from this format string, since QuoteLiteral adds
                // none.
                string cmdtext = string.Format(
                    "CREATE DATABASE {0} ON " + 
                    "( NAME = {1}, FILENAME = '{2}/{3}.mdf')" +
                    " LOG ON (NAME = {4}, FILENAME = '{2}/{3}.ldf')",
                    QuoteIdentifier(name), QuoteIdentifier(name + "_dat"), QuoteLiteral(folder), QuoteLiteral(name), QuoteIdentifier(name + "_log"));

                // Without a folder the statement names no files, so the server's default file
                // locations are used.
                if (string.IsNullOrEmpty(folder))
                {
                    cmdtext = string.Format("CREATE DATABASE {0}", QuoteIdentifier(name));
                }

                master.Execute(cmdtext);
                // The calling thread is blocked for five seconds after the create, before the
                // method returns.
                Thread.Sleep(5000);
            }
        }

        public static bool IsExist(this SqlConnection master, string name)
        {
            var dt = master.QueryTable("select * from sys.databases where name = {0}", name);

            return dt.Rows.Count > 0;
        }

        public static SqlConnection Open(string server, string name, string user, string password)
        {
            var builder = new SqlConnectionStringBuilder() { InitialCatalog = name, DataSource = server, };

            if (string.IsNullOrEmpty(user))
            {
                builder.IntegratedSecurity = true;
            }
            else
            {
                builder.UserID = user;
                builder.Password = password;
            }

            return SqlConnectionExtensions.Open(builder.ConnectionString, name);
        }

        public static DbConnection OpenGeneral(string connectionString, string name = null)
        {
            return SqlConnectionExtensions.Open(connectionString, name);
        }

        public static SqlConnection Open(string connectionString, string name = null)
        {
            // A non-empty name replaces the catalog in the string; the connection is returned
            // already open and the caller owns it.
            var builder = new SqlConnectionStringBuilder(connectionString);
            if (!string.IsNullOrEmpty(name))
            {
                builder.InitialCatalog = name;
            }

            var connection = new SqlConnection(builder.ConnectionString);
            connection.Open();

            return connection;
        }

        public static async Task<SqlConnection> OpenAsync(string connectionString, string name = null)
        {
            var builder = new SqlConnectionStringBuilder(connectionString);
            if (!string.IsNullOrEmpty(name))
            {
                builder.InitialCatalog = name;
            }

            var connection = new SqlConnection(builder.ConnectionString);
            await connection.OpenAsync();

            return connection;
        }

        public static void CreateCredential(this SqlConnection conn, string name, string secret)
        {
            var cmdtext = string.Format("CREATE CREDENTIAL {0} WITH IDENTITY = 'SHARED ACCESS SIGNATURE', SECRET = '{1}'", QuoteIdentifier(name), QuoteLiteral(secret));
            conn.Execute(cmdtext);
        }

        public static bool IsCredentialExisted(this SqlConnection conn, string name)
        {
            return conn.Query("select * from sys.credentials where name={0}", name).Rows.Count > 0;
        }

        private static string QuoteIdentifier(string value)
        {
            // Brackets the name and doubles any closing bracket, so a]b becomes [a]]b]; null gives
            // [].
            return "[" + (value ?? string.Empty).Replace("]", "]]") + "]";
        }

        private static string QuoteLiteral(string value)
        {
            // Doubles each apostrophe, so O'Neil becomes O''Neil; the surrounding quotes come from
            // the caller's format string.
            return (value ?? string.Empty).Replace("'", "''");
        }
    }
}
