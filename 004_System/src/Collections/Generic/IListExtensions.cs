using System;
using System.Collections.Generic;

namespace System.Collections.Generic
{
	/// <summary>
	/// Self made extensions to modify List Objects
	/// </summary>
	public static class IListExtensions
	{
		/// <summary>
		/// Removes all ocurances satisfying the condition in the incoming list
		/// </summary>
		/// <returns>Count of removed items</returns>
		public static int RemoveIf<T>(this IList<T> list, Func<T, bool> predicate)
		{
			//Verify Args.
			if (list == null) throw new ArgumentNullException(nameof(list));
			if (predicate == null) throw new ArgumentNullException(nameof(predicate));
			// Iterate the list; removing as you go.
			int count = 0;
			// list.Count is read on every pass because removals shrink it.
			for (int index = 0; index < list.Count; index++)
			{
				if (predicate(list[index]))
				{
					list.RemoveAt(index);
					// Stepping back re-tests the item that moved into the removed slot; without it
					// adjacent matches would be skipped.
					index--;
					count++;// Track how many items we removed.
				}
			}
			return count;
		}
		/// <summary>
		/// Removes all occurrences of the condition specified in the incoming list
		/// </summary>
		/// <param name="biPredicate">
		/// BiPredicate consumes the (zero indexed) index of the item in step 0 and the item
		/// </param>
		public static int RemoveIf<T>(this IList<T> list, Func<int, T, bool> biPredicate)
		{
			//Verify Args.
			if (list == null) throw new ArgumentNullException(nameof(list));
			if (biPredicate == null) throw new ArgumentNullException(nameof(biPredicate));
			// Iterate the list; removing as you go.
			int count = 0;
			for (int index = 0; index < list.Count; index++)
			{
				// The index passed is the item's current position, which drops as earlier items
				// are removed, not its position at the start.
				if (biPredicate(index, list[index]))
				{
					list.RemoveAt(index);
					index--;
					count++;// Track how many items we removed.
				}
			}
			return count;
		}
	}
}
