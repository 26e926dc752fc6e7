/*
 * Extension methods that map database rows to objects, XML elements or CSV, and write objects,
 * lists, XML and CSV back through ADO.NET commands. Every command is built by CreateDbCommand,
 * which turns {0}, {1} placeholders into named parameters. Reads build a SELECT from the type or
 * table name unless the caller passes a full SELECT, run it, and materialize every row before the
 * reader is disposed. Writes get their SQL from DbCommandHelper, based on the type's public
 * properties, and run it one value at a time through Execute. Execute, ExecuteScalar, Insert,
 * Delete, UpdateOrInsert, CreateID and the object reads lock on the connection object, so threads
 * sharing it are serialized; ExecuteAsync and the XML and CSV reads do not lock.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using System.Data;
using System.IO;

namespace System.Data
{
    public static class DbConnectionExtensions
    {
        /// <summary>
        /// Reads with no transaction; the three-argument overload shows how the statement is
        /// formed.
        /// </summary>
        public static DbList<T> Read<T>(this DbConnection conn, string columns, string options, params object[] parameters)
        {
            return Read<T>(conn, null, columns, options, parameters);
        }

        /// <summary>
        /// Uses the transaction's own Connection, so the command runs on the connection the
        /// transaction belongs to.
        /// </summary>
        public static DbList<T> Read<T>(this DbTransaction trans, string columns, string options, params object[] parameters)
        {
            return Read<T>(trans.Connection, trans, columns, options, parameters);
        }

        public static DbList<T> Read<T>(DbConnection conn, DbTransaction trans, string columns, string options, params object[] parameters)
        {
            // Each object is cast to T and added, and AcceptChanges runs once after the whole
            // load, the same step Write takes after a successful save.
            DbList<T> items = new DbList<T>();
            foreach (var i in ReadObjects(conn, trans, typeof(T), columns, options, parameters))
            { 
                items.Add((T)i);
            }
            items.AcceptChanges();
            return items;
        }
        
        /// <summary>
        /// Builds the statement, runs it, and returns rows that Read(reader, type) has already put
        /// in a list; this matters because the reader and command are disposed as this method
        /// returns.
        /// </summary>
        static IEnumerable<object> ReadObjects(DbConnection conn, DbTransaction trans, Type type, string columns, string options, params object[] parameters)
        {

            lock (conn)
            {
                string cmd = columns;

                // Options are appended only when non-empty, so a full query passed as columns with
                // options "" stays unchanged.
                if (options != "")
                {
                    cmd = columns + " " + options;
                }

                // The check is case-insensitive. When the text is not a full SELECT, the statement
                // is rebuilt from columns and options, with the type name as the table: columns
                // "Id, Name", options "where Id={0}" and type Customer give "SELECT Id, Name FROM
                // Customer where Id={0}".
                if (!cmd.ToLower().StartsWith("select "))
                {
                    cmd = "SELECT " + columns + " FROM " + type.Name + " " + options;
                }

                // Placeholders in cmd become parameters here; see CreateDbCommand.
                using (DbCommand dbc = CreateDbCommand(conn, trans, cmd, parameters))
                using (var reader = dbc.ExecuteReader())
                {
                    return reader.Read(type);
                }
            }
        }

        /// <summary>
        /// Iterates lazily over the list built by Read(reader, type), so all rows are pulled from
        /// the reader on the first MoveNext and each object is then cast to T.
        /// </summary>
        public static IEnumerable<T> Read<T>(this DbDataReader reader)
        {
            Type type = typeof(T);
            foreach (T t in reader.Read(type))
            {
                yield return t;
            }
        }

        /// <summary>
        /// Maps result columns to public properties by exact name, converting a value whose type
        /// differs; columns with no matching property are ignored, and DBNull leaves the property
        /// at its default value.
        /// </summary>
        public static IEnumerable<object> Read(this DbDataReader reader, Type type)
        {
            // Property lookup happens once per column, not once per row. GetProperty with only a
            // name matches public properties with exact case, and a null entry marks a column to
            // skip.
            PropertyInfo[] pis = new PropertyInfo[reader.FieldCount];
            for (int i = 0; i < reader.FieldCount; i++)
            {
                string pn = reader.GetName(i);
                pis[i] = type.GetProperty(pn);
            }


            List<object> rows = new List<object>();
            while (reader.Read())
            {
                // The type needs a public parameterless constructor for Activator.CreateInstance.
                object obj = Activator.CreateInstance(type);
                object[] values = new object[pis.Length];
                // GetValues fills values in column order, so values[i] lines up with pis[i].
                reader.GetValues(values);

                for (int i = 0; i < pis.Length; i++)
                {
                    var pi = pis[i];
                    if (pi != null)
                    {
                        object value = values[i];
                        if (value != DBNull.Value)
                        {
                            // Non-null values pass through DbCommandHelper.FromDBValue with the
                            // target property type before being set.
                            pi.SetValue(obj, DbCommandHelper.FromDBValue(value, pi.PropertyType), null);
                        }
                    }
                }
                rows.Add(obj);
            }
            return rows;
        }

        public static void Write<T>(this DbConnection conn, DbList<T> list)
        {
            Write<T>(conn, null, list);
        }

        public static void Write<T>(this DbTransaction trans, DbList<T> list)
        {
            Write<T>(trans.Connection, trans, list);
        }

        /// <summary>
        /// Saves the tracked changes of a DbList in three passes over ItemsStates, so within one
        /// call every delete runs before any update and every update before any insert. When no
        /// transaction is passed, one is opened here and committed and disposed; on any exception
        /// it is rolled back and disposed before rethrowing. A transaction supplied by the caller
        /// is left for the caller to finish.
        /// </summary>
        public static void Write<T>(DbConnection conn, DbTransaction trans, DbList<T> list)
        {
            Type type = typeof(T);
            // The three command strings are built once from all public properties and reused for
            // every item.
            PropertyInfo[] pis = type.GetProperties();
            string deleteStr = DbCommandHelper.DeleteCommand(type.Name, pis);
            string updateStr = DbCommandHelper.UpdateCommand(type.Name, pis);
            string insertStr = DbCommandHelper.InsertCommand(type.Name, pis);

            bool myTran = false;
            if (trans == null)
            {
                myTran = true;
                trans = conn.BeginTransaction();
            }
            try
            {
                //delete
                foreach (var obj in list.ItemsStates.Keys)
                {
                    var item = list.ItemsStates[obj];
                    if (item.State == ItemState.Deleted)
                    {
                        // Deleted items are matched using the values GetValues reads from Original
                        // with the true flag, not from the current object.
                        object[] PKvalues = DbCommandHelper.GetValues(item.Original, pis, true);
                        Execute(conn, trans, deleteStr, PKvalues);
                    }
                }

                //update
                foreach (var obj in list.ItemsStates.Keys)
                {
                    var item = list.ItemsStates[obj];
                    if (item.State == ItemState.Modified)
                    {
                        object[] values = DbCommandHelper.GetValues(obj, pis, false);
                        // Parameters are the current object's values followed by the PKvalues read
                        // from Original, so the statement filters on the state before the edit.
                        object[] PKvalues = DbCommandHelper.GetValues(item.Original, pis, true);
                        List<object> pvs = new List<object>();
                        pvs.AddRange(values);
                        pvs.AddRange(PKvalues);
                        Execute(conn, trans, updateStr, pvs.ToArray());
                    }
                }

                //insert
                foreach (var obj in list.ItemsStates.Keys)
                {
                    var item = list.ItemsStates[obj];
                    if (item.State == ItemState.Added)
                    {
                        // Inserts use only the current object's values; Original is not read.
                        object[] values = DbCommandHelper.GetValues(obj, pis, false);
                        Execute(conn, trans, insertStr, values);
                    }
                }

                // Commit comes before AcceptChanges, so if Commit throws, the catch path runs and
                // the list keeps its pending states.
                if (myTran)
                {
                    trans.Commit();
                    trans.Dispose();
                }

                // This also runs when the caller supplied the transaction, before that transaction
                // is committed.
                list.AcceptChanges();
            }
            catch (Exception)
            {
                // Only a transaction opened here is rolled back; the bare throw keeps the original
                // exception.
                if (myTran)
                {
                    trans.Rollback();
                    trans.Dispose();
                }
                throw;
            }
        }

        #region xml

        /// <summary>
        /// Unlike the object read, options is appended only when columns is not already a full
        /// SELECT; otherwise columns runs as given and options is ignored.
        /// </summary>
        public static IEnumerable<XElement> ReadToXml(DbConnection conn, DbTransaction trans, string tableName, string columns, string options, params object[] parameters)
        {
            string cmd = columns;

            if (!cmd.ToLower().StartsWith("select "))
            {
                cmd = "SELECT " + columns + " FROM " + tableName + " " + options;
            }

            // Brackets are removed only for the element name and only after the SQL is built, so
            // "[Orders]" is queried as [Orders] but rows become Orders elements.
            if (tableName.StartsWith("[") && tableName.EndsWith("]"))
            {
                tableName = tableName.Substring(1, tableName.Length - 2);
            }

            using (DbCommand dbc = CreateDbCommand(conn, trans, cmd, parameters))
            using (var reader = dbc.ExecuteReader())
            {
                // ReadToXml(reader) puts every row in a list, so the result stays valid after the
                // reader is disposed.
                return reader.ReadToXml(tableName);
            }
        }

        public static IEnumerable<XElement> ReadToXml(this DbConnection conn, string tableName, string columns, string options, params object[] parameters)
        {
            return ReadToXml(conn, null, tableName, columns, options, parameters);
        }

        /// <summary>
        /// Each row becomes one element named tableName with one attribute per column set through
        /// SetAttrValue. DBNull columns produce no attribute, so a null and an absent column look
        /// the same.
        /// </summary>
        public static IEnumerable<XElement> ReadToXml(this DbDataReader reader, string tableName)
        {
            List<XElement> xElements = new List<XElement>();
            while (reader.Read())
            {
                XElement xRow = new XElement(tableName);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    string pn = reader.GetName(i);
                    object value = reader.GetValue(i);
                    if (value != DBNull.Value)
                    {
                        xRow.SetAttrValue(pn, value);
                    }
                }
                xElements.Add(xRow);
            }
            return xElements;
        }
        #endregion

        #region csv

        /// <summary>
        /// Forms the query as ReadToXml does and streams the result into stream through
        /// ReadToCsv(reader, stream).
        /// </summary>
        public static void ReadToCsv(DbConnection conn, DbTransaction trans, Stream stream, string tableName, string columns, string options, params object[] parameters)
        {
            string cmd = columns;

            if (!cmd.ToLower().StartsWith("select "))
            {
                cmd = "SELECT " + columns + " FROM " + tableName + " " + options;
            }

            if (tableName.StartsWith("[") && tableName.EndsWith("]"))
            {
                tableName = tableName.Substring(1, tableName.Length - 2);
            }

            using (DbCommand dbc = CreateDbCommand(conn, trans, cmd, parameters))
            using (var reader = dbc.ExecuteReader())
            {
                ReadToCsv(reader, stream);
            }
        }

        public static void ReadToCsv(this DbConnection conn, Stream stream, string tableName, string columns, string options, params object[] parameters)
        {
            ReadToCsv(conn, null, stream, tableName, columns, options, parameters);
        }

        public static void ReadToCsv(this DbDataReader reader, Stream stream)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            // Only the first column of each name is kept. For columns Id, Name, Id the header is
            // Id,Name and index 2 goes into skipFieldList, so its value never overwrites the first
            // Id in a row dictionary.
            HashSet<int> skipFieldList = new HashSet<int>();
            HashSet<string> fieldNameSet = new HashSet<string>();

            List<CsvPropertySpecification> specList = new List<CsvPropertySpecification>();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (fieldNameSet.Contains(reader.GetName(i)))
                {
                    skipFieldList.Add(i);
                    continue;
                }
                else
                { 
                    specList.Add(new CsvPropertySpecification(reader.GetName(i), reader.GetFieldType(i), false, false));
                    fieldNameSet.Add(reader.GetName(i));
                }
            }

            // The emitter writes to stream and quotes a field only when its content requires it.
            CsvDictionarySerializer serializer = new CsvDictionarySerializer(specList)
                .Bind(new CsvEmitter() { QuotingMode = CsvQuotingMode.OnlyWhenNecessary }
                .Bind(stream));

            // The header is written before any row is read, so an empty result still yields a
            // header line.
            serializer.EmitHeaderRow();

            while (reader.Read())
            {
                // Rows are keyed by column name to match the specifications built above.
                Dictionary<string, object> row = new Dictionary<string, object>();
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    if (!skipFieldList.Contains(i) )
                        row[reader.GetName(i)] = reader.GetValue(i);
                }                                
                serializer.EmitRow(row);
            }
        }
        #endregion

        #region write XML
        /// <summary>
        /// Takes the table name from the first element's local name; an empty sequence writes
        /// nothing.
        /// </summary>
        public static void XmlWrite(DbConnection conn, DbTransaction trans, IEnumerable<XElement> nodes)
        {
            // Count() and First() each enumerate nodes, so a lazy sequence is evaluated more than
            // once.
            if (nodes.Count() == 0)
            {
                return;
            }

            string tableName = nodes.First().Name.LocalName;

            // A name containing '.' is rejected with a plain Exception before any query runs.
            if (tableName.Contains("."))
            {
                throw new Exception("Write command cannot be used for table name with '.' (hex: 2E) character");
            }
            // The 1=0 filter returns no rows, giving an empty DataTable with the table's columns
            // for table.XmlWrite to fill before Save sends it.
            DataTable table = conn.Query(trans, "select * from " + tableName + " where 1=0");
            table.XmlWrite(nodes);

            conn.Save(trans, table);
        }

        public static void XmlWrite(this DbConnection conn, IEnumerable<XElement> nodes)
        {
            XmlWrite(conn, null, nodes);
        }
        #endregion

        #region write CSV

        public static void CsvWrite(DbConnection conn, DbTransaction trans, string tableName, Stream stream)
        {
            // Same guard as XmlWrite; the table is named by the caller, not by the data.
            if (tableName.Contains("."))
            {
                throw new Exception("Write command cannot be used for table with '.' (hex: 2E) character");
            }

            // The schema comes from an empty result, then table.CsvWrite fills rows from stream
            // and Save sends them.
            DataTable table = conn.Query(trans, "select * from " + tableName + " where 1=0");
            table.CsvWrite(stream);

            conn.Save(trans, table);
        }

        public static void CsvWrite(this DbConnection conn, string tableName, Stream stream)
        {
            CsvWrite(conn, null, tableName, stream);
        }
        #endregion

        /// <summary>
        /// Builds one insert statement from the runtime type of the first value and runs it for
        /// each value, so every value is read with that type's properties. Returns true when the
        /// total of affected rows is above zero; an empty array returns false without touching the
        /// database.
        /// </summary>
        public static bool Insert(DbConnection conn, DbTransaction trans, params object[] values)
        {
            
            lock (conn)
            {
                if (values.Length == 0)
                {
                    return false;
                }
                Type type = values[0].GetType();
                PropertyInfo[] pis = type.GetProperties();
                string cmdStr = DbCommandHelper.InsertCommand(type.Name, pis);
                int result = 0;
                foreach (object value in values)
                {
                    object[] pvs = DbCommandHelper.GetValues(value, pis, false);

                    int temp = Execute(conn, trans, cmdStr, pvs);
                    result += temp;
                }
                return result > 0;
            }
        }

        public static bool Insert(this DbConnection conn, params object[] values)
        {
            return Insert(conn, null, values);

        }

        public static bool Insert(this DbTransaction trans, params object[] values)
        {
            return Insert(trans.Connection, trans, values);
        }

        /// <summary>
        /// Returns the total affected-row count. Each value supplies the values GetValues gives for
        /// the true flag, as Write does for deleted items.
        /// </summary>
        public static int Delete(DbConnection conn, DbTransaction trans, params object[] values)
        {
            lock (conn)
            {
                if (values.Length == 0)
                {
                    return 0;
                }
                Type type = values[0].GetType();
                PropertyInfo[] pis = type.GetProperties();
                string cmdStr = DbCommandHelper.DeleteCommand(type.Name, pis);
                int result = 0;

                foreach (object value in values)
                {
                    object[] pvs = DbCommandHelper.GetValues(value, pis, true);

                    int temp = Execute(conn, trans, cmdStr, pvs);
                    result += temp;
                }
                return result;
            }
        }

        public static int Delete(this DbConnection conn, params object[] values)
        {
            return Delete(conn, null, values);
        }

        public static int Delete(this DbTransaction trans, params object[] values)
        {
            return Delete(trans.Connection, trans, values);
        }

        /// <summary>
        /// Takes no lock itself; each Execute call locks the connection for its own statement. The
        /// type is the runtime type of values[0], not T, which lets UpdateOrInsert pass object.
        /// </summary>
        public static bool Update<T>(DbConnection conn, DbTransaction trans, params T[] values)
        {
            if (values.Length == 0)
            {
                return false;
            }
            Type type = values[0].GetType();
            PropertyInfo[] pis = type.GetProperties();
            string cmdStr = DbCommandHelper.UpdateCommand(type.Name, pis);
            bool result = false;
            foreach (object value in values)
            {
                object[] vs = DbCommandHelper.GetValues(value, pis, false);
                // Both parameter groups come from the same object here, whereas Write takes the
                // second group from Original.
                object[] pvs = DbCommandHelper.GetValues(value, pis, true);

                List<object> pvList = new List<object>();
                pvList.AddRange(vs);
                pvList.AddRange(pvs);

                // result is overwritten on each pass, so only the last value decides: if the first
                // value updates a row and the last matches none, false is returned.
                result = Execute(conn, trans, cmdStr, pvList.ToArray()) > 0;
            }
            return result;
        }

        public static bool Update<T>(this DbConnection conn, params T[] values)
        {
            return Update<T>(conn, null, values);
        }

        public static bool Update<T>(this DbTransaction trans, params T[] values)
        {
            return Update(trans.Connection, trans, values);
        }

        /// <summary>
        /// For each value, runs Update alone and falls back to Insert when no row was affected.
        /// result counts only inserts, so the return is true when at least one value was inserted
        /// and false when all were updated. Monitor locks are reentrant for the owning thread, so
        /// the nested lock in Insert does not block.
        /// </summary>
        public static bool UpdateOrInsert(DbConnection conn, DbTransaction trans, params object[] values)
        {
            lock (conn)
            {
                if (values.Length == 0)
                {
                    return false;
                }
                Type type = values[0].GetType();
                PropertyInfo[] pis = type.GetProperties();
                int result = 0;
                foreach (var value in values)
                {
                    bool flag = Update<object>(conn, trans, new object[] { value });
                    if (!flag)
                    {
                        Insert(conn, trans, new object[] { value });
                        result++;
                    }
                }
                return result > 0;
            }
        }

        public static bool UpdateOrInsert(this DbConnection conn, params object[] values)
        {
            return UpdateOrInsert(conn, null, values);
        }

        public static bool UpdateOrInsert(this DbTransaction trans, params object[] values)
        {
            return UpdateOrInsert(trans.Connection, trans, values);
        }

        #region execute
        /// <summary>
        /// Runs without a transaction and without locking the connection.
        /// </summary>
        public async static System.Threading.Tasks.Task<int> ExecuteAsync(this DbConnection conn, string cmd, params object[] parameters)
        {
            return await ExecuteAsync(conn, null, cmd, parameters);
        }

        public async static System.Threading.Tasks.Task<int> ExecuteAsync(DbConnection conn, DbTransaction trans, string cmd, params object[] parameters)
        {
            using (DbCommand dbc = CreateDbCommand(conn, trans, cmd, parameters))
            {
                // A CommandTimeout of 0 means no time limit in ADO.NET.
                dbc.CommandTimeout = 0;                                
                return await dbc.ExecuteNonQueryAsync();
            }
        }

        /// <summary>
        /// Returns the affected-row count reported by ExecuteNonQuery.
        /// </summary>
        public static int Execute(this DbConnection conn, DbTransaction trans, string cmd, params object[] parameters)
        {
            lock (conn)
            {
                using (DbCommand dbc = CreateDbCommand(conn, trans, cmd, parameters))
                {
                    dbc.CommandTimeout = 0;
                    return dbc.ExecuteNonQuery();
                }
            }
        }

        public static int Execute(this DbConnection conn, string cmd, params object[] parameters)
        {
            return Execute(conn, null, cmd, parameters);
        }

        public static int Execute(this DbTransaction trans, string cmd, params object[] parameters)
        {
            return Execute(trans.Connection, trans, cmd, parameters);
        }

        /// <summary>
        /// A null or DBNull scalar, such as from a query returning no row, gives default(T).
        /// Anything else goes through Convert.ChangeType, which throws when the value cannot
        /// convert to T.
        /// </summary>
        public static T ExecuteScalar<T>(this DbConnection conn, DbTransaction trans, string cmd, params object[] parameters)
        {
            try
            {
                lock (conn)
                {
                    using (DbCommand dbc = CreateDbCommand(conn, trans, cmd, parameters))
                    {
                        dbc.CommandTimeout = 0;
                        var result = dbc.ExecuteScalar();
                        if (result == null || result == DBNull.Value)
                            return default(T);
                        return (T)Convert.ChangeType(result, typeof(T));
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public static object ExecuteScalar(DbConnection conn, DbTransaction trans, string cmd, params object[] parameters)
        {
            try
            {
                lock (conn)
                {
                    using (DbCommand dbc = CreateDbCommand(conn, trans, cmd, parameters))
                    {
                        dbc.CommandTimeout = 0;
                        return dbc.ExecuteScalar();
                    }
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Converts the same way as the connection overload, using the transaction's connection.
        /// </summary>
        public static T ExecuteScalar<T>(this DbTransaction trans, string cmd, params object[] parameters)
        {
            var result = ExecuteScalar(trans.Connection, trans, cmd, parameters);
            if (result == null || result == DBNull.Value)
                return default(T);
            return (T)Convert.ChangeType(result, typeof(T));
        }

        public static T ExecuteScalar<T>(this DbConnection conn, string cmd, params object[] parameters)
        {
            var result= ExecuteScalar(conn, null, cmd, parameters);
            if (result == null || result == DBNull.Value)
                return default(T);
            // The scalar is converted, so e.g. a long count can be read as int.
            return (T)Convert.ChangeType(result, typeof(T));
        }

        public static DbCommand CreateDbCommand(this DbConnection conn, DbTransaction trans, string cmd, params object[] parameters)
        {
            DbCommand dbc = conn.CreateCommand();

            dbc.Transaction = trans;
            dbc.CommandTimeout = 0;
            if (parameters != null)
            {
                for (int i = 0; i < parameters.Length; i++)
                {
                    string pname = "@p_" + i.ToString();
                    cmd = cmd.Replace("{" + i.ToString() + "}", pname);
                    object value = parameters[i];
                    DbParameter param = dbc.CreateParameter();
                    param.ParameterName = pname;




                    // Null becomes DBNull.Value so it is sent as SQL NULL.
                    param.Value = value ?? DBNull.Value;
                    if (value is string)
                    {
                        param.DbType = System.Data.DbType.String;
                        // Size is the actual length, e.g. 5 for "hello".
                        param.Size = ((string)value).Length;
                    }
                    else if (value is Enum)
                    {
                        param.DbType = System.Data.DbType.String;
                        // Enums are sent as the text of ToString, such as their name, not as their
                        // underlying number.
                        param.Value = value.ToString();
                    }
                    else if (value is long)
                    {
                        param.DbType = System.Data.DbType.Int64;
                    }
                    else if (value is int)
                    {
                        param.DbType = System.Data.DbType.Int32;
                    }
                    else if (value is short)
                    {
                        param.DbType = System.Data.DbType.Int16;
                    }
                    else if (value is Byte)
                    {
                        param.DbType = System.Data.DbType.Byte;
                    }
                    else if (value is DateTime)
                    {
                        param.DbType = System.Data.DbType.DateTime;
                    }
                    else if (value is DateTime?)
                    {
                        param.DbType = System.Data.DbType.DateTime;
                    }
                    else if (value is Double)
                    {
                        param.DbType = System.Data.DbType.Double;
                    }
                    else if (value is Single)
                    {
                        param.DbType = System.Data.DbType.Single;
                    }
                    else if (value is decimal)
                    {
                        param.DbType = System.Data.DbType.Decimal;
                    }
                    else if (value is bool)
                    {
                        param.DbType = System.Data.DbType.Boolean;
                    }

                    // Types not listed above get no explicit DbType.
                    dbc.Parameters.Add(param);
                }
            }
            dbc.CommandText = cmd;

            return dbc;
        } 
        #endregion

        /// <summary>
        /// Reserves count consecutive IDs under name in the eID table and returns the first. A
        /// named system mutex built from the database name and name serializes callers across
        /// processes on the machine, and the lock on conn serializes threads sharing this
        /// connection. Example: CurrentID 10 and count 5 store 15 and return 11, covering 11 to 15.
        /// </summary>
        public static int CreateID(DbConnection conn, DbTransaction trans, string name, int max = int.MaxValue, int count = 1)
        {


            Mutex mutex = new Mutex(false, conn.Database + "." + name);
            mutex.WaitOne();
            try
            {
                lock (conn)
                {
                    DataTable dt = conn.QueryTable(trans, "select * from eID where IDName={0}", name);
                    // A missing row is created with CurrentID 0, so the first call returns 1 and
                    // SaveTable stores the new row.
                    if (dt.Rows.Count == 0)
                    {
                        DataRow eidr = dt.NewRow();
                        eidr.SetValue<string>("IDName", name);
                        eidr.SetValue<int>("CurrentID", 0);
                        dt.Rows.Add(eidr);
                    }

                    int currentID = dt.Rows[0].Value<int>("CurrentID", DataRowVersion.Default);
                    // The sum is taken as long so a value near int.MaxValue cannot wrap. With max
                    // 100, CurrentID 99 and count 2, 101 exceeds max and AppException is thrown
                    // before anything is saved.
                    if ((long)currentID + count > max)
                        throw new AppException("The maximum ID value was reached.");
                    dt.Rows[0].SetValue<int>("CurrentID", currentID + count);
                    conn.SaveTable(trans, dt);

                    return currentID + 1;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on every path once WaitOne has returned, so other callers are never left
                // waiting.
                mutex.ReleaseMutex();
            }
        }

        public static int CreateID(this DbTransaction trans, string name, int max = int.MaxValue, int count = 1)
        {
            return CreateID(trans.Connection, trans, name, max, count);
        }


        /// <summary>
        /// Opens its own transaction and commits only after CreateID returns; on an exception the
        /// using block disposes it uncommitted.
        /// </summary>
        public static int CreateID(this DbConnection conn, string name, int max = int.MaxValue, int count = 1)
        { 
            using (var trans = conn.BeginTransaction())
            { 
                int id = CreateID(conn, trans, name, max, count);
                trans.Commit();
                return id;
            }
        }
    }
}
