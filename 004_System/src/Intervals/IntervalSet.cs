/*
 * Models ranges between two comparable points and keeps sets of them in a canonical form. An
 * Interval is an immutable start/end pair with start <= end and a family of relation tests (Less,
 * Meets, Overlaps, During, Starts, Finishes), and IntervalSet picks its merge and cut cases from
 * those tests. The set's list stays sorted by start, then end. Adding runs MergeIntervals, which
 * collapses equal, nested, touching or overlapping members, and removing runs RemoveIntervalImpl,
 * which trims or splits members. Union, Difference, Intersection and SymmetricDifference are built
 * only from cloning, merging and cutting, and width and shifting arithmetic goes through
 * IntervalTools.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace System.Intervals
{
    public partial class Interval<PointType, SpanType>
        where PointType : IComparable
        where SpanType : IComparable
    {
        /// <summary>
        /// Start and End are set only in the constructor, so an Interval never changes after
        /// creation and can be shared between sets, as Clone and Union do.
        /// </summary>
        public PointType Start { get; private set; }
        public PointType End { get; private set; }

        public Interval(PointType start, PointType end)
        {
            if (end is null)
            {
                throw new ArgumentNullException(nameof(end));
            }

            if (start is null)
            {
                throw new ArgumentNullException(nameof(start));
            }

            // Equal ends are allowed and give a singular interval such as [3, 3]; only a start
            // after the end is rejected.
            if (start.CompareTo(end) > 0)
            {
                throw new ArgumentException("End of interval may not precede start of interval.");
            }

            Start = start;
            End = end;
        }

        public SpanType Width
        {
            get
            {
                // The subtraction End minus Start is delegated to IntervalTools, so what a width
                // means depends on that helper for this point and span pair.
                return IntervalTools<PointType, SpanType>.Subtract(End, Start);
            }
        }

        public bool IsSingular
        {
            get
            {
                // True only for zero-length intervals such as [3, 3].
                return End.CompareTo(Start) == 0;
            }
        }

        /* [] means closed interval - i.e., inclusive of both start and end points */

        public bool Contains(PointType point)
        {
            return Contains("[]", point);
        }

        /* () means strictly within interval - i.e., not contained in the interval at all if point is at either end point */

        public bool StrictlyContains(PointType point)
        {
            return Contains("()", point);
        }

        /* If this == [1, 5] and other == [7, 11], less(other) - e.g., no overlap */

        public bool Less(Interval<PointType, SpanType> other)
        {
            if (other is null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            // The test is strict, so touching intervals like [1, 5] and [5, 7] are not Less; that
            // case is Meets.
            return End.CompareTo(other.Start) < 0;
        }

        /* equals: If this==[1, 5] and other==[1, 5], this.equals(other) == true. Start and end must be the same. Alas, the base comparable equals needs the object arg...  */

        public bool Equals(Interval<PointType, SpanType> other)
        {
            if (other is null)
            {
                return false;
            }

            // Both ends are compared with CompareTo rather than reference equality, so separately
            // built intervals with equal points are equal.
            if (Start.CompareTo(other.Start) == 0)
            {
                return End.CompareTo(other.End) == 0;
            }

            return false;
        }

        /* If this == [1, 5] and other == [2, 8], overlaps(other) */

        public bool Overlaps(Interval<PointType, SpanType> other)
        {
            if (other is null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            // Only staggered intervals qualify: this one starts first and ends strictly inside the
            // other. For [1, 5] and [2, 8]: 1 < 2, 5 > 2 and 5 < 8, so true. A shared start,
            // touching ends or containment all give false and fall to Starts, Meets or During.
            return Start.CompareTo(other.Start) < 0 && End.CompareTo(other.Start) > 0 && End.CompareTo(other.End) < 0;
        }

        /* If this == [1, 5] and other == [5, 7], meets(other)  */

        public bool Meets(Interval<PointType, SpanType> other)
        {
            if (other is null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            return End.CompareTo(other.Start) == 0;
        }

        /* If this == [3, 3] and other == [1, 5], during(other)  */

        public bool During(Interval<PointType, SpanType> other)
        {
            if (other is null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            // This interval must lie within the other on both sides and strictly inside on at
            // least one. [3, 3] in [1, 5] passes the first clause, and [1, 3] in [1, 5] passes the
            // second, but [1, 5] in [1, 5] fails both, so equal intervals are never During each
            // other.
            return (Start.CompareTo(other.Start) > 0 && End.CompareTo(other.End) <= 0) || (Start.CompareTo(other.Start) >= 0 && End.CompareTo(other.End) < 0);
        }

        /* If this == [1, 2] and other == [1, 8], starts(other)  */

        public bool Starts(Interval<PointType, SpanType> other)
        {
            if (other is null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            // Because During is required, a shared start forces End < other.End, so [1, 2] starts
            // [1, 8] but [1, 8] does not start itself.
            return During(other) && Start.CompareTo(other.Start) == 0;
        }

        /* If this == [5, 8] and other == [1, 8], finishes(other)  */

        public bool Finishes(Interval<PointType, SpanType> other)
        {
            if (other is null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            // Mirrors Starts: [5, 8] finishes [1, 8] since 5 > 1 and 8 <= 8 with equal ends.
            return During(other) && End.CompareTo(other.End) == 0;
        }

        public Interval<PointType, SpanType> GetTranslation(SpanType amount)
        {
            // Both ends move by the same amount through IntervalTools.Add, and the constructor
            // re-checks that the new start does not follow the new end.
            return new Interval<PointType, SpanType>(IntervalTools<PointType, SpanType>.Add(Start, amount), IntervalTools<PointType, SpanType>.Add(End, amount));
        }
        public bool NaturallyOverlaps(Interval<PointType, SpanType> other)
        {
            // True when the intervals are staggered or one is nested in the other, in either
            // direction. Touching pairs such as [1, 5] and [5, 7] and identical pairs give false,
            // because neither Overlaps nor During covers them.
            return Overlaps(other) || During(other) || other.Overlaps(this) || other.During(this);
        }

        public override string ToString()
        {
            // For points 1 and 5 this gives "Interval{1 to 5}".
            return $"Interval{{{Start} to {End}}}";
        }

        public override bool Equals(object obj)
        {
            var other = obj as Interval<PointType, SpanType>;

            // The as-cast yields null for any other type, so such objects compare unequal instead
            // of throwing.
            return other != null && Equals(other);
        }

        public override int GetHashCode()
        {
            return Start.GetHashCode() * End.GetHashCode();
        }
    }

    /// <summary>
    /// Holds the invariant that _Intervals is sorted by start, then end. After the constructors,
    /// AddInterval, Clone and Union, no two members are equal, nested, touching or overlapping.
    /// Removal only shrinks members, so the order and the gaps still hold afterwards.
    /// </summary>
    public class IntervalSet<PointType, SpanType>
        where PointType : IComparable
        where SpanType : IComparable
    {
        private List<Interval<PointType, SpanType>> _Intervals;

        public static IntervalSet<PointType, SpanType> Full(PointType start, PointType end)
        {
            // This check throws with a set-specific message before the Interval constructor would
            // reject the same order.
            if (start.CompareTo(end) > 0)
            {
                throw new ArgumentException("End of full interval set cannot precede start of full interval set.");
            }

            return new IntervalSet<PointType, SpanType>(new[] { new Interval<PointType, SpanType>(start, end) });
        }

        // ctors

        public IEnumerable<Interval<PointType, SpanType>> Intervals
        {
            get
            {
                // A copy is returned so callers cannot reorder or add to the list and break the
                // sorted, merged invariant.
                return _Intervals.ToArray();
            }
        }

        public IntervalSet()
        {
            _Intervals = new List<Interval<PointType, SpanType>>();
        }

        /// <summary>
        /// The cast makes the call bind to the IEnumerable constructor rather than to this params
        /// constructor again.
        /// </summary>
        public IntervalSet(params Interval<PointType, SpanType>[] intervals) :
            this(intervals as IEnumerable<Interval<PointType, SpanType>>)
        {
        }

        public IntervalSet(IEnumerable<Interval<PointType, SpanType>> intervals) : this()
        {
            if (intervals is null)
            {
                throw new ArgumentNullException(nameof(intervals));
            }

            // Nulls are checked before anything is added, so a bad sequence leaves no partly built
            // set.
            if (intervals.Any(interval => interval is null))
            {
                throw new ArgumentException("Intervals enumerable may not contain nulls.");
            }

            _Intervals.AddRange(intervals);
            // Puts any input into canonical form. For [5, 7], [1, 5], [2, 3]: sorting gives [1,
            // 5], [2, 3], [5, 7]; [2, 3] lies During [1, 5] and is dropped; then [1, 5] meets [5,
            // 7], and the set ends as [1, 7].
            MergeIntervals();
        }

        // methods

        public SpanType SumOfIntervalWidths
        {
            get
            {
                // The sum starts from default(SpanType), so an empty set yields that default; each
                // Width is added with IntervalTools.Add.
                return _Intervals.Aggregate(default(SpanType), (result, interval) => IntervalTools<PointType, SpanType>.Add(result, interval.Width));
            }
        }

        public PointType FirstStart
        {
            get
            {
                if (IsEmpty)
                {
                    throw new InvalidOperationException("Interval set is empty.");
                }

                // The list is sorted by start, so index 0 holds the smallest start.
                return _Intervals[0].Start;
            }
        }

        public PointType LastEnd
        {
            get
            {
                if (IsEmpty)
                {
                    throw new InvalidOperationException("Interval set is empty.");
                }

                // Members are disjoint and sorted, so the last one also has the largest end.
                return _Intervals[_Intervals.Count - 1].End;
            }
        }

        public bool IsEmpty
        {
            get
            {
                return _Intervals.Count == 0;
            }
        }

        /* [] means closed interval - i.e., inclusive of both start and end points */

        public bool Contains(PointType point)
        {
            return Contains("[]", point);
        }

        /* () means strictly within interval - i.e., not contained in the interval at all if point is at either end point */

        public bool StrictlyContains(PointType point)
        {
            return Contains("()", point);
        }

        public bool Contains(string bounds, PointType point)
        {
            // A linear scan that returns on the first matching member and passes the bounds string
            // through to Interval; an empty set gives false.
            foreach (var interval in _Intervals)
            {
                if (interval.Contains(bounds, point))
                {
                    return true;
                }
            }

            return false;
        }

        public void AddInterval(PointType start, PointType end)
        {
            if (start is null)
            {
                throw new ArgumentNullException(nameof(start));
            }

            if (end is null)
            {
                throw new ArgumentNullException(nameof(end));
            }

            if (start.CompareTo(end) > 0)
            {
                throw new ArgumentException("End of interval may not precede start of interval");
            }

            // The Interval constructor repeats these checks, so each of them fails the same way
            // whichever overload is used.
            AddInterval(new Interval<PointType, SpanType>(start, end));
        }

        public void AddInterval(Interval<PointType, SpanType> interval)
        {
            if (interval is null)
            {
                throw new ArgumentNullException(nameof(interval));
            }

            _Intervals.Add(interval);

            // Each add runs a full merge, which restarts its pairwise scan after every change.
            MergeIntervals();
        }

        public void Translate(SpanType amount)
        {
            for (int i = 0; i < _Intervals.Count; i++)
            {
                // Each member is replaced in place, and no sort or merge runs afterwards.
                _Intervals[i] = _Intervals[i].GetTranslation(amount);
            }
        }

        public void RemoveInterval(PointType start, PointType end)
        {
            if (start is null)
            {
                throw new ArgumentNullException(nameof(start));
            }

            if (end is null)
            {
                throw new ArgumentNullException(nameof(end));
            }

            if (start.CompareTo(end) > 0)
            {
                throw new ArgumentException("End of interval may not precede start of interval");
            }

            RemoveInterval(new Interval<PointType, SpanType>(start, end));
        }

        public void RemoveInterval(Interval<PointType, SpanType> interval)
        {
            if (interval is null)
            {
                throw new ArgumentNullException(nameof(interval));
            }

            // No merge follows, because cutting only trims members of an already merged list and
            // cannot make them touch or overlap.
            RemoveIntervalImpl(interval);
        }

        public IntervalSet<PointType, SpanType> Clone()
        {
            IntervalSet<PointType, SpanType> clone = new IntervalSet<PointType, SpanType>();

            foreach (var interval in _Intervals)
            {
                // Intervals are immutable, so copying the references is enough for the clone to be
                // changed apart from this set.
                clone._Intervals.Add(interval);
            }

            clone.MergeIntervals();

            return clone;
        }

        // split set into 2 based on the split point - every interval after (and including) the split point is in the second set...

        public (IntervalSet<PointType, SpanType> firstSet, IntervalSet<PointType, SpanType> secondSet) Split(PointType splitPoint)
        {
            if (splitPoint is null)
            {
                throw new ArgumentNullException(nameof(splitPoint));
            }

            IntervalSet<PointType, SpanType> firstSet = new IntervalSet<PointType, SpanType>();
            IntervalSet<PointType, SpanType> secondSet = new IntervalSet<PointType, SpanType>();
            // Once set, the flag sends every later interval to the second set unchanged.
            bool hitSplit = false;

            foreach (var interval in _Intervals)
            {
                if (hitSplit)
                {
                    // the split point has been hit in a previous iteration - just push every remaining interval into the second set

                    secondSet.AddInterval(interval);
                }
                else
                {
                    int endComparedToSplitPoint = interval.End.CompareTo(splitPoint);
                    // The list is sorted, so intervals ending at or before the point come first.
                    // For {[1, 3], [5, 9], [12, 14]} split at 3, [1, 3] goes first and sets the
                    // flag, and the rest go second.
                    if (endComparedToSplitPoint <= 0)
                    {
                        // this interval ends before or exactly at the split point - add it to the first set

                        firstSet.AddInterval(interval);

                        if (endComparedToSplitPoint == 0)
                        {
                            // the interval ends exactly at the split point - set hitSplit so that remaining intervals are pushed into the second set

                            hitSplit = true;
                        }
                    }
                    else
                    {
                        // this interval ends after the split point - split it

                        hitSplit = true;

                        (var firstInterval, var secondInterval) = interval.Split(splitPoint);

                        // The pieces come from interval.Split, and a piece that is null is left
                        // out of its set.
                        if (firstInterval != null)
                        {
                            firstSet.AddInterval(firstInterval);
                        }

                        if (secondInterval != null)
                        {
                            secondSet.AddInterval(secondInterval);
                        }
                    }
                }
            }

            return (firstSet, secondSet);
        }

        // boolean ops

        public IntervalSet<PointType, SpanType> Union(IntervalSet<PointType, SpanType> other)
        {
            if (other is null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            IntervalSet<PointType, SpanType> unionSet = new IntervalSet<PointType, SpanType>();

            foreach (var interval in _Intervals)
            {
                unionSet._Intervals.Add(interval);
            }

            foreach (var interval in other._Intervals)
            {
                unionSet._Intervals.Add(interval);
            }

            // A single merge after joining both lists collapses the shared ranges: {[1, 3]} with
            // {[3, 6], [8, 9]} gives {[1, 6], [8, 9]}.
            unionSet.MergeIntervals();

            return unionSet;
        }

        public IntervalSet<PointType, SpanType> Intersection(IntervalSet<PointType, SpanType> other)
        {
            if (other is null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            // Computes A minus (A minus B). For {[1, 5]} and {[3, 8]}: A minus B is {[1, 3]}, and
            // cutting that from A leaves {[3, 5]}. The shared endpoint 3 is kept because cuts keep
            // the excision's ends.
            return Difference(Difference(other));
        }

        public IntervalSet<PointType, SpanType> Difference(IntervalSet<PointType, SpanType> other)
        {
            if (other is null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            // The work happens on a clone, so this set is not changed, and each of other's
            // intervals is cut from it in turn.
            IntervalSet<PointType, SpanType> diff = Clone();

            foreach (var interval in other._Intervals)
            {
                diff.RemoveIntervalImpl(interval);
            }

            return diff;
        }

        public IntervalSet<PointType, SpanType> SymmetricDifference(IntervalSet<PointType, SpanType> other)
        {
            if (other is null)
            {
                throw new ArgumentNullException(nameof(other));
            }

            // For {[1, 5]} and {[3, 8]}: the union [1, 8] minus the intersection [3, 5] gives {[1,
            // 3], [5, 8]}.
            return Union(other).Difference(Intersection(other));
        }

        // comparison ops

        public bool Equals(IntervalSet<PointType, SpanType> other)
        {
            if (other is null)
            {
                return false;
            }

            if (_Intervals.Count != other._Intervals.Count)
            {
                return false;
            }

            // A positional comparison is valid because both lists are kept sorted and in the same
            // canonical form.
            for (int i = 0; i < _Intervals.Count; i++)
            {
                if (!_Intervals[i].Equals(other._Intervals[i]))
                {
                    return false;
                }
            }

            return true;
        }

        // private methods

        private void MergeIntervals()
        {
            // The first sort is not needed for correctness, since every pair is tested; the sort
            // after the loop fixes the order.
            SortIntervalsList();

            bool mergedThisRound;

            do
            {
                mergedThisRound = false;

                // The !mergedThisRound guard leaves both loops right after a change, because
                // removals make x and y point at other items; the do-while then rescans from the
                // start until a full pass finds nothing to merge.
                for (int x = 0; x < _Intervals.Count - 1 && !mergedThisRound; x++)
                {
                    for (int y = x + 1; y < _Intervals.Count && !mergedThisRound; y++)
                    {
                        var firstInterval = _Intervals[x];
                        var secondInterval = _Intervals[y];

                        // Drops the first interval when it equals the second or lies inside it,
                        // for example [1, 3] against [1, 5].
                        if (firstInterval.Equals(secondInterval) || firstInterval.During(secondInterval))
                        {
                            // remove first interval...

                            _Intervals.RemoveAt(x);
                            mergedThisRound = true;
                        }
                        else if (secondInterval.During(firstInterval))
                        {
                            // remove second interval...

                            _Intervals.RemoveAt(y);
                            mergedThisRound = true;
                        }
                        else if (firstInterval.Meets(secondInterval) || firstInterval.Overlaps(secondInterval))
                        {
                            // replace first and second intervals with new combined interval...

                            _Intervals.RemoveAt(y);
                            _Intervals.RemoveAt(x);
                            _Intervals.Add(new Interval<PointType, SpanType>(firstInterval.Start, secondInterval.End));
                            mergedThisRound = true;
                        }
                        else if (secondInterval.Meets(firstInterval) || secondInterval.Overlaps(firstInterval))
                        {
                            // replace first and second intervals with new combined interval...

                            _Intervals.RemoveAt(y);
                            _Intervals.RemoveAt(x);
                            // Mirror case: the second interval starts first, so the union runs
                            // from its start to the first's end.
                            _Intervals.Add(new Interval<PointType, SpanType>(secondInterval.Start, firstInterval.End));
                            mergedThisRound = true;
                        }
                        //else - the two intervals don't overlap at all - continue
                    }
                }
            }
            while (mergedThisRound);

            // Combined intervals were appended at the end, so this sort restores start-then-end
            // order.
            SortIntervalsList();
        }

        private void RemoveIntervalImpl(Interval<PointType, SpanType> excision)
        {
            // The loop walks a snapshot, and intervalsCountDelta maps snapshot index i to the live
            // index i + delta. Each removal lowers delta by one, and split pieces are appended
            // past the live range. Example: for [A, B, C], removing B makes delta -1, so C at i =
            // 2 is found at live index 1.
            var intervalsArray = _Intervals.ToArray();
            int intervalsCountDelta = 0;

            for (int i = 0; i < intervalsArray.Length; i++)
            {
                var interval = intervalsArray[i];

                // The interval is fully covered, either equal to the excision or inside it on both
                // sides, so it is removed; [1, 5] cut by [0, 5] or [1, 8] vanishes.
                if (excision.Equals(interval) || interval.During(excision))
                {
                    // delete interval

                    _Intervals.RemoveAt(i + intervalsCountDelta);
                    intervalsCountDelta--;
                }
                else if (excision.Overlaps(interval) || excision.Starts(interval))
                {
                    // adjust interval

                    _Intervals[i + intervalsCountDelta] = new Interval<PointType, SpanType>(excision.End, interval.End);
                }
                else if (interval.Overlaps(excision) || excision.Finishes(interval))
                {
                    // adjust interval

                    _Intervals[i + intervalsCountDelta] = new Interval<PointType, SpanType>(interval.Start, excision.Start);
                }
                else if (excision.During(interval))
                {
                    // split interval into 2

                    _Intervals.RemoveAt(i + intervalsCountDelta);
                    intervalsCountDelta--;
                    _Intervals.Add(new Interval<PointType, SpanType>(interval.Start, excision.Start));
                    _Intervals.Add(new Interval<PointType, SpanType>(excision.End, interval.End));
                }
                //else - the intervals don't overlap at all - continue
            }

            // Split pieces were appended at the end, so sorting restores the order.
            SortIntervalsList();
        }

        private void SortIntervalsList()
        {
            _Intervals.Sort(new Comparison<Interval<PointType, SpanType>>((a, b) =>
            {
                var startCompare = a.Start.CompareTo(b.Start);

                // Ties on start are broken by end, so [1, 3] sorts before [1, 5].
                if (startCompare != 0) return startCompare;

                return a.End.CompareTo(b.End);
            }));
        }

        public override bool Equals(object other)
        {
            var otherSet = other as IntervalSet<PointType, SpanType>;

            return otherSet != null && this.Equals(otherSet);
        }

        public override int GetHashCode()
        {
            // XOR does not depend on order, and equal canonical sets hold the same members, so
            // they produce the same value.
            return _Intervals.Aggregate(0, (result, interval) => result ^ interval.GetHashCode());
        }

        public override string ToString()
        {
            // For two members this gives "{Interval{1 to 5}, Interval{7 to 9}}".
            return $"{{{String.Join(", ", _Intervals.Select(interval => interval.ToString()))}}}";
        }
    }
}
