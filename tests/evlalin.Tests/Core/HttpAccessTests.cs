/*
 * Exercises HttpCsvAccess against the test server. It covers login and its failure, reads with
 * filter, sort and top, views, and insert, update and delete. It also covers grouped queries and
 * saves, id reservation, resource locks, the report endpoint and a rejected session token. Tests
 * that don't check login get a logged-in access from the fixture's LoginAsync.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class HttpAccessTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public HttpAccessTests(ServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public async Task LoginWithTheRightPasswordGivesTokenAndUserId()
        {
            var access = new HttpCsvAccess(m_Server.Server.BaseUrl);
            // Login succeeds with the email in upper case. The reply is an element whose UserName
            // attribute holds the user's name.
            var reply = await access.Login("TECH@example.com", "Secret#1");
            Assert.False(string.IsNullOrEmpty(access.Token));
            Assert.Equal(1, access.UserId);
            Assert.Equal("Tina Tech", reply.Attribute("UserName").Value);
        }

        [Fact]
        public async Task LoginWithAWrongPasswordFailsWithTheServersMessage()
        {
            var access = new HttpCsvAccess(m_Server.Server.BaseUrl);
            // A failed login throws a plain Exception carrying the server's text and leaves Token
            // null.
            var ex = await Assert.ThrowsAsync<Exception>(() => access.Login("tech@example.com", "Secret#2"));
            Assert.Equal("Invalid email or password.", ex.Message);
            Assert.Null(access.Token);
        }

        [Fact]
        public async Task ReadAppliesFilterSortAndTop()
        {
            var access = await m_Server.LoginAsync();
            // The arguments are the column list with Top 1, a filter whose {0} is filled from the
            // last argument, and the sort. Of the consumable items with an r in the name, the
            // first by name descending is Paper roll.
            var items = await access.Read<eStockItem>("Top 1 *", "Consumable <> 0 and ItemName like {0}", "ItemName desc", "%r%");
            Assert.Equal("Paper roll", Assert.Single(items).ItemName);
            Assert.Equal(2, items[0].StockItemID);
            Assert.True(items[0].Consumable);
        }

        [Fact]
        public async Task ReadOfAViewJoinsTheTablesItCarries()
        {
            var access = await m_Server.LoginAsync();
            // StoreName, WOStatus and TechnicianUserName come from the tables the view joins,
            // filtered by technician 1.
            var task = Assert.Single(await access.Read<vWorkTaskInfo>("*", "TechnicianID = {0}", "WorkOrderID desc, LineNumber", 1));
            Assert.Equal(("Acme Downtown", "Open", "Tina Tech"), (task.StoreName, task.WOStatus, task.TechnicianUserName));
        }

        [Fact]
        public async Task InsertUpdateAndDeleteChangeTheRow()
        {
            var access = await m_Server.LoginAsync();
            var reason = new eBusyReason { BusyReasonID = 7, BusyReasonName = "Lunch", DefaultDuration = 30 };
            await access.Insert(reason);
            reason.BusyReasonName = "Break";
            // Update writes the renamed object back, and DefaultDuration stays at 30.
            await access.Update(reason);
            var read = await access.ReadWhere<eBusyReason>("BusyReasonID = {0}", 7);
            Assert.Equal(("Break", 30), (Assert.Single(read).BusyReasonName, read[0].DefaultDuration));

            await access.Delete(reason);
            Assert.Empty(await access.ReadWhere<eBusyReason>("BusyReasonID = {0}", 7));
        }

        [Fact]
        public async Task QueryGroupLoadsListsAndSaveGroupWritesTheirChanges()
        {
            var access = await m_Server.LoginAsync();
            // Two queries run through one QueryGroup call, and Get<T> returns the list for each
            // row type.
            var group = await access.QueryGroup(new[]
            {
                new Query("eWorkOrder", "WHERE [WorkOrderID] = {0}", 1001),
                new Query("eWorkOrderLine", "WHERE [WorkOrderID] = {0}", 1001),
            });
            Assert.Equal("Acme Downtown", Assert.Single(group.Get<eWorkOrder>()).StoreName);
            // A row in a loaded list is changed, and a new list is added to the group. SaveGroup
            // writes both the update and the insert.
            group.Get<eWorkOrderLine>()[0].ProgressStatus = "Arrived";
            var remarks = new DbList<eWorkOrderRemark>();
            remarks.Add(new eWorkOrderRemark { WorkOrderRemarkID = 50, WorkOrderID = 1001, Content = "On site" });
            group.Add(remarks);

            await access.SaveGroup(group);

            Assert.Equal("Arrived", (await access.ReadWhere<eWorkOrderLine>("WorkOrderID = {0}", 1001)).Single().ProgressStatus);
            Assert.Equal("On site", (await access.ReadWhere<eWorkOrderRemark>("WorkOrderRemarkID = {0}", 50)).Single().Content);
        }

        [Fact]
        public async Task CreateIdReservesConsecutiveBlocks()
        {
            var access = await m_Server.LoginAsync();
            // Reserving 5 returns the first id, 1, and covers 1 to 5, so the next single request
            // returns 6.
            Assert.Equal(1, await access.CreateID("TestID", count: 5));
            Assert.Equal(6, await access.CreateID("TestID"));
        }

        [Fact]
        public async Task LockHeldByOneUserIsRefusedToAnother()
        {
            var tech = await m_Server.LoginAsync();
            // The two users log in separately; the tech is user 1, as the login test shows.
            var super = await m_Server.LoginAsync("super@example.com", "Secret#2");
            Assert.True((await tech.LockResource("WO:77")).Successful);

            var refused = await super.LockResource("WO:77");
            Assert.False(refused.Successful);
            // The refusal names the holder, user 1.
            Assert.Equal(1, refused.LockingUserId);

            await tech.ReleaseResourceLock("WO:77");
            // After the release the other user gets the lock.
            Assert.True((await super.LockResource("WO:77")).Successful);
        }

        [Fact]
        public async Task ReportServerExchangesTheSessionTokenAndAnswersAPdf()
        {
            var access = await m_Server.LoginAsync();
            // The report manager starts from the session token and exchanges it for an API token
            // before GetUrl is used.
            var reports = ReportManager.CreateWithAccessToken(m_Server.Server.BaseUrl, access.Token);
            reports.AddReport("WorkOrder");
            reports.AddParameters("WorkOrderID", 1001);
            await reports.AcquireApiTokenAsync();

            var pdf = await new global::System.Net.Http.HttpClient().GetByteArrayAsync(reports.GetUrl());
            // Every PDF file begins with the bytes %PDF-.
            Assert.Equal("%PDF-", global::System.Text.Encoding.ASCII.GetString(pdf, 0, 5));
        }

        [Fact]
        public async Task BadTokenThrowsBadSessionTokenException()
        {
            var access = await m_Server.LoginAsync();
            // Replacing the token makes the next call fail with BadSessionTokenException.
            access.Token = "not-a-session";
            await Assert.ThrowsAsync<BadSessionTokenException>(() => access.ReadAll<eUser>());
        }
    }
}
