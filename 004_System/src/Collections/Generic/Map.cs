using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace System.Collections.Generic
{
	/// <summary>
	/// Two-way one-to-one map: every forward key has exactly one backward key and the reverse, with
	/// the two dictionaries always kept in step.
	/// </summary>
	public class Map<T0, T1>
	{
		Dictionary<T0, T1> _Forward;
		Dictionary<T1, T0> _Backward;

		public Map()
		{
			_Forward = new Dictionary<T0, T1>();
			_Backward = new Dictionary<T1, T0>();
		}
		/// <summary>
		/// Attempts to add a mapping of t0 to t1 and checks to verify no collisions occur
		/// If an overwite option is selected, the data conflict is resolved to be, each forward key and backward key only have one association
		/// </summary>
		public void Add(T0 value0, T1 value1, bool overwrite = false)
		{
			//DEVNOTE: This catches forward keys that would overwrite valid keys
			if (_Forward.ContainsKey(value0))
			{
				if (!overwrite) { throw new ArgumentException($"Map already contains forward key value `{value0}'", nameof(value0)); }
				// The old partner of value0 must leave the backward side, or it would still point
				// to value0.
				_Backward.Remove(_Forward[value0]); // Remove Orphaned backward key
				_Forward.Remove(value0);// Remove Colliding Forward key.
			}
			if (_Backward.ContainsKey(value1))
			{
				if (!overwrite) { throw new ArgumentException($"Map already contains backward key value `{value1}'", nameof(value1)); }
				// Same clean-up for value1's old partner; done after the first check so both
				// collisions are cleared before adding.
				_Forward.Remove(_Backward[value1]);
				_Backward.Remove(value1);
			}
			_Forward[value0] = value1;
			_Backward[value1] = value0;
		}
		public T1 Forward(T0 forwardKey)
		{
			if (_Forward.TryGetValue(forwardKey, out T1 ret)) return ret;
			throw new ArgumentException($"No such forward mapping for value `{forwardKey}'/", nameof(forwardKey));
		}
		public T0 Backward(T1 backwardKey)
		{
			if (_Backward.TryGetValue(backwardKey, out T0 ret)) return ret;
			throw new ArgumentException($"No such backward mapping for value `{backwardKey}'/", nameof(backwardKey));
		}


		public bool RemoveByForwardKey(T0 forwardKey)
		{
			if (!_Forward.TryGetValue(forwardKey, out T1 value)) return false;
			_Forward.Remove(forwardKey);
			_Backward.Remove(value);
			return true;
		}
		public bool RemoveByBackwardKey(T1 backwardKey)
		{
			if (!_Backward.TryGetValue(backwardKey, out T0 value)) return false;
			_Forward.Remove(value);
			_Backward.Remove(backwardKey);
			return true;
		}

		public bool ContainsForward(T0 forwardKey)
			=> _Forward.ContainsKey(forwardKey);
		public bool ContainsBackward(T1 backwardKey)
			=> _Backward.ContainsKey(backwardKey);
		public bool Contains(T0 forwardKey, T1 backwardKey)
		{
			if (_Forward.TryGetValue(forwardKey, out T1 value))
			{
				// Compares with Equals on the stored value, not the dictionary comparer; a null
				// stored value never matches, even a null argument.
				return (value?.Equals(backwardKey) == true);
			}
			else
			{
				return false;
			}
		}

		public bool TryForward(T0 forwardKey, out T1 ret)
		{
			ret = default;
			return _Forward.TryGetValue(forwardKey, out ret);
		}
		public bool TryBackward(T1 backwardKey, out T0 ret)
		{
			ret = default;
			return _Backward.TryGetValue(backwardKey, out ret);
		}



		/// <summary>
		/// Setting through either indexer overwrites, removing whichever pairs collide. If T0 and
		/// T1 are the same type the two indexers clash.
		/// </summary>
		public T1 this[T0 forwardKey] { get { return Forward(forwardKey); } set { Add(forwardKey, value, true); } }
		public T0 this[T1 backwardKey] { get { return Backward(backwardKey); } set { Add(value, backwardKey, true); } }

		/// <summary>
		/// A new read-only wrapper on each access; it shows later changes but cannot change the
		/// map.
		/// </summary>
		public IDictionary<T0, T1> ForwardDictionary => new ReadOnlyDictionary<T0, T1>(this._Forward);
		public IDictionary<T1, T0> BackwardDictionary => new ReadOnlyDictionary<T1, T0>(this._Backward);
	}
}
