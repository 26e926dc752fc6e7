using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;

namespace evlalin
{
    /// <summary>
    /// Makes a list equal to a desired list with as few changes as possible: items are matched by key, matched items
    /// keep their instance and only their differing properties are set, unmatched items are removed, and missing
    /// items are inserted at their desired position. Bound views and change tracking therefore see only real
    /// additions, removals and changes.
    /// </summary>
    public static class MinimalChangeApplier<T> where T : class
    {
        /// <summary>
        /// Matches items by the properties of <typeparamref name="T"/> that carry PrimaryKeyAttribute.
        /// </summary>
        public static void ApplyDefault(IList<T> target, IEnumerable<T> desired)
        {
            ApplyWith(target, desired, DbCommandHelper.PrimaryKeyProperties(typeof(T).GetProperties()).Select(property => property.Name).ToArray());
        }

        /// <summary>
        /// Matches items by the named properties.
        /// </summary>
        public static void ApplyWith(IList<T> target, IEnumerable<T> desired, string[] keyNames)
        {
            var keys = keyNames.Select(name => typeof(T).GetProperty(name)).ToArray();
            var values = typeof(T).GetProperties().Where(property => property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0).ToArray();
            var desiredList = desired.ToList();
            bool sameKey(T a, T b) => keys.All(key => Equals(key.GetValue(a), key.GetValue(b)));

            foreach (var item in target.Where(item => !desiredList.Any(wanted => sameKey(item, wanted))).ToList())
                target.Remove(item);

            for (var i = 0; i < desiredList.Count; i++)
            {
                var existing = target.FirstOrDefault(item => sameKey(item, desiredList[i]));
                if (existing == null)
                {
                    target.Insert(Math.Min(i, target.Count), desiredList[i]);
                    continue;
                }
                foreach (var property in values)
                {
                    var value = property.GetValue(desiredList[i]);
                    if (!Equals(property.GetValue(existing), value))
                        property.SetValue(existing, value);
                }
            }
        }
    }
}
