/*
 * Computes SLA compliance for work orders in a date range. It reads one SLA's work orders and
 * their lines, turns each qualifying order into an SlaWorkOrder with its covered working minutes,
 * target time and met/missed result, then builds zone, software, severity and missed-order tables
 * from them. Callers set Sla, the dates and the optional SoftwareID and StoreIDs, then await
 * GenerateData. GenerateData loads coverage and technician lookups, reads the zones, builds the
 * base list and fills the tables. ApplytMeetFilter can be called again later to switch between all
 * and missed orders without reading the database again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
namespace evlalin
{
    public class SlaData
    {
        private Access m_access;
        /// <summary>
        /// Every work order that passed CalculateSlaWorkOrder; later filtering only selects from
        /// it, so it is built once per GenerateData.
        /// </summary>
        private List<SlaWorkOrder> m_baseList;
        /// <summary>
        /// The currently shown subset of m_baseList; ApplytMeetFilter replaces it with a new
        /// collection each call, so anything bound to SlaWOList has to read the property again.
        /// </summary>
        private ObservableCollection<SlaWorkOrder> m_slaWOList;
        /// <summary>
        /// Zones of the current SLA keyed by SlaZoneID, filled by InitZoneMap; GetZone and
        /// CalcZoneSummary rely on it.
        /// </summary>
        private Dictionary<int, eSlaZone> m_zoneMap;
        /// <summary>
        /// Zone details sorted by SlaZoneID then Severity; GetZoneDetail's LastOrDefault fallbacks
        /// depend on that order.
        /// </summary>
        private DbList<eSlaZoneDetail> m_zoneDetails;
        /// <summary>
        /// Holds the coverage and technician lookups that GetWorkTime and GetProblemType query for
        /// every minute and line.
        /// </summary>
        private QuickSearch m_quickSearch;

        /// <summary>
        /// Each Calc method assigns a new table to these fields, so the properties below must be
        /// read again after every recalculation.
        /// </summary>
        private DataTable m_zoneSummary = new DataTable();
        private DataTable m_softwareSummary = new DataTable();
        private DataTable m_severitySummary = new DataTable();
        private DataTable m_missTable = new DataTable();

        public eSla Sla { get; set; }
        public int SoftwareID { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int[] StoreIDs { get; set; }
        public ObservableCollection<SlaWorkOrder> SlaWOList { get { return m_slaWOList; } }
        public DataTable ZoneSummary { get { return m_zoneSummary; } }
        public DataTable SoftwareSummary { get { return m_softwareSummary; } }
        public DataTable SeveritySummary { get { return m_severitySummary; } }
        public DataTable MissTable { get { return m_missTable; } }
        /// <summary>
        /// Span of time being charged against the SLA; Start and End stay nullable while lines are
        /// merged and are filled in before GetWorkTime reads their Value.
        /// </summary>
        public class Period
        {
            public DateTime? Start { get; set; }
            public DateTime? End { get; set; }
        }

        public SlaData(Access access)
        {
            m_access = access;
        }
        
        /// <summary>
        /// Order matters: coverage and the technician map must be loaded before CreateBaseList,
        /// because computing each work order calls GetWorkTime and GetProblemType, which query
        /// them.
        /// </summary>
        public async Task GenerateData()
        {
            if (Sla == null) throw new AppException("Please set  SLA");

            m_quickSearch = new QuickSearch(m_access);
            await m_quickSearch.InitCoverage();
            await m_quickSearch.InitTechMap();
            await CreateBaseList();
            ApplytMeetFilter();
        }

        private async Task CreateBaseList()
        {
            // Placeholders {0}, {1}, {2} are filled with FromDate, the day after ToDate and the
            // SLA ID; the day after with a strict less-than takes in every order created during
            // ToDate when ToDate has no time part.
            string woFilter = "CreatedTimeLocal >= {0} and CreatedTimeLocal < {1} and SlaID = {2} and Status <> 'Canceled' and (WorkOrderType is null or WorkOrderType <> 'Installation')";
            if (StoreIDs != null && StoreIDs.Length > 0)
            {
                string storeFilter = CRCUtil.FormatIDFilter("StoreID", StoreIDs.ToList());
                woFilter = woFilter.AddFilter(storeFilter);
            }
            // The line query reuses the same filter as a subquery, so it takes the same three
            // parameters and returns lines only for the orders just selected.
            string lineFilter = "WorkOrderID in (select WorkOrderID from vSlaWorkOrder where " + woFilter + ")";
            // Zones must be loaded before any order is computed, since CalculateSlaWorkOrder
            // resolves zones and zone details.
            await InitZoneMap();
            DbList<vSlaWorkOrder> woList = await m_access.Read<vSlaWorkOrder>("*", woFilter, "WorkOrderID", FromDate, ToDate.AddDays(1), Sla.SlaID);
            // Lines are sorted by LineNumber within each order; the period and barrier logic in
            // CalculateSlaWorkOrder depends on that order.
            DbList<vSlaWorkOrderLine> allLines = await m_access.Read<vSlaWorkOrderLine>("*", lineFilter, "WorkOrderID, LineNumber", FromDate, ToDate.AddDays(1), Sla.SlaID);
            m_baseList = new List<SlaWorkOrder>();
            foreach (vSlaWorkOrder wo in woList)
            {
                // Lines are matched to their order by WorkOrderID; an order with no lines gets an
                // empty list and CalculateSlaWorkOrder drops it.
                List<vSlaWorkOrderLine> lines = allLines.Where(l => l.WorkOrderID == wo.WorkOrderID).ToList();
                SlaWorkOrder slaWo = CalculateSlaWorkOrder(wo, lines);
                if (slaWo != null)
                {
                    m_baseList.Add(slaWo);
                }
            }
        }

        /// <summary>
        /// The missed-only view selects on MissedTime rather than MeetSla. An order forced to meet
        /// by SlaFlag keeps its MissedTime, so it still shows here but is left out of the miss
        /// table.
        /// </summary>
        public void ApplytMeetFilter(bool showMissedOnly = false)
        {
            if (showMissedOnly)
            {
                m_slaWOList = new ObservableCollection<SlaWorkOrder>(m_baseList.Where(wo => wo.MissedTime > 0));
            }
            else
            {
                m_slaWOList = new ObservableCollection<SlaWorkOrder>(m_baseList);
            }
            CalcPercentage();
        }

        /// <summary>
        /// Rebuilds all four tables from the current SlaWOList, so the summaries always match the
        /// selected view.
        /// </summary>
        public void CalcPercentage()
        {
            CalcZoneSummary();
            CalcSoftwareSummary();
            CalcSeveritySummary();
            CalcMissTable();
        }

        private async Task InitZoneMap()
        {
            var zones = await m_access.Read<eSlaZone>(filter: "SlaID = {0}", parameters: Sla.SlaID);
            m_zoneMap = zones.ToDictionary(z => z.SlaZoneID);
            m_zoneDetails = await m_access.Read<eSlaZoneDetail>(filter: "SlaID = {0}", sort: "SlaZoneID, Severity", parameters: Sla.SlaID);
        }

        /// <summary>
        /// An unknown zone ID falls back to the last key the dictionary enumerates. Null only comes
        /// back when the SLA has no zones, and the caller then drops the order.
        /// </summary>
        private eSlaZone GetZone(int zoneID)
        {
            if (m_zoneMap.ContainsKey(zoneID))
            {
                return m_zoneMap[zoneID];
            }
            else if (m_zoneMap.Count > 0)
            {
                int lastKey = m_zoneMap.Keys.Last();
                return m_zoneMap[lastKey];
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns null for orders that must not be counted: severity outside 1 to 3, installation
        /// work, no lines, no zone, another software than the chosen one, or no matching zone
        /// detail. Otherwise it fills the times, target and result.
        /// </summary>
        private SlaWorkOrder CalculateSlaWorkOrder(vSlaWorkOrder wo, List<vSlaWorkOrderLine> lines)
        {
            if (wo.Severity > 3 || wo.Severity < 1)
            {
                return null;
            }

            if (wo.WorkOrderType == WorkOrderType.Installation.ToString())
            {
                return null;
            }

            // The text check is case-sensitive, so only an upper-case "INSTAL" in the description
            // excludes an order.
            if (!string.IsNullOrEmpty(wo.ProblemDescription) && wo.ProblemDescription.Contains("INSTAL"))
            {
                return null;
            }

            if (lines.Count == 0)
            {
                return null;
            }

            SlaWorkOrder slaWo = new SlaWorkOrder();
            Copy.CopyMembers(wo, slaWo);

            var zone = GetZone(slaWo.SlaZoneID);
            if (zone == null)
            {
                //Zone is not Found, treat this record as non sla
                return null;
            }
            slaWo.ZoneName = zone.SlaZoneName;
            // Rewritten because GetZone may have substituted a fallback zone; later lookups by
            // SlaZoneID then use the zone actually applied.
            slaWo.SlaZoneID = zone.SlaZoneID;

            // The first line carrying a non-zero SoftwareID decides the order's software; orders
            // with none keep the value copied from the work order.
            var lineWithSoftware = lines.Where(l => l.SoftwareID != 0).FirstOrDefault();
            if (lineWithSoftware != null)
            {
                slaWo.SoftwareID = lineWithSoftware.SoftwareID;
                slaWo.SoftwareName = lineWithSoftware.SoftwareName;
            }

            if (SoftwareID != 0 && slaWo.SoftwareID != SoftwareID)
            {
                //user select specific software, but the WO is not for this software
                return null;
            }

            slaWo.ProblemType = GetProblemType(lines);

            eSlaZoneDetail slaSetting = GetZoneDetail(slaWo);

            if (slaSetting == null)
            {
                return null;
            }

            // Any line that makes GetProblemType return "HW" switches the target to the hardware
            // solution time.
            slaWo.TargetTime = slaWo.ProblemType == "HW" ? slaSetting.HardwareSolutionTime : slaSetting.SoftwareSolutionTime;

            List<Period> periods = new List<Period>();
            Period currentPeriod = null;
            for (int i = 0; i < lines.Count; i++)
            {
                //Caclulate LineDispatchTime
                var line = lines[i];
                if (line.DispatchTimeLocal != null)
                {
                    if (slaWo.LineDispatchTimeLocal == null || slaWo.LineDispatchTimeLocal > line.DispatchTimeLocal)
                    {
                        slaWo.LineDispatchTimeLocal = line.DispatchTimeLocal;
                    }
                }

                //Caclulate LineArrivalTime
                if (line.ArrivalTimeLocal != null)
                {
                    if (slaWo.LineArrivalTimeLocal == null || slaWo.LineArrivalTimeLocal > line.ArrivalTimeLocal)
                    {
                        slaWo.LineArrivalTimeLocal = line.ArrivalTimeLocal;
                    }
                }
                
                //Caclulate LineCompleteTime
                if (line.CompleteTimeLocal != null)
                {
                    // Completion keeps the latest time, while dispatch and arrival keep the
                    // earliest.
                    if (slaWo.LineCompleteTimeLocal == null || slaWo.LineCompleteTimeLocal < line.CompleteTimeLocal)
                    {
                        slaWo.LineCompleteTimeLocal = line.CompleteTimeLocal;
                    }
                }

                if (i == 0)
                {
                    // The clock for the first period starts when the order was created, not when
                    // the first line was dispatched. This changes the line object itself.
                    line.DispatchTimeLocal = slaWo.CreatedTimeLocal;
                }

                if (currentPeriod == null)
                {
                    currentPeriod = new Period();
                    currentPeriod.Start = line.DispatchTimeLocal;
                    currentPeriod.End = line.CompleteTimeLocal;
                    periods.Add(currentPeriod);
                }
                else
                {
                    if (line.DispatchTimeLocal != null)
                    {
                        if (currentPeriod.Start == null || line.DispatchTimeLocal < currentPeriod.Start)
                        {
                            currentPeriod.Start = line.DispatchTimeLocal.Value;
                        }
                    }

                    if (line.CompleteTimeLocal != null)
                    {
                        if (currentPeriod.End == null || line.CompleteTimeLocal > currentPeriod.End)
                        {
                            currentPeriod.End = line.CompleteTimeLocal;
                        }
                    }
                }

                // A barrier ends the current period after this line, so the gap before the next
                // line's dispatch is not counted as work time.
                if (HasBarrier(line))
                {
                    currentPeriod = null;
                }
            }

            // Open ends are filled in here: a missing start uses the creation time, and a missing
            // end uses the current time in the order's time zone, so unfinished work keeps
            // accruing minutes.
            foreach (Period period in periods)
            {
                if (period.Start == null)
                {
                    period.Start = slaWo.CreatedTimeLocal;
                }
                if (period.End == null)
                {
                    period.End = DateTime.UtcNow.UtcToLocal(slaWo.TimeZone);
                }
                slaWo.WorkTime += GetWorkTime(period, slaSetting.CoverageID); 
            }

            // Worked case: 300 counted minutes against a 240 target gives MissedTime 60 and
            // MeetSla false. Equal values meet the SLA and leave MissedTime unset.
            if (slaWo.WorkTime > slaWo.TargetTime)
            {
                slaWo.MissedTime = slaWo.WorkTime - slaWo.TargetTime;
                slaWo.MeetSla = false;
            }
            else
            {
                slaWo.MeetSla = true;
            }

            // A SlaFlag of "1" marks the order as met whatever its times, but MissedTime already
            // calculated stays as it is.
            if (slaWo.SlaFlag == "1")
            {
                slaWo.MeetSla = true;
            }

            return slaWo;
        }

        /// <summary>
        /// Returns "SW" only when every line has a technician whose type is Software. A single line
        /// with an unknown technician or any other type makes the order "HW".
        /// </summary>
        private string GetProblemType(List<vSlaWorkOrderLine> lines)
        {
            //calc problem type
            foreach (vSlaWorkOrderLine line in lines)
            {
                eTechnician tech = m_quickSearch.GetTechnician(line.TechnicianID);
                if (tech == null || tech.TechnicianType != TechnicianType.Software.ToString())
                {
                    return "HW";
                }
            }
            return "SW";
        }

        private bool HasBarrier(vSlaWorkOrderLine line)
        {
            // Empty, "NONE" and "FCL00" mean no barrier; any other code splits the periods.
            return !string.IsNullOrEmpty(line.BarrierCode) && line.BarrierCode != "NONE" && line.BarrierCode != "FCL00";
        }

        /// <summary>
        /// Looks for an exact zone and severity match first. If none exists, it falls back to the
        /// last detail of zone 6 for zone 0, and after that to the last detail of the order's own
        /// zone. The result is null when the zone has no details.
        /// </summary>
        private eSlaZoneDetail GetZoneDetail(SlaWorkOrder slaWo)
        {
            //calc target time based on severity
            int sev = slaWo.Severity;
            if (sev < 1 || sev > 3)
            {
                sev = 3;
            }
            eSlaZoneDetail slaSetting = m_zoneDetails.Where(d => d.SlaZoneID == slaWo.SlaZoneID && d.Severity == sev).FirstOrDefault();
            if (slaSetting != null)
            {
                return slaSetting;
            }

            if (slaWo.SlaZoneID == 0)
            {
                //Distance Unknown, use the last detail of the unknown distance zone
                slaSetting = m_zoneDetails.Where(d => d.SlaZoneID == 6).LastOrDefault();
            }

            if (slaSetting == null)
            {
                //Distance can not be found or Distance Unknown is not set, use the last detail of the same zone
                slaSetting = m_zoneDetails.Where(d => d.SlaZoneID == slaWo.SlaZoneID).LastOrDefault();
            }

            return slaSetting;
        }

        /// <summary>
        /// Counts whole minutes from start up to, but not including, end, keeping only minutes
        /// inside that weekday's coverage window. With coverage 09:00 to 17:00 and a period of
        /// 08:58 to 09:03, minutes 08:58 and 08:59 are skipped and 09:00 to 09:02 count, which
        /// gives 3.
        /// </summary>
        private int GetWorkTime(Period period, int coverageID)
        {
            int workTimeSum = 0;
            // Trimming both ends to the minute keeps the loop on whole minutes, so a period
            // shorter than a minute counts nothing.
            DateTime start = period.Start.Value.TrimToMinute();
            DateTime end = period.End.Value.TrimToMinute();

            for (DateTime current = start; current < end; current = current.AddMinutes(1))
            {
                string day = CoverageTools.DayOfWeekToCoverageDay(current.DayOfWeek).ToString();
                // Coverage is looked up per minute, so a period crossing midnight picks up the
                // next day's window from its first minute on.
                eCoverageDetail detail = m_quickSearch.GetCoverageDetail(coverageID, day);
                int startTime = 0, endTime = -1;
                
                // With no coverage detail for the day, no minute of it counts.
                if (detail != null)
                {
                    startTime = (int)detail.StartTime.Value.TimeOfDay.TotalMinutes;
                    endTime = (int)detail.EndTime.Value.TimeOfDay.TotalMinutes;
                }
                int currentTime = (int)current.TimeOfDay.TotalMinutes;

                // The end minute of the window is inclusive, so 09:00 to 17:00 counts 481 minutes
                // on a full day.
                if (currentTime >= startTime && currentTime <= endTime)
                {
                    workTimeSum++;
                }
            }

            return workTimeSum;
        }

        private void CalcZoneSummary()
        {
            m_zoneSummary = new DataTable("ZoneSummary");
            m_zoneSummary.Columns.Add("SlaZoneID", typeof(int));
            m_zoneSummary.Columns.Add("SlaZoneName");
            m_zoneSummary.Columns.Add("Severity1", typeof(int));
            m_zoneSummary.Columns.Add("Severity2", typeof(int));
            m_zoneSummary.Columns.Add("Severity3", typeof(int));
            m_zoneSummary.Columns.Add("Other", typeof(int));
            m_zoneSummary.Columns.Add("Total", typeof(int));
            m_zoneSummary.PrimaryKey = new DataColumn[] { m_zoneSummary.Columns["SlaZoneID"] };

            // Every zone of the SLA gets a row seeded with zeros, so zones without orders still
            // appear with zero counts.
            foreach (int zoneID in m_zoneMap.Keys)
            {
                string name = m_zoneMap[zoneID].SlaZoneName;
                m_zoneSummary.NewRow();
                m_zoneSummary.Rows.Add(zoneID, name, 0, 0, 0, 0, 0);
            }

            foreach (SlaWorkOrder wo in m_slaWOList)
            {
                // An order whose zone has no row is counted in the last row added.
                DataRow row = m_zoneSummary.Rows.Find(wo.SlaZoneID);
                if (row == null)
                {
                    row = m_zoneSummary.Rows[m_zoneSummary.Rows.Count - 1];
                }
                int sev = wo.Severity;
                // Severities outside 1 to 3 would be counted under Other.
                string sevCol = sev < 1 || sev > 3 ? "Other" : "Severity" + sev.ToString();
                row.AddValue(sevCol, 1);
                row.AddValue("Total", 1);
            }
        }

        private void CalcSoftwareSummary()
        {
            m_softwareSummary = new DataTable("SoftwareSummary");
            m_softwareSummary.Columns.Add("SoftwareID", typeof(int));
            m_softwareSummary.Columns.Add("SoftwareName");
            m_softwareSummary.Columns.Add("Severity1", typeof(int));
            m_softwareSummary.Columns.Add("Severity2", typeof(int));
            m_softwareSummary.Columns.Add("Severity3", typeof(int));
            m_softwareSummary.Columns.Add("Other", typeof(int));
            m_softwareSummary.Columns.Add("Total", typeof(int));
            m_softwareSummary.PrimaryKey = new DataColumn[] { m_softwareSummary.Columns["SoftwareID"] };

            // One row per distinct SoftwareID in ascending order, named after the first order in
            // that group. Orders without software share the row for ID 0.
            foreach (var group in m_slaWOList.GroupBy(wo => wo.SoftwareID).OrderBy(g => g.Key))
            {
                int softwareID = group.Key;
                string name = "";
                SlaWorkOrder wo = group.FirstOrDefault();
                if (wo != null)
                {
                    name = wo.SoftwareName;
                }
                m_softwareSummary.NewRow();
                m_softwareSummary.Rows.Add(softwareID, name, 0, 0, 0, 0, 0);
            }

            foreach (SlaWorkOrder wo in m_slaWOList)
            {
                // Rows were created from the same list, so each order finds its row here.
                DataRow row = m_softwareSummary.Rows.Find(wo.SoftwareID);
                if (row == null)
                {
                    return;
                }
                int sev = wo.Severity;
                string sevCol = sev < 1 || sev > 3 ? "Other" : "Severity" + sev.ToString();
                row.AddValue(sevCol, 1);
                row.AddValue("Total", 1);
            }
        }

        private void CalcSeveritySummary()
        {
            m_severitySummary = new DataTable("SeveritySummary");
            m_severitySummary.Columns.Add("Severity", typeof(int));
            m_severitySummary.Columns.Add("SeverityDesc");
            m_severitySummary.Columns.Add("NumOfMeet", typeof(int));
            m_severitySummary.Columns.Add("NumOfMiss", typeof(int));
            m_severitySummary.Columns.Add("Total", typeof(int));
            m_severitySummary.Columns.Add("MeetRate", typeof(int));
            m_severitySummary.PrimaryKey = new DataColumn[] { m_severitySummary.Columns["Severity"] };
            // Fixed rows for severities 1 to 3 plus key 99 as the Overall row. Every counted order
            // is added to both its severity row and the Overall row.
            m_severitySummary.Rows.Add(1, "Severity 1", 0, 0, 0, 0);
            m_severitySummary.Rows.Add(2, "Severity 2", 0, 0, 0, 0);
            m_severitySummary.Rows.Add(3, "Severity 3", 0, 0, 0, 0);
            m_severitySummary.Rows.Add(99, "Overall", 0, 0, 0, 0);
            DataRow overallRow = m_severitySummary.Rows.Find(99);

            foreach (SlaWorkOrder wo in m_slaWOList)
            {
                if (wo.Severity >= 1 && wo.Severity <= 3)
                {
                    DataRow sevRow = m_severitySummary.Rows.Find(wo.Severity);
                    if (wo.MeetSla)
                    {
                        sevRow.AddValue("NumOfMeet", 1);
                        overallRow.AddValue("NumOfMeet", 1);
                    }
                    else
                    {
                        sevRow.AddValue("NumOfMiss", 1);
                        overallRow.AddValue("NumOfMiss", 1);
                    }
                    sevRow.AddValue("Total", 1);
                    overallRow.AddValue("Total", 1);
                }
            }

            // MeetRate is a truncated percentage: 7 met of 9 gives 77.7, stored as 77. A row with
            // no orders reports 100.
            foreach (DataRow row in m_severitySummary.Rows)
            {
                int numOfMeet = row.Value<int>("NumOfMeet");
                int total = row.Value<int>("Total");
                int meetRate = 100;
                if (total > 0)
                {
                    meetRate = (int)((double)numOfMeet / (double)total * 100);
                }
                row.SetValue("MeetRate", meetRate);
            }
        }

        private void CalcMissTable()
        {
            m_missTable = new DataTable();
            m_missTable.Columns.Add("Severity", typeof(int));
            m_missTable.Columns.Add("WorkOrderID", typeof(int));
            m_missTable.Columns.Add("WorkOrderDesc");
            m_missTable.Columns.Add("StoreName");
            m_missTable.Columns.Add("City");
            m_missTable.Columns.Add("Province");
            m_missTable.Columns.Add("TechnicianUserName");
            m_missTable.Columns.Add("EnterTime", typeof(DateTime));
            m_missTable.Columns.Add("CompleteTime", typeof(DateTime));
            m_missTable.Columns.Add("WorkTimeDesc");
            m_missTable.Columns.Add("MissedTimeDesc");

            // Lists orders that are not marked as met, so orders forced to meet by SlaFlag are
            // left out even when they have missed minutes.
            foreach (SlaWorkOrder wo in m_slaWOList.Where(w => !w.MeetSla && w.Severity >= 1 && w.Severity <= 3))
            {
                DataRow row = m_missTable.NewRow();
                row.SetValue("Severity", wo.Severity);
                row.SetValue("WorkOrderID", wo.WorkOrderID);
                row.SetValue("WorkOrderDesc", WorkOrder.FormatReferenceNumber(wo.WorkOrderID));
                row.SetValue("StoreName", wo.StoreName);
                row.SetValue("City", wo.City);
                row.SetValue("Province", wo.Province);
                row.SetValue("TechnicianUserName", wo.TechnicianUserName);
                row.SetValue("EnterTime", wo.CreatedTimeLocal);
                // Shows the latest line completion time, which stays empty while any line has
                // never completed.
                row.SetValue("CompleteTime", wo.LineCompleteTimeLocal);
                // WorkTime and MissedTime are both minute counts, formatted for display.
                row.SetValue("WorkTimeDesc", CRCUtil.FormatMinuteDescription(wo.WorkTime));
                row.SetValue("MissedTimeDesc", CRCUtil.FormatMinuteDescription(wo.MissedTime));
                m_missTable.Rows.Add(row);
            }
        }
    }
}
