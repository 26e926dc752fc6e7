using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using evlalin;
namespace System.Data
{
	/// <summary>
	/// Extension methods for the <see cref="DbList{T}"/> class.
	/// </summary>
	public static class DbListExtensions
	{
		/// <summary>
		/// Use a predicate to define a SubList.
		/// </summary>
		/// <typeparam name="T">The generic type.</typeparam>
		/// <param name="list">The list.</param>
		/// <param name="inclusionPredicate">The predicate that defines which items are to be included.</param>
		/// <returns>The sublist.</returns>
		/// <example>
		/// <code>
		/// var list = MyClass.GetData();
		/// var subList = list.SubList(item => item.MyProperty == 9);
		/// foreach (var subListItem in subList) { }
		/// </code>
		/// </example>
		public static SubList<T> SubList<T>(this DbList<T> list, Func<T, bool> inclusionPredicate)
		{
			// Nothing is copied here; the sublist holds the source list and the predicate.
			return new SubList<T, DbList<T>>(list, inclusionPredicate);
		}

		/// <summary>
		/// Remove the items from the list that match the predicate.
		/// </summary>
		/// <typeparam name="T">The generic type of the list.</typeparam>
		/// <param name="list">The list.</param>
		/// <param name="predicate">The predicate.</param>
		/// <returns>The number of items removed.</returns>
		/// <exception cref="ArgumentNullException">
		/// list
		/// or
		/// predicate
		/// </exception>
		public static int RemoveWhere<T>(this DbList<T> list, Func<T, bool> predicate)
		{
			if (list == null) throw new ArgumentNullException(nameof(list));
			if (predicate == null) throw new ArgumentNullException(nameof(predicate));
			// Matches are gathered first and removed afterwards, because removing from the list
			// while enumerating it would change the collection under the foreach.
			var removeable = new List<T>();
			foreach (var item in list)
			{
				if (predicate(item)) { removeable.Add(item); }
			}
			foreach (var item in removeable)
			{
				// If the list holds equal items more than once, each Remove call takes out a
				// single entry, so the returned count is the number of matches found, not a check
				// on what Remove did.
				list.Remove(item);
			}
			return removeable.Count;
		}

		/// <summary>
		/// Asynchronously remove the items from the list that match the predicate.
		/// </summary>
		/// <typeparam name="T">The generic type of the list.</typeparam>
		/// <param name="list">The list.</param>
		/// <param name="predicate">The predicate is a method that returns an awaitable task with the bool result.</param>
		/// <returns>A task that resolves to the number of items removed.</returns>
		/// <exception cref="ArgumentNullException">
		/// list
		/// or
		/// predicate
		/// </exception>
		public static async Task<int> RemoveWhereAsync<T>(this DbList<T> list, Func<T, Task<bool>> predicate)
		{
			if (list == null) throw new ArgumentNullException(nameof(list));
			if (predicate == null) throw new ArgumentNullException(nameof(predicate));
			// As in RemoveWhere, removal is held back until every predicate has finished, so the
			// list stays unchanged while awaits are pending.
			var removeable = new List<T>();
			foreach (var item in list)
			{
				// Each predicate is awaited before the next starts, so predicates run one at a
				// time in list order, never concurrently.
				if (await predicate(item)) { removeable.Add(item); }
			}
			foreach (var item in removeable)
			{
				list.Remove(item);
			}
			return removeable.Count;
		}

		/// <summary>
		/// Performs the specified action on each element of the <see cref="DbList{T}"/>.
		/// </summary>
		/// <typeparam name="T">The generic type of the list.</typeparam>
		/// <param name="list">The list.</param>
		/// <param name="action">The action delegate to perform on each item in the collection.</param>
		public static void ForEach<T>(this DbList<T> list, Action<T> action)
		{
			if (list == null) throw new ArgumentNullException(nameof(list));
			if (action == null) throw new ArgumentNullException(nameof(action));
			foreach (var item in list)
			{
				action(item);
			}
		}

		/// <summary>
		/// Execute an asynchronous task on each record.
		/// </summary>
		/// <typeparam name="T">The generic type of the list.</typeparam>
		/// <param name="list">The list.</param>
		/// <param name="action">The action is a method that returns a task.</param>
		/// <returns>A task.</returns>
		public static async Task ForEachAsync<T>(this DbList<T> list, Func<T, Task> action)
		{
			if (list == null) throw new ArgumentNullException(nameof(list));
			if (action == null) throw new ArgumentNullException(nameof(action));
			foreach (var item in list)
			{
				// Actions run one after another; the next item waits until the previous task
				// completes, and an exception stops the loop at that item.
				await action(item);
			}
		}

		/// <summary>
		/// Converts the <see cref="DbList{T}"/> to an array.
		/// </summary>
		/// <typeparam name="T">The generic type of the list.</typeparam>
		/// <param name="list">The list.</param>
		/// <returns>The list as an array.</returns>
		public static T[] ToArray<T>(this DbList<T> list)
		{
			if (list == null) throw new ArgumentNullException(nameof(list));
			// The array is sized from Count before copying, so the list must not change size
			// during the copy or the indexer may fail.
			T[] array = new T[list.Count];
			for (int i = 0; i < list.Count; i++)
			{
				array[i] = list[i];
			}
			return array;
		}

		/// <summary>
		/// Converts the <see cref="DbList{T}"/> to a List of T.
		/// </summary>
		/// <typeparam name="T">The generic type of the list.</typeparam>
		/// <param name="list">The list.</param>
		/// <returns>The list as a <see cref="List{T}"/>.</returns>
		public static List<T> ToList<T>(this DbList<T> list)
		{
			if (list == null) throw new ArgumentNullException(nameof(list));
			// An empty list gives an empty List, never null.
			var retval = new List<T>();
			foreach (var item in list)
			{
				retval.Add(item);
			}
			return retval;
		}
	}
}
