/*
 * Builds INSERT, UPDATE and DELETE text for a table, either from reflected properties or from a
 * DataTable, and fills DbCommand parameters to match. The property-based and plain DataTable
 * builders write composite-format slots {0}, {1}, and so on, whose values come from GetValues in
 * the same property order. The Build* methods write named @p1, @p2 placeholders, and their
 * Build*Parameters partners create parameters with those names through AddParameter. In every
 * UPDATE form, all column values come first and the key values follow, so text and values must be
 * built from the same column order. Key columns are the properties marked with
 * PrimaryKeyAttribute.
 */
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace System.Data
{
    /// <summary>
    /// Database command helper.
    /// </summary>
    public class DbCommandHelper
    {
        /// <summary>
        /// Brackets quote each table and column name; the Build* methods write the same brackets as
        /// literals instead of reading these properties.
        /// </summary>
        public static string QuotePrefix { get { return "["; } }
        public static string QuoteSuffix { get { return "]"; } }

        /// <summary>
        /// With table "T" and properties A, B the result is "INSERT INTO [T] ([A],[B]) VALUES
        /// ({0},{1})", where slot i belongs to the i-th property.
        /// </summary>
        public static string InsertCommand(string tableName, IEnumerable<PropertyInfo> properties)
        {
            var sb = new StringBuilder();
            sb.Append("INSERT INTO ");
            sb.Append(QuotePrefix);
            sb.Append(tableName);
            sb.Append(QuoteSuffix);
            sb.Append(" (");
            for (int i = 0; i < properties.Count(); i++)
            {
                if (i > 0)
                    sb.Append(",");
                sb.Append(QuotePrefix);
                sb.Append(properties.ElementAt(i).Name);
                sb.Append(QuoteSuffix);
            }
            sb.Append(")");
            sb.Append(" VALUES (");
            for (int i = 0; i < properties.Count(); i++)
            {
                if (i > 0)
                    sb.Append(",");
                sb.Append("{" + i + "}");
            }
            sb.Append(")");
            return sb.ToString();
        }

        /// <summary>
        /// Same shape as the property overload, taking the names from the table name and its
        /// columns in column order.
        /// </summary>
        public static string InsertCommand(DataTable table)
        {
            var sb = new StringBuilder();
            sb.Append("INSERT INTO ");
            sb.Append(QuotePrefix);
            sb.Append(table.TableName);
            sb.Append(QuoteSuffix);
            sb.Append(" (");
            for (int i = 0; i < table.Columns.Count; i++)
            {
                if (i > 0)
                    sb.Append(",");
                sb.Append(QuotePrefix);
                sb.Append(table.Columns[i].ColumnName);
                sb.Append(QuoteSuffix);
            }
            sb.Append(")");
            sb.Append(" VALUES (");
            for (int i = 0; i < table.Columns.Count; i++)
            {
                if (i > 0)
                    sb.Append(",");
                sb.Append("{" + i + "}");
            }
            sb.Append(")");
            return sb.ToString();
        }

        /// <summary>
        /// With properties Id (key) and Name the result is "UPDATE [T] SET [Id]={0},[Name]={1}
        /// WHERE [Id]={2}". The values are GetValues(item, properties) followed by GetValues(item,
        /// properties, true).
        /// </summary>
        public static string UpdateCommand(string tableName, PropertyInfo[] properties)
        {
            var sb = new StringBuilder();
            sb.Append("UPDATE ");
            sb.Append(QuotePrefix);
            sb.Append(tableName);
            sb.Append(QuoteSuffix);
            sb.Append(" SET ");
            for (int i = 0; i < properties.Length; i++)
            {
                var info = properties[i];
                if (i > 0)
                    sb.Append(",");
                sb.Append(QuotePrefix);
                sb.Append(info.Name);
                sb.Append(QuoteSuffix);
                sb.Append("={" + i + "}");
            }
            sb.Append(" WHERE ");
            var keys = DbCommandHelper.KeyColumns(properties);
            for (int i = 0; i < keys.Count; i++)
            {
                if (i > 0)
                    sb.Append(" AND ");
                sb.Append(QuotePrefix);
                sb.Append(keys[i]);
                sb.Append(QuoteSuffix);
                // Key slots are shifted by properties.Length so that they follow the SET slots
                // rather than reusing them.
                sb.Append("={" + (properties.Length + i) + "}");
            }
            return sb.ToString();
        }

        public static string UpdateCommand(DataTable table)
        {
            var sb = new StringBuilder();
            sb.Append("UPDATE ");
            sb.Append(QuotePrefix);
            sb.Append(table.TableName);
            sb.Append(QuoteSuffix);
            sb.Append(" SET ");
            for (int i = 0; i < table.Columns.Count; i++)
            {
                var column = table.Columns[i];
                if (i > 0)
                    sb.Append(",");
                sb.Append(QuotePrefix);
                sb.Append(column.ColumnName);
                sb.Append(QuoteSuffix);
                sb.Append("={" + i + "}");
            }
            sb.Append(" WHERE ");
            // The key comes from the table's PrimaryKey, not from attributes, and key slots start
            // after the last column slot.
            var keys = table.PrimaryKey;
            for (int i = 0; i < keys.Length; i++)
            {
                if (i > 0)
                    sb.Append(" AND ");
                sb.Append(QuotePrefix);
                sb.Append(keys[i].ColumnName);
                sb.Append(QuoteSuffix);
                sb.Append("={" + (table.Columns.Count + i) + "}");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Key slots start at {0} here because only key values are supplied, matching GetValues
        /// with primarykeyOnly set.
        /// </summary>
        public static string DeleteCommand(string tableName, PropertyInfo[] properties)
        {
            var sb = new StringBuilder();
            sb.Append("DELETE FROM ");
            sb.Append(QuotePrefix);
            sb.Append(tableName);
            sb.Append(QuoteSuffix);
            sb.Append(" WHERE ");
            var keys = DbCommandHelper.KeyColumns(properties);
            for (int i = 0; i < keys.Count; i++)
            {
                if (i > 0)
                    sb.Append(" AND ");
                sb.Append(QuotePrefix);
                sb.Append(keys[i]);
                sb.Append(QuoteSuffix);
                sb.Append("={" + i + "}");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads the property from item and turns null, DateTime.MinValue and empty strings into
        /// DBNull.Value; any other value is returned unchanged.
        /// </summary>
        public static object ToDBValue(PropertyInfo info, object item)
        {
            object value = info.GetValue(item, null);
            if (value == null)
                return DBNull.Value;
            // a minimal date time is stored as a null value
            if (value is DateTime)
                if ((DateTime)value == DateTime.MinValue)
                    return DBNull.Value;
                else
                    return value;
            // An empty string is stored the same way as a null one, so the two cannot be told
            // apart once read back.
            if ((value is string) && ((string)value == string.Empty))
                return DBNull.Value;
            return value;
        }

        /// <summary>
        /// The inverse of ToDBValue for a read value: providers such as SQLite give Int64, Double
        /// or String where the property is int, decimal, bool or an enum.
        /// </summary>
        public static object FromDBValue(object value, Type propertyType)
        {
            // Unwraps Nullable so that an int? property converts to int; for example, an Int64 5
            // read from SQLite becomes the int 5 through Convert.ChangeType.
            Type pt = Nullable.GetUnderlyingType(propertyType) ?? propertyType;
            // A value that already has the target type, such as a string for a string property, is
            // returned as is.
            if (pt.IsInstanceOfType(value))
                return value;
            // Enums are parsed from the value's text, which accepts both the stored name written
            // by AddParameter and a numeric string. Other types are converted with the invariant
            // culture, so the decimal separator does not depend on the machine.
            return pt.IsEnum ? Enum.Parse(pt, value.ToString()) : Convert.ChangeType(value, pt, Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Values come out in property order. With primarykeyOnly set, only key properties are
        /// kept, in the same order that KeyColumns lists their names, which is what keeps key slots
        /// and key values paired.
        /// </summary>
        public static object[] GetValues(object item, IEnumerable<PropertyInfo> properties, bool primarykeyOnly = false)
        {
            List<object> list = new List<object>();
            for (int i = 0; i < properties.Count(); i++)
            {
                var info = properties.ElementAt(i);
                if (primarykeyOnly)
                {
                    if (IsPrimaryKey(info))
                        list.Add(ToDBValue(info, item));
                }
                else
                    list.Add(ToDBValue(info, item));
            }
            return list.ToArray();
        }

        /// <summary>
        /// True when the property carries PrimaryKeyAttribute.
        /// </summary>
        public static bool IsPrimaryKey(PropertyInfo info)
        {
            return info.GetCustomAttributes(typeof(PrimaryKeyAttribute), true).FirstOrDefault() != null;
        }

        public static bool IsAutoIncrement(PropertyInfo info)
        {
            return info.GetCustomAttributes(typeof(AutoIncrementAttribute), true).FirstOrDefault() != null;
        }

        /// <summary>
        /// Names come out in array order, and the UPDATE and DELETE builders number their key slots
        /// in that same order.
        /// </summary>
        public static List<string> KeyColumns(PropertyInfo[] properties)
        {
            List<string> keys = new List<string>();
            foreach (PropertyInfo info in properties)
            {
                if (IsPrimaryKey(info))
                    keys.Add(info.Name);
            }
            return keys;
        }

        /// <summary>
        /// Same filter as KeyColumns, but it returns the PropertyInfo objects themselves so their
        /// values can be read.
        /// </summary>
        public static List<PropertyInfo> PrimaryKeyProperties(PropertyInfo[] properties)
        {
            List<PropertyInfo> list = new List<PropertyInfo>();
            foreach (PropertyInfo info in properties)
            {
                if (IsPrimaryKey(info))
                    list.Add(info);
            }
            return list;
        }

        /// <summary>
        /// Generate a Update comamnd for a DataTable. Parameter list is "Column1, Column2,..., PrimaryKeyColumn1,PrimaryKeyColumn2,...
        /// </summary>
        public static string BuildUpdateCommand(DataTable table)
        {
            StringBuilder command = new StringBuilder();
            command.Append("UPDATE ");
            command.Append("[" + table.TableName + "]");
            command.Append("SET ");
            for (int i = 0; i < table.Columns.Count; i++)
            {
                if (i > 0)
                    command.Append(", ");
                command.Append("[" + table.Columns[i].ColumnName + "]=");
                command.Append("@p" + (i + 1) + "");
            }
            command.Append(" WHERE ");
            for (int i = 0; i < table.PrimaryKey.Length; i++)
            {
                if (i > 0)
                    command.Append(" AND ");
                command.Append("[" + table.PrimaryKey[i].ColumnName + "]=");
                command.Append("@p" + (table.Columns.Count + i + 1) + "");
            }
            return command.ToString();
        }

        /// <summary>
        /// Set parameters for an "Update" command.
        /// </summary>
        public static void BuildUpdateParameters(DbCommand command, DataRow row)
        {
            // Clearing first lets the same command be reused row after row without parameters from
            // an earlier row piling up.
            command.Parameters.Clear();
            for (int i = 0; i < row.Table.Columns.Count; i++)
                AddParameter(command, i + 1, row[i]);
            for (int i = 0; i < row.Table.PrimaryKey.Length; i++)
                AddParameter(command, row.Table.Columns.Count + i + 1, row[row.Table.PrimaryKey[i], DataRowVersion.Original]);
        }

        /// <summary>
        /// Build insert command for a source table.
        /// </summary>
        public static string BuildInsertCommand(DataTable table)
        {
            StringBuilder command = new StringBuilder();
            command.Append("INSERT INTO ");
            command.Append("[" + table.TableName + "]");
            command.Append(" (");
            for (int i = 0; i < table.Columns.Count; i++)
            {
                if (i > 0)
                    command.Append(", ");
                command.Append("[" + table.Columns[i].ColumnName + "]");
            }
            command.Append(") VALUES(");
            for (int i = 0; i < table.Columns.Count; i++)
            {
                if (i > 0)
                    command.Append(", ");
                command.Append("@p" + (i + 1));
            }
            command.Append(")");
            return command.ToString();
        }

        /// <summary>
        /// Set parameters for an "Insert" command.
        /// </summary>
        public static void BuildInsertParameters(DbCommand command, DataRow row)
        {
            command.Parameters.Clear();

            // Every column's current value is passed, in column order, to match @p1..@pN.
            for (int i = 0; i < row.Table.Columns.Count; i++)
                AddParameter(command, i + 1, row[i]);
        }

        /// <summary>
        /// Build delete command for a source table.
        /// </summary>
        public static string BuildDeleteCommand(DataTable table)
        {
            StringBuilder command = new StringBuilder();
            command.Append("DELETE FROM ");
            command.Append("[" + table.TableName + "]");
            command.Append(" WHERE ");
            for (int i = 0; i < table.PrimaryKey.Length; i++)
            {
                if (i > 0)
                    command.Append(" AND ");
                command.Append("[" + table.PrimaryKey[i].ColumnName + "]=");
                command.Append("@p" + (i + 1) + "");
            }
            return command.ToString();
        }

        /// <summary>
        /// Set parameters for a "Delete" command.
        /// </summary>
        public static void BuildDeleteParameters(DbCommand command, DataRow row)
        {
            command.Parameters.Clear();
            // Original values are read because a row marked deleted exposes no current version.
            for (int i = 0; i < row.Table.PrimaryKey.Length; i++)
                AddParameter(command, i + 1, row[row.Table.PrimaryKey[i], DataRowVersion.Original]);
        }

        /// <summary>
        /// Add a parameter to a DB command.
        /// </summary>
        public static void AddParameter(DbCommand command, int pos, object value)
        {
            // The name follows the same "@p" plus number scheme that the Build* methods write into
            // the command text.
            string name = "@p" + pos;
            var p = command.CreateParameter();
            p.ParameterName = name;
            p.Value = value;
            if (value is string)
            {
                p.DbType = DbType.String;
                // Size is the string's own length, so an empty string gets size 0.
                p.Size = ((string)value).Length;
            }
            else if (value is Enum)
            {
                p.DbType = DbType.String;
                // Enums are sent as their name, for example "Red" rather than its number, and
                // FromDBValue turns that name back into the enum with Enum.Parse.
                p.Value = ((Enum)value).ToString();
            }
            else if (value is Int64)
                p.DbType = DbType.Int64;
            else if (value is Int32)
                p.DbType = DbType.Int32;
            else if (value is Int16)
                p.DbType = DbType.Int16;
            else if (value is Byte)
                p.DbType = DbType.Byte;
            else if (value is DateTime)
                p.DbType = DbType.DateTime;
            else if (value is DateTime?)
                p.DbType = DbType.DateTime;
            else if (value is Double)
                p.DbType = DbType.Double;
            else if (value is Single)
                p.DbType = DbType.Single;
            else if (value is Decimal)
                p.DbType = DbType.Decimal;
            else if (value is Boolean)
                p.DbType = DbType.Boolean;
            // Types not listed here, DBNull among them, keep the provider's default DbType.
            command.Parameters.Add(p);
        }
    }
}
