/*
 * Tests the four screens a task's detail page opens with INFO, HIST, CONT and HELP, each against
 * the rows in Rows. OpenTask reuses RemarkTests.ShowMyTasks, taps the first card, and waits for
 * the page's parts list so later clicks don't race its loading. Sheet, used by the info and
 * history tests, reads the HTML given to the WebView on WorkOrderInfoPage. The contract and help
 * tests check both the screen and the rows the server writes: the changed work order line, the
 * logged remark and the new eHelpRequest.
 */
using System;
using System.Linq;
using evlalin.mobile;
using evlalin.Tests.Core;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xunit;

namespace evlalin.Tests.Mobile
{
    [Collection("App")]
    public class TaskInfoTests
    {
        /// <summary>
        /// Tina's task 1001 is at Acme Downtown (store 1), which had work order 990 before; 995 is
        /// at another store. Store 1 has contract 50 on a receipt printer, covered all day.
        /// </summary>
        const string Rows = @"<eTechnician UserID='1' Status='Active' />
  <eSetting SettingName='mobile.workOrder.hiddenCustomers' SettingValue='0' />
  <eTimeZone TimeZoneID='Eastern Standard Time' SerializedString='Eastern Standard Time;-300;(UTC-05:00) Eastern Time;Eastern Standard Time;Eastern Standard Time;;' />
  <eCustomer CustomerID='1' AccountNumber='ACME01' BizName='Acme Stores' />
  <eStore StoreID='1' CustomerID='1' StoreName='Acme Downtown' SiteID='D01' Province='ON' Country='CA' />
  <eItem ItemID='7' ItemName='Receipt printer TM-88' />
  <eWorkOrder WorkOrderID='990' StoreID='1' StoreName='Acme Downtown' Status='Closed' TimeZone='Eastern Standard Time' CreatedTimeLocal='2025-06-01T09:00:00' ProblemDescription='Drawer stuck' />
  <eWorkOrderLine WorkOrderID='990' LineNumber='1' ProgressStatus='Completed' TechnicianID='1' ItemID='7' HardwareOrSoftware='Hardware' />
  <eWorkOrder WorkOrderID='995' StoreID='2' StoreName='Acme Uptown' Status='Open' />
  <eWorkOrderRemark WorkOrderRemarkID='1' WorkOrderID='1001' UserID='2' UserName='Sam Super' Time='2026-01-05T14:00:00' TimeLocal='2026-01-05T09:00:00' Content='Customer called in.' RemarkType='Internal' />
  <eID IDName='WorkOrderRemarkID' CurrentID='1' />
  <eProductType ProductTypeID='3' Code='PRN' Name='Printer' HardwareOrSoftware='Hardware' />
  <eContract ContractID='50' StoreID='1' Status='Active' />
  <eContractRevision ContractID='50' RevisionNumber='1' ContractType='Hardware' HardwareCoverageID='9' />
  <eContractItem ContractID='50' RevisionNumber='1' ContractItemID='501' SectionNumber='1' Description='TM-88 at the front till' ItemID='7' ProductTypeID='3' Quantity='1' ContractStartDate='2020-01-01' ContractEndDate='2099-12-31' HardwareOrSoftware='Hardware' />
  <eCoverageDetail CoverageID='9' Day='Sunday' StartTime='1972-01-01T00:00:00' EndTime='1972-01-01T00:00:00' />
  <eCoverageDetail CoverageID='9' Day='Monday' StartTime='1972-01-01T00:00:00' EndTime='1972-01-01T00:00:00' />
  <eCoverageDetail CoverageID='9' Day='Tuesday' StartTime='1972-01-01T00:00:00' EndTime='1972-01-01T00:00:00' />
  <eCoverageDetail CoverageID='9' Day='Wednesday' StartTime='1972-01-01T00:00:00' EndTime='1972-01-01T00:00:00' />
  <eCoverageDetail CoverageID='9' Day='Thursday' StartTime='1972-01-01T00:00:00' EndTime='1972-01-01T00:00:00' />
  <eCoverageDetail CoverageID='9' Day='Friday' StartTime='1972-01-01T00:00:00' EndTime='1972-01-01T00:00:00' />
  <eCoverageDetail CoverageID='9' Day='Saturday' StartTime='1972-01-01T00:00:00' EndTime='1972-01-01T00:00:00' />
";

        /// <summary>
        /// Logs Tina in and taps the card of her task 1001, at store 1.
        /// </summary>
        static WorkTaskDetailPage OpenTask(ServerFixture server, AppDriver app)
        {
            RemarkTests.ShowMyTasks(server, app);
            // The first StackLayout with a gesture recognizer is taken as the card of order 1001.
            app.Touch(app.Find<StackLayout>(s => s.GestureRecognizers.Count > 0).First());
            var page = app.WaitForPage<WorkTaskDetailPage>();
            // The parts list is the last thing the page loads.
            app.WaitUntil(() => BindableLayout.GetItemsSource(page.FindByName<StackLayout>("c_actions")) != null, "the task");
            return page;
        }

        [Fact]
        public void TheWorkOrderSheetShowsTheOrderItsTasksAndRemarks()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                OpenTask(server, app);
                app.Click("INFO");
                // Sheet waits for the info page and its WebView source, so this one call both
                // waits and returns the HTML.
                var html = Sheet(app);
                // Order IDs are padded with zeros to eight digits, so 1001 shows as 00001001.
                Assert.Contains("<tr><td>Order ID</td><td>00001001</td></tr><tr><td>Store</td><td>Acme Downtown</td></tr>", html);
                Assert.Contains("<tr><th colspan=\"2\"> Task 1</th></tr>", html);
                Assert.Contains("<tr><td>Technician</td><td>Tina Tech</td></tr>", html);
                Assert.Contains("<tr><td colspan=\"2\">Customer called in.</td></tr>", html);

                // An order gone from the server shows a blank sheet and no error.
                app.Back();
                app.WaitForPage<WorkTaskDetailPage>();
                // The order is deleted while the detail page stays open, so the next INFO finds
                // nothing to load.
                server.Query("DELETE FROM eWorkOrder WHERE WorkOrderID = 1001");
                app.Click("INFO");
                // An empty sheet together with no new dialogs shows that the missing order is
                // handled without any alert.
                Assert.Equal("", Sheet(app));
                Assert.Empty(app.NewDialogs());
            }
        }

        /// <summary>
        /// Waits for WorkOrderInfoPage and for its only WebView to get a Source, then reads the
        /// HTML through app.Run. The cast throws if the source is not an HtmlWebViewSource.
        /// </summary>
        static string Sheet(AppDriver app)
        {
            var page = app.WaitForPage<WorkOrderInfoPage>();
            var web = app.Find<WebView>().Single();
            app.WaitUntil(() => web.Source != null, "the sheet");
            return app.Run(() => ((HtmlWebViewSource)web.Source).Html);
        }

        [Fact]
        public void TheStoreHistoryListsItsOrdersWithTheirItems()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                OpenTask(server, app);
                app.Click("HIST");
                app.WaitForPage<HistoryPage>();
                var list = app.Find<CollectionView>().Single();
                app.WaitUntil(() => list.ItemsSource != null, "the history");
                app.ShowItems();
                // History is per store: order 990 at store 1 is listed after 1001, and 995 at
                // store 2 is absent.
                Assert.Equal(new[] { "00001001", "00000990" }, app.Find<Label>(l => l.Text?.StartsWith("0000") == true).Select(l => l.Text));
                Assert.Single(app.Find<Label>(l => l.Text == "Item: Receipt printer TM-88"));

                // Index 1 is the second card, order 990, and touching it opens the info sheet for
                // that order.
                app.Touch(app.Find<StackLayout>(s => s.GestureRecognizers.Count > 0)[1]);
                Assert.Contains("<tr><td>Order ID</td><td>00000990</td></tr>", Sheet(app));
            }
        }

        [Fact]
        public void ContractCoverageIsShownAndItsItemSetToTheTask()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                OpenTask(server, app);
                app.Click("CONT");
                app.WaitForPage<ContractPage>();
                var list = app.Find<CollectionView>().Single();
                app.WaitUntil(() => list.ItemsSource != null, "the contracts");
                app.ShowItems();
                // Coverage rows whose start and end are both midnight show as "all day", one per
                // day starting from Sunday. SW is empty because the revision has only a
                // HardwareCoverageID, and the ContractType Hardware shows as HARD.
                Assert.Equal(new[] { "Contract: 50", "Type: HARD", "HW: Sun all day | Mon all day | Tue all day | Wed all day | Thu all day | Fri all day | Sat all day", "SW: ",
                    "TM-88 at the front till", "On Contract" }, app.Find<Label>().Select(l => l.Text));

                // Saying No changes nothing.
                app.Swipe("TM-88 at the front till", "Set To WO");
                // After No, the second swipe asks again; the database check below would catch any
                // change made by the first one.
                Assert.Equal("Confirm: Contract: Update the work order with this item? [Yes/No]", app.Answer("No"));
                app.Swipe("TM-88 at the front till", "Set To WO");
                Assert.Equal("Confirm: Contract: Update the work order with this item? [Yes/No]", app.Answer("Yes"));
                // The toast is the signal that the item was saved. SnackBar.Shown is read under
                // its lock, as in the help test.
                app.WaitUntil(() => { lock (SnackBar.Shown) return SnackBar.Shown.LastOrDefault() == "Work Order Item Changed"; }, "the item set");
                // Setting the item writes both ItemID 7 and ContractItemID 501 onto the task's
                // line.
                var line = server.Query("SELECT ItemID, ContractItemID FROM eWorkOrderLine WHERE WorkOrderID = 1001").Rows[0];
                Assert.Equal((7, 501), (Convert.ToInt32(line["ItemID"]), Convert.ToInt32(line["ContractItemID"])));
                // The change is also logged as exactly one Internal remark naming the task number,
                // the item description and the user.
                Assert.Equal(new object[] { "Internal" }, server.Query("SELECT RemarkType FROM eWorkOrderRemark WHERE Content = '*** Task 1. Item changed to TM-88 at the front till by Tina Tech'")
                    .Rows.Cast<global::System.Data.DataRow>().Select(r => r[0]));
            }
        }

        [Fact]
        public void HelpIsAskedWithAReason()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                OpenTask(server, app);
                app.Click("HELP");
                app.WaitForPage<AskForHelpPage>();
                // Toasts already shown are counted so that the wait looks only at ones added after
                // this Submit.
                int toasts;
                lock (SnackBar.Shown)
                    toasts = SnackBar.Shown.Count;
                app.Click("Submit");
                app.WaitUntil(() => { lock (SnackBar.Shown) return SnackBar.Shown.Skip(toasts).Contains("Please enter reason for help"); }, "the toast");
                // A Submit with an empty reason writes nothing to the server.
                Assert.Equal(0, server.Query("SELECT * FROM eHelpRequest").Rows.Count);

                app.SetEntry("Reason For Help", "Printer driver will not install");
                app.Click("Submit");
                Assert.Equal("Alert: Ask For Help: Help submitted. You will receive a message once help is dispatched [Ok]", app.Answer("Ok"));
                app.WaitForPage<WorkTaskDetailPage>();
                var row = server.Query("SELECT * FROM eHelpRequest").Rows.Cast<global::System.Data.DataRow>().Single();
                // The request records order 1001, user 1 as requester, the typed reason, status
                // Open and urgency level 1.
                Assert.Equal((1001, 1, "Printer driver will not install", "Open", 1), (Convert.ToInt32(row["WorkOrderID"]), Convert.ToInt32(row["RequestUserID"]), (string)row["Reason"], (string)row["Status"], Convert.ToInt32(row["UrgencyLevel"])));
            }
        }
    }
}
