/*
 * Maps rows from an ADO.NET DbConnection to objects and back by reflection, matching result column
 * names to public property names. Reads build a query or take a full SELECT, bind {0}, {1}
 * placeholders as @p_ parameters through CreateDbCommand, fill objects with Read, and wrap them in
 * a DbList whose change tracking is reset. Write replays that tracking as deletes, updates and
 * inserts inside one transaction. CreateIDSqlite uses the same read and write path to hand out
 * counters kept in eID rows, and QuerySqlite copies read results into a DataTable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Reflection;

namespace evlalin.mobile
{
    public static class SQLiteConnectionExtension
    {
        /// <summary>
        /// Runs without a transaction; ReadObjects shows how columns and options become the SQL.
        /// </summary>
        public static DbList<T> ReadSQLite<T>(this DbConnection conn, string columns, string options, params object[] parameters)
        {
            return Read<T>(conn, null, columns, options, parameters);
        }
        public static DbList<T> Read<T>(this DbTransaction trans, string columns, string options, params object[] parameters)
        {
            return Read<T>(trans.Connection, trans, columns, options, parameters);
        }
        public static DbList<T> Read<T>(DbConnection conn, DbTransaction trans, string columns, string options, params object[] parameters)
        {
            // AcceptChanges is called only after every row has been added, so the list comes back
            // with its change tracking reset; Write later acts on the states held in ItemsStates.
            var list = new DbList<T>();
            foreach (var item in ReadObjects(conn, trans, (typeof(T)), columns, options, parameters))
            {
                list.Add((T)item);
            }
            list.AcceptChanges();
            return list;
        }
        private static IEnumerable<object> ReadObjects(DbConnection conn, DbTransaction trans, Type type, string columns, string options, params object[] parameters)
        {
            // Locking on the connection object keeps threads in this process from running commands
            // on the same connection at once; CreateIDSqlite takes the same lock, and a lock taken
            // again by the same thread does not block.
            lock (conn)
            {
                // With columns "*" and options "WHERE IDName={0}" for eID, the SQL becomes SELECT
                // * FROM eID WHERE IDName={0}. If columns already starts with "select " in any
                // case, columns and options are used as written.
                string sql = columns;
                if (options != "")
                    sql += (" " + options);
                if (!sql.ToLower().StartsWith("select "))
                    sql = "SELECT " + columns + " FROM " + type.Name + " " + options;
                using (var cmd = CreateDbCommand(conn, trans, sql, parameters))
                using (var reader = cmd.ExecuteReader())
                    return reader.Read(type);
            }
        }

        /// <summary>
        /// Nothing is read when this method is called; the whole reader is consumed at the first
        /// MoveNext, because Read(type) builds its list eagerly.
        /// </summary>
        public static IEnumerable<T> Read<T>(this DbDataReader reader)
        {
            Type type = typeof(T);
            foreach (var item in reader.Read(type))
            {
                yield return (T)item;
            }
        }

        public static IEnumerable<object> Read(this DbDataReader reader, Type type)
        {
            //read property
            var items = new PropertyInfo[reader.FieldCount];
            // Each result column is matched to a public property of the same name. GetProperty
            // matches case-sensitively, and a column without a matching property gets null here
            // and is skipped.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                var name = reader.GetName(i);
                items[i] = type.GetProperty(name);
            }

            //read data
            var list = new List<object>();
            while (reader.Read())
            {
                //create instance
                var val = Activator.CreateInstance(type);
                // The instance created above needs a parameterless constructor. GetValues copies
                // the whole row into objs in column order.
                var objs = new object[items.Length];
                reader.GetValues(objs);
                for (int i = 0; i < items.Length; i++)
                {
                    var info = items[i];
                    if (info != null)
                    {
                        var obj = objs[i];
                        // A DBNull leaves the property at its default, so a NULL column reads as 0
                        // in an int property and as null in a string property.
                        if (obj != DBNull.Value)
                        {
                            obj = convertDataTypeFromSQLite(info, obj);
                            info.SetValue(val, obj, null);
                        }
                    }
                }
                list.Add(val);
            }
            return list;
        }

        /// <summary>
        /// Uses a transaction that Write creates, commits and disposes itself.
        /// </summary>
        public static void Write(this DbConnection conn, DbList<object> list, Type type)
        {
            Write(conn, null, list, type);
        }
        public static void Write(this DbTransaction trans, DbList<object> list, Type type)
        {
            Write(trans.Connection, trans, list, type);
        }
        public static void Write(DbConnection conn, DbTransaction trans, DbList<object> list, Type type)
        {
            // The three statements are built once per call. Delete values, and the second half of
            // the update values, come from state.Original with the flag set to true. Update SET
            // values and insert values come from the current item with the flag set to false. The
            // update therefore binds the SET values first and the original values after them, in
            // that placeholder order.
            var props = type.GetProperties();
            string delcmd = DbCommandHelper.DeleteCommand(type.Name, props);
            string updatecmd = DbCommandHelper.UpdateCommand(type.Name, props);
            string insertcmd = DbCommandHelper.InsertCommand(type.Name, props);
            // manage records whether this call owns the transaction. Only then does it commit,
            // roll back and dispose it, so a caller's transaction stays open for more work.
            var manage = false;
            if (trans == null)
            {
                manage = true;
                trans = conn.BeginTransaction();
            }
            try
            {
                foreach (var item in list.ItemsStates.Keys)
                {
                    var state = list.ItemsStates[item];
                    // Deletes run in their own pass before the updates and inserts, which follow
                    // in that order.
                    if (state.State == ItemState.Deleted)
                    {
                        var vals = DbCommandHelper.GetValues(state.Original, props, true);
                        conn.Execute(trans, delcmd, vals);
                    }
                }
                foreach (var item in list.ItemsStates.Keys)
                {
                    var state = list.ItemsStates[item];
                    if (state.State == ItemState.Modified)
                    {
                        var vals = DbCommandHelper.GetValues(item, props, false);
                        var vals2 = DbCommandHelper.GetValues(state.Original, props, true);
                        List<object> newVals = new List<object>();
                        newVals.AddRange(vals);
                        newVals.AddRange(vals2);
                        conn.Execute(trans, updatecmd, newVals.ToArray());
                    }
                }
                foreach (var item in list.ItemsStates.Keys)
                {
                    var state = list.ItemsStates[item];
                    if (state.State == ItemState.Added)
                    {
                        var vals = DbCommandHelper.GetValues(item, props, false);
                        conn.Execute(trans, insertcmd, vals);
                    }
                }

                if (manage)
                {
                    trans.Commit();
                    trans.Dispose();
                }
                // AcceptChanges is reached only after every statement has succeeded and any owned
                // transaction has committed. On failure the list keeps its pending states.
                list.AcceptChanges();
            }
            catch (Exception)
            {
                if (manage)
                {
                    trans.Rollback();
                    trans.Dispose();
                }
                // throw; rethrows the same exception after the rollback, keeping its stack trace.
                throw;
            }
        }
        /// <summary>
        /// Reserves count consecutive IDs under name and returns the first one. With CurrentID 10
        /// and count 3, it stores 13 and returns 11. A name with no row starts at 0, so its first
        /// call returns 1.
        /// </summary>
        public static int CreateIDSqlite(this DbConnection conn, string name, int max = int.MaxValue, int count = 1)
        {
            try
            {
                lock (conn)
                {
                    var ids = Read<eID>(conn, null, "*", "WHERE IDName={0}", name);
                    if (ids.Count == 0)
                    {
                        var id = new eID
                        {
                            IDName = name,
                            CurrentID = 0
                        };
                        ids.Add(id);
                    }
                    var cur = ids.First().CurrentID;
                    // The long cast stops cur + count from wrapping before the check. For example,
                    // cur = int.MaxValue - 1 with count 5 is compared as a long rather than
                    // overflowing to a negative number.
                    if ((long)cur + count > max)
                        throw new AppException("The maximum ID value was reached.");
                    ids.First().CurrentID = cur + count;
                    conn.Write(ids);
                    return cur + 1;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public static DataTable QuerySqlite<T>(this DbConnection conn, string columns, string options, params object[] parameters)
        {
            var list = conn.ReadSQLite<T>(columns, options, parameters);
            var tbl = new DataTable(typeof(T).Name);
            foreach (var p in typeof(T).GetProperties())
            {   //Special Handle for nullable type
                // DataColumn does not accept Nullable<T> types, so a nullable property gets a
                // column of its underlying type, e.g. int? becomes int.
                Type uType = Nullable.GetUnderlyingType(p.PropertyType);
                Type dType = uType == null ? p.PropertyType : uType;
                tbl.Columns.Add(new DataColumn(p.Name, dType));
            }

            foreach (var k in list)
            {
                var r = tbl.NewRow();
                r.Write(k);
                tbl.Rows.Add(r);
            }
            // Marks every row Unchanged, so the table starts with no pending edits.
            tbl.AcceptChanges();
            return tbl;
        }

        /// <summary>
        /// SQLite stores integers as 64-bit values, so a value read into an int, short or bool
        /// property usually arrives as a long and is converted here. For example, 1 becomes true
        /// for a bool, and Convert.ToInt32 throws OverflowException for a value outside the int
        /// range.
        /// </summary>
        private static object convertDataTypeFromSQLite(PropertyInfo info, object v)
        {
            if (info.PropertyType == typeof(int))
                return Convert.ToInt32(v);
            if (info.PropertyType == typeof(short))
                return Convert.ToInt16(v);
            if (info.PropertyType == typeof(bool))
                return Convert.ToBoolean(v);
            if (info.PropertyType == typeof(decimal))
                return Convert.ToDecimal(v);
            if (info.PropertyType == typeof(float))
                return Convert.ToSingle(v);
            if (info.PropertyType == typeof(double))
                return Convert.ToDouble(v);
            // Both DateTime and DateTime? are converted from the stored value.
            if (info.PropertyType == typeof(DateTime?) || info.PropertyType == typeof(DateTime))
                return Convert.ToDateTime(v);
            // Other nullable forms, such as int?, are converted to their underlying type.
            var uType = Nullable.GetUnderlyingType(info.PropertyType);
            if (uType != null)
                return Convert.ChangeType(v, uType);

            // Any other type, such as string or byte[], is set exactly as the provider returned
            // it; if the type does not match, SetValue throws.
            return v;
        }

        public static DbCommand CreateDbCommand(DbConnection conn, DbTransaction trans, string cmd, params object[] parameters)
        {
            var dbcmd = conn.CreateCommand();
            dbcmd.Transaction = trans;
            // A CommandTimeout of 0 means the command waits without a time limit.
            dbcmd.CommandTimeout = 0;
            if (parameters != null)
            {
                for (int i = 0; i < parameters.Length; i++)
                {
                    string par_name = "@p_" + i;
                    cmd = cmd.Replace("{" + i + "}", par_name);
                    object parValue = parameters[i];
                    DbParameter param = dbcmd.CreateParameter();
                    param.ParameterName = par_name;
                    param.Value = parValue;

                    if (parValue is string)
                    {
                        param.DbType = DbType.String;
                        param.Size = ((string)parValue).Length;
                    }
                    else if (parValue is Enum)
                    {
                        // Enums are bound as their member name text, so enum values are compared
                        // as strings.
                        param.DbType = DbType.String;
                        param.Value = ((Enum)parValue).ToString();
                    }
                    else if (parValue is Int64)
                    {
                        param.DbType = DbType.Int64;
                    }
                    else if (parValue is Int32)
                    {
                        param.DbType = DbType.Int32;
                    }
                    else if (parValue is Int16)
                    {
                        param.DbType = DbType.Int16;
                    }
                    else if (parValue is Byte)
                    {
                        param.DbType = DbType.SByte;
                    }
                    else if (parValue is DateTime)
                    {
                        param.DbType = DbType.DateTime;
                    }
                    else if (parValue is DateTime?)
                    {
                        param.DbType = DbType.DateTime;
                    }
                    else if (parValue is double)
                    {
                        param.DbType = DbType.Double;
                    }
                    else if (parValue is float)
                    {
                        param.DbType = DbType.Single;
                    }
                    else if (parValue is decimal)
                    {
                        param.DbType = DbType.Decimal;
                    }
                    else if (parValue is bool)
                    {
                        param.DbType = DbType.Boolean;
                    }
                    // Value types not listed above keep whatever DbType the provider infers from
                    // Value.
                    dbcmd.Parameters.Add(param);
                }
            }
            dbcmd.CommandText = cmd;
            return dbcmd;
        }
    }
}
