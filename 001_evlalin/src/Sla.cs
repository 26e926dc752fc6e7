using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
	/// <summary>
	/// Corresponds to the eSla table and holds eSlaZone objects.
	/// </summary>
	public class Sla
	{
		/// <summary>
		/// Given a work order, loads the appropriate SLA.
		/// </summary>
		/// <returns>The SLA if one is to be found, null otherwise.</returns>
		public static async Task<Sla> Load( WorkOrder workOrder )
		{
			if ( workOrder == null )
				throw new ArgumentNullException( nameof( workOrder ) );

			// Only the first SLA row is used; if the store's customer matches several rows, which
			// one comes first depends on the query.
			var slaSlaID = ( await workOrder.Access.ReadBase<eSla>( @"SELECT [eSla].[SlaID]
                  FROM [eSla]
                  JOIN [eCustomer]
                    ON [eSla].[SlaID] = [eCustomer].[SlaID]
                  JOIN [eStore]
                    ON [eCustomer].[CustomerID] = [eStore].[CustomerID]
                  WHERE [eStore].[StoreID] = {0}", workOrder.Header.StoreID ) ).FirstOrDefault();

			// No SLA is linked to the store's customer, so callers must handle a null result
			// rather than an exception.
			if ( slaSlaID == null )
				return null;

			return await Load( workOrder.Access, slaSlaID.SlaID );
		}

		/// <summary>
		/// Loads an SLA from the database (queries for tables eSla, eSlaZone and eSlaZoneDetail).
		/// </summary>
		/// <param name="access">The access object to execute queries against.</param>
		/// <param name="slaId">The SLA ID to get details for.</param>
		/// <returns>An SLA populated with associated zones and zone details.</returns>
		public static async Task<Sla> Load( Access access, int slaId )
		{
			if ( access == null )
				throw new ArgumentNullException( nameof( access ) );

			if ( slaId <= 0 )
				throw new ArgumentException( "SLA ID must be positive", nameof( slaId ) );

			// Query the database gather the SLA and its associated zones and zone details.
			var listGroup = await access.QueryGroup(
				Query.NewMulti<eSla, eSlaZone, eSlaZoneDetail>( "WHERE [SlaID] = {0}", slaId ) );

			// Returns null when no eSla row matched the ID, even though the ID passed the positive
			// check.
			return LoadFromListGroup( listGroup );
		}

		/// <summary>
		/// Loads an SLA object from a set of database lists.
		/// </summary>
		///	<returns>An SLA populated with associated zones and zone details.</returns>
		private static Sla LoadFromListGroup( DbListGroup listGroup )
		{
			var slaHeader = listGroup.Get<eSla>().FirstOrDefault();

			if ( slaHeader == null )
				return null;

			var zoneHeaders = listGroup.Get<eSlaZone>();
			var zoneDetails = listGroup.Get<eSlaZoneDetail>();

			// Details are grouped by SlaZoneID only, so each zone gets the detail rows sharing its
			// zone ID from this SLA's result set.
			return new Sla( slaHeader, zoneHeaders.Select( zone => new SlaZone( zone,
				zoneDetails.Where( detail => detail.SlaZoneID == zone.SlaZoneID ) ) ) );
		}

		public eSla Header { get; set; }
		public List<SlaZone> Zones { get; }

		private Sla( eSla header, IEnumerable<SlaZone> zones )
		{
			Header = header;
			// The zones are copied into a list once here, so the deferred Select and Where above
			// run only one time.
			Zones = zones.ToList();
		}
	}

	public class SlaFailure
	{
		public SlaFailureType FailureType { get; }
		public int Severity { get; }

		public SlaFailure( SlaFailureType failureType, int severity )
		{
			FailureType = failureType;
			Severity = severity;
		}

		/// <summary>
		/// Produces a fixed English label, for example "Hardware Response at Severity 2 failed".
		/// </summary>
		public override string ToString()
		{
			// Get the invariant name for the failure type
			string name;
			switch ( FailureType )
			{
				case SlaFailureType.HardwareResponseFailed:
					name = "Hardware Response";
					break;

				case SlaFailureType.HardwareSolutionFailed:
					name = "Hardware Solution";
					break;

				case SlaFailureType.SoftwareResponseFailed:
					name = "Software Response";
					break;

				case SlaFailureType.SoftwareSolutionFailed:
					name = "Software Solution";
					break;


				// An enum value without a label throws here, so any new failure type needs its own
				// case.
				default:
					throw new InvalidOperationException();
			}

			return string.Format( "{0} at Severity {1} failed", name, Severity );
		}
	}

	public static partial class SlaTools
	{
		/// <summary>
		/// Returns a list of SLA conditions that were not met for a given work order.
		/// </summary>
		/// <param name="workOrder">The work order to check.</param>
		/// <returns>A list of SLA conditions that were not met.</returns>
		public static async Task<IEnumerable<SlaFailure>> GetSlaFailures( WorkOrder workOrder )
		{
			// Load the SLA zone
			var zone = await SlaZone.Load( workOrder );

			// Exit out if there's no zone
			if ( zone == null )
				return Enumerable.Empty<SlaFailure>();

			return await zone.Check( workOrder );
		}

		/// <summary>
		/// Checks if a work order has met its SLA requirements.
		/// </summary>
		/// <param name="workOrder">The work order to check.</param>
		/// <returns>True if all SLA conditions were met; otherwise false.</returns>
		public static async Task<bool> IsSlaMet( WorkOrder workOrder )
		{
			// True also when no SLA zone applies, because an empty failure list counts as met.
			return !( await GetSlaFailures( workOrder ) ).Any();
		}

		/// <summary>
		/// Gets the earliest date/time at which a work order changed to some severity.
		/// </summary>
		/// <param name="workOrder">The work order to examine.</param>
		/// <param name="severity">The severity level to examine.</param>
		/// <returns>The earliest date/time if a change could be identified; otherwise null.</returns>
		public static DateTime? StartAtSeverity( WorkOrder workOrder, int severity )
		{
			if ( workOrder == null )
				throw new ArgumentNullException( nameof( workOrder ) );

			// Only severities 1 to 4 are accepted, matching the loop range in SlaZone.Check.
			if ( severity < 1 || severity > 4 )
				throw new ArgumentOutOfRangeException( nameof( severity ),
					string.Format( "Severity is out of range ({0} < 1 || {0} > 4).", severity ) );

			// The earliest CreatedTime over all lines while the order is at that severity; null
			// when it is at another one or no line has a created time.
			if ( workOrder.Header.Severity != severity )
				return null;
			return workOrder.Lines.Where( line => line.CreatedTime.HasValue ).Select( line => line.CreatedTime ).Min();
		}

		/// <summary>
		/// Gets the latest date/time at which a work order changed from some severity.
		/// </summary>
		/// <param name="workOrder">The work order to examine.</param>
		/// <param name="severity">The severity level to examine.</param>
		/// <returns>The latest date/time if a change could be identified; otherwise null.</returns>
		public static DateTime? EndAtSeverity( WorkOrder workOrder, int severity )
		{
			if ( workOrder == null )
				throw new ArgumentNullException( nameof( workOrder ) );

			if ( severity < 1 || severity > 4 )
				throw new ArgumentOutOfRangeException( nameof( severity ),
					string.Format( "Severity is out of range ({0} < 1 || {0} > 4).", severity ) );

			// The latest CompleteTime over all lines while the order is at that severity; null
			// when it is at another one or no line is complete.
			if ( workOrder.Header.Severity != severity )
				return null;
			return workOrder.Lines.Where( line => line.CompleteTime.HasValue ).Select( line => line.CompleteTime ).Max();
		}

		public static async Task<DateTime?> ResponseTime( WorkOrder workOrder, int severity,
			HardwareOrSoftware hardwareOrSoftware )
		{
			// Response uses the earliest arrival across lines, while solution uses the latest
			// completion.
			return await ResponseOrSolutionTime( workOrder, severity, hardwareOrSoftware,
				line => line.ArrivalTime, enumerable => enumerable.Min() );
		}

		public static async Task<DateTime?> SolutionTime( WorkOrder workOrder, int severity,
			HardwareOrSoftware hardwareOrSoftware )
		{
			return await ResponseOrSolutionTime( workOrder, severity, hardwareOrSoftware,
				line => line.CompleteTime, enumerable => enumerable.Max() );
		}
	}

	public class SlaUtil
	{
		Access m_access;

		public SlaUtil( Access access )
		{
			m_access = access;
		}

		public async Task<bool> ResolveTimeRequired( int slaID )
		{
			// A missing SLA row means the resolve time is not required, rather than an error.
			var sla = ( await m_access.Read<eSla>( "*", "SlaID = {0}", "", slaID ) ).FirstOrDefault();
			if ( sla == null )
				return false;
			return sla.SetResolveTimeOnWorkOrder;
		}

		public async Task<DateTime> CalcResolveTime( int slaID, int zoneID, int severity, bool isHardware = false )
		{
			var det = ( await m_access.Read<eSlaZoneDetail>(
				"*",
				"SlaID = {0} and SlaZoneID = {1} and Severity = {2}",
				"",
				slaID, zoneID, severity
			) ).FirstOrDefault();
			// If there is no detail row, or the configured time is zero, it falls back to 120
			// minutes, e.g. now plus two hours.
			int minutesToResolve = 0;
			if ( det != null )
				minutesToResolve = isHardware ? det.HardwareSolutionTime : det.SoftwareSolutionTime;
			if ( minutesToResolve == 0 )
				minutesToResolve = 120;
			// The deadline is counted from the current UTC time in plain minutes and ignores
			// coverage hours.
			return DateTime.UtcNow.AddMinutes( minutesToResolve );
		}
	}
}
