/*
 * Builds an after-hours report for one technician. GenerateData reads that technician's completed
 * work-order lines, converts their times into the current user's time zone, and keeps the lines
 * dispatched within the requested dates. For each kept line, CalcAfterHours counts the minutes
 * outside the WorkHours schedule, adds return travel when completion falls outside it, and derives
 * a rounded payable figure from configured settings. Rows go into DetailTable, and TotalTime sums
 * that table on every read, so GenerateData must run first and WorkHours must be assigned before
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Threading.Tasks;

namespace evlalin
{
    public class AfterHourRptData
    {
        /// <summary>
        /// The kept range runs from FromDate up to, but not including, ToDate plus one day, so a
        /// midnight ToDate includes that whole day.
        /// </summary>
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int TechnicianID { get; set; }
        /// <summary>
        /// Weekly schedule looked up by Dow; when several entries share a weekday, only the first
        /// is used.
        /// </summary>
        public List<WorkHour> WorkHours { get; set; }

        /// <summary>
        /// Sums the unrounded AfterHourMinutes column again on every read, not the payable figure;
        /// for example, rows of 90 and 45 give "Total Time: 02:15:00".
        /// </summary>
        public string TotalTime
        {
            get
            {
                m_totalTime = 0;
                foreach (DataRow dr in DetailTable.Rows)
                {
                    int minute = dr.Value<int>("AfterHourMinutes");
                    m_totalTime += minute;
                }
                return string.Format("Total Time: {0}", formatDurations(m_totalTime));
            }
        }

        public DataTable DetailTable { get; private set; }

        #region 'Private Fields'
        /// <summary>
        /// Scratch accumulator shared by TotalTime and GenerateData; it holds no result between
        /// calls.
        /// </summary>
        private int m_totalTime;
        /// <summary>
        /// Supplies the time zone used for every UTC-to-local conversion.
        /// </summary>
        private eUser m_user;
        private Access m_access;
        #endregion 'Private Fields'

        #region 'Constructor'
        public AfterHourRptData(Access access)
        {
            m_access = access;
        }
        #endregion 'Constructor'

        #region 'Public Methods'
        public async Task GenerateData()
        {
            m_totalTime = 0;
            m_user = await new CRCUtil(m_access).GetUser(m_access.UserId);

            var config = new Config(m_access);
            // minMinutes is the lowest payable figure, and roundingUnit is the step payable time
            // is rounded up to; a unit of zero or less turns rounding off.
            var minMinutes = await config.TryGetInt($"afterHour.minMinutes");
            var roundingUnit = await config.TryGetInt($"afterHour.roundingUnit");

            CreateDetailTable();
            // The query compares stored DispatchTimeLocal values before conversion, using a window
            // six hours wider on each side; the exact range is applied again after conversion.
            var filter = "TechnicianID = {0} and DispatchTimeLocal >= {1} and DispatchTimeLocal < {2} " +
                            "and CompleteTimeLocal is not null";
            var workOrders = await m_access.Read<vAfterHourDetail>("*", filter, "WorkOrderID, LineNumber", TechnicianID,
                FromDate.AddHours(-6), ToDate.AddDays(1).AddHours(6));

            // Distinct work-order IDs, used to fetch every remark in one query.
            var woList = workOrders.Select(m => m.WorkOrderID).GroupBy(m => m).Select(m => m.Key).ToList();

            var allRemarks = new DbList<eWorkOrderRemark>();

            // With no work orders the remark query is skipped and allRemarks stays empty, so every
            // Resolution becomes "".
            if (woList.Count() > 0)
            {
                var filterWO = CRCUtil.FormatIDFilter("WorkorderID", woList);
                allRemarks = await m_access.Read<eWorkOrderRemark>("*", $"CloseLineNumber>0 AND {filterWO}");
            }

            foreach (var detail in workOrders)
            {
                // These overwrite the local fields returned by the query with values converted
                // from the UTC fields.
                detail.CreatedTimeLocal = detail.CreatedTime.UtcToLocal(m_user.Timezone);
                detail.DispatchTimeLocal = detail.DispatchTime.UtcToLocal(m_user.Timezone);
                detail.ArrivalTimeLocal = detail.ArrivalTime.UtcToLocal(m_user.Timezone);
                detail.CompleteTimeLocal = detail.CompleteTime.UtcToLocal(m_user.Timezone);

                if (detail.DispatchTimeLocal != null && detail.CompleteTimeLocal != null)
                {
                    // Drops the extra lines pulled in by the widened query window.
                    if (detail.DispatchTimeLocal >= FromDate && detail.DispatchTimeLocal < ToDate.AddDays(1))
                    {
                         var (totalMinute, afterHourMinute) = CalcAfterHours(detail, minMinutes, roundingUnit);

                        // Lines with no after-hour time produce no row; this includes lines
                        // dispatched on a weekday with no schedule entry.
                        if (totalMinute != 0)
                        {
                            DataRow dr = DetailTable.NewRow();
                            dr.SetValue("WorkOrderID", detail.WorkOrderID);
                            dr.SetValue("StoreID", detail.StoreID);
                            dr.SetValue("StoreName", detail.StoreName);
                            dr.SetValue("City", detail.City);
                            dr.SetValue("ProblemDescription", detail.ProblemDescription);
                            dr.SetValue("LineNumber", detail.LineNumber);
                            dr.SetValue("Status", detail.Status);
                            dr.SetValue("TechnicianID", detail.TechnicianID);
                            dr.SetValue("CreatedTimeLocal", formatDateTimeNullable(detail.CreatedTimeLocal));
                            dr.SetValue("DispatchTimeLocal", formatDateTimeNullable(detail.DispatchTimeLocal));
                            dr.SetValue("ArrivalTimeLocal", formatDateTimeNullable(detail.ArrivalTimeLocal));
                            dr.SetValue("CompleteTimeLocal", formatDateTimeNullable(detail.CompleteTimeLocal));
                            dr.SetValue("ReturnTravel", detail.ReturnTravel);
                            dr.SetValue("ItemName", detail.ItemName);
                            dr.SetValue("TechnicianUserName", detail.TechnicianUserName);
                            // AfterHourMinutes holds the raw count, while PayableMinutes holds the
                            // rounded, floored figure as hh:mm:ss text.
                            dr.SetValue("AfterHourMinutes", totalMinute);
                            dr.SetValue("PayableMinutes", formatDurations(afterHourMinute));
                            // Takes the first remark that closed this exact line; a line with none
                            // gets an empty string.
                            var remarkContent = allRemarks.Where(m => m.WorkOrderID == detail.WorkOrderID && m.CloseLineNumber == detail.LineNumber)
                                .FirstOrDefault()?.Content ?? "";
                            dr.SetValue("Resolution", remarkContent);
                            dr.SetValue("OnsiteContact", detail.Contact);
                            dr.SetValue("PhoneNo", detail.ContactPhone.FormatPhone());
                            
                            // A non-blank ScopeApplicability takes precedence over the shortened
                            // service type name.
                            var serviceType = !string.IsNullOrWhiteSpace(detail.ScopeApplicability) ? detail.ScopeApplicability :
                                serviceTypeShortener(detail.ServiceTypeName);
                            dr.SetValue("ServiceType", serviceType);

                            dr.SetValue("DispatcherUserName", detail.DisapatcherUserName);

                            DetailTable.Rows.Add(dr);
                        }
                    }
                }
            }
            // Marks every added row as unchanged.
            DetailTable.AcceptChanges();
        }

        #endregion 'Public Methods'

        #region 'Private Methods'
        /// <summary>
        /// The replacements run in order and are case-sensitive, so "TIME &amp; MATERIALS" is
        /// handled before "AND". "AND" is replaced wherever it occurs, including inside longer
        /// words.
        /// </summary>
        private string serviceTypeShortener(string serviceTypeName)
        {
            serviceTypeName = serviceTypeName.Replace("HARDWARE", "HW");
            serviceTypeName = serviceTypeName.Replace("SOFTWARE", "SW");
            serviceTypeName = serviceTypeName.Replace("WARRANTY", "WARR");
            serviceTypeName = serviceTypeName.Replace("TIME & MATERIALS", "T&M");
            serviceTypeName = serviceTypeName.Replace("AND", "&");
            serviceTypeName = serviceTypeName.Replace("CONTRACT", "CONT");

            return serviceTypeName;
        }

        private (int, int) CalcAfterHours(vAfterHourDetail detail, int min, int roundingUnit)
        {
            // If the dispatch weekday has no schedule entry, the whole line returns (0, 0), even
            // when the job runs into scheduled days.
            var dow = detail.DispatchTimeLocal.Value.DayOfWeek;
            var wh = WorkHours.Where(w => w.Dow == dow).FirstOrDefault();
            
            if (wh == null)
                return (0, 0);

            // Each moment is held against its own weekday's schedule; a weekday with no entry
            // takes the dispatch day's.
            WorkHour HoursOf(DateTime time) => WorkHours.Where(w => w.Dow == time.DayOfWeek).FirstOrDefault() ?? wh;

            var dispatchTime = detail.DispatchTimeLocal.Value.TrimToMinute();

            var totalMinute = 0;
            // Walks one minute at a time, with both ends included. Example: Start 08:00, End
            // 17:00, dispatch 16:55, completion 17:10 gives 16 steps; only 17:01 through 17:10
            // count, which is 10 minutes.
            while (dispatchTime <= detail.CompleteTimeLocal.Value.TrimToMinute())
            {
                var dayWh = HoursOf(dispatchTime);
                var dayStart = dispatchTime.Date.Add(dayWh.Start);
                var dayEnd = dispatchTime.Date.Add(dayWh.End);
                // A minute exactly at Start or End counts as in-hours, and any minute of a day-off
                // day counts as after-hours.
                if (dayWh.IsDayOff || dispatchTime < dayStart || dispatchTime > dayEnd)
                    totalMinute++;
                
                dispatchTime = dispatchTime.AddMinutes(1.0);
            }            
            
            // Return travel is added only when completion lies outside the schedule of its day. This
            // test uses the untrimmed completion time, not the minute-trimmed one.
            var completeWh = HoursOf(detail.CompleteTimeLocal.Value);
            // Start is of type TimeSpan, convert it to DateTime
            var start = detail.CompleteTimeLocal.Value.Date.Add(completeWh.Start);
            var end = detail.CompleteTimeLocal.Value.Date.Add(completeWh.End);
            if (detail.CompleteTimeLocal < start || detail.CompleteTimeLocal > end)
                totalMinute += (int)detail.ReturnTravel;            
            
            // Zero here makes the caller skip the line, whatever min is.
            if (totalMinute == 0)
                return (0, 0);

            var roundDuration = totalMinute;
            // Rounds up to a whole number of units. Continuing the example, 10 minutes plus 30 of
            // return travel is 40; with a unit of 15, 40 / 15 = 2 with a remainder, so 3 units
            // give 45.
            if (roundingUnit > 0)
            {
                var nRoundingUnit = totalMinute / roundingUnit;
                if (totalMinute % roundingUnit != 0)
                    nRoundingUnit++;

                roundDuration = roundingUnit * nRoundingUnit;
            }
            
            // Continuing the example, with min at 60 the payable figure is raised from 45 to 60,
            // so (40, 60) is returned.
            if (roundDuration < min)
                roundDuration = min;
            
            return (totalMinute, roundDuration);
        }

        private string formatDurations(int durationInMinutes)
        {
            // Hours come from TotalHours, so they can pass 24: 1505 minutes gives "25:05:00".
            // Seconds are always 00.
            var time = TimeSpan.FromMinutes(durationInMinutes);
            return string.Format("{0:D2}:{1:D2}:{2:D2}", (int)time.TotalHours, time.Minutes, time.Seconds);
        }

        private string formatDateTimeNullable(DateTime? time, bool showDayOfWeek = true)
        {
            // The month and day names follow the current culture's ToString formatting.
            string format = showDayOfWeek ? "MMM dd, yyyy hh:mm tt dddd" : "MMM dd, yyyy hh:mm tt";
            if (!time.HasValue)
            {
                return string.Empty;
            }
            else
            {
                return time.Value.ToString(format);
            }
        }
        /// <summary>
        /// Replaces the table on each GenerateData call, discarding rows from any earlier run.
        /// </summary>
        private void CreateDetailTable()
        {
            DetailTable = new DataTable();
            DetailTable.Columns.Add("WorkOrderID", typeof(int));
            DetailTable.Columns.Add("StoreID", typeof(int));
            DetailTable.Columns.Add("StoreName", typeof(string));
            DetailTable.Columns.Add("City", typeof(string));
            DetailTable.Columns.Add("ProblemID", typeof(int));
            DetailTable.Columns.Add("ProblemDescription");
            DetailTable.Columns.Add("LineNumber", typeof(int));
            DetailTable.Columns.Add("Status", typeof(string));
            DetailTable.Columns.Add("TechnicianID", typeof(int));
            DetailTable.Columns.Add("ItemID", typeof(int));
            DetailTable.Columns.Add("CreatedTimeLocal", typeof(string));
            DetailTable.Columns.Add("DispatchTimeLocal", typeof(string));
            DetailTable.Columns.Add("ArrivalTimeLocal", typeof(string));
            DetailTable.Columns.Add("CompleteTimeLocal", typeof(string));
            DetailTable.Columns.Add("ReturnTravel", typeof(string));
            DetailTable.Columns.Add("ItemName", typeof(string));
            DetailTable.Columns.Add("TechnicianUserName");
            DetailTable.Columns.Add("AfterHourMinutes", typeof(int));
            DetailTable.Columns.Add("PayableMinutes", typeof(string));
            DetailTable.Columns.Add("Resolution", typeof(string));
            DetailTable.Columns.Add("OnSiteContact", typeof(string));
            DetailTable.Columns.Add("PhoneNo", typeof(string));
            DetailTable.Columns.Add("ServiceType", typeof(string));
            DetailTable.Columns.Add("DispatcherUserName", typeof(string));
        }

        #endregion 'Private Methods'
    }
}
