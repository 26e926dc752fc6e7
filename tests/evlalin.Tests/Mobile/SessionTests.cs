/*
 * Tests login, logout, a scripted run of the Android host, and location reporting against a
 * ServerFixture seeded from Rows. A successful login sets the static App.UserID, App.Tech and
 * App.Access and stores the credentials in Preferences; logout sets App.UserID back to 0. User 2's
 * pending eWorkOrderPageRequest is why that user lands on AcknowledgePage instead of Home. Most
 * tests remove ReportLocation so no location reports run. Only the last test keeps it, to watch
 * eTechnicianPosition fill at the one-second interval.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using evlalin.mobile.Droid;
using evlalin.mobile;
using evlalin.Tests.Core;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace evlalin.Tests.Mobile
{
    [Collection("App")]
    public class SessionTests
    {
        /// <summary>
        /// Tina (user 1) and Sam (user 2) are technicians; Sam has a page request pending. No
        /// customer is hidden from Home (no mobile.workOrder.hiddenCustomers setting).
        /// </summary>
        const string Rows = @"<eTechnician UserID='1' Status='Active' ReportLocation='true' />
  <eTechnician UserID='2' Status='Active' />
  <eSetting SettingName='mapping.locationReportingInterval' SettingValue='1' />
  <eWorkOrderPageRequest GUID='5d1f0a52-7b6a-4c1e-9f3e-2a4b8c6d0e11' WorkOrderID='1001' ReceiverID='2' SenderID='1' Status='Pending' EntryTime='2026-01-05 10:00:00' />
";

        [Fact]
        public void LoginWithRightPasswordGoesHomeOrToPagingAndWrongOneStays()
        {
            // Removing ReportLocation turns location reporting off for user 1 in this test.
            using (var server = ServerFixture.Start(Rows.Replace("ReportLocation='true'", "")))
            using (var app = new AppDriver(server))
            {
                app.LogIn("tech@example.com", "wrong");
                Assert.Equal("Alert: LANSARA Mobile: Invalid email or password. [Ok]", app.Answer("Ok"));
                Assert.IsType<LoginPage>(app.CurrentPage);
                // A failed login leaves the app on LoginPage with no user set.
                Assert.Equal(0, App.UserID);

                app.LogIn("tech@example.com", "Secret#1");
                var home = app.WaitForPage<WorkTasksPage>();
                // SingleOrDefault requires Home to list exactly one task, order 1001.
                app.WaitUntil(() => home.WorkTaskData.WorkTasks?.SingleOrDefault()?.WorkOrderID == 1001, "Home's list");
                Assert.Equal(1, App.UserID);
                Assert.Equal("Tina Tech", App.Tech.UserName);
                Assert.False(string.IsNullOrEmpty(App.Access.Token));
                Assert.Equal("tech@example.com", Preferences.Get("Email", ""));
                Assert.Equal("Secret#1", Preferences.Get("Password", ""));
                // Shell item 0 must be hidden while a user is logged in; the next test checks it
                // is visible again after logout.
                Assert.False(app.Run(() => Shell.Current.Items[0].IsVisible));

                app.Tap("Logout");
                // User 2 ends on AcknowledgePage because of the pending page request whose
                // ReceiverID is 2.
                app.LogIn("super@example.com", "Secret#2");
                app.WaitForPage<AcknowledgePage>();
                Assert.Equal(2, App.UserID);
            }
        }

        [Fact]
        public void LogoutFromTheFlyoutOrByBackOnHome()
        {
            using (var server = ServerFixture.Start(Rows.Replace("ReportLocation='true'", "")))
            using (var app = new AppDriver(server))
            {
                app.LogIn("tech@example.com", "Secret#1");
                app.WaitForPage<WorkTasksPage>();
                // Back on Home asks for confirmation and logs out instead of leaving the app.
                app.Back();
                Assert.Equal("Confirm: LANSARA Mobile: Do you want to logout? [Yes/No]", app.Answer("Yes"));
                app.WaitForPage<LoginPage>();
                Assert.True(app.Run(() => Shell.Current.Items[0].IsVisible));
                Assert.Equal(0, App.UserID);

                app.LogIn("tech@example.com", "Secret#1");
                app.WaitForPage<WorkTasksPage>();
                app.Tap("Logout");
                app.WaitForPage<LoginPage>();
                Assert.Equal(0, App.UserID);
            }
        }

        [Fact]
        public void HostsUserLogsInAndOpensATaskByTouchingTheScreen()
        {
            using (var server = ServerFixture.Start(Rows.Replace("ReportLocation='true'", "")))
            {
                var output = new StringWriter();
                // Each run gets a fresh temporary root folder. The finally block ends the app
                // process and deletes that folder even if Run throws.
                FileSystem.RootDirectory = Path.Combine(Path.GetTempPath(), "evlalin-phone-" + Guid.NewGuid().ToString("N"));
                try
                {
                    // Run reads its commands line by line from the reader and prints each page it
                    // reaches to output. The script fills both fields, taps Login, then taps the
                    // card whose label is the order number padded with zeros.
                    AndroidHost.Program.Run(new[] { "--api", server.Server.BaseUrl }, new StringReader("type Email tech@example.com\ntype Password Secret#1\ntap Login\ntap 00001001\n"), output);
                }
                finally
                {
                    AppDriver.EndProcess();
                    Directory.Delete(FileSystem.RootDirectory, true);
                }
                var printed = output.ToString();
                // StartsWith pins the exact print format of the login page, including its line
                // layout and empty field values.
                Assert.StartsWith("[page] LoginPage \"\"\n  title: \n  label: CRC Mobile 6.0\n  field Email: \n  field Password: \n  button: Login\n", printed);
                Assert.Contains("\n[page] WorkTasksPage \"Work Tasks\"\n", printed);
                // The user waits for the page to fill in: it is printed with the task it shows.
                Assert.Contains("\n[page] WorkTaskDetailPage \"WO-00001001 Details\"\n  title: WO-00001001 Details\n  label: 00001001\n", printed);
            }
        }

        /// <summary>
        /// User 2 has no ReportLocation, so nothing is recorded. User 1 has it, with
        /// mapping.locationReportingInterval set to 1, so at least two rows about one second apart
        /// must appear, and none after logout.
        /// </summary>
        [Fact]
        public void LocationIsReportedEveryIntervalWhenTheTechReportsLocation()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                Geolocation.Position = new Location(40.75, -73.99);
                app.LogIn("super@example.com", "Secret#2");
                app.WaitForPage<AcknowledgePage>();
                // 1.5 seconds is longer than the one-second interval, so a report would have had
                // time to arrive if user 2 reported location.
                Thread.Sleep(1500);
                Assert.Equal(0, server.Query("SELECT * FROM eTechnicianPosition").Rows.Count);

                app.Tap("Logout");
                app.LogIn("tech@example.com", "Secret#1");
                app.WaitForPage<WorkTasksPage>();
                var sql = "SELECT UserID, Latitude, Longitude, Time FROM eTechnicianPosition ORDER BY Time";
                // Polls for two rows for up to AppDriver.Timeout instead of sleeping a fixed time.
                // The count is then asserted so that a timeout fails clearly.
                var end = DateTime.UtcNow + AppDriver.Timeout;
                while (server.Query(sql).Rows.Count < 2 && DateTime.UtcNow < end)
                    Thread.Sleep(100);
                var rows = server.Query(sql).Rows.Cast<global::System.Data.DataRow>().ToList();
                Assert.True(rows.Count >= 2);
                Assert.All(rows, r => Assert.Equal((1, 40.75, -73.99), (Convert.ToInt32(r["UserID"]), Convert.ToDouble(r["Latitude"]), Convert.ToDouble(r["Longitude"]))));
                var gap = (DateTime)rows[1]["Time"] - (DateTime)rows[0]["Time"];
                // The range allows for timer jitter around the one-second interval; for example,
                // rows at 10.00 s and 11.02 s give a gap of 1.02 s.
                Assert.InRange(gap.TotalSeconds, 0.95, 2.5);
                var notifications = (NotificationManager)app.Activity.GetSystemService(Context.NotificationService);
                // While reporting runs, the notification under
                // LocationService.SERVICE_RUNNING_NOTIFICATION_ID shows text starting with
                // "Updated At: ".
                Assert.StartsWith("Updated At: ", notifications.ActiveNotifications[LocationService.SERVICE_RUNNING_NOTIFICATION_ID].ContentText);

                app.Tap("Logout");
                app.WaitForPage<LoginPage>();
                var loggedOut = DateTime.UtcNow;
                // After logout, 2.5 seconds covers more than two intervals, so any row stamped
                // after loggedOut would mean reporting outlived the session.
                Thread.Sleep(2500);
                Assert.DoesNotContain(server.Query(sql).Rows.Cast<global::System.Data.DataRow>(), r => (DateTime)r["Time"] > loggedOut);
            }
        }
    }
}
