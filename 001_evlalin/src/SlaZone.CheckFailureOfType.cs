using System;
using System.Intervals;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
	public partial class SlaZone
	{
		/// <summary>
		/// Checks one kind of SLA requirement: the covered time from the start at a severity to the response (first
		/// arrival) or solution (last completion) of the lines of that kind must not exceed the detail's target
		/// minutes. An order not yet responded to or solved is measured up to now.
		/// </summary>
		/// <returns>The failure, or null when the requirement is met, has no target (0 or less) or no line of that
		/// kind exists.</returns>
		private async Task<SlaFailure> CheckFailureOfType( WorkOrder workOrder,
			IntervalSet<DateTime, TimeSpan> coverageIntervalSet, DateTime startTimeLocal, eSlaZoneDetail detail,
			SlaFailureType failureType )
		{
			var hardwareOrSoftware = failureType == SlaFailureType.HardwareResponseFailed || failureType == SlaFailureType.HardwareSolutionFailed
				? HardwareOrSoftware.Hardware : HardwareOrSoftware.Software;
			var isResponse = failureType == SlaFailureType.HardwareResponseFailed || failureType == SlaFailureType.SoftwareResponseFailed;

			int targetMinutes;
			switch ( failureType )
			{
				case SlaFailureType.HardwareResponseFailed: targetMinutes = detail.HardwareResponseTime; break;
				case SlaFailureType.HardwareSolutionFailed: targetMinutes = detail.HardwareSolutionTime; break;
				case SlaFailureType.SoftwareResponseFailed: targetMinutes = detail.SoftwareResponseTime; break;
				case SlaFailureType.SoftwareSolutionFailed: targetMinutes = detail.SoftwareSolutionTime; break;
				default: throw new ArgumentOutOfRangeException( nameof( failureType ) );
			}

			if ( targetMinutes <= 0 || !workOrder.Lines.Any( line => SlaTools.IsOfKind( line, hardwareOrSoftware ) ) )
				return null;

			var time = isResponse
				? await SlaTools.ResponseTime( workOrder, detail.Severity, hardwareOrSoftware )
				: await SlaTools.SolutionTime( workOrder, detail.Severity, hardwareOrSoftware );
			var endTimeLocal = TimeZoneInfo.ConvertTimeFromUtc( time ?? DateTime.UtcNow, workOrder.LocalTimeZone );

			if ( endTimeLocal <= startTimeLocal )
				return null;

			// Only the minutes inside coverage count towards the target.
			var covered = coverageIntervalSet.Intersection( IntervalSet<DateTime, TimeSpan>.Full( startTimeLocal, endTimeLocal ) );
			if ( covered.SumOfIntervalWidths <= TimeSpan.FromMinutes( targetMinutes ) )
				return null;

			return new SlaFailure( failureType, detail.Severity );
		}
	}
}
