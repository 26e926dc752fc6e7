/*
 * Drives the mobile app against a started test server to check the actions taken on one task:
 * reversing progress, setting and removing times, changing severity, locking and unlocking,
 * reassigning with a page, dialing and opening the map. Each test seeds a ServerFixture with the
 * shared Rows of WorkTaskTests, sometimes plus Rows1004, and wraps it in an AppDriver. It then
 * logs in through Home and acts either on a card or on details opened with Open. Results are
 * checked on screen, through dialog text from Answer and refreshed bindings, and in the server's
 * tables through Query, Line and Remarks. The App collection keeps these tests from running in
 * parallel with WorkTaskTests, which uses the same Shell and the static lists PhoneDialer.Dialed
 * and Map.Opened.
 */
using System;
using System.Linq;
using evlalin.mobile;
using evlalin.Tests.Core;
using Xamarin.Forms;
using Xunit;
using static evlalin.Tests.Mobile.WorkTaskTests;

namespace evlalin.Tests.Mobile
{
    /// <summary>
    /// What is done to one task from its card or its details (rows and helpers of WorkTaskTests).
    /// </summary>
    [Collection("App")]
    public class WorkTaskActionTests
    {
        /// <summary>
        /// Tina's 1004: line 1 dispatched (no ETA yet) and line 2 arrived (dispatched before).
        /// </summary>
        const string Rows1004 = @"<eWorkOrder WorkOrderID='1004' StoreID='1' StoreName='Acme Uptown' Status='Open' TimeZone='Eastern Standard Time' Severity='2' />
  <eWorkOrderLine WorkOrderID='1004' LineNumber='1' Status='Open' ProgressStatus='Dispatched' TechnicianID='1' />
  <eWorkOrderLine WorkOrderID='1004' LineNumber='2' Status='Open' ProgressStatus='Arrived' TechnicianID='1' DispatchTime='2026-01-05T15:00:00' />";

        [Fact]
        public void BackReversesTheLastProgressStepOnly()
        {
            using (var server = ServerFixture.Start(Rows + Rows1004))
            using (var app = new AppDriver(server))
            {
                var detail = Open(app, Home(server, app), 1004, 2);
                app.Click("BACK");
                Assert.Equal("Confirm: Work Order: Remove dispatch time [Yes/No]", app.Answer("Yes"));
                // Line polls until DispatchTime is null, so the Status read is the one saved after
                // the reversal; the line itself stays Open.
                Assert.Equal("Open", Line(server, app, 1004, 2, r => r["DispatchTime"] == DBNull.Value)["Status"]);
                Assert.Equal("*** Task 2. Dispatch time removed by Tina Tech.", Remarks(server, 1004));
                app.WaitUntil(() => detail.DetailData.Detail.ProgressStatus == "Dispatched", "the details refreshed");

                app.Click("BACK");
                Assert.Equal("Alert: Work Ordres: There is no progresss to reverse on this task [Ok]", app.Answer("Ok"));
            }
        }

        /// <summary>
        /// WorkTasks[0] is 1003/1, the first card on Home. The picker is opened once and left with
        /// Back, then opened again to set a value.
        /// </summary>
        [Fact]
        public void EtaAndResolveTimeAreSetOrRemovedThroughThePicker()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                var page = Home(server, app);
                app.ShowItems();
                var task = page.WorkTaskData.WorkTasks[0];
                app.Click(task, "ETA");
                app.WaitForPage<PickTimePage>();
                app.Back();
                app.WaitForPage<WorkTasksPage>();

                app.Click(task, "ETA");
                var picker = app.WaitForPage<PickTimePage>();
                app.Run(() =>
                {
                    picker.FindByName<DatePicker>("c_date").Date = new DateTime(2026, 3, 2);
                    picker.FindByName<TimePicker>("c_time").Time = new TimeSpan(10, 30, 0);
                });
                app.Click("Set");
                // The save is asynchronous, so the test first waits for the Eta column to hold a
                // DateTime before comparing it.
                app.WaitUntil(() => server.Query("SELECT Eta FROM eWorkOrder WHERE WorkOrderID = 1003").Rows[0][0] is DateTime, "the ETA saved");
                // Worked example: 10:30 picked for a store in Eastern Standard Time is stored as
                // 15:30, five hours later, so Eta is kept in UTC. The remark and the card's
                // EtaLocal use the local 10:30.
                Assert.Equal(new DateTime(2026, 3, 2, 15, 30, 0), server.Query("SELECT Eta FROM eWorkOrder WHERE WorkOrderID = 1003").Rows[0][0]);
                Assert.Equal("*** Tina Tech set ETA to " + new DateTime(2026, 3, 2, 10, 30, 0).ToDisplayWithTime(), Remarks(server, 1003));
                app.WaitUntil(() => task.EtaLocal == new DateTime(2026, 3, 2, 10, 30, 0), "the card refreshed");

                var detail = Open(app, page, 1003, 1);
                // The resolve time is reached by tapping its label in the details, since no button
                // opens it.
                app.TapOn(detail.BindingContext, l => l is Label label && label.Text.StartsWith("Resolve"));
                app.WaitForPage<PickTimePage>();
                app.Click("Remove");
                app.WaitUntil(() => Remarks(server, 1003).EndsWith("*** Tina Tech removed Resolve Time"), "the resolve time removed");
                // There are two remarks in all, one for the ETA and one for the resolve removal,
                // so leaving the picker with Back added none.
                Assert.Equal(2, server.Query("SELECT * FROM eWorkOrderRemark").Rows.Count);
            }
        }

        /// <summary>
        /// Severity is changed by tapping the SEV-n label in the details. Cancel keeps it, while
        /// choosing an option saves it, refreshes the details and writes a remark with the old and
        /// new values.
        /// </summary>
        [Fact]
        public void TappingTheSeverityChangesIt()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                var detail = Open(app, Home(server, app), 1003, 1);
                app.TapOn(detail.BindingContext, l => l is Label label && label.Text == "SEV-1");
                Assert.StartsWith("[dialog] Change Severity?", app.Answer("Cancel"));
                app.TapOn(detail.BindingContext, l => l is Label label && label.Text == "SEV-1");
                app.Answer("Severity 3");
                app.WaitUntil(() => detail.DetailData.Detail.Severity == 3, "the details refreshed");
                // Convert.ToInt64 keeps the check independent of the integer type the query
                // returns for the column.
                Assert.Equal(3L, Convert.ToInt64(server.Query("SELECT Severity FROM eWorkOrder WHERE WorkOrderID = 1003").Rows[0][0]));
                Assert.Equal("*** Tina Tech changed severity from 1 to 3", Remarks(server, 1003));
            }
        }

        [Fact]
        public void LockAndUnlockMyTaskButNotAnothers()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                var page = Home(server, app);
                // 1003/3 is not in My WO, so the list is switched to Team before Open can find its
                // card.
                WaitForList(app, () => app.Click("Team"));
                Open(app, page, 1003, 3);
                app.Click("Lock");
                app.Answer("Yes");
                Assert.Equal("Alert: Work Order: This task is not assigned to your [Ok]", app.Answer("Ok"));
                app.Back();
                app.WaitForPage<WorkTasksPage>();

                var detail = Open(app, page, 1003, 1);
                app.Click("Lock");
                Assert.Equal("Confirm: Work Order: Lock this task to you? [Yes/No]", app.Answer("Yes"));
                // The buttons swap visibility only after the server answers, so the test waits
                // instead of asserting at once.
                app.WaitUntil(() => detail.FindByName<Button>("c_unlock").IsVisible, "Unlock shown");
                Assert.Equal(1L, Convert.ToInt64(Line(server, app, 1003, 1, r => true)["TechRequestedOwnership"]));
                app.Click("Unlock");
                Assert.Equal("Confirm: Work Order: Unlock this task from you? [Yes/No]", app.Answer("Yes"));
                app.WaitUntil(() => detail.FindByName<Button>("c_lock").IsVisible, "Lock shown");
                Assert.Equal(0L, Convert.ToInt64(Line(server, app, 1003, 1, r => true)["TechRequestedOwnership"]));
                Assert.Equal("*** Task 1. Locked to Tina Tech | *** Task 1. Unlocked from Tina Tech", Remarks(server, 1003));
            }
        }

        /// <summary>
        /// Logs in as user 2, who holds AssignWorkOrderOnMobile, so Assign is visible. An Arrived
        /// line is refused, while a Dispatched line is reassigned and a page request to the new
        /// technician follows.
        /// </summary>
        [Fact]
        public void AssignReassignsADispatchedTaskAndPagesTheNewTech()
        {
            using (var server = ServerFixture.Start(Rows + Rows1004 + "<ePermission PermissionName='AssignWorkOrderOnMobile' UserID='2' />"))
            using (var app = new AppDriver(server))
            {
                var page = Home(server, app, "super@example.com", "Secret#2");
                Assert.Equal("1003/3", Ids(page));
                WaitForList(app, () => app.Click("Team"));
                var detail = Open(app, page, 1004, 2);
                Assert.True(detail.FindByName<Button>("c_assign").IsVisible);
                app.Click("Assign");
                // 1004/2 is Arrived, which the app treats as work already started and refuses to
                // reassign.
                Assert.Equal("Alert: Work Order: Tina Tech has started working on this task. Cannot re-assign [Ok]", app.Answer("Ok"));
                app.Back();
                app.WaitForPage<WorkTasksPage>();

                detail = Open(app, page, 1003, 3);
                app.Click("Assign");
                app.WaitForPage<SelectTechPage>();
                Pick<eUser>(app, u => u.UserName == "Tina Tech");
                Line(server, app, 1003, 3, r => Convert.ToInt32(r["TechnicianID"]) == 1);
                Assert.StartsWith("*** Task 3. Assigned to Tina Tech | Technician on Line", Remarks(server, 1003));
                app.WaitUntil(() => server.Query("SELECT * FROM eWorkOrderPageRequest").Rows.Count == 1, "the page to Tina");
                var request = server.Query("SELECT * FROM eWorkOrderPageRequest").Rows[0];
                // The page request names the work order, the new technician (user 1) as receiver
                // and the assigning user 2 as sender, and it is left Pending.
                Assert.Equal((1003L, 1L, 2L, "Pending"), (Convert.ToInt64(request["WorkOrderID"]), Convert.ToInt64(request["ReceiverID"]), Convert.ToInt64(request["SenderID"]), request["Status"]));
                app.WaitUntil(() => detail.DetailData.Detail.TechnicianID == 1, "the details refreshed");

                app.Back();
                app.WaitForPage<WorkTasksPage>();
                app.Tap("Logout");
                app.LogIn();
                // After signing in again, AcknowledgePage comes up before Home is tapped, while
                // the page request from the reassignment is still Pending.
                app.WaitForPage<AcknowledgePage>();
                app.Tap("Home");
                page = app.WaitForPage<WorkTasksPage>();
                // The list now holds 1003/3, taken from user 2. Its position 3 is checked below
                // and is still Dispatched.
                app.WaitUntil(() => Ids(page) == "1004/1,1004/2,1003/1,1003/3,1001/1,busy7", "Tina's tasks");
                Assert.Equal("Dispatched", page.WorkTaskData.WorkTasks[3].ProgressStatus);
            }
        }

        /// <summary>
        /// TEL on the 1003 card dials the work order's AltContactPhone rather than its
        /// ContactPhone, and 1001 with no number gives an alert. Tapping the technician's name in
        /// the details dials their CellPhone once it is set.
        /// </summary>
        [Fact]
        public void TelCallsTheSiteContactAndTappingTheTechCallsTheirCellPhone()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                var page = Home(server, app);
                app.ShowItems();
                // Dialed is a static list that outlives each test, so it is cleared under a lock
                // before anything is counted. The final count of 2 is the alternate contact plus
                // the cell phone, because both empty-number taps dial nothing.
                lock (Xamarin.Essentials.PhoneDialer.Dialed)
                    Xamarin.Essentials.PhoneDialer.Dialed.Clear();
                app.Click(page.WorkTaskData.WorkTasks[0], "TEL");
                app.WaitUntil(() => Xamarin.Essentials.PhoneDialer.Dialed.LastOrDefault() == "555-0122", "the alternate contact dialed");
                app.Click(page.WorkTaskData.WorkTasks[1], "TEL");
                Assert.Equal("Alert: LANSARA Mobile: Phone # is empty [Ok]", app.Answer("Ok"));

                var detail = Open(app, page, 1003, 1);
                app.TapOn(detail.BindingContext, v => v is Label l && l.Text == "Tina Tech");
                Assert.Equal("Alert: Work Order: User's cell phone # is empty [Ok]", app.Answer("Ok"));
                // The cell phone is changed straight in the database, and the second tap dials the
                // new value without reopening the details.
                server.Query("UPDATE eUser SET CellPhone = '555-0101' WHERE UserID = 1");
                app.TapOn(detail.BindingContext, v => v is Label l && l.Text == "Tina Tech");
                app.WaitUntil(() => Xamarin.Essentials.PhoneDialer.Dialed.LastOrDefault() == "555-0101", "Tina's cell phone dialed");
                Assert.Equal(2, Xamarin.Essentials.PhoneDialer.Dialed.Count);
            }
        }

        [Fact]
        public void MapOpensDirectionsToTheSiteAddress()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                var page = Home(server, app);
                app.ShowItems();
                // Map.Opened is static and keeps earlier entries, so only the entries past the
                // starting count are compared.
                var opened = Xamarin.Essentials.Map.Opened.Count;
                app.Click(page.WorkTaskData.WorkTasks[0], "MAP");
                app.Click(page.WorkTaskData.WorkTasks[1], "MAP");
                app.WaitUntil(() => Xamarin.Essentials.Map.Opened.Count == opened + 2, "the map opened twice");
                // The first URI joins 1003's Address, City, Province, Postal and Country with
                // spaces, percent-encoded after geo:0,0?q=. 1001 has no address fields, so its
                // query is empty.
                Assert.Equal(new[] { "geo:0,0?q=20%20King%20St%20Toronto%20ON%20M5H%201A1%20CA", "geo:0,0?q=" }, Xamarin.Essentials.Map.Opened.Skip(opened));
            }
        }
    }
}
