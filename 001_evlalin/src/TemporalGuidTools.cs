/*
 * Builds IDs ordered by timestamp: the millisecond value padded to 15 digits, a 3-digit count of
 * IDs already made in that same millisecond, then a new GUID. The lock keeps the count and last
 * millisecond consistent across threads.
 */
using System;

namespace evlalin
{
	public static class TemporalGuidTools
	{
		private static long MillisecondOfLastUid = 0;
		private static int SameMillisecondUidCounter = 0;
		private static object Mutex = new object();

		public static string CreateUID()
		{
			return CreateUID(DateTime.UtcNow);
		}

		public static string CreateUID(DateTime dateTime)
		{
			lock(Mutex)
			{
				long millisecond = dateTime.EpochMillisecond();

				if(millisecond == MillisecondOfLastUid)
				{
					SameMillisecondUidCounter++;
				}
				else
				{
					MillisecondOfLastUid = millisecond;
					SameMillisecondUidCounter = 0;
				}

				return $"{millisecond:D15}-{SameMillisecondUidCounter:D3}-{Guid.NewGuid():N}";
			}
		}
	}
}
