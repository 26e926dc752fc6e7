using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.IO;

namespace System.Data.Async
{
    /// <summary>
    /// Connection Extensions
    /// </summary>
    public static class DbConnectionExtensions
    {
        #region Query
        /// <summary>
        /// Create a query on a database connection. The return entity is typed T
        /// </summary>
        /// <param name="conn">The connection object</param>
        /// <param name="columns">A comma delimited list of table columns. ex. *, Name, Record.ID</param>
        /// <param name="options">The SQL command after the SELECT statement. ex. Where Name=@p1, @p_0 </param>
        /// <param name="parameters">Values of the parameters.</param>
        /// <typeparam name="T">The type of the entity. Type name should match a queryable table name</typeparam>
        /// <returns>A collection of objects type T</returns>
        public static async Task<DbList<T>> ReadAsync<T>(this DbConnection conn, string columns, string options, params object[] parameters)
        {
            return await ReadAsync<T>(conn, null, columns, options, parameters);
        }

        /// <summary>
        /// Create a query on a database connection. The return entity is typed T
        /// </summary>
        /// <param name="trans">The transaction object in which the query will take place</param>
        /// <param name="columns">A comma delimited list of table columns. ex. *, Name, Record.ID</param>
        /// <param name="options">The SQL command after the SELECT statement. ex. Where Name=@p1, @p_0</param>
        /// <param name="parameters">Values of the parameters.</param>
        /// <typeparam name="T">The type of the entity. Type name should match a queryable table name.</typeparam>
        /// <returns>A collection of objects type T</returns>
        public static async Task<DbList<T>> ReadAsync<T>(this DbTransaction trans, string columns, string options, params object[] parameters)
        {
            return await ReadAsync<T>(trans.Connection, trans, columns, options, parameters);
        }

        /// <summary>
        /// Create a query on a database connection. The return entity is typed T
        /// </summary>
        /// <param name="conn">The connection object</param>
        /// <param name="trans">The transaction object in which the query will take place</param>
        /// <param name="columns">A comma delimited list of table columns. ex. *, Name, Record.ID</param>
        /// <param name="options">The SQL command after the SELECT statement. ex. Where Name=@p1, @p_0 </param>
        /// <param name="parameters">Values of the parameters.</param>
        /// <typeparam name="T">The type of the entity. Type name should match a queryable table name</typeparam>
        /// <returns>A collection of objects type T</returns>
        public static async Task<DbList<T>> ReadAsync<T>(DbConnection conn, DbTransaction trans, string columns, string options, params object[] parameters)
        {
            // Rows come back marked unchanged, so a later WriteAsync sends only edits made after
            // this read.
            var list = new DbList<T>();
            foreach (T t in await ReadObjectsAsync(conn, trans, typeof(T), columns, options, parameters))
            {
                list.Add(t);
            }

            // Without this call every row just read would count as added and WriteAsync would
            // insert it again.
            list.AcceptChanges();
            return list;
        }

        private async static Task<IEnumerable<object>> ReadObjectsAsync(DbConnection conn, DbTransaction trans, Type type, string columns, string options, params object[] parameters)
        {
            // When options is empty the text is just the column list, so a full statement can be
            // passed whole in columns.
            string cmd = columns;
            if (options != "")
            {
                cmd = columns + " " + options;
            }

            // Anything not starting with "select " is a column list, and the table is taken from
            // the type name. For example, ReadAsync<Customer>("Name", "where ID={0}", 5) runs
            // "SELECT Name FROM Customer where ID=@p_0".
            if (!cmd.ToLower().StartsWith("select "))
            {
                cmd = "SELECT " + columns + " FROM " + type.Name + " " + options;
            }

            using (var dbc = CreateDbCommand(conn, trans, cmd, parameters))
            {
                using (var reader = await dbc.ExecuteReaderAsync())
                {
                    // The reader must be read to the end here, before the using blocks dispose it
                    // and the command.
                    return reader.Read(type);
                }
            }
        }
        #endregion

        #region ReadAsync
        /// <summary>
        /// Extension method on reader object to Read data from the database
        /// </summary>
        /// <param name="reader">A SQL reader objects from capable of supporting reflection</param>
        /// <typeparam name="T">The type of the entity created from the SQL reader</typeparam>
        public static async Task<IEnumerable<T>> ReadAsync<T>(this DbDataReader reader)
        {
            var list = new List<T>();
            var type = typeof(T);
            foreach (T item in await ReadAsync(reader, type))
            {
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Extension method on reader object to Read data from the database
        /// </summary>
        /// <param name="reader">A SQL reader objects from capable of supporting reflection</param>
        /// <param name="type">The type of the entity being created</param>
        /// <returns>A collection of objects created from the reader</returns>
        public async static Task<IEnumerable<object>> ReadAsync(this DbDataReader reader, Type type)
        {
            // Each reader column is matched to a property once, by exact name, before any row is
            // read. A column with no matching property gets null here and is skipped for every
            // row.
            var propertiesMap = new PropertyInfo[reader.FieldCount];
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string name = reader.GetName(i);
                PropertyInfo pi = type.GetProperty(name);
                propertiesMap[i] = pi;
            }

            var list = new List<object>();
            while (await reader.ReadAsync())
            {
                // T needs a public parameterless constructor.
                object t = Activator.CreateInstance(type);
                var array = new object[propertiesMap.Length];
                // GetValues fills the array in field order, so array[i] lines up with
                // propertiesMap[i].
                reader.GetValues(array);
                for (int i = 0; i < propertiesMap.Length; i++)
                {
                    PropertyInfo pi = propertiesMap[i];
                    if (pi != null)
                    {
                        object val = array[i];
                        // A DBNull value leaves the property at the value the constructor gave it.
                        // A value of another type is converted to the property type.
                        if (val != DBNull.Value)
                        {
                            pi.SetValue(t, DbCommandHelper.FromDBValue(val, pi.PropertyType), null);
                        }
                    }
                }

                list.Add(t);
            }

            return list;
        }
        #endregion

        #region WriteAsync T
        /// <summary>
        /// Insert, Update or Delete any changes in the entities collection
        /// </summary>
        /// <param name="conn">The connection object to use</param>
        /// <param name="list">The collection of items to process</param>
        /// <typeparam name="T">The type of entity to save. Type name should match a table in the database</typeparam>
        public async static Task WriteAsync<T>(this DbConnection conn, DbList<T> list)
        {
            await WriteAsync<T>(conn, null, list);
        }

        /// <summary>
        /// Insert, Update or Delete any changes in the entities collection
        /// </summary>
        /// <param name="trans">The transaction object to use</param>
        /// <param name="list">The collection of items to process</param>
        /// <typeparam name="T">The type of entity to save. Type name should match a table in the database</typeparam>
        public async static Task WriteAsync<T>(this DbTransaction trans, DbList<T> list)
        {
            await WriteAsync<T>(trans.Connection, trans, list);
        }

        /// <summary>
        /// Insert, Update or Delete any changes in the entities collection
        /// </summary>
        /// <param name="conn">The connection object to use</param>
        /// <param name="trans">The transaction object to use</param>
        /// <param name="list">The collection of items to process</param>
        /// <typeparam name="T">The type of entity to save. Type name should match a table in the database</typeparam>
        public async static Task WriteAsync<T>(DbConnection conn, DbTransaction trans, DbList<T> list)
        {
            Type type = typeof(T);
            PropertyInfo[] props = type.GetProperties();
            // The delete, update and insert statements are built once from all public properties
            // and reused for every item.
            string delCmd = DbCommandHelper.DeleteCommand(type.Name, props);
            string updCmd = DbCommandHelper.UpdateCommand(type.Name, props);
            string insCmd = DbCommandHelper.InsertCommand(type.Name, props);

            // A transaction is opened only when the caller passed none. Only a transaction opened
            // here is committed or rolled back here; a caller's transaction stays open for the
            // caller to end.
            bool startTrans = false;
            if (trans == null)
            {
                startTrans = true;
                trans = conn.BeginTransaction();
            }

            try
            {
                // Deletes run first, then updates, then inserts. With this order a row can be
                // removed and a new row with the same key added in one save without a key clash.
                foreach (T item in list.ItemsStates.Keys)
                {
                    DbItem<T> dbitem = list.ItemsStates[item];
                    if (dbitem.State == ItemState.Deleted)
                    {
                        // Deletes match rows by the values the item had when it was read, not its
                        // current values.
                        object[] vals = DbCommandHelper.GetValues(dbitem.Original, props, true);
                        await ExecuteAsync(conn, trans, delCmd, vals);
                    }
                }

                foreach (T item in list.ItemsStates.Keys)
                {
                    DbItem<T> dbitem = list.ItemsStates[item];
                    if (dbitem.State == ItemState.Modified)
                    {
                        // The new values come first and the original key values after them, so the
                        // parameter numbers in the update command follow that order.
                        object[] vals1 = DbCommandHelper.GetValues(item, props);
                        object[] vals2 = DbCommandHelper.GetValues(dbitem.Original, props, true);
                        var coll = new List<object>();
                        coll.AddRange(vals1);
                        coll.AddRange(vals2);
                        await ExecuteAsync(conn, trans, updCmd, coll.ToArray());
                    }
                }

                foreach (T item in list.ItemsStates.Keys)
                {
                    if (list.ItemsStates[item].State == ItemState.Added)
                    {
                        object[] vals = DbCommandHelper.GetValues(item, props);
                        await ExecuteAsync(conn, trans, insCmd, vals);
                    }
                }

                if (startTrans)
                {
                    trans.Commit();
                    trans.Dispose();
                }

                // Change states are cleared only after every statement has succeeded. If any
                // statement throws, the list keeps its states and the same save can be tried
                // again.
                list.AcceptChanges();
            }
            catch
            {
                if (startTrans)
                {
                    trans.Rollback();
                    trans.Dispose();
                }

                throw;
            }
        }
        #endregion
        #region ReadXml/Csv

        public static async Task<IEnumerable<XElement>> ReadToXmlAsync(DbConnection conn, DbTransaction trans, string tableName, string columns, string options, params object[] parameters)
        {
            string cmd = columns;
            // Unlike ReadObjectsAsync, a non-empty options is not appended when columns is already
            // a full SELECT.
            if (!cmd.ToLower().StartsWith("select "))
            {
                cmd = "SELECT " + columns + " FROM " + tableName + " " + options;
            }

            // in case [Order]
            if (tableName.StartsWith("[") && tableName.EndsWith("]"))
            {
                // Square brackets are stripped so the name can be used as an XML element name,
                // which may not contain them.
                tableName = tableName.Substring(1, tableName.Length - 2);
            }

            using (var dbc = CreateDbCommand(conn, trans, cmd, parameters))
            {
                using (var reader = await dbc.ExecuteReaderAsync())
                {
                    return await reader.ReadToXmlAsync(tableName);
                }
            }
        }

        public async static Task<IEnumerable<XElement>> ReadToXmlAsync(this DbConnection conn, string tableName, string columns, string options, params object[] parameters)
        {
            return await ReadToXmlAsync(conn, null, tableName, columns, options, parameters);
        }

        public async static Task<IEnumerable<XElement>> ReadToXmlAsync(this DbDataReader reader, string tableName)
        {
            var list = new List<XElement>();

            while (await reader.ReadAsync())
            {
                // Each row becomes one element named after the table. NULL columns are left out
                // rather than written as empty attributes.
                var node = new XElement(tableName);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    string name = reader.GetName(i);
                    object val = reader.GetValue(i);
                    if (val != DBNull.Value)
                    {
                        node.SetAttrValue(name, val);
                    }
                }

                list.Add(node);
            }

            return list;
        }

        public async static Task ReadToCsvAsync(DbConnection conn, DbTransaction trans, Stream stream, string tableName, string columns, string options, params object[] parameters)
        {
            string cmd = columns;
            if (!cmd.ToLower().StartsWith("select "))
            {
                cmd = "SELECT " + columns + " FROM " + tableName + " " + options;
            }

            // in case [Order]
            if (tableName.StartsWith("[") && tableName.EndsWith("]"))
            {
                tableName = tableName.Substring(1, tableName.Length - 2);
            }

            using (var dbc = CreateDbCommand(conn, trans, cmd, parameters))
            {
                using (var reader = await dbc.ExecuteReaderAsync())
                {
                    await reader.ReadToCsvAsync(stream);
                }
            }
        }

        public async static Task ReadToCsvAsync(this DbConnection conn, Stream stream, string tableName, string columns, string options, params object[] parameters)
        {
            await ReadToCsvAsync(conn, null, stream, tableName, columns, options, parameters);
        }

        public async static Task ReadToCsvAsync(this DbDataReader reader, Stream stream)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // Csv library doesn't deal so well with duplicate column names
            // So we only emit the first instance of a column and skip the other ones.
            var skippedColumnIndices = new HashSet<int>();

            // Extract schema information
            List<System.Text.CsvPropertySpecification> specifications;
            // A fresh dictionary is made for every row, so no value from an earlier row is carried
            // into the next one.
            Dictionary<string, object> dictionary;
            {
                HashSet<string> headerNames = new HashSet<string>();

                specifications = new List<System.Text.CsvPropertySpecification>();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    // Header names are compared by exact case.
                    if (headerNames.Contains(reader.GetName(i)))
                    {
                        // Duplicate header name
                        skippedColumnIndices.Add(i);
                    }
                    else
                    {
                        specifications.Add(new System.Text.CsvPropertySpecification(reader.GetName(i), reader.GetFieldType(i), false, false));
                        headerNames.Add(reader.GetName(i));
                    }
                }
            }

            var emitter = new System.Text.CsvEmitter { QuotingMode = System.Text.CsvQuotingMode.OnlyWhenNecessary };
            // Only the first column with a given name goes into the specifications, so the header
            // and the row dictionaries have the same set of keys.
            var serializer = new System.Text.CsvDictionarySerializer(specifications).Bind(emitter.Bind(stream));

            // emit header
            serializer.EmitHeaderRow();

            // then we iterate over the reader's contents and emit everything to the serializer.
            while (await reader.ReadAsync())
            {
                dictionary = new Dictionary<string, object>();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    if (!skippedColumnIndices.Contains(i))
                    {
                        // Values are read by index, so a skipped duplicate can never overwrite the
                        // value of the first column with that name.
                        dictionary[reader.GetName(i)] = reader.GetValue(i);
                    }
                }

                serializer.EmitRow(dictionary);
            }
        }
        #endregion

        public static void XmlWrite(DbConnection conn, DbTransaction trans, IEnumerable<XElement> nodes)
        {
            // With no nodes the method returns before any query. Otherwise the first node's name
            // gives the table for all the nodes.
            if (nodes.Count() == 0)
            {
                return;
            }

            string tableName = nodes.First().Name.LocalName;
            // in case dbname.dbo.tablename
            if (tableName.Contains("."))
            {
                // A dotted name is refused before it is joined into the SQL text.
                throw new Exception("Write command cannot be used for table name with '.' (hex: 2E) character");
            }

            // "where 1=0" returns no rows, only the table's columns, as a blank table that the
            // nodes are then loaded into.
            var table = conn.Query(trans, "select * from " + tableName + " where 1=0");
            table.XmlWrite(nodes);
            DbTableExtensions.Save(conn, trans, table);
        }

        public static void XmlWrite(this DbConnection conn, IEnumerable<XElement> nodes)
        {
            XmlWrite(conn, null, nodes);
        }


        public static void CsvWrite(DbConnection conn, DbTransaction trans, string tableName, Stream stream)
        {
            // in case dbname.dbo.tablename
            if (tableName.Contains("."))
            {
                throw new Exception("Write command cannot be used for table with '.' (hex: 2E) character");
            }

            // As in XmlWrite, this returns only the table's columns, which the CSV rows are then
            // loaded into.
            var table = conn.Query(trans, "select * from " + tableName + " where 1=0");
            table.CsvWrite(stream);
            DbTableExtensions.Save(conn, trans, table);
        }

        public static void CsvWrite(this DbConnection conn, string tableName, Stream stream)
        {
            CsvWrite(conn, null, tableName, stream);
        }

        #region InsertAsync
        /// <summary>
        /// Insert values into database
        /// </summary>
        /// <param name="conn">The connection object to use</param>
        /// <param name="trans">A transaction if the insert will take place in transaction</param>
        /// <param name="values">List of values to insert into the database</param>
        public async static Task<bool> InsertAsync(DbConnection conn, DbTransaction trans, params object[] values)
        {
            if (values.Length == 0)
            {
                return false;
            }

            // All values are assumed to share the first value's type. One insert statement is
            // built from it and reused for each value.
            Type tableType = values[0].GetType();
            PropertyInfo[] props = tableType.GetProperties();
            string cmd = DbCommandHelper.InsertCommand(tableType.Name, props);

            int total = 0;
            foreach (object t in values)
            {
                object[] vals = DbCommandHelper.GetValues(t, props);
                int ret = await ExecuteAsync(conn, trans, cmd, vals);
                total = total + ret;
            }

            // True when at least one row was inserted in total, not when every insert succeeded.
            return total > 0;
        }

        /// <summary>
        /// Insert a values into database - see notes for InsertAsync
        /// </summary>
        /// <param name="conn">The connection object to use</param>
        /// <param name="values">List of values to insert into the database</param>
        public async static Task<bool> InsertAsync(this DbConnection conn, params object[] values)
        {
            return await InsertAsync(conn, null, values);
        }

        /// <summary>
        /// Insert a values into database - see notes for InsertAsync
        /// </summary>
        /// <param name="trans">A transaction if the insert will take place in transaction</param>
        /// <param name="values">List of values to insert into the database</param>
        public async static Task<bool> InsertAsync(this DbTransaction trans, params object[] values)
        {
            return await InsertAsync(trans.Connection, trans, values);
        }
        #endregion

        #region DeleteAsync
        /// <summary>
        /// Create delete rows from database
        /// </summary>
        /// <param name="conn">The connection object to use</param>
        /// <param name="trans">A transaction if the delete will take place in transaction</param>
        /// <param name="values">List of values to delete from the database</param>
        public async static Task<int> DeleteAsync(DbConnection conn, DbTransaction trans, params object[] values)
        {
            if (values.Length == 0)
            {
                return 0;
            }

            Type tableType = values[0].GetType();
            PropertyInfo[] props = tableType.GetProperties();
            string cmd = DbCommandHelper.DeleteCommand(tableType.Name, props);

            int total = 0;
            foreach (object t in values)
            {
                // As in WriteAsync, the delete statement is filled with the key values of each
                // object.
                object[] vals = DbCommandHelper.GetValues(t, props, true);
                int ret = await ExecuteAsync(conn, trans, cmd, vals);
                total = total + ret;
            }

            return total;
        }

        /// <summary>
        /// Create delete rows from database
        /// </summary>
        /// <param name="conn">The connection object to use</param>
        /// <param name="values">List of values to delete from the database</param>
        public async static Task<int> DeleteAsync(this DbConnection conn, params object[] values)
        {
            return await DeleteAsync(conn, null, values);
        }

        /// <summary>
        /// Create delete rows from database
        /// </summary>
        /// <param name="trans">A transaction if the delete will take place in transaction</param>
        /// <param name="values">List of values to delete from the database</param>
        public async static Task<int> DeleteAsync(this DbTransaction trans, params object[] values)
        {
            return await DeleteAsync(trans.Connection, trans, values);
        }
        #endregion

        #region UpdateAsync
        /// <summary>
        /// Update values in database
        /// </summary>
        /// <param name="conn">The connection object to use</param>
        /// <param name="trans">A transaction if the update will take place in transaction</param>
        /// <param name="values">List of values to update in the database</param>
        public async static Task<bool> UpdateAsync<T>(DbConnection conn, DbTransaction trans, params T[] values)
        {
            if (values.Length == 0)
            {
                return false;
            }

            Type tableType = values[0].GetType();
            PropertyInfo[] props = tableType.GetProperties();
            string cmd = DbCommandHelper.UpdateCommand(tableType.Name, props);

            bool ret = false;
            foreach (T t in values)
            {
                object[] vals1 = DbCommandHelper.GetValues(t, props);
                // The current object supplies both the new values and the key values, so the row
                // is found by the keys it has now.
                object[] vals2 = DbCommandHelper.GetValues(t, props, true);
                var coll = new List<object>();
                coll.AddRange(vals1);
                coll.AddRange(vals2);
                // Only the last value's result is returned; earlier updates that matched no row do
                // not change it.
                ret = await ExecuteAsync(conn, trans, cmd, coll.ToArray()) > 0;
            }

            return ret;
        }
        /// <summary>
        /// Update values in database
        /// </summary>
        /// <param name="conn">The connection object to use</param>
        /// <param name="values">List of values to update in the database</param>
        public async static Task<bool> UpdateAsync<T>(this DbConnection conn, params T[] values)
        {
            return await UpdateAsync<T>(conn, null, values);
        }

        /// <summary>
        /// Update values in database
        /// </summary>
        /// <param name="trans">A transaction if the update will take place in transaction</param>
        /// <param name="values">List of values to update in the database</param>
        public async static Task<bool> UpdateAsync<T>(this DbTransaction trans, params T[] values)
        {
            return await UpdateAsync<T>(trans.Connection, trans, values);
        }
        #endregion

        #region UpdateOrInsertAsync
        /// <summary>
        /// Update or insert values to the database
        /// </summary>
        /// <param name="conn">The connection object to use</param>
        /// <param name="trans">A transaction if the update or insert will take place in transaction</param>
        /// <param name="values">List of values to either update or insert into the database</param>
        public async static Task<bool> UpdateOrInsertAsync(DbConnection conn, DbTransaction trans, params object[] values)
        {
            if (values.Length == 0)
            {
                return false;
            }

            Type tableType = values[0].GetType();
            PropertyInfo[] props = tableType.GetProperties();

            int total = 0;
            foreach (object v in values)
            {
                // An update that touches no row is followed by an insert. The result is true only
                // when at least one insert happened.
                bool ret = await UpdateAsync<object>(conn, trans, v);
                if (!ret)
                {
                    await InsertAsync(conn, trans, v);
                    total++;
                }
            }

            return total > 0;
        }

        /// <summary>
        /// Update or insert values to the database
        /// </summary>
        /// <param name="conn">The connection object to use</param>
        /// <param name="values">List of values to either update or insert into the database</param>
        public async static Task<bool> UpdateOrInsertAsync(this DbConnection conn, params object[] values)
        {
            return await UpdateOrInsertAsync(conn, null, values);
        }

        /// <summary>
        /// Update or insert values to the database
        /// </summary>
        /// <param name="trans">A transaction if the update or insert will take place in transaction</param>
        /// <param name="values">List of values to either update or insert into the database</param>
        public async static Task<bool> UpdateOrInsertAsync(this DbTransaction trans, params object[] values)
        {
            return await UpdateOrInsertAsync(trans.Connection, trans, values);
        }
        #endregion
        #region ExecuteAsync Scalar
        /// <summary>
        /// Executes queries on the database connection
        /// </summary>
        /// <param name="conn">A connection to the database</param>
        /// <param name="cmd">A SQL command</param>
        /// <param name="parameters">A collection of parameters, must match number of parameters passed.</param>
        /// <returns>Returns number of rows affected</returns>
        public async static Task<int> ExecuteAsync(this DbConnection conn, string cmd, params object[] parameters)
        {
            return await ExecuteAsync(conn, null, cmd, parameters);
        }

        /// <summary>
        /// Executes queries on the database transaction
        /// </summary>
        /// <param name="trans">A transaction</param>
        /// <param name="cmd">A SQL command</param>
        /// <param name="parameters">A collection of parameters, must match number of parameters passed.</param>
        /// <returns>Returns number of rows affected</returns>
        public async static Task<int> ExecuteAsync(this DbTransaction trans, string cmd, params object[] parameters)
        {
            return await ExecuteAsync(trans.Connection, trans, cmd, parameters);
        }

        /// <summary>
        /// Executes queries on the database connection
        /// </summary>
        /// <param name="conn">A connection to the database</param>
        /// <param name="trans">A transaction if the command will take place in transaction</param>
        /// <param name="cmd">A SQL command</param>
        /// <param name="parameters">A collection of parameters, must match number of parameters passed.</param>
        /// <returns>Returns number of rows affected</returns>
        public async static Task<int> ExecuteAsync(DbConnection conn, DbTransaction trans, string cmd, params object[] parameters)
        {
            using (var dbc = CreateDbCommand(conn, trans, cmd, parameters))
            {
                // A timeout of 0 means no limit, so long statements are never cut off by the
                // command.
                dbc.CommandTimeout = 0;
                return await dbc.ExecuteNonQueryAsync();
            }
        }

        /// <summary>
        /// Execute a SQL command on the database connection that returns a scalar value. This is similar to SELECT Count, or SELECT CustomerName WHERE CustomerID = @p_0'
        /// </summary>
        /// <param name="conn">A connection to the database</param>
        /// <param name="cmd">A SQL command</param>
        /// <param name="parameters">A collection of parameters, must match number of parameters passed.</param>
        /// <returns>A single value.</returns>
        public async static Task<object> ExecuteScalarAsync(DbConnection conn, DbTransaction trans, string cmd, params object[] parameters)
        {
            try
            {
                using (var dbc = CreateDbCommand(conn, trans, cmd, parameters))
                {
                    dbc.CommandTimeout = 0;
                    return await dbc.ExecuteScalarAsync();
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Execute a SQL command on the database connection that returns a scalar value. This is similar to SELECT Count, or SELECT CustomerName WHERE CustomerID = @p_0'
        /// </summary>
        /// <param name="conn">A connection to the database</param>
        /// <param name="cmd">A SQL command</param>
        /// <param name="parameters">A collection of parameters, must match number of parameters passed.</param>
        /// <typeparam name="T">The type of the return scalar value. This will cast the value return to the type passed.</typeparam>
        /// <returns>A single value</returns>
        public async static Task<T> ExecuteScalarAsync<T>(DbConnection conn, DbTransaction trans, string cmd, params object[] parameters)
        {
            object ret = await ExecuteScalarAsync(conn, trans, cmd, parameters);
            // A query that returns no row, or returns NULL, gives default(T) instead of a
            // conversion error.
            if (ret == null || ret == DBNull.Value)
            {
                return default(T);
            }

            return (T)Convert.ChangeType(ret, typeof(T));
        }
        #endregion


        public static DbCommand CreateDbCommand(DbConnection conn, DbTransaction trans, string cmd, params object[] parameters)
        {
            DbCommand dbc = conn.CreateCommand();
            dbc.Transaction = trans;
            dbc.CommandTimeout = 0;
            if (parameters != null)
            {
                for (int i = 0; i < parameters.Length; i++)
                {
                    string pname = "@p_" + i.ToString();
                    // Placeholders "{0}", "{1}" in the text become "@p_0", "@p_1". A literal "{0}"
                    // elsewhere in the SQL is replaced too.
                    cmd = cmd.Replace("{" + i.ToString() + "}", pname);
                    object value = parameters[i];
                    DbParameter param = dbc.CreateParameter();
                    param.ParameterName = pname;
                    param.Value = value;
                    if (value is string)
                    {
                        param.DbType = DbType.String;
                        // The parameter size is set to the string's length.
                        param.Size = ((string)value).Length; // MS SQL doesn't eval without this.
                    }
                    else if (value is Enum)
                    {
                        param.DbType = DbType.String;
                        // Enums are stored by name, not by number.
                        param.Value = ((Enum)value).ToString();
                    }
                    else if (value is long)
                    {
                        param.DbType = DbType.Int64;
                    }
                    else if (value is int)
                    {
                        param.DbType = DbType.Int32;
                    }
                    else if (value is short)
                    {
                        param.DbType = DbType.Int16;
                    }
                    else if (value is byte)
                    {
                        param.DbType = DbType.Byte;
                    }
                    else if (value is DateTime)
                    {
                        param.DbType = DbType.DateTime;
                    }
                    else if (value is DateTime?)
                    {
                        param.DbType = DbType.DateTime;
                    }
                    else if (value is double)
                    {
                        param.DbType = DbType.Double;
                    }
                    else if (value is float)
                    {
                        param.DbType = DbType.Single;
                    }
                    else if (value is decimal)
                    {
                        param.DbType = DbType.Decimal;
                    }
                    else if (value is bool)
                    {
                        param.DbType = DbType.Boolean;
                    }

                    dbc.Parameters.Add(param);
                }
            }

            dbc.CommandText = cmd;
            return dbc;
        }

        /// <summary>
        /// Replacement for @@Identity SQL or max(ID) which is not reliable on word or individial clients
        /// </summary>
        /// <param name="conn">The connection object to use</param>
        /// <param name="trans">The transaction object to use</param>
        /// <param name="name">A custom name to create the ID from</param>
        /// <param name="max">The maximum value of the ID</param>
        /// <param name="count">The number of IDs to consume. The server will return only one value</param>
        public async static Task<int> CreateIDAsync(DbConnection conn, DbTransaction trans, string name, int max = int.MaxValue, int count = 1)
        {
            // A count of 0 is treated as 1, so each call takes at least one ID.
            if (count == 0)
            {
                count = 1;
            }

            var watch = new Stopwatch();
            watch.Start();
            TimeSpan timeout = TimeSpan.FromSeconds(60);
            bool overMax = false;
            while (watch.Elapsed < timeout)
            {
                try
                {
                    // A missing name reads as 0, which makes the first ID returned 1.
                    int id = await ExecuteScalarAsync<int>(conn, trans, "select CurrentID from eID where IDName={0}", name);
                    if ((long)id + count > max)
                    {
                        overMax = true;
                        break;
                    }
                    // The update only succeeds when CurrentID is still the value just read. If
                    // another caller has moved it on, 0 rows change and the loop reads again. For
                    // example, with id 10 and count 5 the stored value becomes 15 and the call
                    // returns 11, reserving 11 to 15.
                    int _count = await ExecuteAsync(conn, trans, "UPDATE eID SET CurrentID={0} WHERE IDName={1} and CurrentID={2}",
                      id + count, name, id);
                    if (_count == 0)
                    {
                        // Zero rows changed can also mean no row exists yet for this name, so an
                        // insert is tried. If another caller inserted that name first, the key
                        // clash throws and the loop tries again.
                        _count =
                          await ExecuteAsync(conn, trans, "INSERT INTO eID (IDName, CurrentID) Values ({0}, {1})", name, id + count);
                    }

                    if (_count > 0)
                    {
                        return id + 1;
                    }
                }
                catch (Exception ex)
                {
                    // Errors are logged and retried every 100 ms until 60 seconds have passed,
                    // then the timeout exception is thrown.
                    ex.Log();
                    await Task.Delay(TimeSpan.FromSeconds(0.1));
                }
            }

            if (overMax)
            {
                throw new AppException("The maximum ID value was reached.");
            }

            throw new AppException("Timeout.");
        }

        public async static Task<int> CreateIDAsync(this DbTransaction trans, string name, int max = int.MaxValue, int count = 1)
        {
            return await CreateIDAsync(trans.Connection, trans, name, max, count);
        }

        public async static Task<int> CreateIDAsync(this DbConnection conn, string name, int max = int.MaxValue, int count = 1)
        {
            return await CreateIDAsync(conn, null, name, max, count);
        }
    }
}
