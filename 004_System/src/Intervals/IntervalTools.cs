/*
 * Provides arithmetic on generic point and span types through dynamic, which resolves the
 * operators at runtime, for example DateTime plus TimeSpan. The sign tests compare a span with its
 * own negation. SplitAt and Right measure covered width, not elapsed distance. They use an
 * IntervalTraversal, started at the set's first start, to walk a given amount of that width and
 * then Split the set at the traversal's cursor.
 */
using System;

namespace System.Intervals {
	public static class IntervalTools<PointType, SpanType>
		where PointType : IComparable
		where SpanType : IComparable {

		public static SpanType Add(SpanType left, SpanType right) {
			// A type without a matching operator fails only at runtime, with a binder exception.
			return (dynamic)left + (dynamic)right;
		}
		public static PointType Add(PointType point, SpanType span) {
			return (dynamic)point + (dynamic)span;
		}
		public static SpanType Subtract(PointType left, PointType right) {
			return (dynamic)left - (dynamic)right;
		}
		public static SpanType Subtract(SpanType left, SpanType right) {
			return (dynamic)left - (dynamic)right;
		}
		public static bool IsPositive(SpanType value) {
			// A value is positive when it is greater than its negation: 5 against -5 is positive,
			// and 0 against 0 is zero.
			return value.CompareTo(-(dynamic)value) > 0;
		}
		public static bool IsZero(SpanType value) {
			return value.CompareTo(-(dynamic)value) == 0;
		}
		public static bool IsNegative(SpanType value) {
			// Negative is what is left when the value is neither positive nor zero.
			return !IsPositive(value) && !IsZero(value);
		}
		public static (IntervalSet<PointType, SpanType> Left, IntervalSet<PointType, SpanType> Right) SplitAt(SpanType amount, IntervalSet<PointType, SpanType> intervalSet) {
			if (amount == null) {
				throw new ArgumentNullException("amount");
			}
			if (intervalSet == null) {
				throw new ArgumentNullException("intervalSet");
			}
			if (intervalSet.IsEmpty) {
				// Both halves are the same empty instance.
				return (intervalSet, intervalSet);
			}
			var traversal = new IntervalTraversal<PointType, SpanType>(intervalSet, intervalSet.FirstStart);
			// False means the walk ran out of intervals, so the whole set goes left and a new
			// empty set goes right.
			if (traversal.MoveForward(amount)) {
				return (intervalSet.Split(traversal.Cursor));
			} else {
				return (intervalSet, new IntervalSet<PointType, SpanType>());
			}
		}
		public static IntervalSet<PointType, SpanType> Left(SpanType amount, IntervalSet<PointType, SpanType> intervalSet) => IntervalTools<PointType, SpanType>.SplitAt(amount, intervalSet).Left;
		public static IntervalSet<PointType, SpanType> Right(SpanType amount, IntervalSet<PointType, SpanType> intervalSet) {
			if (amount == null) {
				throw new ArgumentNullException("amount");
			}
			if (intervalSet == null) {
				throw new ArgumentNullException("intervalSet");
			}
			if (intervalSet.IsEmpty) {
				return intervalSet;
			}
			// The right part keeps the last `amount` of width. For a total width of 10 and an
			// amount of 3, the split falls 7 units into the covered width. If the amount is 10 or
			// more, the whole set is returned.
			var remainder = IntervalTools<PointType, SpanType>.Subtract(intervalSet.SumOfIntervalWidths, amount);
			if (!IsPositive(remainder)) {
				return intervalSet;
			}
			var traversal = new IntervalTraversal<PointType, SpanType>(intervalSet, intervalSet.FirstStart);
			if (traversal.MoveForward(remainder)) {
				return intervalSet.Split(traversal.Cursor).secondSet;
			} else {
				return new IntervalSet<PointType, SpanType>();
			}
		}
	}
}
