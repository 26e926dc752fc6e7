using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Data;

namespace evlalin
{
    /// <summary>
    /// Compares objects by the properties that carry PrimaryKeyAttribute on T.
    /// </summary>
    public class PrimaryKeyEqualityComparer<T> : IEqualityComparer<T>
    {
        private static readonly List<PropertyInfo> KeyProperties = DbCommandHelper.PrimaryKeyProperties(typeof(T).GetProperties());

        public virtual bool Equals(T a, T b)
        {
            if (a == null || b == null)
                return a == null && b == null;
            return KeyProperties.All(propertyInfo => PropertiesAreEqual(propertyInfo, a, b));
        }

        /// <summary>
        /// Key hashes are combined by XOR, with null counting as 0.
        /// </summary>
        public virtual int GetHashCode(T obj)
        {
            return KeyProperties.Aggregate(0, (accumulation, propertyInfo) => accumulation ^ (propertyInfo.GetValue(obj)?.GetHashCode() ?? 0));
        }

        /// <summary>
        /// Whether the property has equal values on both objects.
        /// </summary>
        protected static bool PropertiesAreEqual(PropertyInfo propertyInfo, T a, T b)
        {
            return Equals(propertyInfo.GetValue(a), propertyInfo.GetValue(b));
        }
    }
}
