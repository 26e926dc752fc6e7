using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
	/// <summary>
	/// Corresponds to the eSlaZone table and contains a list of eSlaZoneDetail rows.
	/// </summary>
	public partial class SlaZone
	{
		/// <summary>
		/// Given a work order, load the appropriate SLA zone.
		/// </summary>
		/// <returns>The SLA zone if one is to be found; otherwise null if not.</returns>
		public static async Task<SlaZone> Load( WorkOrder workOrder )
		{
			if ( workOrder == null )
				throw new ArgumentNullException( nameof( workOrder ) );

			// The store must match both the customer's SLA and the store's own SlaZoneID; a store
			// with no zone, or a zone from another SLA, yields no row.
			var slaZoneSlaZoneID = ( await workOrder.Access.ReadBase<eSlaZone>( @"SELECT [eSlaZone].[SlaID], [eSlaZone].[SlaZoneID]
                  FROM [eSlaZone]
                  JOIN [eSla]
                    ON [eSlaZone].[SlaID] = [eSla].[SlaID] 
                  JOIN [eCustomer]
                    ON [eSla].[SlaID] = [eCustomer].[SlaID]
                  JOIN [eStore]
                    ON [eCustomer].[CustomerID] = [eStore].[CustomerID]
                   AND [eSlaZone].[SlaZoneID] = [eStore].[SlaZoneID]
                  WHERE [eStore].[StoreID] = {0}", workOrder.Header.StoreID ) ).FirstOrDefault();

			// No matching zone means there is no SLA to check, and GetSlaFailures reports no
			// failures.
			if ( slaZoneSlaZoneID == null )
				return null;

			return await Load( workOrder.Access, slaZoneSlaZoneID.SlaID, slaZoneSlaZoneID.SlaZoneID );
		}

		/// <summary>
		/// Loads an SLA zone from the database (queries for tables eSlaZone and eSlaZoneDetail).
		/// </summary>
		/// <param name="access">The access object to execute queries against.</param>
		/// <param name="slaId">The SLA ID to get details for.</param>
		/// <param name="zoneId">The SLA zone ID to get details for.</param>
		/// <returns>An SLA zone populated with associated rows from eSlaZoneDetail.</returns>
		public static async Task<SlaZone> Load( Access access, int slaId, int zoneId )
		{
			if ( access == null )
				throw new ArgumentNullException( nameof( access ) );

			// zoneId is not validated here; an ID that does not exist just produces an empty
			// result and a null zone.
			if ( slaId <= 0 )
				throw new ArgumentException( "SLA ID must be positive", nameof( slaId ) );

			// Query the database gather the SLA and its associated zones and zone details.
			var listGroup = await access.QueryGroup(
				Query.NewMulti<eSlaZone, eSlaZoneDetail>( "WHERE [SlaID] = {0} AND [SlaZoneID] = {1}",
					slaId, zoneId ) );

			// Returns null when the zone row is absent, even if detail rows came back.
			return LoadFromListGroup( listGroup );
		}

		/// <summary>
		/// Loads an SLA zone object from a set of database lists.
		/// </summary>
		///	<returns>An SLA zone populated with associated rows from eSlaZoneDetail.</returns>
		private static SlaZone LoadFromListGroup( DbListGroup listGroup )
		{
			var zoneHeader = listGroup.Get<eSlaZone>().FirstOrDefault();

			if ( zoneHeader == null )
				return null;


			var zoneDetails = listGroup.Get<eSlaZoneDetail>();
			return new SlaZone( zoneHeader, zoneDetails );
		}


		public eSlaZone Header { get; set; }
		public List<eSlaZoneDetail> Details { get; set; }

		/// <summary>
		/// Constructs a new SLA Zone object.
		/// </summary>
		/// <remarks>
		/// It is advised to use the static Load() method instead of calling this constructor.
		/// </remarks>
		internal SlaZone( eSlaZone header, IEnumerable<eSlaZoneDetail> details )
		{
			Header = header;
			// Detail rows are filtered again on both IDs, so passing in unrelated details to the
			// constructor cannot attach them to this zone.
			Details = details.Where( detail => detail.SlaID == header.SlaID &&
				detail.SlaZoneID == header.SlaZoneID ).ToList();
		}

		/// <summary>
		/// Checks each detail line of a work order given an SLA zone to confirm whether there are any SLA failures.
		/// </summary>
		/// <param name="workOrder">The work order to check.</param>
		/// <returns>A list of SLA failures if any were found; otherwise and empty list.</returns>
		public async Task<IEnumerable<SlaFailure>> Check( WorkOrder workOrder )
		{
			if ( workOrder == null )
				throw new ArgumentNullException( nameof( workOrder ) );

			var failures = new List<SlaFailure>();

			// We need to check for each severity independantly
			for ( int severity = 1; severity < 5; ++severity )
			{
				// Get the detail line
				var detail = GetDetail( severity );

				// If there is no detail on this severity level, just continue
				if ( detail == null )
					continue;

				// Find the time the severity was changed to
				var startTime = SlaTools.StartAtSeverity( workOrder, severity );

				// If there is no time the work order went into this severity, there is not enough data to
				// process this severity level.
				if ( startTime == null )
					continue;

				// Find the time the severity was changed out of; pad it by a day, or assume three weeks from
				// the start if it never changed
				var endTime = SlaTools.EndAtSeverity( workOrder, severity );
				// A day of padding lets coverage reach past the last completion; an open order is
				// given a 21-day window, e.g. a start on the 1st runs to the 22nd.
				var periodEnd = endTime.HasValue ? endTime.Value.AddDays( 1 ) : startTime.Value.AddDays( 21 );

				// Convert from UTC to local time
				var startTimeLocal = TimeZoneInfo.ConvertTimeFromUtc( startTime.Value, workOrder.LocalTimeZone );
				// Coverage is looked up in the work order's local time, so both ends are converted
				// before the query.
				var endTimeLocal = TimeZoneInfo.ConvertTimeFromUtc( periodEnd, workOrder.LocalTimeZone );

				// Get the coverage intervals
				var coverageIntervalSet = await CoverageTools.GetCoverageOverPeriod( workOrder.Access,
					workOrder.Header.Country, workOrder.Header.Province, detail.CoverageID, startTimeLocal,
					endTimeLocal );

				// Check each failure type
				foreach ( var failureType in new[] {
							SlaFailureType.SoftwareResponseFailed,
							SlaFailureType.SoftwareSolutionFailed,
							SlaFailureType.HardwareResponseFailed,
							SlaFailureType.HardwareSolutionFailed
						} )
				{
					// Detect for this failure type
					var failure = await CheckFailureOfType( workOrder, coverageIntervalSet, startTimeLocal, detail, failureType );

					// If we found a failure log it
					if ( failure != null )
						failures.Add( failure );
				}
			}

			// Each severity can add up to four failures, one per failure type, so a single order
			// can report up to sixteen.
			return failures;
		}

		/// <summary>
		/// Gets the SLA zone detail line for a given severity level, if one exists.
		/// </summary>
		/// <param name="severity">The severity to get details.</param>
		/// <returns>The SLA zone detail line if one exists; otherwise null.</returns>
		private eSlaZoneDetail GetDetail( int severity )
		{
			// If several detail rows share a severity, only the first one is used.
			return Details.FirstOrDefault( detail => detail.Severity == severity );
		}
	}
}
