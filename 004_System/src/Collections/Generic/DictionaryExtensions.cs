using System.Collections;

namespace System.Collections.Generic
{
	public static class DictionaryExtensions
	{

		/// <summary>
		/// Gets the value associated with the specified key and if key does not exists returns the value's default value
		/// </summary>
		/// <param name="dictionary">This IDictionary instance</param>
		/// <param name="key">The key whose value to get</param>
		public static TValue GetOrDefault<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key)
		{
			if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));
			if (dictionary.TryGetValue(key, out TValue value))
				return value;
			return default;
		}


		/// <summary>
		/// Gets a collection of the specified type for the specified key from the specified dictionary and if there's no such key, initialize a new collection in that slot
		/// </summary>
		public static void AddToCollection<TKey, TCollection, TValue>(this IDictionary<TKey, TCollection> dictionary, TKey key, TValue value) where TCollection : ICollection<TValue>, new()
		{
			if (dictionary == null) throw new ArgumentNullException(nameof(dictionary));
			// A key present with a null collection is treated as missing and gets a fresh
			// collection stored back under it.
			if (!dictionary.TryGetValue(key, out TCollection collection) || collection == null) dictionary[key] = collection = new TCollection();
			collection.Add(value);
		}
	}
}
