/*
 * Walks forward through the covered width of an interval set, jumping over the gaps between
 * intervals. The intervals are copied into an array once. The Cursor and the index of the current
 * interval persist between MoveForward calls, so each call continues from where the last one
 * stopped. The index only grows, so the walk follows the array order.
 */
using System;
using System.Linq;

namespace System.Intervals {
	public class IntervalTraversal<PointType, SpanType>
		where PointType : IComparable
		where SpanType : IComparable {

		private Interval<PointType, SpanType>[] _Intervals;
		private int CurrentIntervalIndex;

		public PointType Start { get; private set; }
		public PointType Cursor { get; private set; }
		public IntervalTraversal(IntervalSet<PointType, SpanType> intervalSet, PointType start) {
			if (intervalSet == null) {
				throw new ArgumentNullException("intervalSet");
			}
			if (intervalSet.IsEmpty) {
				throw new ArgumentException("Interval set may not be empty.");
			}
			if (start == null) {
				throw new ArgumentNullException("start");
			}
			this._Intervals = intervalSet.Intervals.ToArray();
			this.Start = start;
			this.Cursor = start;
			this.CurrentIntervalIndex = 0;
		}
		public IntervalSet<PointType, SpanType> IntervalSet => new IntervalSet<PointType, SpanType>(_Intervals);
		/// <summary>
		/// Null once the index is past the last interval; this signals that the walk is exhausted.
		/// </summary>
		private Interval<PointType, SpanType> CurrentInterval => (CurrentIntervalIndex < _Intervals.Length) ? _Intervals[CurrentIntervalIndex] : null;
		public bool MoveForward(SpanType delta) {
			if (IntervalTools<PointType, SpanType>.IsNegative(delta)) {
				throw new ArgumentException("`delta' value must be non-negative.");
			}
			// End is treated as exclusive, so any interval whose end is at or before the cursor is
			// skipped.
			ScanToCorrectCurrentInterval();
			if (CurrentInterval == null) {
				return false;
			}
			// A zero delta succeeds without moving, even when the cursor lies in a gap.
			if (IntervalTools<PointType, SpanType>.IsZero(delta)) {
				return true;
			}
			PointType localCursor;
			// A cursor in a gap jumps to the interval's start, so the gap's length is not counted.
			if (!CurrentInterval.Contains(Cursor)) {
				localCursor = CurrentInterval.Start;
			} else {
				localCursor = Cursor;
			}
			this.Cursor = IntervalTools<PointType, SpanType>.Add(localCursor, delta);
			var comparison = Cursor.CompareTo(CurrentInterval.End);
			// Take intervals [0,5) and [8,12) with the cursor at 0 and a delta of 7. The cursor
			// reaches 7, which is not below 5, so 2 remains and the cursor is set to 5. The
			// recursion then lands at 8+2=10. Stopping exactly at the last end returns false.
			if (comparison < 0) {
				return true;
			} else {
				var remaining = IntervalTools<PointType, SpanType>.Subtract(delta, IntervalTools<PointType, SpanType>.Subtract(CurrentInterval.End, localCursor));
				this.Cursor = CurrentInterval.End;
				return MoveForward(remaining);
			}
		}
		private void ScanToCorrectCurrentInterval() {
			while (CurrentInterval != null && Cursor.CompareTo(CurrentInterval.End) >= 0) {
				++CurrentIntervalIndex;
			}
		}
	}
}
