using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
	public static partial class SlaTools
	{
		/// <summary>
		/// Gets the time (UTC) of a response or solution of a work order: <paramref name="time"/> of each line of the
		/// given kind, combined by <paramref name="aggregate"/>. A line counts as software when its
		/// HardwareOrSoftware is "Software", and as hardware otherwise.
		/// </summary>
		/// <returns>The combined time, or null when no line of that kind has one.</returns>
		private static async Task<DateTime?> ResponseOrSolutionTime( WorkOrder workOrder, int severity,
			HardwareOrSoftware hardwareOrSoftware, Func<eWorkOrderLine, DateTime?> time,
			Func<IEnumerable<DateTime?>, DateTime?> aggregate )
		{
			if ( workOrder == null )
				throw new ArgumentNullException( nameof( workOrder ) );

			// As in StartAtSeverity, lines carry no severity of their own; the severity is only
			// checked for range.
			if ( severity < 1 || severity > 4 )
				throw new ArgumentOutOfRangeException( nameof( severity ),
					string.Format( "Severity is out of range ({0} < 1 || {0} > 4).", severity ) );

			var lines = workOrder.Lines.Where( line => IsOfKind( line, hardwareOrSoftware ) );
			return aggregate( lines.Select( time ).Where( value => value.HasValue ) );
		}

		/// <summary>
		/// Whether the line is software work (HardwareOrSoftware is "Software") or hardware work (anything else).
		/// </summary>
		internal static bool IsOfKind( eWorkOrderLine line, HardwareOrSoftware hardwareOrSoftware )
		{
			var isSoftware = line.HardwareOrSoftware == HardwareOrSoftware.Software.ToString();
			return isSoftware == ( hardwareOrSoftware == HardwareOrSoftware.Software );
		}
	}
}
