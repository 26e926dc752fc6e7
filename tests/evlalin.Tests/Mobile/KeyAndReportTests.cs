/*
 * Tests the key-status screens and the reports against a seeded server. One test starts carrying a
 * key and then stores it. Another lists the keys of the user's team, or of everyone for a user
 * holding the view-all permission. A third builds the after-hours report as a page and as a PDF,
 * and opens a report from the server. Audit reads the one key-audit row, Keys flattens the
 * technician key list into a string, and OpenTechKeyStatus logs a given user in and navigates to
 * that list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using evlalin.mobile;
using evlalin.Tests.Core;
using Xamarin.Forms;
using Xunit;

namespace evlalin.Tests.Mobile
{
    /// <summary>
    /// The xUnit collection named App keeps these tests from running in parallel with other test
    /// classes in the same collection.
    /// </summary>
    [Collection("App")]
    public class KeyAndReportTests
    {
        const string Rows = @"<eTechnician UserID='1' Status='Active' />
  <eSetting SettingName='mobile.workOrder.hiddenCustomers' SettingValue='0' />
";

        /// <summary>
        /// On the README's rows, where Tina's team is only her.
        /// </summary>
        [Fact]
        public void StartCarryingTheKeyThenStoreIt()
        {
            // The server starts with no extra rows and takes its data from the README seed passed
            // on the command line.
            using (var server = ServerFixture.Start("", "--seed", ServerFixture.ReadmeSeed))
            using (var app = new AppDriver(server))
            {
                app.LogIn();
                app.WaitForPage<WorkTasksPage>();
                app.Tap("Key Status");
                var page = app.WaitForPage<KeyStatusPage>();
                // NA is shown while no key audit exists.
                app.WaitUntil(() => page.FindByName<Label>("c_status").Text == "NA", "no key");
                app.Click("Start Carrying Key");
                app.WaitUntil(() => page.FindByName<Label>("c_status").Text == "Carrying", "the key carried");
                // A started, still-open audit for technician 1 reads (1, false, true).
                Assert.Equal((1, false, true), Audit(server));

                app.Click("Store Key");
                app.WaitForPage<StoreKeyPage>();
                app.Click("Store");
                // Store is refused until a storage place is picked.
                Assert.Equal("Alert: Store Key: Select where the key is stored [Ok]", app.Answer("Ok"));
                var storage = app.Find<Picker>().Single();
                app.Run(() => storage.SelectedItem = "Locker");
                app.Click("Store");
                app.WaitForPage<KeyStatusPage>();
                app.WaitUntil(() => page.FindByName<Label>("c_status").Text == "Stored", "the key stored");
                // Storing sets EndTime on that same audit row, since Audit still finds exactly one
                // row.
                Assert.Equal((1, false, false), Audit(server));
                Assert.Equal("Locker", server.Query("SELECT Storage FROM eKeyAudit").Rows[0]["Storage"]);
                app.Click("View Tech Key Status");
                app.WaitForPage<TechKeyStatusPage>();
                var list = app.Find<CollectionView>().Single();
                // The team list shows user 1 alone, with the key in the Locker.
                app.WaitUntil(() => Keys(list) == "Tina Tech: Locker", "the team's keys");
            }
        }

        /// <summary>
        /// The technician, whether the key audit is started and whether it is still open.
        /// </summary>
        static (int, bool, bool) Audit(ServerFixture server)
        {
            // Single throws unless the table holds exactly one row, so any step that added a
            // second audit would fail here.
            var row = server.Query("SELECT TechnicianID, StartTime, EndTime FROM eKeyAudit").Rows.Cast<global::System.Data.DataRow>().Single();
            // StartTime is tested for DBNull, so false in the second slot means the audit has
            // started.
            return (Convert.ToInt32(row["TechnicianID"]), row["StartTime"] is DBNull, row["EndTime"] is DBNull);
        }

        [Fact]
        public void SeeTheTeamsKeysOrWithThePermissionEveryones()
        {
            // Times are built relative to now, in sortable "s" format, so each audit's age stays
            // the same whenever the test runs.
            var hoursAgo = new Func<int, string>(h => DateTime.Now.AddHours(-h).ToString("s"));
            // User 1 has an old closed audit and a newer open one, user 2 a closed one stored at
            // Warehouse, and user 3 an open one. Team 1 holds users 1 and 3, and only user 2 holds
            // the view-all permission.
            var rows = Rows + $@"<eUser UserID='3' UserName='Uma Usher' />
  <eTechnician UserID='2' Status='Active' />
  <eTechnician UserID='3' Status='Active' />
  <eTeamMember TeamID='1' UserID='1' />
  <eTeamMember TeamID='1' UserID='3' />
  <ePermission PermissionName='MobileViewAllTechKeyStatus' UserID='2' />
  <eKeyAudit KeyAuditID='1' TechnicianID='1' StartTime='{hoursAgo(30)}' StartTimeLocal='{hoursAgo(30)}' EndTime='{hoursAgo(29)}' Storage='Home' />
  <eKeyAudit KeyAuditID='2' TechnicianID='2' StartTime='{hoursAgo(5)}' StartTimeLocal='{hoursAgo(5)}' EndTime='{hoursAgo(4)}' Storage='Warehouse' />
  <eKeyAudit KeyAuditID='3' TechnicianID='3' StartTime='{hoursAgo(3)}' StartTimeLocal='{hoursAgo(3)}' />
  <eKeyAudit KeyAuditID='4' TechnicianID='1' StartTime='{hoursAgo(2)}' StartTimeLocal='{hoursAgo(2)}' />
";
            using (var server = ServerFixture.Start(rows))
            using (var app = new AppDriver(server))
            {
                // Tina's team; she may not see everyone's.
                var list = OpenTechKeyStatus(app, "tech@example.com", "Secret#1");
                // User 1 is shown as carrying, so her newer open audit wins over the older closed
                // one.
                app.WaitUntil(() => Keys(list) == "Tina Tech: carrying, Uma Usher: carrying", "the team's keys");
                var all = app.Find<Button>(b => b.Text == "All").Single();
                // Without the permission, the All button is present but hidden.
                Assert.False(app.Run(() => all.IsVisible));

                // Sam may see everyone's; he is in no team.
                app.Back();
                app.WaitForPage<KeyStatusPage>();
                app.Tap("Logout");
                list = OpenTechKeyStatus(app, "super@example.com", "Secret#2");
                all = app.Find<Button>(b => b.Text == "All").Single();
                // The button's visibility is waited for, because it can change after the page has
                // loaded.
                app.WaitUntil(() => all.IsVisible, "the All button");
                app.Click("All");
                // Everyone is listed with their latest state: user 2's key is stored at Warehouse,
                // and the other two are carrying.
                app.WaitUntil(() => Keys(list) == "Sam Super: Warehouse, Tina Tech: carrying, Uma Usher: carrying", "everyone's keys");
                app.Click("My Team");
                // User 2 is in no team, so My Team leaves ItemsSource null and Keys returns null.
                app.WaitUntil(() => Keys(list) == null, "no team");
                // The empty team view raises no dialog.
                Assert.Empty(app.NewDialogs());
            }
        }

        static CollectionView OpenTechKeyStatus(AppDriver app, string email, string password)
        {
            app.LogIn(email, password);
            app.WaitForPage<WorkTasksPage>();
            app.Tap("Key Status");
            app.WaitForPage<KeyStatusPage>();
            app.Click("View Tech Key Status");
            app.WaitForPage<TechKeyStatusPage>();
            return app.Find<CollectionView>().Single();
        }

        [Fact]
        public void AfterHoursReportAsPageAndPdfAndAReportFromTheServer()
        {
            // Work order 1002 was worked on a Saturday (after hours all day), 1003 on a Wednesday
            // around noon UTC (within 8:00-17:00 here).
            var rows = Rows + @"<eWorkOrder WorkOrderID='1002' StoreID='0' Status='Closed' ProblemDescription='No power' />
  <eWorkOrderLine WorkOrderID='1002' LineNumber='1' Status='Closed' TechnicianID='1' CreatedTime='2026-11-28T13:00:00' DispatchTime='2026-11-28T13:30:00' ArrivalTime='2026-11-28T14:00:00' CompleteTime='2026-11-28T15:30:00' ReturnTravel='30' />
  <eWorkOrder WorkOrderID='1003' StoreID='0' Status='Closed' />
  <eWorkOrderLine WorkOrderID='1003' LineNumber='1' Status='Closed' TechnicianID='1' CreatedTime='2026-11-25T11:00:00' DispatchTime='2026-11-25T11:30:00' ArrivalTime='2026-11-25T12:00:00' CompleteTime='2026-11-25T13:00:00' />
";
            using (var server = ServerFixture.Start(rows))
            using (var app = new AppDriver(server))
            {
                app.LogIn();
                app.WaitForPage<WorkTasksPage>();
                app.Tap("After Hours Report");
                app.WaitForPage<AfterHourRptPage>();
                var dates = app.Find<DatePicker>();
                // The start date is set after the end date so that Generate is rejected.
                app.Run(() => (dates[0].Date, dates[1].Date) = (new DateTime(2026, 11, 30), new DateTime(2026, 11, 29)));
                app.Click("Generate");
                Assert.Equal("Alert: After Hours Report: `start' must be less than `end'. [Ok]", app.Answer("Ok"));

                // Moving the start date earlier gives a valid range covering both seeded work
                // orders.
                app.Run(() => dates[0].Date = new DateTime(2026, 11, 23));
                app.Click("Generate");
                var viewer = app.WaitForPage<RptViewerPage>();
                var web = app.Find<WebView>().Single();
                app.WaitUntil(() => web.Source != null, "the report shown");
                var html = app.Run(() => ((HtmlWebViewSource)web.Source).Html);
                // Only work order 1002 appears, with its number padded to eight digits; 1003 falls
                // within working hours and is left out.
                Assert.Contains("<td>00001002</td>", html);
                Assert.DoesNotContain("00001003", html);
                // The arrival-to-completion span on 1002's line is 90 minutes, which is 1.50
                // hours.
                Assert.Contains("<td style=\"text-align: right\">1.50</td>", html);
                Assert.Equal("After Hours Report", app.Run(() => viewer.Title));

                app.Back();
                app.WaitForPage<AfterHourRptPage>();
                // The count of opened entries is recorded first, so the wait below detects the new
                // file rather than an earlier one.
                var opened = Xamarin.Essentials.Launcher.Opened.Count;
                app.Click("PDF File");
                app.WaitUntil(() => Xamarin.Essentials.Launcher.Opened.Count > opened, "the PDF");
                var pdf = Xamarin.Essentials.Launcher.Opened.Last();
                Assert.Equal(Path.Combine(Xamarin.Essentials.FileSystem.CacheDirectory, "AfterHour.pdf"), pdf);
                // A PDF file begins with the %PDF header.
                Assert.StartsWith("%PDF", File.ReadAllText(pdf));

                // A report name that is only white space is rejected, and the exception's message
                // surfaces as an alert.
                app.Run(() => UIHelper.ViewReport(" ", new Dictionary<string, object>()));
                Assert.Equal("Alert: View Report: `reportNames' may not contain any string swhich are empty or white space. (Parameter 'reportNames') [Ok]", app.Answer("Ok"));
                app.Run(() => UIHelper.ViewReport("WorkOrder", new Dictionary<string, object> { ["WorkOrderID"] = 1002 }));
                // The server report is saved as WorkOrder.pdf and opened. Its text names the
                // report and the user who ran it.
                app.WaitUntil(() => Xamarin.Essentials.Launcher.Opened.Last().EndsWith("WorkOrder.pdf"), "the report");
                var report = File.ReadAllText(Xamarin.Essentials.Launcher.Opened.Last());
                Assert.Contains("(Report: WorkOrder) '", report);
                Assert.Contains("(User: 1) '", report);
            }
        }

        static string Keys(CollectionView list)
        {
            // An unloaded list gives null rather than an empty string, which is how "no team" is
            // told apart. A row with no Storage means the key is being carried.
            return list.ItemsSource == null ? null : string.Join(", ", list.ItemsSource.Cast<vKeyAudit>().Select(k => k.UserName + ": " + (k.Storage ?? "carrying")));
        }
    }
}
