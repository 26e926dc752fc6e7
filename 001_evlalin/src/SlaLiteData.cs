/*
 * Builds SLA results for the work orders of one SLA created within a date range. GenerateData
 * needs Sla, FromDate and ToDate set first, and optionally StoreIDs. It loads coverage data, zones
 * and zone details, then the work orders with their lines and remarks. It passes each work order
 * to CalculateSlaWorkOrder, which skips orders that do not qualify. For the others it computes
 * open time, covered work time, downtime and whether the target was met. SlaWOList is replaced on
 * every run and stays null until the first run completes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    public class SlaLiteData
    {
        private Access m_access = null;

        private ObservableCollection<SlaWorkOrder> m_slaWOList = null;
        private Dictionary<int, eSlaZone> m_zoneMap;
        private DbList<eSlaZoneDetail> m_zoneDetails;

        private QuickSearch m_quickSearch;

        public eSla Sla { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public int[] StoreIDs { get; set; }

        public ObservableCollection<SlaWorkOrder> SlaWOList { get { return m_slaWOList; } }

        public SlaLiteData( Access access )
        {
            m_access = access;
        }

        public async Task GenerateData()
        {
            if( Sla == null )
            {
                throw new AppException( "Please set  SLA" );
            }

            // Coverage must be initialised before GetWorkTime looks up coverage details.
            m_quickSearch = new QuickSearch( m_access );
            await m_quickSearch.InitCoverage();

            // {0} is FromDate and {1} is ToDate plus one day, so with midnight dates the whole
            // ToDate day is included. For example, From 1 March and To 31 March become times below
            // 1 April 00:00. {2} is the SLA ID.
            string woFilter = "CreatedTimeLocal >= {0} and CreatedTimeLocal < {1} and SlaID = {2} and Status <> 'Canceled' and (WorkOrderType is null or WorkOrderType <> 'Installation')";
            if( StoreIDs != null && StoreIDs.Length > 0 )
            {
                string storeFilter = LANSARAUtil.FormatIDFilter( "StoreID", StoreIDs.ToList(), false );
                woFilter = woFilter.AddFilter( storeFilter );
            }

            // The line and remark filters embed the work order filter as a subquery, so the same
            // three arguments fill their placeholders.
            string lineFilter = "WorkOrderID in (select WorkOrderID from vSlaWorkOrder where " + woFilter + ")";
            string remarkFilter = "CloseLineNumber <> 0 and WorkOrderID in (select WorkOrderID from vSlaWorkOrder where " + woFilter + ")";

            // Zones must be loaded before CalculateSlaWorkOrder, which reads m_zoneMap and
            // m_zoneDetails.
            await InitZoneMap();

            DbList<vSlaWorkOrder> woList = await m_access.Read<vSlaWorkOrder>( "*", woFilter, "WorkOrderID", FromDate, ToDate.AddDays( 1 ), Sla.SlaID );
            DbList<vSlaWorkOrderLine> woLines = await m_access.Read<vSlaWorkOrderLine>( "*", lineFilter, "WorkOrderID, LineNumber", FromDate, ToDate.AddDays( 1 ), Sla.SlaID );
            DbList<eWorkOrderRemark> woRemarks = await m_access.Read<eWorkOrderRemark>( "*", remarkFilter, "WorkOrderRemarkID", FromDate, ToDate.AddDays( 1 ), Sla.SlaID );

            m_slaWOList = new ObservableCollection<SlaWorkOrder>();

            foreach( vSlaWorkOrder wo in woList )
            {
                // Where keeps the query order, so lines stay sorted by LineNumber and remarks by
                // WorkOrderRemarkID.
                List<vSlaWorkOrderLine> lines = woLines.Where( l => l.WorkOrderID == wo.WorkOrderID ).ToList();
                List<eWorkOrderRemark> remarks = woRemarks.Where( r => r.WorkOrderID == wo.WorkOrderID ).ToList();

                SlaWorkOrder slaWO = CalculateSlaWorkOrder( wo, lines, remarks );
                // A null result means the work order was excluded.
                if( slaWO != null )
                {
                    m_slaWOList.Add( slaWO );
                }
            }
        }

        private async Task InitZoneMap()
        {
            DbList<eSlaZone> zones = await m_access.Read<eSlaZone>( "*", "SlaID = {0}", "", new object[] { Sla.SlaID } );
            m_zoneMap = zones.ToDictionary( z => z.SlaZoneID );

            m_zoneDetails = await m_access.Read<eSlaZoneDetail>( "*", "SlaID = {0}", "SlaZoneID, Severity", Sla.SlaID );
        }

        private eSlaZone GetZone( int zoneID )
        {
            if( m_zoneMap.ContainsKey( zoneID ) )
            {
                return m_zoneMap[ zoneID ];
            }

            return null;
        }

        private SlaWorkOrder CalculateSlaWorkOrder( vSlaWorkOrder wo, List<vSlaWorkOrderLine> lines, List<eWorkOrderRemark> remarks )
        {
            // Only severities 1 to 3 are scored.
            if( wo.Severity > 3 || wo.Severity < 1 )
            {
                return null;
            }

            if( wo.WorkOrderType == WorkOrderType.Installation.ToString() )
            {
                return null;
            }

            // The Contains match is case-sensitive, so only the uppercase text matches.
            if( !string.IsNullOrEmpty( wo.ProblemDescription ) && wo.ProblemDescription.Contains( "INSTAL" ) )
            {
                return null;
            }

            if( lines.Count == 0 )
            {
                return null;
            }

            // A line counts as dispatched when its complete time differs from its dispatch time.
            // At least one such line is required.
            int dispatchedLineCount = lines.Where( l => l.CompleteTimeLocal != l.DispatchTimeLocal ).Count();
            if( dispatchedLineCount == 0 )
            {
                return null;
            }

            SlaWorkOrder slaWO = new SlaWorkOrder();
            Copy.CopyMembers( wo, slaWO );
            // Orders still open are measured up to the current time in the work order's own time
            // zone.
            if( slaWO.LineCompleteTimeLocal == null )
            {
                slaWO.LineCompleteTimeLocal = DateTime.UtcNow.UtcToLocal( slaWO.TimeZone );
            }

            if( slaWO.CreatedTimeLocal != null )
            {
                if( slaWO.LineCompleteTimeLocal != null )
                {
                    // Both times are trimmed to whole minutes first. For example, 09:15:40 to
                    // 11:02:10 gives 09:15 to 11:02, which is 107 minutes.
                    slaWO.CallOpenTime = (int)( slaWO.LineCompleteTimeLocal.Value.TrimToMinute() - slaWO.CreatedTimeLocal.Value.TrimToMinute() ).TotalMinutes;
                }
            }

            // Lines are in LineNumber order, so the item name comes from the highest-numbered
            // line.
            slaWO.ItemName = lines.Last().ItemName;

            if( remarks.Count > 0 )
            {
                slaWO.Remark = remarks.Last().Content;
            }

            // Work orders whose zone does not belong to this SLA are excluded.
            eSlaZone zone = GetZone( slaWO.SlaZoneID );
            if( zone == null )
            {
                return null;
            }

            slaWO.ZoneName = zone.SlaZoneName;

            vSlaWorkOrderLine firstSwLine = lines.Where( l => l.SoftwareID != 0 ).FirstOrDefault();
            if( firstSwLine != null )
            {
                slaWO.SoftwareID = firstSwLine.SoftwareID;
                slaWO.SoftwareName = firstSwLine.SoftwareName;
            }

            // ProblemType is set to HW here, so the ternary below picks HardwareSolutionTime.
            slaWO.ProblemType = "HW";

            eSlaZoneDetail zoneDetail = GetZoneDetail( slaWO );
            if( zoneDetail == null )
            {
                return null;
            }

            // TargetTime is in minutes. It is added with AddMinutes and compared with minute
            // counts below.
            slaWO.TargetTime = ( slaWO.ProblemType == "HW" ) ? zoneDetail.HardwareSolutionTime : zoneDetail.SoftwareSolutionTime;

            // Calculate work time
            Period period = new Period { Start = slaWO.CreatedTimeLocal, End = slaWO.LineCompleteTimeLocal };
            // WorkTime counts only minutes inside the zone detail's coverage, while Downtime uses
            // the work order's business hours over the same period.
            slaWO.WorkTime = GetWorkTime( period, zoneDetail.CoverageID );

            // Calculate downtime
            slaWO.Downtime = GetWorkTime( period, wo.BusinessHourID );

            if( zoneDetail.UntillDayEnd )
            {
                // The deadline is the end of the day on which created time plus target falls, with
                // weekends moved to Monday. For example, Friday 16:00 plus 600 minutes is Saturday
                // 02:00, which becomes Saturday 23:59 and then Monday 23:59.
                DateTime slaEndDate = slaWO.CreatedTimeLocal.Value.AddMinutes( slaWO.TargetTime ).Date;
                DateTime slaEndTime = slaEndDate.Add( new TimeSpan( 23, 59, 59 ) ).TrimToMinute();
                if( slaEndTime.DayOfWeek == DayOfWeek.Saturday )
                {
                    slaEndTime = slaEndTime.AddDays( 2 );
                } 
                else if( slaEndTime.DayOfWeek == DayOfWeek.Sunday )
                {
                    slaEndTime = slaEndTime.AddDays( 1 );
                }

                slaWO.MeetSla = ( slaWO.LineCompleteTimeLocal.Value <= slaEndTime );
                if( !slaWO.MeetSla )
                {
                    slaWO.MissedTime = (int)( slaWO.LineCompleteTimeLocal.Value - slaEndTime ).TotalMinutes;
                }
            }
            else
            {
                // Without the day-end rule, only covered minutes count against the target.
                if( slaWO.WorkTime > slaWO.TargetTime )
                {
                    slaWO.MissedTime = slaWO.WorkTime - slaWO.TargetTime;
                    slaWO.MeetSla = false;
                }
                else
                {
                    slaWO.MeetSla = true;
                }
            }

            return slaWO;
        }

        /// <summary>
        /// Severity is clamped to 3. The method first looks for an exact zone and severity match.
        /// Failing that, it takes the zone's last detail in SlaZoneID, Severity order, which is its
        /// highest severity. It returns null if the zone has no details.
        /// </summary>
        private eSlaZoneDetail GetZoneDetail( SlaWorkOrder slaWo )
        {
            int sev = slaWo.Severity;
            if( sev < 1 || sev > 3 )
            {
                sev = 3;
            }

            eSlaZoneDetail zoneDetail = m_zoneDetails.Where( d => d.SlaZoneID == slaWo.SlaZoneID && d.Severity == sev ).FirstOrDefault();
            if( zoneDetail != null )
            {
                return zoneDetail;
            }

            zoneDetail = m_zoneDetails.Where( d => d.SlaZoneID == slaWo.SlaZoneID ).LastOrDefault();
            return zoneDetail;
        }

        /// <summary>
        /// Counts minutes one by one from start up to but not including end. A day with no coverage
        /// detail counts no minute.
        /// </summary>
        private int GetWorkTime( Period period, int coverageID )
        {
            int worktime = 0;
            DateTime d = period.Start.Value.TrimToMinute();
            DateTime end = period.End.Value.TrimToMinute();
            while( d < end )
            {
                string coverageDay = CoverageTools.DayOfWeekToCoverageDay( d.DayOfWeek ).ToString();
                eCoverageDetail detail = m_quickSearch.GetCoverageDetail( coverageID, coverageDay );

                // With no detail, the defaults 0 and -1 make the range test below fail for every
                // minute.
                int sm = 0, em = -1;
                if( detail != null )
                {
                    sm = (int)detail.StartTime.Value.TimeOfDay.TotalMinutes;
                    em = (int)detail.EndTime.Value.TimeOfDay.TotalMinutes;
                }

                int dm = (int)d.TimeOfDay.TotalMinutes;
                // Both ends are inclusive. With coverage from 08:00 to 17:00 (480 to 1020), a
                // period covering a whole day counts 541 minutes.
                if( dm >= sm && dm <= em )
                {
                    worktime++;
                }

                d = d.AddMinutes( 1 );
            }

            return worktime;
        }

        /// <summary>
        /// Start and End must both have values when passed to GetWorkTime, which reads .Value on
        /// each.
        /// </summary>
        public class Period
        {
            public DateTime? Start { get; set; }
            public DateTime? End  { get; set; }
        }
    }
}
