/*
 * Reads property values from an object by reflection and picks out properties marked with
 * PrimaryKeyAttribute or AutoIncrementAttribute. GetValues, KeyColumns and PrimaryKeyProperties
 * keep the order of the properties they are given, so their results line up with a column list
 * built from the same sequence.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace System.Data
{
    public class DbValue
    {
        public static object ToDBValue(PropertyInfo info, object item)
        {
            return info.GetValue(item, null);
        }

        /// <summary>
        /// With primarykeyOnly set, only key properties contribute values. For properties Id (a
        /// primary key) and Name on an item holding 7 and "x", the result is [7]; without the flag
        /// it is [7, "x"].
        /// </summary>
        public static object[] GetValues(object item, IEnumerable<PropertyInfo> properties, bool primarykeyOnly)
        {
            List<object> values = new List<object>();
            for (int i = 0; i < properties.Count(); i++)
            {
                PropertyInfo info = properties.ElementAt(i);
                if (primarykeyOnly)
                {
                    if (IsPrimaryKey(info))
                    {
                        values.Add(DbValue.ToDBValue(info, item));
                    }
                }
                else
                {
                    values.Add(DbValue.ToDBValue(info, item));
                }
            }
            return values.ToArray();
        }

        public static bool IsPrimaryKey(PropertyInfo info)
        {
            return info.GetCustomAttributes(typeof(PrimaryKeyAttribute), true).FirstOrDefault() != null;
        }

        public static bool IsAutoIncrement(PropertyInfo info)
        {
            return info.GetCustomAttributes(typeof(AutoIncrementAttribute), true).FirstOrDefault() != null;
        }

        /// <summary>
        /// Returns the names of the key properties, whereas PrimaryKeyProperties returns their
        /// PropertyInfo objects in the same order.
        /// </summary>
        public static List<string> KeyColumns(IEnumerable<PropertyInfo> properties)
        {
            List<string> columns = new List<string>();
            foreach (PropertyInfo info in properties)
            {
                if (DbValue.IsPrimaryKey(info))
                {
                    columns.Add(info.Name);
                }
            }
            return columns;
        }

        public static List<PropertyInfo> PrimaryKeyProperties(IEnumerable<PropertyInfo> properties)
        {
            List<PropertyInfo> primarykeys = new List<PropertyInfo>();
            foreach (PropertyInfo info in properties)
            {
                if (DbValue.IsPrimaryKey(info))
                {
                    primarykeys.Add(info);
                }
            }
            return primarykeys;
        }
    }
}
