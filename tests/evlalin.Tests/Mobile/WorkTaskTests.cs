/*
 * Holds the shared fixture rows and helper methods of the mobile task tests, plus tests of the
 * Home list, the team and search lists, a task's details and the progress walk from claim to
 * close. Tests seed a ServerFixture with Rows, log in through Home and read lists through Ids,
 * which turns the bound tasks into one comma-separated string in display order. WaitForList clears
 * the list before a search so that its wait ends only on the new result. Open, Pick and Line wait
 * on the screen or poll the server so that assertions see saved state. WorkTaskActionTests reuses
 * these members through a static using.
 */
using System;
using System.Linq;
using evlalin.mobile;
using evlalin.Tests.Core;
using Xamarin.Forms;
using Xunit;

namespace evlalin.Tests.Mobile
{
    /// <summary>
    /// The Home list (mine, my team's, found), a task's details and its progress; the other
    /// per-task actions are in WorkTaskActionTests.
    /// </summary>
    [Collection("App")]
    public class WorkTaskTests
    {
        /// <summary>
        /// Besides the fixture's 1001/1 (Tina's, Dispatched): 1002 for the hidden customer 2, 1003
        /// at an Acme store with Tina's dispatched line, a closed line and Sam's dispatched line; Tina's
        /// lunch break (busy now) and an old one; Tina and Sam (user 2) are technicians of team 1.
        /// </summary>
        internal const string Rows = @"<eTechnician UserID='1' Status='Active' />
  <eTechnician UserID='2' Status='Active' />
  <eTeam TeamID='1' TeamName='Toronto' />
  <eTeamMember TeamID='1' UserID='1' />
  <eTeamMember TeamID='1' UserID='2' />
  <eSetting SettingName='mobile.workOrder.hiddenCustomers' SettingValue='2' />
  <eCustomer CustomerID='1' AccountNumber='ACME01' BizName='Acme Stores' Status='Active' />
  <eStore StoreID='1' CustomerID='1' StoreName='Acme Uptown' SiteID='U01' TimeZone='Eastern Standard Time' />
  <eCustomer CustomerID='2' AccountNumber='HIDE01' BizName='Hidden Co' Status='Active' />
  <eStore StoreID='2' CustomerID='2' StoreName='Hidden Store' SiteID='H01' TimeZone='Eastern Standard Time' />
  <eWorkOrder WorkOrderID='1002' StoreID='2' StoreName='Hidden Store' Status='Open' TimeZone='Eastern Standard Time' Severity='3' />
  <eWorkOrderLine WorkOrderID='1002' LineNumber='1' Status='Open' ProgressStatus='Assigned' TechnicianID='1' />
  <eWorkOrder WorkOrderID='1003' StoreID='1' StoreName='Acme Uptown' Address='20 King St' City='Toronto' Province='ON' Country='CA' Postal='M5H 1A1' Contact='Ann' ContactPhone='555-0111' AltContact='Bob' AltContactPhone='555-0122' Status='Open' TimeZone='Eastern Standard Time' Severity='1' ProblemDescription='No power' />
  <eWorkOrderLine WorkOrderID='1003' LineNumber='1' Status='Open' ProgressStatus='Assigned' TechnicianID='1' />
  <eWorkOrderLine WorkOrderID='1003' LineNumber='2' Status='Closed' ProgressStatus='Completed' TechnicianID='1' CompleteTime='2026-01-05T16:00:00' />
  <eWorkOrderLine WorkOrderID='1003' LineNumber='3' Status='Open' ProgressStatus='Dispatched' TechnicianID='2' />
  <eBusy BusyID='7' UserID='1' BusyReasonID='1' BusyReason='Lunch' Description='Back soon' StartTime='2026-01-05T17:00:00' DoNotPage='true' />
  <eBusy BusyID='8' UserID='1' BusyReasonID='1' BusyReason='Lunch' StartTime='2025-01-05T17:00:00' EndTime='2025-01-05T18:00:00' />
";

        /// <summary>
        /// Gives "WO/line" for each task and "busy" plus WorkOrderID for BUSY entries, whose
        /// WorkOrderID carries the busy ID. With Rows, Home gives "1003/1,1001/1,busy7".
        /// </summary>
        internal static string Ids(WorkTasksPage page)
        {
            return string.Join(",", page.WorkTaskData.WorkTasks.Select(t => t.Status == "BUSY" ? "busy" + t.WorkOrderID : t.WorkOrderID + "/" + t.LineNumber));
        }

        /// <summary>
        /// Does what starts a search (none: the first one) and waits for the list on screen to show
        /// its result.
        /// </summary>
        internal static void WaitForList(AppDriver app, Action search = null)
        {
            // The cast throws unless the Shell's current content page is a WorkTasksPage, so this
            // helper only works while Home is on screen.
            var home = (WorkTasksPage)app.Run(() => ((IShellContentController)Shell.Current.CurrentItem.CurrentItem.CurrentItem).Page);
            // Single throws unless the page's root Grid holds exactly one CollectionView among its
            // direct children.
            var list = app.Run(() => ((Grid)home.Content).Children.OfType<CollectionView>().Single());
            if (search != null)
            {
                // Clearing ItemsSource first means the wait below can't be met by the list already
                // shown; it ends only when the search sets a new source. With no search, it waits
                // for the first load.
                app.Run(() => list.ItemsSource = null);
                search();
            }
            app.WaitUntil(() => list.ItemsSource != null, "the task list");
        }

        /// <summary>
        /// Puts the server's time zones in (the ones Core tests use), logs in and waits for Home's
        /// first list.
        /// </summary>
        internal static WorkTasksPage Home(ServerFixture server, AppDriver app, string email = "tech@example.com", string password = "Secret#1")
        {
            // The server login finishes synchronously before the app signs in. The default
            // credentials give user 1's lists, and the Assign test passes user 2's instead.
            server.LoginAsync().GetAwaiter().GetResult();
            app.LogIn(email, password);
            var page = app.WaitForPage<WorkTasksPage>();
            WaitForList(app);
            return page;
        }

        /// <summary>
        /// Home shows only the user's open lines and current busy time. 1002/1 is left out because
        /// customer 2 is in mobile.workOrder.hiddenCustomers, 1003/2 because it is Closed, 1003/3
        /// because it is user 2's, and busy 8 because it has an EndTime while busy 7 has none.
        /// </summary>
        [Fact]
        public void HomeListsMyOpenTasksAndBusyTimeWithoutHiddenCustomersAndSorts()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                var page = Home(server, app);
                Assert.Equal("1003/1,1001/1,busy7", Ids(page));
                app.ShowItems();
                // The card pads the work order number to eight digits, 1003 as 00001003.
                Assert.Single(app.Find<Label>(l => l.Text == "00001003"));
                Assert.Single(app.Find<Label>(l => l.Text == "BUSY"));

                app.Tap(page.ToolbarItems[0].Text);
                // Cancel on the sort dialog leaves the order as it was, which the next assertion
                // checks.
                Assert.StartsWith("[dialog] Sort Work Order By", app.Answer("Cancel"));
                Assert.Equal("1003/1,1001/1,busy7", Ids(page));
                app.Tap(page.ToolbarItems[0].Text);
                app.Answer("Customer");
                app.WaitUntil(() => Ids(page) == "busy7,1001/1,1003/1", "the list sorted by customer");
            }
        }

        /// <summary>
        /// Team adds the lines of the other members of the user's teams, here 1003/3 of user 2.
        /// Once the user's own membership is deleted, Team fails with an alert.
        /// </summary>
        [Fact]
        public void TeamListsTheTasksOfMyTeamsMembers()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                var page = Home(server, app);
                WaitForList(app, () => app.Click("Team"));
                Assert.Equal("1003/1,1003/3,1001/1,busy7", Ids(page));

                server.Query("DELETE FROM eTeamMember WHERE UserID = 1");
                app.Click("Team");
                Assert.Equal("Alert: Work Tasks: Cannot find your teams [Ok]", app.Answer("Ok"));
                // After the refused Team search, the list is reloaded from My WO to show it is
                // back to the user's own lines.
                WaitForList(app, () => app.Click("My WO"));
                Assert.Equal("1003/1,1001/1,busy7", Ids(page));
            }
        }

        /// <summary>
        /// Picks, in the list of the dialog page on screen, the item that the filter names, and
        /// taps OK.
        /// </summary>
        internal static void Pick<T>(AppDriver app, Func<T, bool> filter)
        {
            // Find must return exactly one CollectionView, the dialog's, and the wait covers
            // loading its items. Single(filter) throws unless exactly one item matches, so a
            // filter matching two names fails the test rather than picking one of them.
            var list = app.Find<CollectionView>().Single();
            app.WaitUntil(() => list.ItemsSource != null, "the dialog's list");
            app.Run(() => list.SelectedItem = list.ItemsSource.Cast<T>().Single(filter));
            app.Click("OK");
        }

        /// <summary>
        /// The search box takes a work order number: "abc" is rejected, while "0001003" parses as
        /// 1003 and lists all its lines, the Closed 1003/2 included. The filter page then narrows
        /// by technician and refuses completed WOs without a date range. Searching by team with
        /// hidden customers shown brings 1002/1 back.
        /// </summary>
        [Fact]
        public void FindTasksByWorkOrderNumberOrByFilter()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                var page = Home(server, app);
                var search = (WorkTaskSearchHander)app.Run(() => Shell.GetSearchHandler(page));
                app.Run(() => search.Query = "abc");
                app.Run(() => ((ISearchHandlerController)search).QueryConfirmed());
                Assert.Equal("Alert: Work Tasks: Invalid work order ID [Ok]", app.Answer("Ok"));
                WaitForList(app, () => app.Run(() =>
                {
                    search.Query = "0001003";
                    ((ISearchHandlerController)search).QueryConfirmed();
                }));
                Assert.Equal("1003/1,1003/2,1003/3", Ids(page));

                // The filter page's image buttons: pick tech, remove tech, pick team, remove team.
                void ClickImage(int index)
                {
                    // The image buttons are found by position, in the order the comment above
                    // gives, so a change to SearchFilterPage's layout would shift these indexes.
                    IButtonController button = app.Find<ImageButton>()[index];
                    app.Run(() => button.SendClicked());
                }
                app.Click("More");
                app.WaitForPage<SearchFilterPage>();
                ClickImage(0);
                app.WaitForPage<SelectTechPage>();
                Pick<eUser>(app, u => u.UserName == "Sam Super");
                app.WaitForPage<SearchFilterPage>();
                Assert.Equal("Sam Super", app.Find<Entry>(e => e.Placeholder == "Technician").Single().Text);
                // SearchData is static, so CompletedSelected is set on it directly and must be set
                // back to false before the next search.
                SearchFilterPage.SearchData.CompletedSelected = true;
                app.Click("Search");
                Assert.Equal("Alert: LANSARA Mobile: Please set the date range when completed WOs are included [Ok]", app.Answer("Ok"));
                SearchFilterPage.SearchData.CompletedSelected = false;
                WaitForList(app, () => app.Click("Search"));
                Assert.Equal("1003/3", Ids(page));

                app.Click("More");
                app.WaitForPage<SearchFilterPage>();
                // Index 1 clears the technician before index 2 opens the team picker, so the
                // search runs by team alone.
                ClickImage(1);
                ClickImage(2);
                app.WaitForPage<SelectTeamPage>();
                Pick<eTeam>(app, t => t.TeamName == "Toronto");
                app.WaitForPage<SearchFilterPage>();
                // The last CheckBox on the filter page is taken as the show-hidden one. With it
                // checked, the team search also lists 1002/1 of the hidden customer 2.
                var showHidden = app.Find<CheckBox>().Last();
                app.Run(() => showHidden.IsChecked = true);
                WaitForList(app, () => app.Click("Search"));
                Assert.Equal("1003/1,1003/3,1002/1,1001/1,busy7", Ids(page));
            }
        }

        /// <summary>
        /// Taps the card of the task on Home and waits for its details.
        /// </summary>
        internal static WorkTaskDetailPage Open(AppDriver app, WorkTasksPage page, int workOrderID, int lineNumber)
        {
            app.ShowItems();
            // Single throws unless the Home list holds exactly that work order and line.
            app.TapOn(page.WorkTaskData.WorkTasks.Single(t => t.WorkOrderID == workOrderID && t.LineNumber == lineNumber));
            var detail = app.WaitForPage<WorkTaskDetailPage>();
            // The title uses d8 padding, so 1003 gives "WO-00001003 Details". Requiring a
            // BindingContext as well means the wait ends only once the details are bound.
            app.WaitUntil(() => detail.Title == $"WO-{workOrderID:d8} Details" && detail.BindingContext != null, "the task's details");
            return detail;
        }

        /// <summary>
        /// The work order's CloseDialogType tag makes the c_sybeno frame visible. The remark, the
        /// consumed quantity and the problem text show as labels in the details.
        /// </summary>
        [Fact]
        public void TappingACardShowsTheTaskRemarksPartsAndActionsAndAcknowledgesItsPages()
        {
            using (var server = ServerFixture.Start(Rows + @"<eWorkOrderRemark WorkOrderRemarkID='1' WorkOrderID='1003' UserID='2' UserName='Sam Super' Time='2026-01-05T14:00:00' Content='Customer called in.' RemarkType='Internal' />
  <eWorkOrderLineAction WorkOrderID='1003' LineNumber='1' ActionNumber='1' StockItemID='2' ActionType='Consume' Quantity='3' />
  <eWorkOrderTag WorkOrderID='1003' Namespace='CloseRequirement' Key='CloseDialogType' Value='SybenoCloseLineDialog' />"))
            using (var app = new AppDriver(server))
            {
                var page = Home(server, app);
                // The page request for user 1 is inserted after Home has loaded and is still
                // Pending when the details open. Opening them marks it Acknowledged and adds one
                // acknowledgement by user 1.
                server.Query("INSERT INTO eWorkOrderPageRequest (GUID, WorkOrderID, ReceiverID, SenderID, Status) VALUES ('5d1f0a52', 1003, 1, 2, 'Pending')");
                var detail = Open(app, page, 1003, 1);
                app.WaitUntil(() => detail.FindByName<Frame>("c_sybeno").IsVisible, "the parts and equipment moves");
                var labels = app.Find<Label>().Select(l => l.Text).ToList();
                Assert.Contains("Acme Uptown", labels);
                Assert.Contains("No power", labels);
                Assert.Contains("Customer called in.", labels);
                Assert.Contains("Qty: 3", labels);
                Assert.True(app.Find<Button>(b => b.Text == "Lock").Single().IsVisible);
                // User 1 owns 1003/1 and holds no assign permission in Rows, so of the three
                // buttons only Lock is visible.
                Assert.False(app.Find<Button>(b => b.Text == "Unlock" || b.Text == "Assign").Any(b => b.IsVisible));
                Assert.Contains("Paper roll", labels);
                Assert.Equal("Acknowledged", server.Query("SELECT Status FROM eWorkOrderPageRequest").Rows[0][0]);
                Assert.Equal(1L, Convert.ToInt64(server.Query("SELECT COUNT(*) FROM eWorkOrderPageAcknowledgement WHERE AcknowledgingUserID = 1").Rows[0][0]));
            }
        }

        /// <summary>
        /// The server's row of the line, once the condition on it holds.
        /// </summary>
        internal static global::System.Data.DataRow Line(ServerFixture server, AppDriver app, int workOrderID, int lineNumber, Func<global::System.Data.DataRow, bool> until)
        {
            global::System.Data.DataRow row = null;
            // The lambda stores each row it queries in row, so the value returned is the last row
            // read, the one that met the condition. The work order and line numbers are passed to
            // Query for {0} and {1}.
            app.WaitUntil(() => until(row = server.Query("SELECT * FROM eWorkOrderLine WHERE WorkOrderID = {0} AND LineNumber = {1}", workOrderID, lineNumber).Rows[0]), $"line {workOrderID}/{lineNumber} saved");
            return row;
        }

        internal static string Remarks(ServerFixture server, int workOrderID)
        {
            // Joins the remark contents with " | " in WorkOrderRemarkID order, so a test can
            // compare the whole history as one string. With no remarks the result is an empty
            // string.
            return string.Join(" | ", server.Query("SELECT Content FROM eWorkOrderRemark WHERE WorkOrderID = {0} ORDER BY WorkOrderRemarkID", workOrderID).Rows.Cast<global::System.Data.DataRow>().Select(r => r[0]));
        }

        /// <summary>
        /// Tina walks the unassigned 1004/1 from Waiting to closed, each step shown as the server
        /// works it out from the line's technician and times.
        /// </summary>
        [Fact]
        public void ActnClaimsDispatchesArrivesAndClosesATaskWithTheEtaAndSingleDispatchChecks()
        {
            using (var server = ServerFixture.Start(Rows + @"<eEtaChangeNotificationSetting EtaChangeNotificationSettingID='1' AccountNumber='ACME01' />
  <eWorkOrder WorkOrderID='1004' StoreID='1' StoreName='Acme Uptown' Status='Open' TimeZone='Eastern Standard Time' Severity='2' Eta='2026-01-05T18:00:00' />
  <eWorkOrderLine WorkOrderID='1004' LineNumber='1' Status='Open' ProgressStatus='Entered' TechnicianID='0' />
  <eWorkOrderLine WorkOrderID='1002' LineNumber='2' Status='Open' ProgressStatus='Dispatched' TechnicianID='1' DispatchTime='2026-01-05T15:00:00' />"))
            using (var app = new AppDriver(server))
            {
                var page = Home(server, app);
                app.ShowItems();
                // WorkTasks[0] is 1003/1, whose work order has no Eta, so ACTN refuses before
                // taking any step.
                app.Click(page.WorkTaskData.WorkTasks[0], "ACTN");
                Assert.Equal("Alert: Work Tasks: Please set ETA first [Ok]", app.Answer("Ok"));

                var search = (WorkTaskSearchHander)app.Run(() => Shell.GetSearchHandler(page));
                // 1004/1 is on technician 0, so it is not in My WO and is reached by searching.
                // The stored Entered is shown as Waiting.
                WaitForList(app, () => app.Run(() =>
                {
                    search.Query = "1004";
                    ((ISearchHandlerController)search).QueryConfirmed();
                }));
                app.ShowItems();
                var task = page.WorkTaskData.WorkTasks.Single();
                Assert.Equal("Waiting", task.ProgressStatus);
                app.Click(task, "ACTN");
                Assert.Equal("Confirm: Work Order: Assign it to yoursefl? [Yes/No]", app.Answer("Yes"));
                // The status shown after each step names the step ACTN offers next: after the
                // claim it is Dispatched, and the next ACTN asks to dispatch.
                app.WaitUntil(() => task.ProgressStatus == "Dispatched", "the task claimed");
                WaitForList(app, () => app.Click("My WO"));
                Assert.Equal("1004/1,1003/1,1001/1,busy7", Ids(page));
                task = page.WorkTaskData.WorkTasks[0];
                Assert.Equal("Dispatched", task.ProgressStatus);

                app.ShowItems();
                app.Click(task, "ACTN");
                Assert.Equal("Confirm: Work Order: Dispatch now? [Yes/No]", app.Answer("Yes"));
                // The confirmation comes before the check, so the refusal follows a Yes while
                // 1002/2 is still Dispatched for user 1.
                Assert.Equal("Alert: Work Tasks: You have dispatched yourself on other work orders. Please finish them first [Ok]", app.Answer("Ok"));
                // The refused dispatch leaves the work order unlocked for others.
                Assert.Equal(0, server.Query("SELECT * FROM eMutex").Rows.Count);
                // Moving 1002/2 on to Arrived is still refused, so an arrived line blocks a second
                // dispatch too. Only AllowMultipleDispatch on the technician lets it through.
                server.Query("UPDATE eWorkOrderLine SET ArrivalTime = '2026-01-05T15:30:00', ProgressStatus = 'Arrived' WHERE WorkOrderID = 1002 AND LineNumber = 2");
                app.Click(task, "ACTN");
                app.Answer("Yes");
                Assert.Equal("Alert: Work Tasks: You have dispatched yourself on other work orders. Please finish them first [Ok]", app.Answer("Ok"));
                server.Query("UPDATE eTechnician SET AllowMultipleDispatch = 1 WHERE UserID = 1");
                app.Click(task, "ACTN");
                app.Answer("Yes");
                app.WaitUntil(() => task.ProgressStatus == "Arrived", "the task dispatched");

                app.Click(task, "ACTN");
                Assert.Equal("Confirm: Work Order: Arrived on site? [Yes/No]", app.Answer("Yes"));
                app.WaitUntil(() => task.ProgressStatus == "TroubleShooting", "the task arrived");
                Assert.Equal("*** Task 1. Assigned to Tina Tech | *** Task 1. Tina Tech dispatched | *** Task 1. Tina Tech arrived on site", Remarks(server, 1004));
                // Notifications are polled until two messages mention 1004 with TechDispatched or
                // TechArrivedOnSite.
                app.WaitUntil(() => server.Server.Api.Notifications.Count(n => n.Contains("1004: TechDispatched") || n.Contains("1004: TechArrivedOnSite")) == 2, "the progress notifications");
                WaitForList(app, () => app.Click("My WO"));
                app.Tap(page.ToolbarItems[0].Text);
                app.Answer("Status");
                app.WaitUntil(() => Ids(page) == "1004/1,busy7,1003/1,1001/1", "the list sorted by status");
                Assert.Equal("TroubleShooting", page.WorkTaskData.WorkTasks[0].ProgressStatus);

                // The close page is opened through CloseTaskTests.OpenClosePage. Complete closes
                // the line with ProgressStatus Completed, which Line then polls for.
                CloseTaskTests.OpenClosePage(app);
                app.Click("Complete");
                Assert.Equal("Alert: WO-00001004 Close: Completed [Ok]", app.Answer("Ok"));
                Assert.Equal("Completed", Line(server, app, 1004, 1, r => (string)r["Status"] == "Closed")["ProgressStatus"]);
                // Closing is followed by eMutex emptying, so no lock taken during the steps is
                // left behind, and at least four change groups are written across the walk.
                app.WaitUntil(() => server.Query("SELECT * FROM eMutex").Rows.Count == 0, "the locks released");
                Assert.True(server.Query("SELECT * FROM eChangeGroup").Rows.Count >= 4);
            }
        }
    }
}
