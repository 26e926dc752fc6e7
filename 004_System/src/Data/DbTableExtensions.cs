/*
 * Moves DataTable data between a DbConnection and memory, and rebuilds row change states from
 * other forms. Reads go through a provider DbDataAdapter, with or without a DbCommandBuilder, and
 * name the table after the text that follows FROM. Save lets the builder generate the write SQL,
 * while SaveTable runs per-row commands from DbCommandHelper inside one transaction. XmlWrite,
 * CsvWrite and WriteList recreate Deleted, Added and Modified rows, so those save paths see the
 * intended changes. The methods that run commands lock the connection object, so calls sharing a
 * connection in one process run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;


namespace System.Data
{
    public static class DbTableExtensions
    {
        /// <summary>
        /// Serves as the factory for every connection that is not a SqlConnection. It must be set
        /// before such connections are used here, because GetFactory returns it as it is.
        /// </summary>
        public static DbProviderFactory Instance { get; set; }

        public static DbProviderFactory GetFactory(this DbConnection conn)
        {
            if (conn is SqlConnection)
            {
                return SqlClientFactory.Instance;
            }
            else
            {
                return Instance;
            }
        }

        /// <summary>
        /// Wraps a select command so the builder can derive insert, update and delete commands from
        /// its result schema when the adapter's Update runs. SetAllValues puts every column in the
        /// UPDATE SET list. OverwriteChanges matches rows by primary key only, so the last writer
        /// wins.
        /// </summary>
        public static DbCommandBuilder CreateDbCommandBuilder(DbConnection conn, DbTransaction trans, string cmd, params object[] parameters)
        {
            DbProviderFactory factory = conn.GetFactory();
            DbCommand dbcmd = DbConnectionExtensions.CreateDbCommand(conn, trans, cmd, parameters);
            DbCommandBuilder builder = factory.CreateCommandBuilder();
            builder.DataAdapter = factory.CreateDataAdapter();
            builder.DataAdapter.SelectCommand = dbcmd;
            builder.SetAllValues = true;
            builder.QuotePrefix = DbCommandHelper.QuotePrefix;
            builder.QuoteSuffix = DbCommandHelper.QuoteSuffix;
            builder.ConflictOption = ConflictOption.OverwriteChanges;
            return builder;
        }

        /// <summary>
        /// Works like CreateDbCommandBuilder, except that UPDATE and DELETE compare every
        /// searchable original value, so a row changed in the database in the meantime affects no
        /// rows. With ContinueUpdateOnError that row gets a RowError, and Update goes on with the
        /// rest instead of throwing.
        /// </summary>
        public static DbCommandBuilder CreateDbCommandBuilderWithConcurrencyChecking(DbConnection conn, DbTransaction trans, string cmd, params object[] parameters)
        {
            DbProviderFactory factory = conn.GetFactory();
            DbCommand dbcmd = DbConnectionExtensions.CreateDbCommand(conn, trans, cmd, parameters);
            DbCommandBuilder builder = factory.CreateCommandBuilder();
            builder.DataAdapter = factory.CreateDataAdapter();
            builder.DataAdapter.SelectCommand = dbcmd;
            builder.SetAllValues = true;
            builder.DataAdapter.ContinueUpdateOnError = true;
            builder.QuotePrefix = DbCommandHelper.QuotePrefix;
            builder.QuoteSuffix = DbCommandHelper.QuoteSuffix;
            builder.ConflictOption = ConflictOption.CompareAllSearchableValues;
            return builder;
        }

        public static DataTable Query(this DbConnection conn, DbTransaction trans, string select, params object[] parameters)
        {
            lock (conn)
            {
                using (DbCommandBuilder builder = CreateDbCommandBuilder(conn, trans, select, parameters))
                {
                    DataTable table = new DataTable();
                    // Data is filled first. FillSchema then adds keys and constraints, and its
                    // failure is ignored so the rows are still returned.
                    builder.DataAdapter.Fill(table);
                    try
                    {
                        builder.DataAdapter.FillSchema(table, SchemaType.Mapped);
                    }
                    catch
                    {
                    }
                    // Unspecified keeps DateTime values from being shifted between time zones when
                    // the table is serialized.
                    foreach (DataColumn column in table.Columns)
                    {
                        if (column.DataType == typeof(DateTime))
                        {
                            column.DateTimeMode = DataSetDateTime.Unspecified;
                        }
                    }
                    // Sets the name that Save later uses: the first word after " from ". For
                    // "select * from Orders where Id=1" the match is at 8, Substring(14) is
                    // "Orders where Id=1", and cutting at its first space leaves "Orders". Without
                    // " from ", the lowercased text up to its first space is used.
                    if (table.TableName == "")
                    {
                        string name = select.ToLower();
                        int pos = name.IndexOf(" from ");
                        if (pos >= 0)
                        {
                            name = select.Substring(pos + 6);
                        }
                        pos = name.IndexOf(" ");
                        if (pos >= 0)
                        {
                            name = name.Substring(0, pos);
                        }
                        table.TableName = name;
                    }
                    return table;
                }
            }
        }

        public static DataTable Query(this DbConnection conn, string select, params object[] parameters)
        {
            // Text that does not start with select is taken as a table name, so "Orders" becomes
            // "select * from Orders".
            string tableselect = select;
            if (!tableselect.TrimStart().ToLower().StartsWith("select"))
            {
                tableselect = "select * from " + tableselect;
            }
            return Query(conn, null, tableselect, parameters);
        }

        public static DataTable Query(this DbTransaction trans, string select, params object[] parameters)
        {
            return Query(trans.Connection, trans, select, parameters);
        }

        public static DataTable Query<T>(this DbConnection conn, string columns, string options, params object[] parameters)
        {
            // The table is named after T's class name, and options follow it as given: columns
            // "Id, Name" and options "where Id > 0" give select Id, Name from Customer where Id >
            // 0 for a class Customer.
            string select = "select " + columns + " from " + typeof(T).Name + " " + options;
            return Query(conn, null, select, parameters);
        }

        public static void Save(this DbConnection conn, DbTransaction trans, DataTable table)
        {
            lock (conn)
            {
                try
                {
                    // The builder reads "select * from " plus TableName, so the table must carry
                    // the database table's name, as Query sets it; Update then applies the
                    // inserts, updates and deletes.
                    DbCommandBuilder builder = CreateDbCommandBuilder(conn, trans, "select * from " + table.TableName);
                    builder.DataAdapter.Update(table);
                    return;
                }
                catch (Exception ex)
                {
                    throw ex;
                }
            }
        }

        public static void Save(this DbConnection conn, DataTable table)
        {
            Save(conn, null, table);
        }

        public static void Save(this DbTransaction trans, DataTable table)
        {
            Save(trans.Connection, trans, table);
        }

        public static DataTable QueryTable(this DbTransaction trans, string select, params object[] parameters)
        {
            return QueryTable(trans.Connection, trans, select, parameters);
        }

        public static DataTable QueryTable(this DbConnection conn, string select, params object[] parameters)
        {
            return QueryTable(conn, null, select, parameters);
        }

        public static DataTable QueryTable(this DbConnection conn, DbTransaction trans, string select, params object[] parameters)
        {
            lock (conn)
            {
                // Takes the same fill, schema, date and naming steps as Query, but uses only a
                // data adapter with no command builder.
                using (DbDataAdapter adapter = conn.GetFactory().CreateDataAdapter())
                {
                    adapter.SelectCommand = DbConnectionExtensions.CreateDbCommand(conn, trans, select, parameters);

                    DataTable table = new DataTable();
                    adapter.Fill(table);
                    try
                    {
                        adapter.FillSchema(table, SchemaType.Mapped);
                    }
                    catch
                    {
                    }
                    foreach (DataColumn column in table.Columns)
                    {
                        if (column.DataType == typeof(DateTime))
                        {
                            column.DateTimeMode = DataSetDateTime.Unspecified;
                        }
                    }
                    if (table.TableName == "")
                    {
                        string name = select.ToLower();
                        int pos = name.IndexOf(" from ");
                        if (pos >= 0)
                        {
                            name = select.Substring(pos + 6);
                        }
                        pos = name.IndexOf(" ");
                        if (pos >= 0)
                        {
                            name = name.Substring(0, pos);
                        }
                        table.TableName = name;
                    }
                    return table;
                }
            }
        }

        public static void SaveTable(this DbConnection conn, DataTable table)
        {
            SaveTable(conn, null, table);
        }

        public static void SaveTable(this DbConnection conn, DbTransaction trans, DataTable table)
        {
            lock (conn)
            {
                // With no caller transaction, the method opens, commits or rolls back its own.
                // With one, it leaves commit, rollback and AcceptChanges to the caller, so the
                // rows keep their states.
                bool shouldCommit = false;
                if (trans == null)
                {
                    trans = conn.BeginTransaction();
                    shouldCommit = true;
                }
                try
                {
                    DbDataAdapter adapter = conn.GetFactory().CreateDataAdapter();
                    adapter.UpdateCommand = conn.CreateCommand();
                    adapter.UpdateCommand.Transaction = trans;
                    // A timeout of 0 lets each command run without a time limit.
                    adapter.UpdateCommand.CommandTimeout = 0;
                    adapter.UpdateCommand.CommandText = DbCommandHelper.BuildUpdateCommand(table);
                    adapter.InsertCommand = conn.CreateCommand();
                    adapter.InsertCommand.Transaction = trans;
                    adapter.InsertCommand.CommandTimeout = 0;
                    adapter.InsertCommand.CommandText = DbCommandHelper.BuildInsertCommand(table);
                    adapter.DeleteCommand = conn.CreateCommand();
                    adapter.DeleteCommand.Transaction = trans;
                    adapter.DeleteCommand.CommandTimeout = 0;
                    adapter.DeleteCommand.CommandText = DbCommandHelper.BuildDeleteCommand(table);

                    // Deletes run first, then updates, then inserts, so a key that is deleted and
                    // added again in the same table is freed before its insert.
                    foreach (DataRow row in table.Select("", "", DataViewRowState.Deleted))
                    {
                        if (row.RowState == DataRowState.Deleted)
                        {
                            DbCommandHelper.BuildDeleteParameters(adapter.DeleteCommand, row);
                            adapter.DeleteCommand.ExecuteNonQuery();
                        }
                    }
                    foreach (DataRow row in table.Select("", "", DataViewRowState.ModifiedCurrent))
                    {
                        if (row.RowState == DataRowState.Modified)
                        {
                            DbCommandHelper.BuildUpdateParameters(adapter.UpdateCommand, row);
                            adapter.UpdateCommand.ExecuteNonQuery();
                        }
                    }
                    foreach (DataRow row in table.Select("", "", DataViewRowState.Added))
                    {
                        if (row.RowState == DataRowState.Added)
                        {
                            DbCommandHelper.BuildInsertParameters(adapter.InsertCommand, row);
                            adapter.InsertCommand.ExecuteNonQuery();
                        }
                    }
                    if (shouldCommit)
                    {
                        trans.Commit();
                        // Changes are accepted only after the commit succeeds, so a failed save
                        // leaves the row states in place for another attempt.
                        table.AcceptChanges();
                    }
                    return;
                }
                catch (Exception ex)
                {
                    if (shouldCommit)
                    {
                        trans.Rollback();
                    }
                    throw ex;
                }
            }
        }

        public static XElement ToXml(this DataTable table)
        {
            // XmlSerializer uses DataTable's own XML form, and FromXml reads the same form back.
            XmlSerializer serializer = new XmlSerializer(typeof(DataTable));
            XDocument doc = new XDocument();
            using (XmlWriter writer = doc.CreateWriter())
            {
                serializer.Serialize(writer, table);
            }
            return doc.Root;
        }

        public static DataTable FromXml(XElement node)
        {
            // A missing node yields null rather than an empty table.
            if (node == null)
            {
                return null;
            }
            else
            {
                XmlSerializer serializer = new XmlSerializer(typeof(DataTable));
                using (XmlReader reader = node.CreateReader())
                {
                    return (DataTable)serializer.Deserialize(reader);
                }
            }
        }

        public static DataRow Add<T>(this DataTable table, T item)
        {
            // The new row enters the table in the Added state, so a later save inserts it.
            DataRow row = table.NewRow();
            row.Write(item);
            table.Rows.Add(row);
            return row;
        }

        public static int Max(this DataTable table, string colName)
        {
            // The maximum starts at 0, so an empty table, or one whose values are all negative,
            // gives 0. Select() leaves out deleted rows.
            int maxvalue = 0;
            if (table.Rows.Count > 0)
            {
                foreach (DataRow row in table.Select())
                {
                    int newvalue = row.Value<int>(colName);
                    if (newvalue > maxvalue)
                    {
                        maxvalue = newvalue;
                    }
                }
            }
            return maxvalue;
        }

        public static void XmlWrite(this DataTable table, IEnumerable<XElement> nodes)
        {
            // Deleted nodes are added in a first pass, ahead of any added or modified rows. Each
            // one rebuilds its row from the ov element, accepts it to get an Unchanged row, then
            // deletes it, so the row is Deleted and keeps its original values for key matching.
            foreach (XElement node in nodes)
            {
                ItemState state = node.GetElementValue<ItemState>("state");
                DataRow row = table.NewRow();
                if (state == ItemState.Deleted)
                {
                    XElement orig = node.Element("ov");
                    xml_to_row(row, orig, true);
                    table.Rows.Add(row);
                    row.AcceptChanges();
                    row.Delete();
                }
            }
            // Added nodes give Added rows from their own attributes. Modified nodes first load the
            // ov originals and accept them, then take the current attributes, so the row is
            // Modified and holds both versions. Nodes in any other state add nothing.
            foreach (XElement node in nodes)
            {
                ItemState state = node.GetElementValue<ItemState>("state");
                DataRow row = table.NewRow();
                if (state == ItemState.Added)
                {
                    xml_to_row(row, node);
                    table.Rows.Add(row);
                }
                else if (state == ItemState.Modified)
                {
                    XElement orig = node.Element("ov");
                    xml_to_row(row, orig, true);
                    table.Rows.Add(row);
                    row.AcceptChanges();
                    xml_to_row(row, node);
                }
            }
        }

        public static void CsvWrite(this DataTable table, Stream stream)
        {
            new CsvDictionaryDeserializer()
            .Bind(new CsvParser().Bind(stream))
             .ParseAll(delegate (Dictionary<string, object> dictionary)
             {
                 // Each record names its ItemState in the :state field, and Enum.Parse throws on
                 // an unknown name. Records in other states fall to the default case and add
                 // nothing.
                 ItemState state = (ItemState)Enum.Parse(typeof(ItemState), (string)dictionary[":state"]);
                 DataRow row = table.NewRow();
                 switch (state)
                 {
                     case ItemState.Added:
                         csv_to_row(row, dictionary, false, true);
                         table.Rows.Add(row);
                         break;
                     case ItemState.Deleted:
                         // Originals are read from the :ov-prefixed fields, and fillNonNullables
                         // fills any gaps so the row passes AllowDBNull on Add.
                         csv_to_row(row, dictionary, true, true);
                         table.Rows.Add(row);
                         row.AcceptChanges();
                         row.Delete();
                         break;
                     case ItemState.Modified:
                         csv_to_row(row, dictionary, true, true);
                         table.Rows.Add(row);
                         row.AcceptChanges();
                         // Current values are then written over the accepted originals, which
                         // makes the row Modified.
                         csv_to_row(row, dictionary, false, false);
                         break;
                     default:
                         break;
                 }
             }
            , true);
        }

        private static void xml_to_row(DataRow row, XElement node, bool fillNonNullables = false)
        {
            IEnumerable<System.Xml.Linq.XAttribute> attributes = node.Attributes();
            foreach (System.Xml.Linq.XAttribute attribute in attributes)
            {
                // Attributes are matched to columns by local name, and attributes with no matching
                // column are ignored. Values other than byte arrays are assigned as strings.
                if (row.Table.Columns.Contains(attribute.Name.LocalName))
                {
                    // Byte arrays come as Base64 (XElementExtensions.FromObject).
                    DataColumn column = row.Table.Columns[attribute.Name.LocalName];
                    row[column] = column.DataType == typeof(byte[]) ? Convert.FromBase64String(attribute.Value) : (object)attribute.Value;
                }
            }
            // Non-null columns without an attribute get an empty string or the type's default
            // value, such as 0 or false, so Rows.Add does not reject the row. String needs its own
            // branch because Activator cannot create one.
            if (fillNonNullables)
            {
                foreach (DataColumn column in row.Table.Columns)
                {
                    if (!column.AllowDBNull && attributes.Any(attribute => string.Compare(attribute.Name.LocalName, column.ColumnName, true) == 0) == false)
                    {
                        if (typeof(string) == column.DataType)
                        {
                            row[column] = string.Empty;
                        }
                        else if (typeof(Nullable<DateTime>) == column.DataType)
                        {
                            row[column] = DateTime.MinValue;
                        }
                        else
                        {
                            row[column] = Activator.CreateInstance(column.DataType);
                        }
                    }
                }
            }
        }

        private static void csv_to_row(DataRow row, Dictionary<string, object> dictionary, bool originals, bool fillNonNullables = false)
        {
            Func<string, string> selectValue;
            Func<string, bool> selectKey;
            // Originals come from keys starting with :ov, with the prefix removed, so :ovPrice
            // fills Price. Current values come from keys without a leading colon, which skips
            // :state and the :ov fields.
            if (originals)
            {
                selectValue = delegate (string name)
                {
                    return name.StartsWith(":ov", StringComparison.Ordinal) ? name.Substring(3) : "";
                };
                selectKey = delegate (string name)
                {
                    return name.StartsWith(":ov", StringComparison.Ordinal);
                };
            }
            else
            {
                selectValue = delegate (string name)
                {
                    return name;
                };
                selectKey = delegate (string name)
                {
                    return !name.StartsWith(":", StringComparison.Ordinal);
                };
            }

            foreach (string key in dictionary.Keys)
            {
                if (selectKey(key))
                {
                    string name = selectValue(key);
                    if (row.Table.Columns.Contains(name))
                    {
                        row[name] = (dictionary[key] ?? DBNull.Value);
                    }
                }
            }
            if (fillNonNullables)
            {
                foreach (DataColumn column in row.Table.Columns)
                {
                    // Unlike xml_to_row, this checks the cell itself, so any non-null column still
                    // empty after copying is filled.
                    if (!column.AllowDBNull && row.IsNull(column))
                    {
                        if (typeof(string) == column.DataType)
                        {
                            row[column] = string.Empty;
                        }
                        else if (typeof(Nullable<DateTime>) == column.DataType)
                        {
                            row[column] = DateTime.MinValue;
                        }
                        else
                        {
                            row[column] = Activator.CreateInstance(column.DataType);
                        }
                    }
                }
            }
        }

        public static void LoadFromCsv(this DataTable table, Stream stream)
        {
            CsvParser parser = new CsvParser();
            parser.Bind(stream);
            List<string> items = new List<string>();
            bool firstLine = true;
            // The first row holds the column names and creates string columns. Later fields fill
            // columns by position: extra fields are dropped and missing ones stay null.
            // AcceptChanges at the end leaves every row Unchanged, so the loaded data does not
            // count as pending inserts.
            while (parser.NextRow(out items))
            {
                if (firstLine)
                {
                    foreach (string col in items)
                    {
                        table.Columns.Add(new DataColumn(col));
                    }
                    firstLine = false;
                }
                else
                {
                    DataRow row = table.NewRow();
                    int I = table.Columns.Count;
                    int J = 0;
                    foreach (string item in items)
                    {
                        if (J == I)
                        {
                            break;
                        }
                        row[J] = item;
                        J++;
                    }
                    table.Rows.Add(row);
                }
            }
            table.AcceptChanges();
        }

        public static void WriteList<T>(this DataTable table, DbList<T> list)
        {
            // Unchanged items are skipped. The rest rebuild Deleted, Added or Modified rows from
            // the item and its Original, in the same way as XmlWrite.
            foreach (T item in list.ItemsStates.Keys)
            {
                DbItem<T> state = list.GetItemState(item);
                if (state.State != ItemState.Unchanged)
                {
                    DataRow row = table.NewRow();
                    if (state.State == ItemState.Deleted)
                    {
                        row.Write(state.Original);
                        table.Rows.Add(row);
                        row.AcceptChanges();
                        row.Delete();
                    }
                    else if (state.State == ItemState.Added)
                    {
                        row.Write(item);
                        table.Rows.Add(row);
                    }
                    else if (state.State == ItemState.Modified)
                    {
                        row.Write(state.Original);
                        table.Rows.Add(row);
                        row.AcceptChanges();
                        row.Write(item);
                    }
                }
            }
        }

        public static List<T> Read<T>(this DataTable table)
        {
            List<T> items = new List<T>();
            // Select() returns current rows, so deleted rows are not read.
            foreach (DataRow row in table.Select())
            {
                items.Add(row.Read<T>());
            }
            return items;
        }

        public static void Join(this DataTable mainTable, string mainColumns, DataTable lookupTable, string lookupColumns, string resultColumns)
        {
            // Lookup columns named in resultColumns and absent from mainTable are added with the
            // same type and expression.
            foreach (DataColumn column in lookupTable.Columns)
            {
                if (!mainTable.Columns.Contains(column.ColumnName) && resultColumns.Contains(column.ColumnName))
                {
                    mainTable.Columns.Add(column.ColumnName, column.DataType, column.Expression);
                }
            }

            string[] mainCols = mainColumns.Split(',');
            string[] lookupCols = lookupColumns.Split(',');
            string[] resultCols = resultColumns.Split(',');
            foreach (DataRow row in mainTable.Select())
            {
                string expression = "";
                // mainColumns and lookupColumns pair up by position, and the names are not trimmed
                // after Split. For main column CustId and lookup column Id: a string value O'Neil
                // gives Id='O''Neil', a null non-string value gives Id IS NULL, a DateTime is
                // quoted as its ToString text, and other values go in unquoted, as Id=42.
                for (int i = 0; i < mainCols.Length; i++)
                {
                    string mainCol = mainCols[i];
                    if (expression != "")
                    {
                        expression += " and ";
                    }
                    DataColumn col = lookupTable.Columns[lookupCols[i]];
                    if (col.DataType == typeof(string))
                    {
                        expression += string.Format("{0}='{1}'", col.ColumnName, row[mainCol].ToString().Replace("'", "''"));
                    }
                    else if (row.IsNull(mainCol))
                    {
                        expression += string.Format("{0} IS NULL", col.ColumnName);
                    }
                    else if (col.DataType == typeof(DateTime))
                    {
                        expression += string.Format("{0}='{1}'", col.ColumnName, row[mainCol].ToString());
                    }
                    else
                    {
                        expression += string.Format("{0}={1}", col.ColumnName, row[mainCol].ToString());
                    }
                }
                // Only the first matching lookup row is used, and a main row with no match keeps
                // its values.
                DataRow[] rows = lookupTable.Select(expression);
                if (rows.Length > 0)
                {
                    DataRow lookupRow = rows[0];
                    foreach (string col in resultCols)
                    {
                        row.Copy(col, lookupRow, col);
                    }
                }
            }
        }
    }
}
