/*
 * Builds a report of one technician's closed work order lines that have time falling outside
 * normal work hours. The Create overloads validate their arguments, turn a day-of-week table of
 * local clock hours into a set of work-hour intervals over the report range, translate it with the
 * given time zone, and hand it to the constructor. LoadAsync then queries the lines that overlap
 * Start to End and splits each line's time into travel, work and return travel intervals.
 * Subtracting the work-hour set from each interval gives the after-hours part, and a line is added
 * to Entries only when some part is non-empty.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Intervals;
using System.Intervals.Specialized;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using static System.String;

namespace evlalin
{
    public class AfterHoursReport
    {
        /// <summary>
        /// The work-hour intervals used by LoadAsync; set once by the constructor and handed out
        /// only as copies.
        /// </summary>
        private IntervalSet<System.DateTime, System.TimeSpan> _NormalWorkHours;

        //
        // STATIC FACTORY METHODS
        //

        public static AfterHoursReport Create(
            Access access,
            int technicianId,
            System.DateTime start,
            System.DateTime end,
            System.TimeZoneInfo timeZone,
            // Day of week : (start time, end time)
            params (System.DayOfWeek DayOfWeek, System.TimeSpan Start, System.TimeSpan End)[] normalWorkHours
        )
        {
            if (access is null) { throw new System.ArgumentNullException(nameof(access)); }
            if (timeZone is null) { throw new System.ArgumentNullException(nameof(timeZone)); }
            if (normalWorkHours is null) { throw new System.ArgumentNullException(nameof(normalWorkHours)); }
            if (start > end) { throw new System.ArgumentException("`start' must be less than `end'."); }
            if (technicianId <= 0) { throw new System.ArgumentException("`TechnicianId must be positive.", nameof(technicianId)); }
            // The cast sends the array to the IEnumerable overload. Passing it uncast would bind
            // back to this params overload and recurse forever.
            return Create(access, technicianId, start, end, timeZone, normalWorkHours as IEnumerable<(System.DayOfWeek DayOfWeek, System.TimeSpan Start, System.TimeSpan End)>);
        }

        public static AfterHoursReport Create(
            Access access,
            int technicianId,
            System.DateTime start,
            System.DateTime end,
            System.TimeZoneInfo timeZone,
            // Day of week : (start time, end time)
            IEnumerable<(System.DayOfWeek DayOfWeek, System.TimeSpan Start, System.TimeSpan End)> normalWorkHours
        )
        {
            if (access is null) { throw new System.ArgumentNullException(nameof(access)); }
            if (timeZone is null) { throw new System.ArgumentNullException(nameof(timeZone)); }
            if (normalWorkHours is null) { throw new System.ArgumentNullException(nameof(normalWorkHours)); }
            if (start > end) { throw new System.ArgumentException("`start' must be less than `end'."); }
            if (technicianId <= 0) { throw new System.ArgumentException("`TechnicianId must be positive.", nameof(technicianId)); }
            // checking for duplicates
            var dictorinoe = new Dictionary<System.DayOfWeek, (System.TimeSpan Start, System.TimeSpan End)>();
            // A day may appear once. Monday (08:00, 12:00) followed by Monday (13:00, 17:00)
            // throws here rather than keeping only one of the two entries.
            foreach (var (DayOfWeek, Start, End) in normalWorkHours)
            {
                if (dictorinoe.ContainsKey(DayOfWeek))
                {
                    throw new System.ArgumentException($"Same day of week ({DayOfWeek}) specified multiple times in normalWorkHours enumerable.", nameof(normalWorkHours));
                }
                else
                {
                    dictorinoe[DayOfWeek] = (Start, End);
                }
            }
            // The Dictionary overload is chosen here because it is a closer match than
            // IEnumerable, so the start/end check runs next.
            return Create(access, technicianId, start, end, timeZone, dictorinoe);
        }

        public static AfterHoursReport Create(
            Access access,
            int technicianId,
            System.DateTime start,
            System.DateTime end,
            System.TimeZoneInfo timeZone,
            // Day of week : (start time, end time)
            Dictionary<System.DayOfWeek, (System.TimeSpan Start, System.TimeSpan End)> normalWorkHours
        )
        {
            if (access is null) { throw new System.ArgumentNullException(nameof(access)); }
            if (timeZone is null) { throw new System.ArgumentNullException(nameof(timeZone)); }
            if (normalWorkHours is null) { throw new System.ArgumentNullException(nameof(normalWorkHours)); }
            if (start > end) { throw new System.ArgumentException("`start' must be less than `end'."); }
            if (technicianId <= 0) { throw new System.ArgumentException("`TechnicianId must be positive.", nameof(technicianId)); }
            // each start time must not exceed the end time for that day of the week.
            foreach (var day in normalWorkHours.Keys)
            {
                // Equal times are allowed and give a zero-width day. Start 17:00 with End 08:00
                // throws, so hours that run past midnight can't be given as a single entry.
                if (normalWorkHours[day].Start > normalWorkHours[day].End)
                {
                    throw new System.ArgumentException($"Normal work hours start time is greater than end time for day of week {day}.");
                }
            }
            // so finally we can create the IntervalSet of work hours...
            var whrs = IntervalSet<System.DateTime, System.TimeSpan>
                // We need to expand this out a couple of days as local times could put us over
                // the limit when substituting our timezone for UTC.
                .Full(start.AddDays(-2), end.AddDays(2))
                .IntersectDaily(date => normalWorkHours.TryGetValue(date.DayOfWeek, out var wh)
                    ? IntervalSet<System.DateTime, System.TimeSpan>.Full(date.Date.Add(wh.Start), date.Date.Add(wh.End))
                    : new IntervalSet<System.DateTime, System.TimeSpan>()
                );
            // The intervals above hold local clock times in timeZone; this call translates them
            // using that zone before they are compared with the times loaded from the database.
            whrs.TranslateToUtc(timeZone);
            return new AfterHoursReport(access, technicianId, start, end, whrs);
        }

        //
        // INSTANCE
        //

        // IMMUTABLE CONSTRUCTOR VALUES
        // ---------------------------------------------------------
        // access, start, end, normalWorkHours

        public Access Access { get; }
        /// <summary>
        /// Must be positive; this value filters the query in LoadAsync.
        /// </summary>
        public int TechnicianId { get; }
        /// <summary>
        /// Start and End bound the query: a line is loaded when its dispatch is before End and its
        /// completion is after Start.
        /// </summary>
        public System.DateTime Start { get; }
        public System.DateTime End { get; }

        /// <summary>
        /// Each read allocates a new copy, so cache the result when it is read in a loop.
        /// </summary>
        public IntervalSet<System.DateTime, System.TimeSpan> NormalWorkHours
        {
            get
            {
                // this is to prevent mutation
                return _NormalWorkHours.Clone();
            }
        }

        // other stuff
        public ObservableCollection<AfterHoursReportEntry> Entries { get; } = new ObservableCollection<AfterHoursReportEntry>();

        /// <summary>
        /// Takes a ready-made work-hour set without the day-of-week checks that Create performs.
        /// The set is stored as given, without the Clone the getter uses.
        /// </summary>
        public AfterHoursReport(Access access, int technicianId, System.DateTime start, System.DateTime end, IntervalSet<System.DateTime, System.TimeSpan> normalWorkHours)
        {
            if (start > end) { throw new System.ArgumentException("`start' must be less than `end'."); }
            if (technicianId <= 0) { throw new System.ArgumentException("`TechnicianId must be positive.", nameof(technicianId)); }
            Access = access ?? throw new System.ArgumentNullException(nameof(access));
            TechnicianId = technicianId;
            Start = start;
            End = end;
            _NormalWorkHours = normalWorkHours ?? throw new System.ArgumentNullException(nameof(normalWorkHours));
        }

        // basically we have to produce these for...
        // entries where the request-time doesn't fall into the work hours (i.e. after hours request)
        // entries where the completed time doesn't fall into the work hours (i.e. after hours work completed)
        // travels whose end doesn't fall into the work hours (i.e. after hours travel)
        public async Task LoadAsync()
        {
            // Placeholders take the arguments in order: {0} is the closed status, {1} the
            // technician, {2} Start and {3} End. The remark join matches on both work order and
            // closing remark, so ResolutionText is null when a line has no closing remark.
            var q = await Access.QuerySet()
                .Query(@"SELECT [eWorkOrderLine].[CreatedTime]
                              , [eWorkOrderLine].[DispatchTime]
                              , [eWorkOrderLine].[ArrivalTime]
                              , [eWorkOrderLine].[CompleteTime]
                              , [eWorkOrderLine].[ReturnTravel]
                              , [eWorkOrder].[WorkOrderID]
                              , [eWorkOrderLine].[LineNumber]
                              , [eWorkOrderRemark].[Content] AS [ResolutionText]
                              , [eStore].[StoreName]
                              , [eWorkOrder].[ProblemDescription]
                         FROM [eWorkOrder]
                         LEFT OUTER JOIN [eStore]
                           ON [eWorkOrder].[StoreID] = [eStore].[StoreID]
                         JOIN [eWorkOrderLine]
                           ON [eWorkOrder].[WorkOrderID] = [eWorkOrderLine].[WorkOrderID]
                         LEFT OUTER JOIN [eWorkOrderRemark]
                           ON [eWorkOrderLine].[WorkOrderID] = [eWorkOrderRemark].[WorkOrderID]
                          AND [eWorkOrderLine].[ClosingRemarkID] = [eWorkOrderRemark].[WorkOrderRemarkID]
                         WHERE [eWorkOrderLine].[Status] = {0}
                           AND [eWorkOrderLine].[TechnicianID] = {1}
                           AND [eWorkOrderLine].[DispatchTime] < {3}
                           AND [eWorkOrderLine].[CompleteTime] > {2}", WorkOrderLineStatus.Closed, TechnicianId, Start, End)
                .Named("Query")
                .Fetch();

            // Entries is not cleared before this loop, so each call appends to rows added by
            // earlier calls.
            foreach (DataRow row in q.Tables["Query"].Rows)
            {
                System.DateTime crtTime = row.Value<System.DateTime>(nameof(eWorkOrderLine.CreatedTime));
                System.DateTime dspTime = row.Value<System.DateTime>(nameof(eWorkOrderLine.DispatchTime));
                System.DateTime arrTime = row.Value<System.DateTime>(nameof(eWorkOrderLine.ArrivalTime));
                System.DateTime cplTime = row.Value<System.DateTime>(nameof(eWorkOrderLine.CompleteTime));
                // The column comes from [eWorkOrder]; only its name, WorkOrderID, is used for the
                // lookup.
                int workOrderId = row.Value<int>(nameof(eWorkOrderLine.WorkOrderID));
                int lineNumber = row.Value<int>(nameof(eWorkOrderLine.LineNumber));
                double returnTravel = row.Value<double>(nameof(eWorkOrderLine.ReturnTravel));
                // The SQL alias [ResolutionText] exists so this nameof lookup finds the column;
                // renaming that property breaks the read.
                string resolutionText = row.Value<string>(nameof(AfterHoursReportEntry.ResolutionText));
                string storeName = row.Value<string>(nameof(eStore.StoreName));
                string problemDescription = row.Value<string>(nameof(eWorkOrder.ProblemDescription));

                var ttrInterval = IntervalSet<System.DateTime, System.TimeSpan>.Full(dspTime, arrTime);
                var twkInterval = IntervalSet<System.DateTime, System.TimeSpan>.Full(arrTime, cplTime);
                // ReturnTravel is in minutes. A completion at 18:30 with 45 gives 18:30 to 19:15.
                var trtInterval = IntervalSet<System.DateTime, System.TimeSpan>.Full(cplTime, cplTime.AddMinutes(returnTravel));
                // Difference leaves the parts outside work hours. With hours 08:00 to 17:00, work
                // from 16:00 to 18:30 keeps 17:00 to 18:30, which is 1h30 of after-hours time out
                // of 2h30.
                var afhTtrInterval = ttrInterval.Difference(_NormalWorkHours);
                var afhTwkInterval = twkInterval.Difference(_NormalWorkHours);
                var afhTrtInterval = trtInterval.Difference(_NormalWorkHours);
                // A line that lies wholly inside work hours leaves all three differences empty and
                // is skipped.
                if (!afhTtrInterval.IsEmpty || !afhTwkInterval.IsEmpty || !afhTrtInterval.IsEmpty)
                {
                    Entries.Add(new AfterHoursReportEntry
                    {
                        WorkOrderID = workOrderId,
                        LineNumber = lineNumber,
                        ResolutionText = resolutionText,
                        CreatedTime = crtTime,
                        ResponseTime = dspTime,
                        CompletedTime = cplTime,
                        TotalTravel = ttrInterval.SumOfIntervalWidths,
                        TotalWork = twkInterval.SumOfIntervalWidths,
                        TotalReturnTravel = trtInterval.SumOfIntervalWidths,
                        AfterHoursTravel = afhTtrInterval.SumOfIntervalWidths,
                        AfterHoursWork = afhTwkInterval.SumOfIntervalWidths,
                        AfterHoursReturnTravel = afhTrtInterval.SumOfIntervalWidths,
                    });
                }
            }
        }
    }
}
