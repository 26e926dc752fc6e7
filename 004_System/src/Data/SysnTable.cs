/*
 * Makes a destination DataTable match a source table row by row through their primary keys.
 * Destination rows whose key is missing from the source are deleted, and source rows missing from
 * the destination are added. Matched rows get differing column values copied over. When the
 * destination has a UID column, added rows get 1 and changed rows get 2 in it.
 */
using System;
using System.Collections.Generic;

namespace System.Data
{
    /// <summary>
    /// 數據表同步工具
    /// </summary>
    public class SysnTable
    {
        /// <summary>
        /// 同步數據表，源數據表主鍵需與目標數據表同名及同字段
        /// </summary>
        /// <param name="source">源</param>
        /// <param name="dest">目標</param>
        /// <param name="igoreFields">不用比對的字段</param>
        public static void Sync(DataTable source, DataTable dest, List<string> igoreFields)
        {
            var uidUse = dest.Columns.Contains("UID");
            //刪除目標多餘的資料列
            var destRows = new DataRow[dest.Rows.Count];
            dest.Rows.CopyTo(destRows, 0);
            foreach (DataRow row in destRows)
            {
                var key = row.GetValues(dest.PrimaryKey);
                // Rows.Find needs a primary key on the table it searches, so both tables must
                // define PrimaryKey.
                var find = source.Rows.Find(key);
                if (find == null)
                {
                    // Delete may remove an added row from the collection, so this loop runs
                    // over a copy of the rows.
                    row.Delete();
                }
            }
            //新增目標不存在的資料列或修改目標不同的部份
            foreach (DataRow row in source.Rows)
            {
                var key = row.GetValues(source.PrimaryKey);
                var find = dest.Rows.Find(key);
                if (find == null)
                {
                    find = dest.NewRow();
                    find.Copy(row);
                    if (uidUse)
                    {
                        find.SetValue("UID", 1);
                    }
                    dest.Rows.Add(find);
                }
                else
                {
                    bool isChanged = false;
                    // UID, ignored fields and columns the source lacks are skipped, so only shared
                    // columns are compared. igoreFields must be non-null once any row matches.
                    foreach (DataColumn col in dest.Columns)
                    {
                        if (col.ColumnName == "UID")
                        {
                            continue;
                        }
                        if (igoreFields.Contains(col.ColumnName))
                        {
                            continue;
                        }
                        if (!source.Columns.Contains(col.ColumnName))
                        {
                            continue;
                        }
                        var destval = find[col];
                        var resval = row[col.ColumnName];
                        // Values are compared by their text, so DBNull and an empty string count
                        // as equal, as do int 1 and string "1", and nothing is copied for such
                        // pairs.
                        if (resval.ToString() != destval.ToString())
                        {
                            find[col] = row[col.ColumnName];
                            isChanged = true;
                        }
                    }
                    if (uidUse && isChanged)
                    {
                        find.SetValue("UID", 2);
                    }
                }
            }
        }
    }
}
