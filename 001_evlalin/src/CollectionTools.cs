using System.Collections.Generic;
using System.Linq;

namespace evlalin
{
    /// <summary>
    /// Helpers for arrays and collections.
    /// </summary>
    public static class CollectionTools
    {
        /// <summary>
        /// Gets the items of the inner arrays one after another, in order.
        /// </summary>
        public static IEnumerable<T> FlattenArray<T>(T[][] arrays)
        {
            return arrays.SelectMany(array => array);
        }
    }
}
