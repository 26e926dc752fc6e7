/*
 * Tests report data builders against two closed orders and their SLA setup. The rows are seeded
 * once into the shared server. InitializeAsync runs before each test, but it skips seeding when
 * SLA 2 already exists, because the fixture's database outlives each test instance. Tests that
 * need more rows insert them under their own order and technician ids, so the seeded orders stay
 * the only ones for technician 1 and store 20. Each expected value is the covered, after-hours, or
 * response minutes worked out from the visit times.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    /// <summary>
    /// Two closed severity-2 orders of store 20 (customer 20, SLA 2 zone 1: hardware solution in 120 minutes of
    /// coverage 6, Mondays 09:00 to 17:00), both by hardware technician 1 on software 4, times in UTC (in minutes from Monday's start in Order):
    /// 2001 called Monday 09:00, one visit 09:30-10:00-10:30; 2002 called Monday 15:00, visits 15:10-15:40-17:30
    /// (30 minutes' return travel) and Tuesday 09:00-09:00-10:00.
    /// </summary>
    public class ReportTests : IClassFixture<ServerFixture>, IAsyncLifetime
    {
        /// <summary>
        /// This is a Monday, as the coverage days and work hours in the tests require.
        /// </summary>
        static readonly DateTime Monday = new DateTime(2026, 12, 7);

        readonly ServerFixture m_Server;
        /// <summary>
        /// Set by InitializeAsync before each test runs.
        /// </summary>
        HttpCsvAccess m_Access;

        public ReportTests(ServerFixture server)
        {
            m_Server = server;
        }

        public async Task InitializeAsync()
        {
            m_Access = await m_Server.LoginAsync();
            // SLA 2 exists after the first seeding, so later test instances reuse the rows instead
            // of inserting duplicates.
            if ((await m_Access.ReadWhere<eSla>("SlaID = 2")).Count > 0)
                return;
            await m_Access.Insert(new eTechnician { UserID = 1, TechnicianType = "Hardware" });
            await m_Access.Insert(new eSla { SlaID = 2, SlaName = "Silver" });
            await m_Access.Insert(new eSlaZone { SlaID = 2, SlaZoneID = 1, SlaZoneName = "Zone A" });
            await m_Access.Insert(new eSlaZoneDetail { SlaID = 2, SlaZoneID = 1, Severity = 2, CoverageID = 6, HardwareSolutionTime = 120 });
            await m_Access.Insert(new eCoverageDetail { CoverageID = 6, Day = "Monday", StartTime = new DateTime(1972, 1, 1, 9, 0, 0), EndTime = new DateTime(1972, 1, 1, 17, 0, 0) });
            await m_Access.Insert(new eCustomer { CustomerID = 20, BizName = "Beta", AccountNumber = "A-20", SlaID = 2 });
            await m_Access.Insert(new eStore { StoreID = 20, CustomerID = 20, StoreName = "Beta Main", SlaZoneID = 1 });
            // The tuple values are minutes from Monday's start: 570 is 09:30, 600 is 10:00, and
            // 630 is 10:30.
            await Order(2001, Monday.AddHours(9), (570, 600, 630, 0));
            // Here 910 is 15:10, 940 is 15:40, and 1050 is 17:30, while 1980 (1440 + 540) is
            // Tuesday 09:00 and 2040 is Tuesday 10:00.
            await Order(2002, Monday.AddHours(15), (910, 940, 1050, 30), (1980, 1980, 2040, 0));
        }

        /// <summary>
        /// Writes one closed order whose completion time and technician come from the last visit,
        /// plus one line per visit numbered from 1. Local times equal the UTC times.
        /// </summary>
        async Task Order(int id, DateTime created, params (int Dispatch, int Arrival, int Complete, double ReturnTravel)[] visits)
        {
            // Last() needs at least one visit.
            var last = Monday.AddMinutes(visits.Last().Complete);
            await m_Access.Insert(new eWorkOrder { WorkOrderID = id, StoreID = 20, StoreName = "Beta Main", Status = "Closed", Severity = 2, SlaID = 2, SlaZoneID = 1,
                CreatedTime = created, CreatedTimeLocal = created, LineCompleteTime = last, LineCompleteTimeLocal = last, LineCompleteTechnicianID = 1 });
            for (int i = 0; i < visits.Length; i++)
            {
                var (dispatch, arrival, complete) = (Monday.AddMinutes(visits[i].Dispatch), Monday.AddMinutes(visits[i].Arrival), Monday.AddMinutes(visits[i].Complete));
                await m_Access.Insert(new eWorkOrderLine { WorkOrderID = id, LineNumber = i + 1, Status = "Closed", TechnicianID = 1, SoftwareID = 4,
                    HardwareOrSoftware = "Hardware", CreatedTime = created, CreatedTimeLocal = created, DispatchTime = dispatch, DispatchTimeLocal = dispatch,
                    ArrivalTime = arrival, ArrivalTimeLocal = arrival, CompleteTime = complete, CompleteTimeLocal = complete, ReturnTravel = visits[i].ReturnTravel });
            }
        }

        public Task DisposeAsync() => Task.CompletedTask;

        [Fact]
        public async Task AfterHourDataCountsMinutesPastTheWorkdayInTheUsersZone()
        {
            // Technician 3 on a Monday, 16:00 to 18:00 Eastern time, then 30 minutes' return travel; hourly rounding.
            await m_Access.Insert(new eSetting { SettingName = "afterHour.roundingUnit", SettingValue = "60" });
            await m_Access.Insert(new eServiceType { ServiceTypeID = 7, ServiceTypeName = "HARDWARE CONTRACT" });
            await m_Access.Insert(new eWorkOrder { WorkOrderID = 2003, StoreName = "Gamma", Status = "Closed" });
            // The local times run from 16:00 to 18:00, past the 17:00 end of work hours. That
            // gives 60 minutes of work plus 30 of return travel, for 90 after-hour minutes.
            // Rounded up to 60-minute units this is 02:00:00 payable, while the total reports the
            // unrounded 01:30:00.
            await m_Access.Insert(new eWorkOrderLine { WorkOrderID = 2003, LineNumber = 1, Status = "Closed", TechnicianID = 3, ServiceTypeID = 7,
                DispatchTime = Monday.AddHours(21), ArrivalTime = Monday.AddHours(21.5), CompleteTime = Monday.AddHours(23),
                DispatchTimeLocal = Monday.AddHours(16), CompleteTimeLocal = Monday.AddHours(18), ReturnTravel = 30 });
            var report = new AfterHourRptData(m_Access) { TechnicianID = 3, FromDate = Monday, ToDate = Monday,
                WorkHours = new() { new WorkHour(DayOfWeek.Monday, Monday.AddHours(9), Monday.AddHours(17)) } };
            await report.GenerateData();

            var row = Assert.Single(report.DetailTable.Rows.Cast<global::System.Data.DataRow>());
            Assert.Equal((90, "02:00:00", "HW CONT"), ((int)row["AfterHourMinutes"], (string)row["PayableMinutes"], (string)row["ServiceType"]));
            Assert.Equal("Total Time: 01:30:00", report.TotalTime);
        }

        [Fact]
        public async Task AfterHourDataTakesEachDaysHoursForAJobPastMidnight()
        {
            // Technician 5 from Monday 16:00 to Tuesday 10:00 Eastern time, 09:00 to 17:00 both days: 17:01 to 08:59
            // counts, and the 30 minutes' return travel do not, as Tuesday 10:00 is within hours.
            await m_Access.Insert(new eWorkOrder { WorkOrderID = 2005, StoreName = "Delta", Status = "Closed" });
            await m_Access.Insert(new eWorkOrderLine { WorkOrderID = 2005, LineNumber = 1, Status = "Closed", TechnicianID = 5, ScopeApplicability = "HW",
                DispatchTime = Monday.AddHours(21), CompleteTime = Monday.AddHours(39),
                DispatchTimeLocal = Monday.AddHours(16), CompleteTimeLocal = Monday.AddHours(34), ReturnTravel = 30 });
            var report = new AfterHourRptData(m_Access) { TechnicianID = 5, FromDate = Monday, ToDate = Monday, WorkHours = new() {
                new WorkHour(DayOfWeek.Monday, Monday.AddHours(9), Monday.AddHours(17)), new WorkHour(DayOfWeek.Tuesday, Monday.AddHours(9), Monday.AddHours(17)) } };
            await report.GenerateData();

            // The minute marks from 17:01 through 08:59, counted inclusively, number 959.
            Assert.Equal(959, (int)Assert.Single(report.DetailTable.Rows.Cast<global::System.Data.DataRow>())["AfterHourMinutes"]);
        }

        [Fact]
        public async Task SlaReportCountsCoveredMinutesAgainstTheTarget()
        {
            // Order 2001 runs from 09:00 to 10:30, which is 90 covered minutes under the 120
            // target. Order 2002 is expected to come to 121 covered minutes, so it misses by 1.
            var report = new SlaLiteData(m_Access) { Sla = new eSla { SlaID = 2 }, FromDate = Monday, ToDate = Monday };
            await report.GenerateData();

            var rows = report.SlaWOList.OrderBy(r => r.WorkOrderID).ToList();
            Assert.Equal(new[] { 2001, 2002 }, rows.Select(r => r.WorkOrderID));
            Assert.Equal((90, true, 0), (rows[0].WorkTime, rows[0].MeetSla, rows[0].MissedTime));
            Assert.Equal((121, false, 1), (rows[1].WorkTime, rows[1].MeetSla, rows[1].MissedTime));
            Assert.Equal(("Zone A", 0), (rows[1].ZoneName, rows[1].Downtime));

            // The full report keeps both orders, but its miss table lists only the one that
            // missed, formatting 121 minutes as "2h 1m".
            var full = new SlaData(m_Access) { Sla = new eSla { SlaID = 2 }, FromDate = Monday, ToDate = Monday };
            await full.GenerateData();
            Assert.Equal(2, full.SlaWOList.Count);
            var missed = Assert.Single(full.MissTable.Rows.Cast<global::System.Data.DataRow>());
            Assert.Equal((2002, "2h 1m", "1m"), ((int)missed["WorkOrderID"], (string)missed["WorkTimeDesc"], (string)missed["MissedTimeDesc"]));
            // Filtering to missed orders leaves 2002 alone in the list.
            full.ApplytMeetFilter(showMissedOnly: true);
            Assert.Equal(2002, Assert.Single(full.SlaWOList).WorkOrderID);
        }

        [Fact]
        public async Task ResponseTimeIsTheFirstDispatchAfterTheCall()
        {
            var report = new ResponseTimeRptData(m_Access) { FromDate = Monday, ToDate = Monday, ProblemType = "ALL" };
            await report.GenerateData();

            // Response time runs from the call to the first dispatch. For 2001 that is 09:00 to
            // 09:30, or 30 minutes. For 2002 it is 15:00 to 15:10, or 10 minutes, and the later
            // Tuesday dispatch is ignored.
            var rows = report.WOTable.Rows.Cast<global::System.Data.DataRow>().ToDictionary(r => (int)r["WorkOrderID"]);
            Assert.Equal((30, "HW"), ((int)rows[2001]["ResponseTime"], (string)rows[2001]["ProblemType"]));
            Assert.Equal(10, (int)rows[2002]["ResponseTime"]);
        }

        [Fact]
        public async Task FirstTimeFixNeedsASingleVisit()
        {
            // Order 2001 has one visit, so it is "Good". Order 2002 has two and is left empty, so
            // 1 good out of 2 gives a rate of 50.
            var report = new FTFData(m_Access) { CustomerList = new() { 20 }, SoftwareID = 4, FromDate = Monday, ToDate = Monday };
            await report.GenerateData();

            var ftf = report.FTFTable.Rows.Cast<global::System.Data.DataRow>().ToDictionary(r => (int)r["WorkOrderID"], r => r["FTF"].ToString());
            Assert.Equal(("Good", ""), (ftf[2001], ftf[2002]));
            var sev2 = report.SumTable.Rows[1];
            Assert.Equal((1, 1, 2, 50), ((int)sev2["Good"], (int)sev2["Over"], (int)sev2["Total"], (int)sev2["GRate"]));
            Assert.Contains("Beta", (string)report.HeaderTable.Rows[0]["Description"]);
        }

        [Fact]
        public async Task AfterHoursReportListsTimeOutsideNormalHours()
        {
            // In UTC with 09:00 to 17:00 on both days, only the first line of 2002 crosses the
            // boundary. Its travel from 15:10 to 15:40 falls within hours. Work from 17:00 to
            // 17:30 is 30 minutes outside hours, as is the 30 minutes of return travel after
            // 17:30.
            var report = AfterHoursReport.Create(m_Access, 1, Monday, Monday.AddDays(2), TimeZoneInfo.Utc,
                (DayOfWeek.Monday, TimeSpan.FromHours(9), TimeSpan.FromHours(17)), (DayOfWeek.Tuesday, TimeSpan.FromHours(9), TimeSpan.FromHours(17)));
            await report.LoadAsync();

            var entry = Assert.Single(report.Entries);
            Assert.Equal((2002, 1), (entry.WorkOrderID, entry.LineNumber));
            Assert.Equal((TimeSpan.Zero, TimeSpan.FromMinutes(30), TimeSpan.FromMinutes(30)),
                (entry.AfterHoursTravel, entry.AfterHoursWork, entry.AfterHoursReturnTravel));
        }

        [Fact]
        public async Task ReportUrlNamesEveryReportAndTheOverrides()
        {
            // GetUrl throws until AcquireApiTokenAsync has fetched the report API token that the
            // URL carries.
            var reports = ReportManager.CreateWithAccessToken(m_Server.Server.BaseUrl, m_Access.Token);
            reports.AddReport("WorkOrder");
            reports.AddReport("Invoice");
            reports.ContentType = "application/pdf";
            reports.CultureInfo = new global::System.Globalization.CultureInfo("fr-CA");
            Assert.Throws<Exception>(() => reports.GetUrl());
            await reports.AcquireApiTokenAsync();

            var url = reports.GetUrl();
            Assert.StartsWith(m_Server.Server.BaseUrl + "/report/multiple?reportsCommaSeparated=/report/WorkOrder,/report/Invoice&reportApiToken=", url);
            Assert.EndsWith("&overrideLanguage=fr-CA&overrideContentType=application/pdf", url);
            // Fetching the built URL returns the overridden PDF content type.
            Assert.Equal("application/pdf", (await new HttpClient().GetAsync(url)).Content.Headers.ContentType.MediaType);
        }
    }
}
