using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace evlalin
{
    /// <summary>
    ///     Defines the abstract interface of an <see cref="AsyncCache{K,T}">AsyncCache&lt;K,T&gt;</see>.
    /// </summary>
    public abstract class AsyncCache
    {
        /// <summary>
        ///     Invalidates all cache entries having an effective time of cread strictly older than a given date/time.
        /// </summary>
        /// <param name="cutoff">
        ///     The minimum effective date/time of any entry to be retained in the cache after this call. All
        ///     entries strictly older than the cuttoff date will be invalidated.
        /// </param>
        /// <returns>A task representing the asynchronous excution of this method.</returns>
        public abstract Task InvalidateOlderThanAsync(DateTime cutoff);

        /// <summary>
        /// Invalidates every entry regardless of age.
        /// </summary>
        public abstract Task InvalidateAllAsync();
    }

    /// <summary>
    ///     Represents a thread-safe asynchronous caching operation.
    /// </summary>
    /// <typeparam name="K">The key type for the cache.</typeparam>
    /// <typeparam name="T">The value type for the cache.</typeparam>
    public class AsyncCache<K, T> : AsyncCache
    {
        /// <summary>
        /// Entries are only ever marked invalid, never removed, so a key once added stays in the
        /// dictionary.
        /// </summary>
        private readonly Dictionary<K, CacheEntry<K, T>> Values;
        private readonly Func<K, Task<T>> Supplier;
        /// <summary>
        /// A 1/1 SemaphoreSlim serves as an async mutex, since lock cannot span an await. It is not
        /// reentrant: a supplier that calls back into the same cache will wait forever.
        /// </summary>
        private readonly SemaphoreSlim Semaphore;

        public AsyncCache(Func<K, Task<T>> supplier)
        {
            Values = new Dictionary<K, CacheEntry<K, T>>();
            Supplier = supplier;
            Semaphore = new SemaphoreSlim(1, 1);
        }

        /// <summary>
        ///     Gets the (cached) value for a key, initializing that value when necessary.
        /// </summary>
        /// <param name="key">The key into the cache.</param>
        /// <returns>A task that yields the cached value for <paramref name="key" />, generating that value if needed.</returns>
        public async Task<T> GetAsync(K key)
        {
            await Semaphore.WaitAsync();
            try
            {
                if (!Values.ContainsKey(key))
                {
                    // The supplier is awaited while the semaphore is held, so all keys wait on a
                    // slow supplier. If it throws, nothing is stored and the next call retries.
                    var value = await Supplier(key);
                    Values[key] = new CacheEntry<K, T>(key, value);
                    return value;
                }

                return await Values[key].GetValueAsync(Supplier);
            }
            finally
            {
                Semaphore.Release();
            }
        }

        /// <summary>
        ///     Invalidates the entry associated with <paramref name="key" />.
        /// </summary>
        /// <param name="key">The key of the entry to invalidate.</param>
        public async Task InvalidateAsync(K key)
        {
            await Semaphore.WaitAsync();
            try
            {
                // Invalidating an unknown key is a no-op.
                if (!Values.TryGetValue(key, out var entry)) return;
                entry.Invalidate();
            }
            finally
            {
                Semaphore.Release();
            }
        }

        public override async Task InvalidateOlderThanAsync(DateTime cutoff)
        {
            await Semaphore.WaitAsync();
            try
            {
                // The comparison is strict: an entry validated exactly at cutoff is retained.
                foreach (var entry in Values.Values)
                    if (entry.ValidationTime < cutoff)
                        entry.Invalidate();
            }
            finally
            {
                Semaphore.Release();
            }
        }

        public override async Task InvalidateAllAsync()
        {
            await Semaphore.WaitAsync();
            try
            {
                foreach (var entry in Values.Values) entry.Invalidate();
            }
            finally
            {
                Semaphore.Release();
            }
        }

        public async Task PreLoad(IEnumerable<T> values, Func<T, K> keyMaker)
        {
            await PreLoad(values.Select(value => (keyMaker(value), value)));
        }

        public async Task PreLoad(IEnumerable<(K, T)> keyValuePairs)
        {
            // Materialising first runs the enumeration, and keyMaker, before the semaphore is
            // taken. Duplicate keys keep the last value, and existing entries are replaced with
            // fresh ones.
            var keyValueArray = keyValuePairs.ToArray();

            await Semaphore.WaitAsync();

            try
            {
                for (var i = 0; i < keyValueArray.Length; i++)
                    Values[keyValueArray[i].Item1] = new CacheEntry<K, T>(keyValueArray[i].Item1, keyValueArray[i].Item2);
            }
            finally
            {
                Semaphore.Release();
            }
        }
    }
}
