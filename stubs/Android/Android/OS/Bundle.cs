// Stands in for Android.OS.Bundle (Xamarin.Android, Mono.Android.dll): the key-value store that an
// activity's saved state and an Intent's extras are kept in.
using System.Collections.Generic;

namespace Android.OS
{
    /// <summary>
    /// Values by key.
    /// </summary>
    public sealed class Bundle
    {
        readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        public void PutInt(string key, int value)
        {
            m_values[key] = value;
        }

        /// <summary>
        /// The int kept under key, or defaultValue when there is none or it isn't an int.
        /// </summary>
        public int GetInt(string key, int defaultValue)
        {
            return m_values.TryGetValue(key, out var value) && value is int i ? i : defaultValue;
        }
    }
}
