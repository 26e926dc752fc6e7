/*
 * Builds SQLite statement text by reflection over a type's public properties. The table is named
 * after the generic type T and each property becomes a column, while any property with at least
 * one custom attribute counts as part of the primary key. Values are written into the SQL as
 * literals from GetPropValue rather than as parameters, column types come from GetSQLiteType, and
 * each statement ends in a semicolon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Globalization;

namespace evlalin.mobile
{
    public class SQLCommandCreator
    {
        public static string CreateTableCommand<T>(T obj)
        {
            // typeof(T), not obj.GetType(), decides the table name and columns, so an object
            // passed through a base-typed T uses the base type's name and properties.
            Type type = typeof(T);
            string TableName = type.Name;

            StringBuilder sb = new StringBuilder(string.Format("CREATE TABLE IF NOT EXISTS {0} (", TableName));
            
            PropertyInfo[] infos = type.GetProperties();
            foreach (PropertyInfo info in infos)
            {
                string name = info.Name;
                Type pType = info.PropertyType;
                // Any custom attribute, of whatever kind, marks a key column: it gets NOT NULL
                // here and is listed in the PRIMARY KEY clause below.
                if(info.CustomAttributes.FirstOrDefault() == null)
                {
                    sb.Append(string.Format("{0} {1},", name, GetSQLiteType(pType)));
                }
                else
                {
                    sb.Append(string.Format("{0} {1} NOT NULL,", name, GetSQLiteType(pType)));
                }
            }
            sb.Append(" PRIMARY KEY (");
            foreach (PropertyInfo info in infos)
            {
                string name = info.Name;
                if (info.CustomAttributes.FirstOrDefault() != null)
                {
                    sb.Append(name + ",");
                }
            }
            sb.Remove(sb.Length - 1, 1);//去除最后一个逗号
            // For a type Item with an attributed int Id and a string Name, the result is CREATE
            // TABLE IF NOT EXISTS Item (Id INTEGER NOT NULL,Name TEXT, PRIMARY KEY (Id)) WITHOUT
            // ROWID; and SQLite stores the rows of such a table by that key.
            sb.Append(")) WITHOUT ROWID");
            return sb.ToString() + ";";
        }

        public static string InsertCommand<T>(T obj)
        {
            Type type = typeof(T);
            string TableName = type.Name;
            
            // The column names and the values come from two separate GetProperties calls, so each
            // value lines up with its column only while both calls return the properties in the
            // same order.
            StringBuilder sb = new StringBuilder(string.Format("INSERT INTO {0} (", TableName));

            foreach (PropertyInfo info in type.GetProperties())
            {
                string name = info.Name;
                    sb.Append(string.Format("{0},", name));
            }
            sb.Remove(sb.Length - 1, 1);//去除最后一个逗号
            sb.Append(") VALUES (");

            foreach (PropertyInfo info in type.GetProperties())
            {
                // Each value is a literal from GetPropValue. For example, a null property gives
                // NULL and a string Bob gives 'Bob'.
                sb.Append(string.Format("{0},", GetPropValue(obj,info.Name)));
            }
            sb.Remove(sb.Length - 1, 1);//去除最后一个逗号
            sb.Append(")");

            return sb.ToString() + ";";
        }

        public static string DeleteCommand<T>(T obj)
        {
            Type type = typeof(T);
            string TableName = type.Name;

            StringBuilder sb = new StringBuilder(string.Format("DELETE FROM {0} WHERE ", TableName));

            // i counts the key columns written so far, so only the second and later keys get the
            // AND prefix.
            int i = 0;
            foreach (PropertyInfo info in type.GetProperties())
            {
                if (info.GetCustomAttributes().FirstOrDefault() != null)
                {
                    if (i > 0)
                        sb.Append(string.Format(" AND {0}={1}", info.Name, GetPropValue(obj, info.Name)));
                    else
                        sb.Append(string.Format("{0}={1}", info.Name, GetPropValue(obj, info.Name)));
                    i++;
                }
            }

            return sb.ToString() + ";";
        }

        public static string UpdateCommand<T>(T obj)
        {
            Type type = typeof(T);
            string TableName = type.Name;

            StringBuilder sb = new StringBuilder(string.Format("UPDATE {0} SET ", TableName));

            // SET lists every property, keys included. The WHERE clause then matches the keys by
            // the object's current values, so changing a key property before this call targets the
            // row that has the new key.
            foreach (PropertyInfo info in type.GetProperties())
            {
                sb.Append(string.Format("{0}={1},", info.Name, GetPropValue(obj, info.Name)));

            }
            sb.Remove(sb.Length - 1, 1);//去除最后一个逗号

            sb.Append(" WHERE ");
            int i = 0;
            foreach (PropertyInfo info in type.GetProperties())
            {
                if (info.GetCustomAttributes().FirstOrDefault() != null)
                {
                    if(i > 0)
                        sb.Append(string.Format(" AND {0}={1}", info.Name, GetPropValue(obj, info.Name)));
                    else
                        sb.Append(string.Format("{0}={1}", info.Name, GetPropValue(obj, info.Name)));
                    i++;
                }
            }

            return sb.ToString() + ";";
        }

        public static string GetPropValue(object obj, string propName)
        {
            // The property is looked up on the runtime type of obj. If the name is not found
            // there, GetProperty returns null and the GetValue call throws.
            object objValue = obj.GetType().GetProperty(propName).GetValue(obj);//获取字段对象
            if (objValue == null)
                return "NULL";
            // O'Brien becomes 'O''Brien'; dates are written as invariant ISO text
            // (2024-03-05 14:30:00.5), the form Microsoft.Data.Sqlite gives a DateTime parameter.
            if (objValue.GetType() == typeof(string) || objValue.GetType() == typeof(DateTime))
                return string.Format("'{0}'", (objValue is DateTime date ? date.ToString("yyyy-MM-dd HH:mm:ss.FFFFFFF", CultureInfo.InvariantCulture) : objValue.ToString()).Replace("'", "''"));
            // Other values are formatted with the invariant culture, so numbers always use a
            // period as the decimal separator.
            return Convert.ToString(objValue, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only exact types are matched, so nullable forms such as int? or DateTime?, and types
        /// such as long or float, all map to BLOB.
        /// </summary>
        public static string GetSQLiteType(Type type)
        {
            if (type == typeof(string))
            {
                return "TEXT";
            }
            else if (type == typeof(int))
            {
                return "INTEGER";
            }
            else if (type == typeof(double))
            {
                return "REAL";
            }
            else if (type == typeof(decimal))
            {
                return "NUMERIC";
            }
            else if (type == typeof(DateTime))
            {
                return "DATETIME";
            }
            else if(type == typeof(bool))
            {
                return "BOOLEAN";
            }
            return "BLOB";

        }

    }
}
