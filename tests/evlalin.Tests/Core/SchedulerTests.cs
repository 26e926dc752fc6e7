/*
 * Checks how the scheduler picks the next technician from schedule rows. A candidate's shift must
 * cover the current time at the requested level and name the software directly or through a
 * software group. Candidates marked busy with DoNotPage are skipped. Among the rest, the one whose
 * last assignment is oldest wins, and 0 means nobody qualifies. The second test applies the same
 * choice to a territory rule action, using last-assigned rows.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class SchedulerTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public SchedulerTests(ServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public async Task NextTechnicianIsOnCallFreeAndLongestWithoutAssignment()
        {
            var access = await m_Server.LoginAsync();
            var now = DateTime.UtcNow;
            await access.Insert(new eSoftwareGroup { SoftwareGroupID = 8, SoftwareGroup = "POS" });
            await access.Insert(new eSoftwareGroupDetail { SoftwareGroupID = 8, SoftwareID = 4 });
            // Users 1 and 2 are on software 4 at level 1 now, and user 3 is on group 8, which
            // contains software 4. User 4's shift has not started yet, and user 5 is on level 2.
            var shifts = new[]
            {
                new eSchedule { ScheduleID = 1, UserID = 1, TargetType = "Software", SoftwareID = 4, Level = 1, BegTime = now.AddHours(-1), EndTime = now.AddHours(1) },
                new eSchedule { ScheduleID = 2, UserID = 2, TargetType = "Software", SoftwareID = 4, Level = 1, BegTime = now.AddHours(-1), EndTime = now.AddHours(1) },
                new eSchedule { ScheduleID = 3, UserID = 3, TargetType = "SoftwareGroup", SoftwareGroupID = 8, Level = 1, BegTime = now.AddHours(-1), EndTime = now.AddHours(1) },
                new eSchedule { ScheduleID = 4, UserID = 4, TargetType = "Software", SoftwareID = 4, Level = 1, BegTime = now.AddHours(2), EndTime = now.AddHours(3) },
                new eSchedule { ScheduleID = 5, UserID = 5, TargetType = "Software", SoftwareID = 4, Level = 2, BegTime = now.AddHours(-1), EndTime = now.AddHours(1) },
            };
            foreach (var shift in shifts)
                await access.Insert(shift);
            // User 2's DoNotPage busy entry takes them out of the running.
            await access.Insert(new eBusy { BusyID = 1, UserID = 2, StartTime = now.AddHours(-1), DoNotPage = true });
            await access.Insert(new eTechnicianAssignment { UserID = 3, GUID = "a", Time = now.AddHours(-2) });
            await access.Insert(new eTechnicianAssignment { UserID = 1, GUID = "b", Time = now.AddDays(-1) });

            var scheduler = new Scheduler(access);
            Assert.Equal(1, await scheduler.GetNextForSoftware(4, ScheduleLevel.Level1));
            // Only user 5 has a level 2 shift.
            Assert.Equal(5, await scheduler.GetNextForSoftware(4, ScheduleLevel.Level2));
            // No shift covers software 9, which yields 0.
            Assert.Equal(0, await scheduler.GetNextForSoftware(9, ScheduleLevel.Level1));

            var records = await ScheduleTools.GetScheduleRecordsForSoftware(access, 4, ScheduleLevel.Level1);
            // The records include the group shift of user 3 but not the future shift of user 4.
            // User 3 has no user row, so the name is null.
            Assert.Equal(new[] { (1, "Tina Tech"), (2, "Sam Super"), (3, null) }, records.Select(r => (r.UserID, r.UserName)));
            Assert.Equal("POS", records.Last().SoftwareGroup);
        }

        [Fact]
        public async Task RuleActionTakesTheScheduledTechnicianAssignedLongestAgo()
        {
            var access = await m_Server.LoginAsync();
            var now = DateTime.UtcNow;
            foreach (var user in new[] { 6, 7 })
                await access.Insert(new eSchedule { ScheduleID = 10 + user, UserID = user, TargetType = "Territory", TerritoryID = 3, Level = 1, BegTime = now.AddHours(-1), EndTime = now.AddHours(1) });
            await access.Insert(new eTechLastAssigned { UserID = 6, LastAssigned = now.AddDays(-1) });
            // User 7's row leaves LastAssigned unset, and this ranks as older than user 6's date,
            // so user 7 is chosen.
            await access.Insert(new eTechLastAssigned { UserID = 7 });

            var action = new ScheduleRuleAction(new eScheduleRuleAction { ActionTargetType = "Territory", TargetID = 3 });
            Assert.Equal(7, await action.GetTechnician(access, now));
            // Two hours ahead no shift covers territory 3, so the result is 0.
            Assert.Equal(0, await action.GetTechnician(access, now.AddHours(2)));
        }
    }
}
