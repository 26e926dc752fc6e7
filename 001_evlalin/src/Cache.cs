using System;
using System.Collections.Generic;

namespace evlalin
{
    /// <summary>
    ///     Represents a thread-safe caching operation.
    /// </summary>
    /// <typeparam name="K">The key type for the cache.</typeparam>
    /// <typeparam name="T">The value type for the cache.</typeparam>
    public class Cache<K, T>
    {
        /// <summary>
        /// Entries are only marked invalid, never removed.
        /// </summary>
        private readonly Dictionary<K, CacheEntry<K, T>> Values;
        private readonly Func<K, T> Supplier;

        public Cache(Func<K, T> supplier)
        {
            Values = new Dictionary<K, CacheEntry<K, T>>();
            Supplier = supplier;
        }

        /// <summary>
        ///     Gets the (cached) value for a key, initializing that value when necessary.
        /// </summary>
        /// <param name="key">The key into the cache.</param>
        /// <returns>The cached value for <paramref name="key" />, generating that value if needed.</returns>
        public T Get(K key)
        {
            // The supplier runs while the lock is held, so other threads block on every key for
            // its duration. If it throws, nothing is stored.
            lock (this)
            {
                if (!Values.ContainsKey(key))
                {
                    var value = Supplier(key);
                    Values[key] = new CacheEntry<K, T>(key, value);
                    return value;
                }

                return Values[key].GetValue(Supplier);
            }
        }

        /// <summary>
        ///     Invalidates the entry associated with <paramref name="key" />.
        /// </summary>
        /// <param name="key">The key of the entry to invalidate.</param>
        public void Invalidate(K key)
        {
            lock (this)
            {
                // Invalidating an unknown key is a no-op.
                if (!Values.TryGetValue(key, out var entry)) return;
                entry.Invalidate();
            }
        }

        /// <summary>
        ///     Invalidates all cache entries having an effective time of cread strictly older than a given date/time.
        /// </summary>
        /// <param name="cutoff">
        ///     The minimum effective date/time of any entry to be retained in the cache after this call. All
        ///     entries strictly older than the cuttoff date will be invalidated.
        /// </param>
        public void InvalidateOlderThan(DateTime cutoff)
        {
            lock (this)
            {
                // Strict comparison: an entry validated exactly at cutoff is retained.
                foreach (var entry in Values.Values)
                    if (entry.ValidationTime < cutoff)
                        entry.Invalidate();
            }
        }

        /// <summary>
        /// Invalidates every entry regardless of age.
        /// </summary>
        public void InvalidateAll()
        {
            lock (this)
            {
                foreach (var entry in Values.Values) entry.Invalidate();
            }
        }
    }
}
