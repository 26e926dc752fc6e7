/*
 * Compares view objects only on the properties that share a name with a primary-key property of
 * TableType. Those names come from properties carrying PrimaryKeyAttribute and are looked up on
 * ViewType.
 */
using System.Linq;
using System.Reflection;
using System.Data;

namespace evlalin
{
    public class RelativePrimaryKeyEqualityComparer<ViewType, TableType> : PrimaryKeyEqualityComparer<ViewType>
    {
        private System.Collections.Generic.IEnumerable<string> PrimaryKeyProperties =
            typeof(TableType).GetProperties().Where(pi => pi.GetCustomAttribute(typeof(PrimaryKeyAttribute)) != null)
                .Select(pi => pi.Name);

        public RelativePrimaryKeyEqualityComparer() { }

        public override bool Equals(ViewType a, ViewType b)
        {
            return PrimaryKeyProperties
                .Select(typeof(ViewType).GetProperty)
                .All(propertyInfo => PropertiesAreEqual(propertyInfo, a, b));
        }

        public override int GetHashCode(ViewType obj)
        {
            // XORs the hash codes of the key values, with null counted as 0.
            return PrimaryKeyProperties
                .Select(typeof(ViewType).GetProperty)
                .Aggregate(
                    0,
                    (accumulation, propertyInfo) =>
                        accumulation ^ (propertyInfo.GetValue(obj)?.GetHashCode() ?? 0));
        }
    }
}
