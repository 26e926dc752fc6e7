namespace System.Intervals
{
    public partial class Interval<PointType, SpanType>
    {
        /// <summary>
        /// Whether the point lies in the interval, with bounds "[]" (both ends included), "()"
        /// (neither), "[)" or "(]".
        /// </summary>
        public bool Contains(string bounds, PointType point)
        {
            if (bounds == null || bounds.Length != 2 || "[(".IndexOf(bounds[0]) < 0 || "])".IndexOf(bounds[1]) < 0)
            {
                throw new ArgumentException($"Invalid bounds '{bounds}'.", nameof(bounds));
            }

            int fromStart = point.CompareTo(Start);
            int fromEnd = point.CompareTo(End);
            bool afterStart = bounds[0] == '[' ? fromStart >= 0 : fromStart > 0;
            bool beforeEnd = bounds[1] == ']' ? fromEnd <= 0 : fromEnd < 0;
            return afterStart && beforeEnd;
        }

        /// <summary>
        /// The parts of the interval before and after the point, each null when it would be
        /// empty: a point outside the interval leaves it whole on one side.
        /// </summary>
        public (Interval<PointType, SpanType> first, Interval<PointType, SpanType> second) Split(PointType point)
        {
            if (point.CompareTo(Start) <= 0)
            {
                return (null, this);
            }
            if (point.CompareTo(End) >= 0)
            {
                return (this, null);
            }
            return (new Interval<PointType, SpanType>(Start, point), new Interval<PointType, SpanType>(point, End));
        }
    }
}
