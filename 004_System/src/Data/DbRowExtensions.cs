/*
 * Extension methods on DataRow that move values between rows, typed variables and plain objects,
 * and that build SQL and filter text from a row's table. Reads go through Value, which turns
 * DBNull into an empty string, DateTime.MinValue or the type's default. Writes go through
 * SetValue, which turns null and some empty values into DBNull and cuts strings to the column's
 * MaxLength. Read and Write map object properties to same-named columns on top of those two, and
 * the AddValue and Add*From helpers combine them as read-add-write. BuildInsertCommand and
 * BuildUpdateCommand emit numbered {n} placeholders in table column order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Linq;
using System.Reflection;

namespace System.Data {
    public static class DbRowExtensions {
        /// <summary>
        /// DBNull becomes "" for string, DateTime.MinValue for DateTime and default(T) otherwise,
        /// e.g. 0 for int and null for int?.
        /// </summary>
        public static T Value<T>(this DataRow row, string name, DataRowVersion drv = DataRowVersion.Default) {
            var v = row[name, drv];
            if (v is DBNull) {
                var t = typeof(T);
                if (t == typeof(string)) {
                    // We don't allow null string.
                    v = string.Empty;
                }else if (t == typeof(DateTime)) {
                    // We don't allow null DateTime.
                    v = DateTime.MinValue;
                }else {
                    v = default(T);
                }
            }
            // For a non-null value this is an unboxing cast, so T must be the column's exact
            // stored type: reading an int column as long throws InvalidCastException.
            return (T)v;
        }
        /// <summary>
        /// Read-only columns are skipped without error. The string branch is chosen by the column's
        /// type, and s is the value's text, used for the length and empty checks.
        /// </summary>
        public static void SetValue<T>(this DataRow row, string name, T v) {
            var col = row.Table.Columns[name];
            if (col.ReadOnly) {
                return;
            }
            object v2 = v;
            if (v2 == null) {
                v2 = DBNull.Value;
            }
            else if (col.DataType == typeof(string)) {
                var s = (v2 != null ? v2.ToString() : default(string)) ?? string.Empty;
                // Example: MaxLength 3 and "abcdef" store "abc". MaxLength is -1 when unset, so no
                // limit applies then.
                if (col.MaxLength > 0 && s.Length > col.MaxLength) {
                    v2 = s.Substring(0, col.MaxLength);
                }
                // An empty string is stored as DBNull only when the column allows nulls; otherwise
                // "" is stored.
                if (s == string.Empty && col.AllowDBNull) {
                    v2 = DBNull.Value;
                }
            }
            else if (v2 is DateTime) {
                if (((DateTime)v2).IsNull()) {
                    v2 = DBNull.Value;
                }
            }
            else if (v2 is DateTimeOffset) {
                // DateTimeOffset.MinValue is stored as DBNull. Value<DateTimeOffset> reads DBNull
                // back as default(DateTimeOffset), which equals MinValue, so the value
                // round-trips.
                if (((DateTimeOffset)v2) == DateTimeOffset.MinValue) {
                    v2 = DBNull.Value;
                }
            }
            row[col] = v2;
        }
        /// <summary>
        /// Values follow the order of Table.PrimaryKey. Pass DataRowVersion.Original to get the key
        /// a modified row was loaded with; an Added row has no such version, and the indexer
        /// throws.
        /// </summary>
        public static object[] PrimaryKey(this DataRow row, DataRowVersion version = DataRowVersion.Current) {
            var list = new List<object>();
            foreach (DataColumn pk in row.Table.PrimaryKey) {
                list.Add(row[pk, version]);
            }
            return list.ToArray();
        }
        public static T Read<T>(this DataRow row) {
            return (T)row.Read(typeof(T));
        }
        /// <summary>
        /// Needs a public parameterless constructor for Activator.CreateInstance. Only the listed
        /// property types are filled, each through Value so DBNull maps to its default. Other types
        /// such as int? or enums keep their default, and properties without a matching column are
        /// left untouched.
        /// </summary>
        public static object Read(this DataRow row, Type type) {
            var obj = Activator.CreateInstance(type);
            var props = type.GetProperties();
            foreach (var prop in props) {
                if (row.Table.Columns.Contains(prop.Name)) {
                    if (prop.PropertyType == typeof(bool)) {
                        prop.SetValue(obj, row.Value<bool>(prop.Name, DataRowVersion.Default), null);
                    }else if (prop.PropertyType == typeof(byte)) {
                        prop.SetValue(obj, row.Value<byte>(prop.Name, DataRowVersion.Default), null);
                    }else if (prop.PropertyType == typeof(short)) {
                        prop.SetValue(obj, row.Value<short>(prop.Name, DataRowVersion.Default), null);
                    }else if (prop.PropertyType == typeof(int)) {
                        prop.SetValue(obj, row.Value<int>(prop.Name, DataRowVersion.Default), null);
                    }else if (prop.PropertyType == typeof(long)) {
                        prop.SetValue(obj, row.Value<long>(prop.Name, DataRowVersion.Default), null);
                    }else if (prop.PropertyType == typeof(float)) {
                        prop.SetValue(obj, row.Value<float>(prop.Name, DataRowVersion.Default), null);
                    }else if (prop.PropertyType == typeof(double)) {
                        prop.SetValue(obj, row.Value<double>(prop.Name, DataRowVersion.Default), null);
                    }else if (prop.PropertyType == typeof(decimal)) {
                        prop.SetValue(obj, row.Value<decimal>(prop.Name, DataRowVersion.Default), null);
                    }else if (prop.PropertyType == typeof(DateTime)) {
                        prop.SetValue(obj, row.Value<DateTime>(prop.Name, DataRowVersion.Default), null);
                    }else if (prop.PropertyType == typeof(DateTimeOffset)) {
                        prop.SetValue(obj, row.Value<DateTimeOffset>(prop.Name, DataRowVersion.Default), null);
                    }
                    else if (prop.PropertyType == typeof(byte[])) {
                        prop.SetValue(obj, row.Value<byte[]>(prop.Name, DataRowVersion.Default), null);
                    }else if (prop.PropertyType == typeof(string)) {
                        prop.SetValue(obj, row.Value<string>(prop.Name, DataRowVersion.Default), null);
                    }
                    else if (prop.PropertyType == typeof(DateTime?)) {
                        if (row.IsNull(prop.Name)) {
                            prop.SetValue(obj, null, null);
                        }
                        else {
                            prop.SetValue(obj, row.Value<DateTime>(prop.Name, DataRowVersion.Default), null);
                        }
                    }
                }
            }
            return obj;
        }
        /// <summary>
        /// Each public property with a same-named column goes through SetValue, so the read-only
        /// skip, truncation and DBNull rules apply; other properties are ignored.
        /// </summary>
        public static void Write(this DataRow row, object source) {
            var props = source.GetType().GetProperties();
            foreach (var prop in props) {
                if (row.Table.Columns.Contains(prop.Name)) {
                    var value = prop.GetValue(source, null);
                    row.SetValue(prop.Name, value);
                }
            }
        }
        /// <summary>
        /// Columns are taken from the source's side, and a source column the destination lacks is
        /// skipped.
        /// </summary>
        public static void Copy(this DataRow row, DataRow source, DataRowVersion version = DataRowVersion.Default) {
            foreach (DataColumn col in source.Table.Columns) {
                if (row.Table.Columns.Contains(col.ColumnName)) {
                    row.Copy(col.ColumnName, source, col.ColumnName, version);
                }
            }
        }
        /// <summary>
        /// Any failure, e.g. a read-only or type-mismatched column or a version the source row
        /// lacks, is ignored, so the remaining columns in Copy(row, source) still copy.
        /// </summary>
        public static void Copy(this DataRow drow, string dname, DataRow srow, string sname, DataRowVersion version = DataRowVersion.Default) {
            try {
                drow[dname] = srow[sname, version];
            }catch {

            }
        }
        /// <summary>
        /// Values follow the order of the columns passed in, read at the row's default version.
        /// </summary>
        public static object[] GetValues(this DataRow row, DataColumn[] columns) {
            var list = new List<object>();
            foreach (var col in columns) {
                list.Add(row[col]);
            }
            return list.ToArray();
        }
        public static object[] GetValues(this DataRow row, DataColumnCollection columns) {
            var list = new List<object>();
            foreach (DataColumn col in columns) {
                list.Add(row[col]);
            }
            return list.ToArray();
        }
        /// <summary>
        /// Keep in mind: This one does not care about a table's primary keys. You should always
        /// assume the names to be primary keys.
        /// </summary>
        public static object[] GetValues(this DataRow row, params string[] columnNames) {
            var list = new List<object>();
            foreach (var name in columnNames) {
                // A name that is not a column makes the indexer throw ArgumentException.
                list.Add(row[name]);
            }
            return list.ToArray();
        }
        /// <summary>
        /// Get a decimal from a column, no matter whether the original is decimal or not.
        /// </summary>
        public static decimal GetDecimal(this DataRow row, string name) {
            if (row[name] == DBNull.Value) return decimal.Zero;
            // Convert.ToDecimal also accepts other numeric types and numeric text, e.g. an int 3
            // gives 3m; a value it cannot convert throws.
            return Convert.ToDecimal(row[name]);
        }
        /// <summary>
        /// Get an int from a column
        /// </summary>
        public static int GetInt(this DataRow row, string name) {
            if (row[name] == DBNull.Value) return 0;
            // Convert.ToInt32 rounds doubles to the nearest even integer, so 2.5 gives 2 and 3.5
            // gives 4; values outside the int range throw OverflowException.
            return Convert.ToInt32(row[name]);
        }
        /// <summary>
        /// Read-add-write through Value and SetValue: a DBNull cell counts as 0, so adding 5 stores
        /// 5. The column must hold int exactly, since Value unboxes.
        /// </summary>
        public static void AddValue(this DataRow row, string colName, int n) {
            var v = row.Value<int>(colName);
            row.SetValue(colName, v + n);
        }
        public static void AddValue(this DataRow row, string colName, decimal d) {
            var v = row.Value<decimal>(colName);
            row.SetValue(colName, v + d);
        }
        public static void AddValue(this DataRow row, string colName, double d) {
            var v = row.Value<double>(colName);
            row.SetValue(colName, v + d);
        }
        /// <summary>
        /// Adds the same-named column of fromRow, and DBNull on either side counts as 0.
        /// </summary>
        public static void AddIntFrom(this DataRow row, string colName, DataRow fromRow) {
            var v = row.Value<int>(colName);
            var v2 = fromRow.Value<int>(colName);
            row.SetValue(colName, v + v2);
        }
        public static void AddDecimalFrom(this DataRow row, string colName, DataRow fromRow) {
            var v = row.Value<decimal>(colName);
            var v2 = fromRow.Value<decimal>(colName);
            row.SetValue(colName, v + v2);
        }
        public static void AddDoubleFrom(this DataRow row, string colName, DataRow fromRow) {
            var v = row.Value<double>(colName);
            var v2 = fromRow.Value<double>(colName);
            row.SetValue(colName, v + v2);
        }
        /// <summary>
        /// Columns are taken in table order, limited to columnNames when any are given, matched by
        /// exact case-sensitive name. Placeholders are numbered in that same order, so arguments
        /// must follow the table's column order, not the order of columnNames. Example: columns Id,
        /// Name, Qty and names ("Qty","Id") give INSERT INTO T (Id,Qty) VALUES ({0},{1}) with each
        /// name quoted.
        /// </summary>
        public static string BuildInsertCommand(this DataRow row, params string[] columnNames) {
            var sql = new StringBuilder();
            sql.Append("INSERT INTO ");
            sql.Append(DbCommandHelper.QuotePrefix);
            sql.Append(row.Table.TableName);
            sql.Append(DbCommandHelper.QuoteSuffix);
            sql.Append(" (");
            var count = 0;
            for (var i = 0; i < row.Table.Columns.Count; i++) {
                if (columnNames.Length == 0 || columnNames.Contains(row.Table.Columns[i].ColumnName)) {
                    if (count > 0) {
                        sql.Append(",");
                    }
                    sql.Append(DbCommandHelper.QuotePrefix);
                    sql.Append(row.Table.Columns[i].ColumnName);
                    sql.Append(DbCommandHelper.QuoteSuffix);
                    count++;
                }
            }
            sql.Append(")");
            // This index is for arguments
            var gi = 0;
            sql.Append(" VALUES (");
            for (var i = 0; i < row.Table.Columns.Count; i++) {
                if (columnNames.Length == 0 || columnNames.Contains(row.Table.Columns[i].ColumnName)) {
                    if (gi > 0) {
                        sql.Append(",");
                    }
                    sql.Append("{" + gi.ToString() + "}");
                    gi++;
                }
            }
            sql.Append(")");
            return sql.ToString();
        }
        /// <summary>
        /// SET placeholders run from {0} in table column order, and the WHERE placeholders continue
        /// the count for each primary key column. Example: columns Id, Name, Qty with key Id and no
        /// names give SET Id={0},Name={1},Qty={2} WHERE Id={3}, which takes four arguments with the
        /// key last. With no names the key columns also appear in SET.
        /// </summary>
        public static string BuildUpdateCommand(this DataRow row, params string[] columnNames) {
            var sql = new StringBuilder();
            sql.Append("UPDATE ");
            sql.Append(DbCommandHelper.QuotePrefix);
            sql.Append(row.Table.TableName);
            sql.Append(DbCommandHelper.QuoteSuffix);
            sql.Append(" SET ");
            var i = 0;
            // This index is for arguments
            var gi = 0;
            for (; i < row.Table.Columns.Count; i++) {
                if (columnNames.Length == 0 || columnNames.Contains(row.Table.Columns[i].ColumnName)) {
                    if (gi > 0) {
                        sql.Append(",");
                    }
                    sql.Append(DbCommandHelper.QuotePrefix);
                    sql.Append(row.Table.Columns[i].ColumnName);
                    sql.Append(DbCommandHelper.QuoteSuffix);
                    sql.Append("={" + gi.ToString() + "}");
                    gi++;
                }
            }
            sql.Append(" WHERE ");
            // We build the update command with parameters.
            // In C#, we might need deal with two different types of parameter notation, like '@' and '?', 
            // because some of .Net CLR data providers prefers the later. Solution: We use '{index}' as 
            // the notation, since there is no such convention in CLR(thought it's in String.Format)
            for (i = 0; i < row.Table.PrimaryKey.Length; i++) {
                if (i > 0) {
                    sql.Append(" AND ");
                }
                sql.Append(DbCommandHelper.QuotePrefix);
                sql.Append(row.Table.PrimaryKey[i].ColumnName);
                sql.Append(DbCommandHelper.QuoteSuffix);
                sql.Append("={" + gi.ToString() + "}");
                gi++;
            }
            return sql.ToString();
        }
        /// <summary>
        /// Builds an expression over the primary key columns joined by "and". Strings are put in
        /// single quotes with inner quotes doubled, e.g. a'b gives Code='a''b'. DateTime values use
        /// their ToString text in quotes, and other types are written bare.
        /// </summary>
        public static string FormatFilter(this DataRow row, DataRowVersion version) {
            var s = "";
            foreach (DataColumn col in row.Table.PrimaryKey) {
                if (s != "") {
                    s += " and ";
                }
                if (col.DataType == typeof(string)) {
                    s += col.ColumnName + "='" + row[col, version].ToString().Replace("'", "''") + "'";
                }else if (col.DataType == typeof(DateTime)) {
                    s += col.ColumnName + "='" + row[col, version].ToString() + "'";
                }else {
                    s += col.ColumnName + "=" + row[col, version].ToString();
                }
            }
            return s;
        }
        /// <summary>
        /// Unlike AddValue, this casts the cell directly, so DBNull or a non-int value throws
        /// InvalidCastException instead of counting as 0.
        /// </summary>
        public static void Add(this DataRow row, string name, int val) {
            var v = (int)row[name];
            v += val;
            row[name] = v;
        }
    }
}
