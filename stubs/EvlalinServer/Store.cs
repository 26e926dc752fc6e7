// Stands in for the product's servers (API, report and update): the SQLite store behind them.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using Microsoft.Data.Sqlite;

namespace EvlalinServer
{
    /// <summary>
    /// One SQLite connection made from the project's schema (AppContext.Schema through DbMigration).
    /// Rows are read into the 001 entity types, so SQLite's Int64, double and text come back as the
    /// types the client's CSV and XML expect. Callers serialise use with lock (store).
    /// </summary>
    public class Store : IDisposable
    {
        static readonly Assembly EntityAssembly = typeof(evlalin.Access).Assembly;
        static readonly Regex TopRegex = new Regex(@"^\s*top\s+(\d+)\s+", RegexOptions.IgnoreCase);
        static readonly Regex SelectTopRegex = new Regex(@"\bselect\s+top\s+(\d+)\s", RegexOptions.IgnoreCase);
        static readonly Regex IsNullRegex = new Regex(@"\bisnull\s*\(", RegexOptions.IgnoreCase);
        static readonly Regex AnyRegex = new Regex(@"=\s*any\s*\(", RegexOptions.IgnoreCase);
        static readonly Regex AllRegex = new Regex(@"([\w\]\[.]+)\s*=\s*all\s*\(", RegexOptions.IgnoreCase);
        static readonly Regex DateAddRegex = new Regex(@"\bdateadd\s*\(\s*(year|month|day|hour|minute|second)\s*,", RegexOptions.IgnoreCase);
        static readonly Regex ParenthesizedOperandRegex = new Regex(@"(\bas\s*\(\s*|\b(?:union(?:\s+all)?|except|intersect)\s*)\(\s*select\b", RegexOptions.IgnoreCase);

        public SqliteConnection Connection { get; }

        public Store(string file, string seedFile)
        {
            var fresh = !File.Exists(file);
            Connection = new SqliteConnection("Data Source=" + file);
            Connection.Open();
            // As on SQL Server, text compares case-insensitively (NOCASE on the column serves its keys
            // and indexes too, which a replaced BINARY does not), and money keeps its fraction: as
            // REAL a whole amount stays fractional (NUMERIC makes it an integer), and so do its sums.
            var schema = evlalin.AppContext.Schema;
            foreach (var column in schema.Tables.SelectMany(t => t.Columns))
            {
                if (column.DataType == "money")
                    column.DataType = "real";
                if (column.DataType == "ntext" || column.DataType == "nvarchar")
                    (column.DataType, column.Length) = (column.DataType + (column.Length > 0 ? "(" + column.Length + ")" : "") + " COLLATE NOCASE", 0);
            }
            new DbMigration(Connection, null, new Version(1, 0, 0), schema).Migrate();
            // Seed rows go only into a new file, so restarting on the same file keeps its rows.
            if (fresh && seedFile != null)
            {
                try
                {
                    Seed(XElement.Load(seedFile));
                }
                catch
                {
                    // A seed that fails leaves no half-made file behind, so the next start seeds again.
                    Connection.Dispose();
                    SqliteConnection.ClearAllPools();
                    File.Delete(file);
                    throw;
                }
            }
        }

        /// <summary>
        /// The seed is an XML document whose children are rows: the element is the table (an e*
        /// entity, or eID), the attributes its columns.
        /// </summary>
        public void Seed(XElement root)
        {
            using (var trans = Connection.BeginTransaction())
            {
                foreach (var row in root.Elements())
                {
                    var name = row.Name.LocalName;
                    if (name == "eID")
                    {
                        Connection.Execute(trans, "INSERT INTO [eID] ([IDName], [CurrentID]) VALUES ({0}, {1})",
                            (string)row.Attribute("IDName"), (int)row.Attribute("CurrentID"));
                        continue;
                    }
                    var type = EntityType(name);
                    var item = new XElement("Rows", row).ToObject(type);
                    Generic(nameof(InsertOne), type).Invoke(this, new object[] { trans, item });
                }
                trans.Commit();
            }
        }

        void InsertOne<T>(DbTransaction trans, T item)
        {
            var list = new DbList<T>();
            list.Add(item);
            DbConnectionExtensions.Write(Connection, trans, list);
        }

        public static Type EntityType(string name)
        {
            var type = name != null && Regex.IsMatch(name, @"^[ev]\w+$") ? EntityAssembly.GetType("evlalin." + name) : null;
            // The z* tables' rows are classes nested in the code that keeps them (Searcher's index).
            if (name != null && Regex.IsMatch(name, @"^z\w+$"))
                type = EntityAssembly.GetTypes().SingleOrDefault(t => t.DeclaringType != null && t.Name == name);
            return type ?? throw new ArgumentException($"No such table `{name}'.");
        }

        public static MethodInfo Generic(string name, Type type)
        {
            return typeof(Store).GetMethod(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)
                .MakeGenericMethod(type);
        }

        /// <summary>
        /// The client's SQL with T-SQL's leading <c>Top N</c> in the column list moved to a
        /// trailing LIMIT N.
        /// </summary>
        public static string Select(string table, string columns, string options, int limit = 0, int offset = 0)
        {
            columns = string.IsNullOrEmpty(columns) ? "*" : columns;
            var top = TopRegex.Match(columns);
            if (top.Success)
            {
                columns = columns.Substring(top.Length);
                limit = int.Parse(top.Groups[1].Value, CultureInfo.InvariantCulture);
            }
            var sql = "SELECT " + columns + " FROM [" + table + "] " + options;
            if (limit > 0)
                sql += " LIMIT " + limit;
            if (offset > 0)
                sql += (limit > 0 ? "" : " LIMIT -1") + " OFFSET " + offset;
            return sql;
        }

        public DbList<T> ReadList<T>(DbTransaction trans, string sql, params object[] parameters)
        {
            var list = new DbList<T>();
            foreach (T item in ReadObjects(trans, typeof(T), sql, parameters))
                list.Add(item);
            list.AcceptChanges();
            return list;
        }

        /// <summary>
        /// The client's free SQL with T-SQL's <c>ISNULL(a, b)</c> as IFNULL, <c>v = ANY (subquery)</c> as
        /// <c>v IN (subquery)</c>, <c>v = ALL (subquery)</c> as <c>NOT EXISTS (subquery EXCEPT SELECT v)</c>,
        /// <c>DATEADD(unit, n, date)</c> as <c>datetime(date, n || ' units')</c>, a parenthesized operand
        /// of a compound select (<c>(SELECT … EXCEPT SELECT …) UNION (…)</c>) as <c>SELECT * FROM (…)</c>,
        /// and the <c>SELECT TOP n</c> of its outermost (last) select moved to a trailing LIMIT n.
        /// </summary>
        public static string FromTSql(string sql)
        {
            sql = IsNullRegex.Replace(sql, "IFNULL(");
            sql = ParenthesizedOperandRegex.Replace(sql, "$1SELECT * FROM (SELECT");
            for (var add = DateAddRegex.Match(sql); add.Success; add = DateAddRegex.Match(sql))
            {
                int start = add.Index + add.Length, comma = -1, end = start;
                for (int depth = 1; depth > 0; end++)
                {
                    depth += sql[end] == '(' ? 1 : sql[end] == ')' ? -1 : 0;
                    if (sql[end] == ',' && depth == 1 && comma < 0)
                        comma = end;
                }
                sql = sql.Substring(0, add.Index) + "datetime(" + sql.Substring(comma + 1, end - comma - 2) + ", (" + sql.Substring(start, comma - start)
                    + ") || ' " + add.Groups[1].Value.ToLowerInvariant() + "s')" + sql.Substring(end);
            }
            sql = AnyRegex.Replace(sql, " IN (");
            for (var all = AllRegex.Match(sql); all.Success; all = AllRegex.Match(sql))
            {
                int start = all.Index + all.Length, end = start;
                for (int depth = 1; depth > 0; end++)
                    depth += sql[end] == '(' ? 1 : sql[end] == ')' ? -1 : 0;
                sql = sql.Substring(0, all.Index) + "NOT EXISTS (" + sql.Substring(start, end - 1 - start) + " EXCEPT SELECT "
                    + all.Groups[1].Value + ")" + sql.Substring(end);
            }
            var tops = SelectTopRegex.Matches(sql);
            if (tops.Count == 0)
                return sql;
            var top = tops[tops.Count - 1];
            return sql.Substring(0, top.Index) + "SELECT " + sql.Substring(top.Index + top.Length) + " LIMIT " + top.Groups[1].Value;
        }

        public List<object> ReadObjects(DbTransaction trans, Type type, string sql, params object[] parameters)
        {
            using (var command = Connection.CreateDbCommand(trans, FromTSql(sql), parameters))
            using (var reader = command.ExecuteReader())
                return reader.Read(type).ToList();
        }

        /// <summary>
        /// SQLite hands back Int64, double, text or blob; this turns them into the property's type.
        /// </summary>
        public static object Coerce(object value, Type type)
        {
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
                return value;
            if (target == typeof(DateTime))
                return value is string s ? DateTime.Parse(s, CultureInfo.InvariantCulture) : new DateTime(Convert.ToInt64(value));
            if (target == typeof(bool))
                return value is string b ? b == "1" || bool.Parse(b) : Convert.ToInt64(value) != 0;
            if (target.IsEnum)
                return Enum.Parse(target, Convert.ToString(value, CultureInfo.InvariantCulture), true);
            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Applies a change-set CSV (states and original keys included) to the entity's table.
        /// </summary>
        public void WriteCsv<T>(DbTransaction trans, Stream csv)
        {
            DbConnectionExtensions.Write(Connection, trans, DbList<T>.FromCsv(csv));
        }

        public string ListToCsv<T>(DbList<T> list)
        {
            var ms = new MemoryStream();
            list.ToCsv(ms, false, true);
            return new StreamReader(new MemoryStream(ms.ToArray())).ReadToEnd();
        }

        public string ReadCsv<T>(DbTransaction trans, string sql, object[] parameters)
        {
            return ListToCsv(ReadList<T>(trans, sql, parameters));
        }

        /// <summary>
        /// Free SQL answered as CSV with the columns it selects, typed as QueryTable types them.
        /// </summary>
        public string QueryCsv(DbTransaction trans, string sql, object[] parameters)
        {
            var ms = new MemoryStream();
            using (var reader = QueryTable(trans, sql, parameters).CreateDataReader())
                reader.ReadToCsv(ms);
            return new StreamReader(new MemoryStream(ms.ToArray())).ReadToEnd();
        }

        /// <summary>
        /// A DataTable of the columns the SQL selects (a repeated name once, the first), typed as SQL
        /// Server types them: a column of a table or view by its declared type (datetime, int, money,
        /// float, bit …); a computed one by all its values: decimal if one is fractional (money is kept
        /// as REAL, so sums of money are), else int if they are whole, else text.
        /// </summary>
        public DataTable QueryTable(DbTransaction trans, string sql, object[] parameters)
        {
            var table = new DataTable();
            using (var command = Connection.CreateDbCommand(trans, FromTSql(sql), parameters))
            using (var reader = command.ExecuteReader())
            {
                // A statement that selects nothing (UPDATE …) has no schema.
                var columns = reader.FieldCount == 0 ? null : reader.GetSchemaTable().Rows;
                var rows = new List<object[]>();
                while (reader.Read())
                {
                    rows.Add(new object[reader.FieldCount]);
                    reader.GetValues(rows[rows.Count - 1]);
                }
                var kept = new List<int>();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    if (table.Columns.Contains(reader.GetName(i)))
                        continue;
                    var values = rows.Select(row => row[i]).Where(value => value != DBNull.Value).ToList();
                    table.Columns.Add(reader.GetName(i), !(bool)columns[i]["IsExpression"] ? ColumnType((string)columns[i]["DataTypeName"])
                        : values.Any(value => value is double) ? typeof(decimal) : values.All(value => value is long) ? typeof(int) : typeof(string));
                    kept.Add(i);
                }
                foreach (var values in rows)
                    table.Rows.Add(kept.Select((i, n) => values[i] == DBNull.Value ? DBNull.Value : Coerce(values[i], table.Columns[n].DataType)).ToArray());
            }
            return table;
        }

        static Type ColumnType(string declared)
        {
            switch (declared.ToLowerInvariant())
            {
                case "datetime": return typeof(DateTime);
                case "int": return typeof(int);
                case "smallint": return typeof(short);
                case "bigint": case "integer": return typeof(long);
                case "money": case "real": return typeof(decimal);
                case "float": return typeof(double);
                case "bit": return typeof(bool);
                case "blob": case "varbinary": return typeof(byte[]);
                default: return typeof(string);
            }
        }

        /// <summary>
        /// eID as 004's CreateID keeps it: a missing row starts at 0, count IDs are reserved and the
        /// first is returned.
        /// </summary>
        public int CreateID(DbTransaction trans, string name, int count)
        {
            var current = Connection.ExecuteScalar<object>(trans, "SELECT [CurrentID] FROM [eID] WHERE [IDName] = {0}", name);
            if (current == null)
                Connection.Execute(trans, "INSERT INTO [eID] ([IDName], [CurrentID]) VALUES ({0}, {1})", name, count);
            else
                Connection.Execute(trans, "UPDATE [eID] SET [CurrentID] = {1} WHERE [IDName] = {0}", name, Convert.ToInt32(current) + count);
            return (current == null ? 0 : Convert.ToInt32(current)) + 1;
        }

        public void Dispose()
        {
            Connection.Dispose();
        }
    }
}
