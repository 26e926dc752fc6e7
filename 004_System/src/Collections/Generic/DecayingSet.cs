/*
 * A set whose members expire a fixed time after they are added. Backing maps each member to its
 * UTC insertion time. Every public operation except Clear, IsReadOnly and DecayTimeout first calls
 * TrimBacking, which deletes entries whose time plus DecayTimeout has passed. Comparison methods
 * copy the live keys into a HashSet, and modifying methods edit Backing directly.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace System.Collections.Generic
{
	public class DecayingSet<T> : ISet<T>
	{


		readonly Dictionary<T, DateTime> Backing;
		readonly IEqualityComparer<T> EqualityComparer;
		/// <summary>
		/// Read at each trim, so changing it re-times every existing entry; a zero or negative
		/// value removes each item on the first call after it is added.
		/// </summary>
		public TimeSpan DecayTimeout { get; set; }


		public DecayingSet(TimeSpan decayTimeout, IEqualityComparer<T> equalityComparer)
		{
			DecayTimeout = decayTimeout;
			EqualityComparer = equalityComparer ?? throw new ArgumentNullException(nameof(equalityComparer));
			Backing = new Dictionary<T, DateTime>(equalityComparer);
		}

		public DecayingSet(TimeSpan decayTimeout) : this(decayTimeout, EqualityComparer<T>.Default) { }


		public int Count
		{
			get
			{
				TrimBacking();
				return Backing.Count;
			}
		}


		public bool IsReadOnly => false;

		/// <summary>
		/// Adding a member that is still live returns false and keeps its first timestamp, so
		/// re-adding does not extend its life.
		/// </summary>
		public bool Add(T item)
		{
			TrimBacking();
			if (Backing.ContainsKey(item)) return false;
			Backing[item] = DateTime.UtcNow;
			return true;
		}

		public void Clear()
			=> Backing.Clear();

		public bool Contains(T item)
		{
			TrimBacking();
			return Backing.ContainsKey(item);
		}

		public void CopyTo(T[] array, int arrayIndex)
		{
			TrimBacking();
			Backing.Keys.CopyTo(array, arrayIndex);
		}

		/// <summary>
		/// The enumerator walks Backing's key collection without further trimming, and changing the
		/// set during enumeration throws as Dictionary does.
		/// </summary>
		public IEnumerator<T> GetEnumerator()
		{
			TrimBacking();
			return Backing.Keys.GetEnumerator();
		}
		public void ExceptWith(IEnumerable<T> other)
		{
			TrimBacking();
			foreach (var element in other) Backing.Remove(element);
		}

		public void IntersectWith(IEnumerable<T> other)
		{
			TrimBacking();
			foreach (var key in Backing.Keys.ToArray())
			{
				if (!other.Any(otherElement => EqualityComparer.Equals(otherElement, key)))
				{
					Backing.Remove(key);
				}
			}
		}

		public bool IsProperSubsetOf(IEnumerable<T> other)
		{
			TrimBacking();
			return GetSet().IsProperSubsetOf(other);
		}

		public bool IsProperSupersetOf(IEnumerable<T> other)
		{
			TrimBacking();
			return GetSet().IsProperSupersetOf(other);
		}

		public bool IsSubsetOf(IEnumerable<T> other)
		{
			TrimBacking();
			return GetSet().IsSubsetOf(other);
		}

		public bool IsSupersetOf(IEnumerable<T> other)
		{
			TrimBacking();
			return GetSet().IsSupersetOf(other);
		}

		public bool Overlaps(IEnumerable<T> other)
		{
			TrimBacking();
			return GetSet().Overlaps(other);
		}

		public bool Remove(T item)
		{
			TrimBacking();
			return Backing.Remove(item);
		}

		public bool SetEquals(IEnumerable<T> other)
		{
			TrimBacking();
			return GetSet().SetEquals(other);
		}

		public void SymmetricExceptWith(IEnumerable<T> other)
		{
			TrimBacking();
			// Shared elements are captured before UnionWith adds other's items and are then
			// removed, leaving only those in exactly one set; e.g. {1,2} with {2,3} becomes {1,3}.
			var ourElementsThatAreInOther = this.Intersect(other, EqualityComparer).ToArray();
			UnionWith(other);
			ExceptWith(ourElementsThatAreInOther);
		}

		public void UnionWith(IEnumerable<T> other)
		{
			TrimBacking();
			foreach (var element in other) Add(element);
		}

		void ICollection<T>.Add(T item)
			=> Add(item);

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
			=> GetEnumerator();

		ISet<T> GetSet()
			=> new HashSet<T>(Backing.Keys, EqualityComparer);

		void TrimBacking()
		{
			var now = DateTime.UtcNow;
			foreach (var key in Backing.Keys.ToArray())
			{
				// An entry added at time t with a 5-second timeout is removed by the first trim at
				// t + 5 s or later.
				if ((Backing[key] + DecayTimeout) <= now)
				{
					Backing.Remove(key);
				}
			}
		}
	}
}
