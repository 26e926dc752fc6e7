using System;
using System.Threading.Tasks;

namespace evlalin
{
    /// <summary>
    ///     One entry of a <see cref="Cache{K,T}" /> or <see cref="AsyncCache{K,T}" />: a value that is kept until it is
    ///     invalidated and then fetched again on the next read.
    /// </summary>
    /// <typeparam name="K">The key type for the cache.</typeparam>
    /// <typeparam name="T">The value type for the cache.</typeparam>
    public class CacheEntry<K, T>
    {
        private readonly K Key;
        private T Value;
        private bool IsValid;

        public CacheEntry(K key, T value)
        {
            Key = key;
            Value = value;
            IsValid = true;
            ValidationTime = DateTime.Now;
        }

        /// <summary>
        ///     The time at which the value was last fetched.
        /// </summary>
        public DateTime ValidationTime { get; private set; }

        /// <summary>
        ///     Gets the value, fetching it again through <paramref name="supplier" /> when it was invalidated.
        /// </summary>
        public T GetValue(Func<K, T> supplier)
        {
            if (!IsValid)
                Validate(supplier(Key));
            return Value;
        }

        /// <summary>
        ///     Gets the value, fetching it again through <paramref name="supplier" /> when it was invalidated.
        /// </summary>
        public async Task<T> GetValueAsync(Func<K, Task<T>> supplier)
        {
            if (!IsValid)
                Validate(await supplier(Key));
            return Value;
        }

        /// <summary>
        ///     Marks the value as stale, so that the next read fetches it again.
        /// </summary>
        public void Invalidate()
        {
            IsValid = false;
        }

        private void Validate(T value)
        {
            Value = value;
            IsValid = true;
            ValidationTime = DateTime.Now;
        }
    }
}
