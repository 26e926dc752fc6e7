using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
	/// <summary>
	/// Immutable identity of a scheduling target, made of a target type, a numeric id and a level;
	/// instances are created only through the Territory and Software factories.
	/// </summary>
	public class SchedulerTarget
	{
		public enum SchedulerTargetType
		{
			Software,
			Territory,
		}

		/// <summary>
		/// Shared by every instance and filled lazily by ToDisplayNameAsync, so the whole table is
		/// read once and then reused until ClearSoftwareTypeTerritoryCache resets it.
		/// </summary>
		private static DbList<eSoftwareType> m_softwareTypeList;

		private static DbList<eTerritory> m_territoryList;

		public static SchedulerTarget Territory(int territoryId, ScheduleLevel level)
		{
			return new SchedulerTarget(SchedulerTargetType.Territory, territoryId, level);
		}

		public static SchedulerTarget Software(int softwareId, ScheduleLevel level)
		{
			return new SchedulerTarget(SchedulerTargetType.Software, softwareId, level);
		}

		public static bool operator ==(SchedulerTarget left, SchedulerTarget right)
		{
			// The casts to object force reference comparison, which keeps these null checks from
			// calling this operator again. Two nulls are equal, and one null is unequal.
			if ((object)left == null && (object)right == null)
			{
				return true;
			}

			if ((object)left == null || (object)right == null)
			{
				return false;
			}

			return left.Equals(right);
		}

		public static bool operator !=(SchedulerTarget left, SchedulerTarget right)
		{
			return !(left == right);
		}

		public SchedulerTargetType TargetType { get; }

		public int TargetId { get; }

		public ScheduleLevel Level { get; }

		private SchedulerTarget(SchedulerTargetType targetType, int targetId, ScheduleLevel level)
		{
			TargetType = targetType;
			TargetId = targetId;
			Level = level;
		}

		public override bool Equals(object obj)
		{
			// The as cast yields null for null or for any other type, so such an argument is never
			// equal.
			var right = obj as SchedulerTarget;
			return right != null && TargetType == right.TargetType && TargetId == right.TargetId && (object)Level == right.Level;
		}

		public override int GetHashCode()
		{
			// XOR of the three parts keeps the hash consistent with Equals, since equal targets
			// give equal hashes.
			return TargetType.GetHashCode() ^ TargetId.GetHashCode() ^ Level.GetHashCode();
		}

		public override string ToString()
		{
			return string.Format("SchedulerTarget{{TargetType={0}, TargetId={1}, Level={2}}}", TargetType, TargetId, Level);
		}

		public async Task<string> ToDisplayNameAsync(Access access)
		{
			if (access == null)
			{
				throw new ArgumentNullException("access");
			}

			string name;

			switch (TargetType)
			{
				case SchedulerTargetType.Software:
					if (m_softwareTypeList == null)
					{
						m_softwareTypeList = await access.Read<eSoftwareType>("*", "", "");
						m_softwareTypeList.AcceptChanges();
					}

					// An id with no matching row gives a placeholder name instead of failing.
					name = m_softwareTypeList.Where(s => s.SoftwareID == TargetId).FirstOrDefault()?.SoftwareName ?? "<UNKNOWN SW>";
					break;
				case SchedulerTargetType.Territory:
					if (m_territoryList == null)
					{
						m_territoryList = await access.Read<eTerritory>("*", "", "");
						m_territoryList.AcceptChanges();
					}

					name = m_territoryList.Where(t => t.TerritoryID == TargetId).FirstOrDefault()?.TerritoryName ?? "<UNKNOWN TERRITORY>";
					break;
				default:
					throw new Exception(string.Format("Unprogrammed target type: {0}.", TargetType));
			}

			// For example, a found name "Alpha" gives "Alpha (" followed by Level's string form
			// and ")".
			return string.Format("{0} ({1})", name, Level);
		}

		/// <summary>
		/// Clears the software type and territory caches that are used by the
		/// ToDisplayNameAsync method.
		/// </summary>
		public static void ClearSoftwareTypeTerritoryCache()
		{
			// Clearing both fields makes the next display-name call for either target type read
			// its table again.
			m_softwareTypeList = null;
			m_territoryList = null;
		}
	}
}
