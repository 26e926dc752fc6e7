using System;
using System.Linq;
using evlalin.mobile;
using evlalin.Tests.Core;
using Xamarin.Forms;
using Xunit;

namespace evlalin.Tests.Mobile
{
    [Collection("App")]
    public class KeyAndReportTests
    {
        const string Rows = @"<eTechnician UserID='1' Status='Active' />
  <eSetting SettingName='mobile.workOrder.hiddenCustomers' SettingValue='0' />
";

        [Fact]
        public void StartCarryingTheKeyThenStoreIt()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                app.LogIn();
                app.WaitForPage<WorkTasksPage>();
                app.Tap("Key Status");
                var page = app.WaitForPage<KeyStatusPage>();
                app.WaitUntil(() => page.FindByName<Label>("c_status").Text == "NA", "no key");
                app.Click("Start Carrying Key");
                app.WaitUntil(() => page.FindByName<Label>("c_status").Text == "Carrying", "the key carried");
                Assert.Equal((1, false, true), Audit(server));

                app.Click("Store Key");
                app.WaitForPage<StoreKeyPage>();
                app.Click("Store");
                Assert.Equal("Alert: Store Key: Select where the key is stored [Ok]", app.Answer("Ok"));
                var storage = app.Find<Picker>().Single();
                app.Run(() => storage.SelectedItem = "Locker");
                app.Click("Store");
                app.WaitForPage<KeyStatusPage>();
                app.WaitUntil(() => page.FindByName<Label>("c_status").Text == "Stored", "the key stored");
                Assert.Equal((1, false, false), Audit(server));
                Assert.Equal("Locker", server.Query("SELECT Storage FROM eKeyAudit").Rows[0]["Storage"]);
            }
        }

        /// <summary>
        /// The technician, whether the key audit is started and whether it is still open.
        /// </summary>
        static (int, bool, bool) Audit(ServerFixture server)
        {
            var row = server.Query("SELECT TechnicianID, StartTime, EndTime FROM eKeyAudit").Rows.Cast<global::System.Data.DataRow>().Single();
            return (Convert.ToInt32(row["TechnicianID"]), row["StartTime"] is DBNull, row["EndTime"] is DBNull);
        }

        [Fact]
        public void SeeTheTeamsKeysOrWithThePermissionEveryones()
        {
            var hoursAgo = new Func<int, string>(h => DateTime.Now.AddHours(-h).ToString("s"));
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
                app.WaitUntil(() => Keys(list) == "Tina Tech: carrying, Uma Usher: carrying", "the team's keys");
                var all = app.Find<Button>(b => b.Text == "All").Single();
                Assert.False(app.Run(() => all.IsVisible));

                // Sam may see everyone's; he is in no team.
                app.Back();
                app.WaitForPage<KeyStatusPage>();
                app.Tap("Logout");
                list = OpenTechKeyStatus(app, "super@example.com", "Secret#2");
                all = app.Find<Button>(b => b.Text == "All").Single();
                app.WaitUntil(() => all.IsVisible, "the All button");
                app.Click("All");
                app.WaitUntil(() => Keys(list) == "Sam Super: Warehouse, Tina Tech: carrying, Uma Usher: carrying", "everyone's keys");
                app.Click("My Team");
                app.WaitUntil(() => Keys(list) == null, "no team");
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

        static string Keys(CollectionView list)
        {
            return list.ItemsSource == null ? null : string.Join(", ", list.ItemsSource.Cast<vKeyAudit>().Select(k => k.UserName + ": " + (k.Storage ?? "carrying")));
        }
    }
}
