/*
 * Picks an integer or string that is not already in a given collection. With fewer than 16 values,
 * Positive and Negative look for the first free value in a small fixed range. Otherwise, like
 * MostPositive and MostNegative, they step just past the largest or smallest value.
 */
using System.Collections.Generic;
using System.Linq;

namespace evlalin
{
	public static class Unique
	{
		public const int QUICK_IMPL_CUTOFF = 16;

		public static int Negative(IEnumerable<int> existing)
		{
			if(existing.Count() < QUICK_IMPL_CUTOFF)
			{
				return NegativeSlowImpl(existing);
			}
			
			return NegativeQuickImpl(existing);
		}

		public static int Positive(IEnumerable<int> existing)
		{
			if(existing.Count() < QUICK_IMPL_CUTOFF)
			{
				return PositiveSlowImpl(existing);
			}

			return PositiveQuickImpl(existing);
		}

		public static int MostPositive(IEnumerable<int> existing)
		{
			return PositiveQuickImpl(existing);
		}

		public static int MostNegative(IEnumerable<int> existing)
		{
			return NegativeQuickImpl(existing);
		}

		// only used in small domains
		// intended to find a string unique across an entire dataset whose granularity is on the small side
		public static string OfFormat(IEnumerable<string> existing, string format)
		{
			// Comparison ignores case and treats null entries as empty. The first unused result of
			// formatting 1 to 999 is returned in lower case; otherwise the format is filled with
			// RandomTools.GetNiceString(QUICK_IMPL_CUTOFF).
			var set = new HashSet<string>(existing.Select(existingValue => existingValue?.ToLowerInvariant() ?? ""));
			string datum;

			for(int i = 1; i < 1000; i++)
			{
				datum = string.Format(format, i).ToLowerInvariant();
				if(!set.Contains(datum.ToLowerInvariant()))
				{
					return datum;
				}
			}

			return string.Format(format, RandomTools.GetNiceString(QUICK_IMPL_CUTOFF));
		}

		/// <summary>
		/// Results never rise above -2, so -1 and 0 are never returned; {-5} gives -6 and {4} gives
		/// -2.
		/// </summary>
		private static int NegativeQuickImpl(IEnumerable<int> existing)
		{
			if(existing.Any())
			{
				return System.Math.Min(-2, existing.Min() - 1);
			}
			
			return -2;
		}

		private static int PositiveQuickImpl(IEnumerable<int> existing)
		{
			if(existing.Any())
			{
				return System.Math.Max(1, existing.Max() + 1);
			}

			return 1;
		}

		/// <summary>
		/// Tries 1 through 35 in order, so {1, 2, 4} gives 3.
		/// </summary>
		private static int PositiveSlowImpl(IEnumerable<int> existing)
		{
			var set = new HashSet<int>(existing);

			for(int i = 1; i < 36; i++)
			{
				if(!set.Contains(i))
				{
					return i;
				}
			}

			return PositiveQuickImpl(existing);
		}

		private static int NegativeSlowImpl(IEnumerable<int> existing)
		{
			var set = new HashSet<int>(existing);
			
			for(int i = -2; i > -38; i--)
			{
				if(!set.Contains(i))
				{
					return i;
				}
			}

			return NegativeQuickImpl(existing);
		}
	}
}
