/*
 * Checks SLA timing against a server fixture. InitializeAsync seeds one SLA with a severity 3 and
 * a severity 2 target row, Monday and Tuesday coverage, and a customer and store bound to them.
 * Each test builds an unsaved one-line hardware order through HardwareCall and hands it to
 * SlaTools or SlaUtil. Times are written as local hours after the Monday field and converted to
 * UTC, both on the line and in the expectations.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    /// <summary>
    /// SLA 1, zone 1, severity 3 (a new work order's): hardware response within 60 and solution within 480 minutes of
    /// coverage, Monday and Tuesday 09:00 to 17:00. Store 10 of customer 10 is in that zone.
    /// </summary>
    public class SlaTests : IClassFixture<ServerFixture>, IAsyncLifetime
    {
        /// <summary>
        /// Midnight with unspecified kind; tests add hours to it, and Utc() reads the result as
        /// local time.
        /// </summary>
        static readonly DateTime Monday = new DateTime(2026, 12, 7);

        readonly ServerFixture m_Server;
        HttpCsvAccess m_Access;

        public SlaTests(ServerFixture server)
        {
            m_Server = server;
        }

        /// <summary>
        /// xUnit runs this before every test, so the SlaID check lets only the first test insert
        /// the rows; later ones find SLA 1 and return.
        /// </summary>
        public async Task InitializeAsync()
        {
            m_Access = await m_Server.LoginAsync();
            if ((await m_Access.ReadWhere<eSla>("SlaID = 1")).Count > 0)
                return;
            // SetResolveTimeOnWorkOrder is what ResolveTimeRequired(1) reports as true below; no
            // SLA 2 is inserted here, so 2 reports false.
            await m_Access.Insert(new eSla { SlaID = 1, SlaName = "Gold", SetResolveTimeOnWorkOrder = true });
            await m_Access.Insert(new eSlaZone { SlaID = 1, SlaZoneID = 1, SlaZoneName = "City" });
            await m_Access.Insert(new eSlaZoneDetail { SlaID = 1, SlaZoneID = 1, Severity = 3, CoverageID = 5,
                HardwareResponseTime = 60, HardwareSolutionTime = 480 });
            // Severity 2's targets do not apply to an order at severity 3.
            await m_Access.Insert(new eSlaZoneDetail { SlaID = 1, SlaZoneID = 1, Severity = 2, CoverageID = 5,
                HardwareResponseTime = 1, HardwareSolutionTime = 1 });
            foreach (var day in new[] { "Monday", "Tuesday" })
                await m_Access.Insert(new eCoverageDetail { CoverageID = 5, Day = day,
                    StartTime = new DateTime(1972, 1, 1, 9, 0, 0), EndTime = new DateTime(1972, 1, 1, 17, 0, 0) });
            await m_Access.Insert(new eCustomer { CustomerID = 10, BizName = "Acme", SlaID = 1 });
            await m_Access.Insert(new eStore { StoreID = 10, CustomerID = 10, StoreName = "Acme Downtown", SlaZoneID = 1, Country = "Canada", Province = "ON" });
        }

        public Task DisposeAsync() => Task.CompletedTask;

        static DateTime Utc(DateTime local) => TimeZoneInfo.ConvertTimeToUtc(local, TimeZoneInfo.Local);

        WorkOrder HardwareCall(string country, DateTime created, DateTime arrived, DateTime completed)
        {
            var wo = WorkOrder.CreateWithoutStore(m_Access);
            wo.Header.StoreID = 10;
            wo.Header.Country = country;
            wo.Header.Province = "ON";
            var line = wo.CreateNewLine();
            // One hardware line whose three times are converted to UTC, the same conversion the
            // response-time assertion applies.
            line.HardwareOrSoftware = "Hardware";
            (line.CreatedTime, line.ArrivalTime, line.CompleteTime) = (Utc(created), Utc(arrived), Utc(completed));
            return wo;
        }

        [Fact]
        public async Task OnlyCoveredMinutesCountTowardsTheSla()
        {
            // Called at 16:30, on site 09:20 the next day (50 covered minutes), done at 17:00 (510).
            var wo = HardwareCall("Canada", Monday.AddHours(16.5), Monday.AddHours(33 + 1 / 3.0), Monday.AddHours(41));

            // Only the solution fails: the response took 30 minutes on Monday and 20 on Tuesday,
            // 50 against the 60 allowed, and severity 2's one-minute targets are not applied.
            var failure = Assert.Single(await SlaTools.GetSlaFailures(wo));
            Assert.Equal("Hardware Solution at Severity 3 failed", failure.ToString());
            Assert.False(await SlaTools.IsSlaMet(wo));
            Assert.Equal(Utc(Monday.AddHours(33 + 1 / 3.0)), await SlaTools.ResponseTime(wo, 3, HardwareOrSoftware.Hardware));
            // The order has no software line, so there is no software response time.
            Assert.Null(await SlaTools.ResponseTime(wo, 3, HardwareOrSoftware.Software));
            // The SLA is reached from store 10 through customer 10's SlaID.
            Assert.Equal("Gold", (await Sla.Load(wo)).Header.SlaName);
        }

        [Fact]
        public async Task HolidayWithoutHolidayCoverageCountsNothing()
        {
            await m_Access.Insert(new eHoliday { Country = "Holidayland", Province = "ON", HolidayName = "Boxing Day",
                InstanceYear = 2026, HolidayDate = Monday.AddDays(1) });
            // With Tuesday a holiday and no holiday coverage, only Monday's 30 minutes count: 30
            // against 60 for response and 30 against 480 for solution, so the SLA is met. The
            // country of its own keeps this holiday off the Canada order.
            var wo = HardwareCall("Holidayland", Monday.AddHours(16.5), Monday.AddHours(33 + 1 / 3.0), Monday.AddHours(41));

            Assert.True(await SlaTools.IsSlaMet(wo));
        }

        [Fact]
        public async Task ResolveDeadlineCountsTheSolutionMinutesOrTwoHours()
        {
            var util = new SlaUtil(m_Access);
            Assert.True(await util.ResolveTimeRequired(1));
            Assert.False(await util.ResolveTimeRequired(2));
            var deadline = await util.CalcResolveTime(1, 1, 3, isHardware: true);
            // The deadline is expected 480 plain minutes from now rather than in covered minutes;
            // the one-minute slack absorbs the time between the call and reading the clock.
            Assert.InRange(deadline - DateTime.UtcNow, TimeSpan.FromMinutes(479), TimeSpan.FromMinutes(480));
            deadline = await util.CalcResolveTime(1, 1, 3);
            // Without isHardware, the expected deadline is two hours out instead of the solution
            // minutes.
            Assert.InRange(deadline - DateTime.UtcNow, TimeSpan.FromMinutes(119), TimeSpan.FromMinutes(120));
        }
    }
}
