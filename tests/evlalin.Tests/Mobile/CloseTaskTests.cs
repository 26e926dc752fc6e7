/*
 * Drives the app through closing a task of work order 1001 against a seeded test server. Each test
 * seeds the rows, puts the task on site, logs in, finds it from Home's search, opens the close
 * page through the ACTN button, and then either completes or suspends it. Every step that shows a
 * dialog is answered through AppDriver.Answer, and its text is asserted. The server's rows are
 * then checked.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using evlalin.mobile;
using evlalin.Tests.Core;
using Xamarin.Forms;
using Xunit;

namespace evlalin.Tests.Mobile
{
    /// <summary>
    /// The tests share the app's process-wide state, so xUnit runs this collection's tests one at a
    /// time.
    /// </summary>
    [Collection("App")]
    public class CloseTaskTests
    {
        /// <summary>
        /// Tina's solution codes (group 1) and one of another group (9), a remark template and a
        /// billable reason.
        /// </summary>
        const string Rows = @"<eTechnician UserID='1' Status='Active' SCTypeGroupID='1' />
  <eSolutionCodeTypeGroupDetail SCTypeGroupID='1' SCTypeID='1' />
  <eSolutionCodeMajor SCMajorID='1' SCTypeID='1' Code='HW' Description='Hardware' />
  <eSolutionCodeMajor SCMajorID='9' SCTypeID='2' Code='OLD' Description='Old code' />
  <eSolutionCodeMinor SCMinorID='1' SCTypeID='1' Code='RPL' Description='Replaced' />
  <eBarrierCode BarrierCodeID='1' SCTypeID='1' Code='NA' Description='No access' />
  <eRemarkTemplate RemarkTemplateID='1' TemplateName='Done' Template='{Tech} fixed it at {CustomerName}' />
  <eBillableReason BillableReasonID='1' Reason='Customer damage' />
  <eSetting SettingName='mobile.workOrder.hiddenCustomers' SettingValue='0' />
";

        /// <summary>
        /// Puts task 1001-1 on site (TroubleShooting) with that major code, logs in and finds the
        /// task by its number in Home's search box (as tasks past Arrived are found).
        /// </summary>
        internal static void FindTroubleShootingTask(ServerFixture server, AppDriver app, int majorCode = 0)
        {
            // The arrival time puts every line of work order 1001 on site, and the caller's major
            // code goes with it (0 unless given).
            server.Query("UPDATE eWorkOrderLine SET SCMajorID = {0}, ArrivalTime = '2026-01-05 15:00:00' WHERE WorkOrderID = 1001", majorCode);
            app.LogIn();
            var home = app.WaitForPage<WorkTasksPage>();
            app.Run(() =>
            {
                // Search runs through the Shell search handler of Home, and QueryConfirmed acts as
                // the user confirming the query.
                var search = Shell.GetSearchHandler(home);
                search.Query = "1001";
                ((ISearchHandlerController)search).QueryConfirmed();
            });
            // The list is looked up once, and WaitUntil rereads its ItemsSource on the main thread
            // until exactly one task shows as TroubleShooting.
            var list = app.Find<CollectionView>().Single();
            app.WaitUntil(() => (list.ItemsSource as ICollection)?.Count == 1 && ((IList<vWorkTaskInfo>)list.ItemsSource)[0].ProgressStatus == "TroubleShooting", "the task");
        }

        /// <summary>
        /// Taps ACTN on the task's card on Home: no part used, so the close page opens.
        /// </summary>
        internal static WorkTaskClosePage OpenClosePage(AppDriver app)
        {
            // The task's card exists only after ShowItems builds the list's item views, and the
            // first view is the one task found.
            app.Click(app.ShowItems()[0], "ACTN");
            // Answer returns the dialog's text, and "No" says no part was used.
            Assert.Equal("Confirm: Work Order: Did you use a part? [Yes/No]", app.Answer("No"));
            var page = app.WaitForPage<WorkTaskClosePage>();
            // The page shows before its close data loads, so reading CloseInfo earlier could meet
            // null.
            app.WaitUntil(() => page.CloseData?.CloseInfo != null, "the close data");
            return page;
        }

        [Fact]
        public void CompleteWithCodesTemplateAndBillableReason()
        {
            // The app is disposed before the server, since the inner using ends first.
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                FindTroubleShootingTask(server, app, 9);
                var page = OpenClosePage(app);
                Assert.Equal("WO-00001001 Close", app.Run(() => page.Title));
                // The stored major code is not one of hers, so none is picked yet.
                app.Click("Complete");
                // Completing with no major code picked only raises this alert and leaves the page
                // open.
                Assert.Equal("Alert: WO-00001001 Close: Please select major solution code [Ok]", app.Answer("Ok"));

                // Only pickers that are visible, and whose parent is visible too, are counted,
                // which leaves out hidden pickers.
                var pickers = app.Find<Picker>(p => p.IsVisible && ((View)p.Parent).IsVisible);
                Assert.Equal(new[] { "Major Solution", "Minor Solution", "Barrier Code" }, pickers.Select(p => p.Title));
                // Major code 9 has SCTypeID 2, outside her group, so only NONE and Hardware are
                // offered.
                Assert.Equal(new[] { "NONE", "Hardware" }, app.Run(() => pickers[0].Items.ToArray()));
                // Index 1 skips NONE: Hardware here, then Replaced and No access below, each with
                // ID 1.
                app.Run(() => pickers[0].SelectedIndex = 1);
                app.Run(() => pickers[1].SelectedIndex = 1);
                app.Run(() => pickers[2].SelectedIndex = 1);
                // The image buttons come in tree order: the first opens the remark templates, the
                // second the billable reasons.
                var buttons = app.Find<ImageButton>();
                app.Run(() => ((IButtonController)buttons[0]).SendClicked());
                Assert.Equal("[dialog] Remark Template (Done | Cancel)", app.Answer("Done"));
                app.Run(() => ((IButtonController)buttons[1]).SendClicked());
                Assert.Equal("[dialog] Billable Reason (Customer damage | Cancel)", app.Answer("Customer damage"));
                app.SetEntry("Return Travel", "1.5");
                // The chosen reason reaches CloseInfo only after the dialog's answer is handled,
                // so the test waits for it.
                app.WaitUntil(() => page.CloseData.CloseInfo.BillableReason == "Customer damage", "the reason");
                // The template's {Tech} became Tina Tech and {CustomerName} became Acme Downtown.
                Assert.Equal("Tina Tech fixed it at Acme Downtown", page.CloseData.CloseInfo.Remark);
                app.Click("Complete");
                Assert.Equal("Alert: WO-00001001 Close: Completed [Ok]", app.Answer("Ok"));

                var home = app.WaitForPage<WorkTasksPage>();
                app.WaitUntil(() => home.WorkTaskData.WorkTasks[0].Status == "Closed", "the closed task");
                var line = server.Query("SELECT * FROM eWorkOrderLine WHERE WorkOrderID = 1001").Rows[0];
                Assert.Equal(("Closed", "Completed", 1, 1, 1, 1.5, "Customer damage"), ((string)line["Status"], (string)line["ProgressStatus"],
                    (int)line["SCMajorID"], (int)line["SCMinorID"], (int)line["BarrierCodeID"], Convert.ToDouble(line["ReturnTravel"]), (string)line["BillableReason"]));
                Assert.False(line["CompleteTime"] is DBNull);
                var remarks = server.Query("SELECT WorkOrderRemarkID, RemarkType, Content FROM eWorkOrderRemark WHERE WorkOrderID = 1001 ORDER BY WorkOrderRemarkID").Rows;
                // The line's ClosingRemarkID is the first remark's ID, that is, the external
                // remark from the template.
                Assert.Equal(line["ClosingRemarkID"], remarks[0]["WorkOrderRemarkID"]);
                Assert.Equal(("External", "Tina Tech fixed it at Acme Downtown"), ((string)remarks[0]["RemarkType"], (string)remarks[0]["Content"]));
                Assert.Equal(("Internal", "*** Task 1. Completed By Tina Tech"), ((string)remarks[1]["RemarkType"], (string)remarks[1]["Content"]));
                // No eMutex row is left after closing.
                Assert.Equal(0, server.Query("SELECT * FROM eMutex").Rows.Count);
            }
        }

        [Fact]
        public void SuspendAddsAFollowUpLineAndCancelSavesNothing()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                FindTroubleShootingTask(server, app);
                OpenClosePage(app);
                // The close page has a single Editor, which holds the remark.
                var remark = app.Find<Editor>().Single();
                app.Run(() => remark.Text = "Needs a new board");
                app.Click("Suspend");
                // A null answer cancels the reason prompt, and nothing is suspended.
                Assert.Equal("[prompt] Suspend Work Order: Please Specify Reason (OK | Cancel)", app.Answer(null));
                app.Click("Suspend");
                // This time the prompt gets a reason, which is appended to the remark.
                app.Answer("Board on order");
                Assert.Equal("Alert: WO-00001001 Close: Suspended [Ok]", app.Answer("Ok"));

                app.WaitForPage<WorkTasksPage>();
                var lines = server.Query("SELECT LineNumber, Status, TechnicianID, SCMajorID FROM eWorkOrderLine WHERE WorkOrderID = 1001 ORDER BY LineNumber").Rows;
                Assert.Equal(2, lines.Count);
                Assert.Equal((1, "Closed", 0), ((int)lines[0]["LineNumber"], (string)lines[0]["Status"], (int)lines[0]["SCMajorID"]));
                Assert.Equal((2, "Open", 1), ((int)lines[1]["LineNumber"], (string)lines[1]["Status"], (int)lines[1]["TechnicianID"]));
                var remarks = server.Query("SELECT Content FROM eWorkOrderRemark WHERE WorkOrderID = 1001 ORDER BY WorkOrderRemarkID").Rows;
                // The typed remark and the suspend reason form one remark, joined by a newline.
                Assert.Equal(new[] { "Needs a new board\nSuspend Reason: Board on order", "*** Task 1. Suspended By Tina Tech" },
                    remarks.Cast<global::System.Data.DataRow>().Select(r => (string)r["Content"]));
            }
        }
    }
}
