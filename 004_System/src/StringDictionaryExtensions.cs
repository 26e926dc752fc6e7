/*
 * Finds a value by scanning every key with the given StringComparison, so OrdinalIgnoreCase finds
 * key "Key" for "KEY". This takes linear time. When several keys match, the first in enumeration
 * order wins.
 */
namespace System
{
    using System.Collections.Generic;

    public static class StringDictionaryExtensions
    {
        public static bool TryGetValue<T>(this Dictionary<string, T> dictionary, string searchKey, StringComparison stringComparison, out T value)
        {
            if (dictionary == null)
                throw new ArgumentNullException(nameof(dictionary));

            foreach (var entry in dictionary)
            {
                var key = entry.Key;

                if (string.Compare(key, searchKey, stringComparison) == 0)
                {
                    value = dictionary[key];
                    return true;
                }
            }

            value = default(T);
            return false;
        }
    }
}
