using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using evlalin.mobile;
using evlalin.Tests.Core;
using Xamarin.Forms;
using Xunit;

namespace evlalin.Tests.Mobile
{
    [Collection("App")]
    public class PersonalToolsTests
    {
        /// <summary>
        /// Tina (user 1) is a technician; Home needs its setting.
        /// </summary>
        const string Rows = @"<eTechnician UserID='1' Status='Active' />
  <eSetting SettingName='mobile.workOrder.hiddenCustomers' SettingValue='0' />
";

        [Fact]
        public void ForgotPasswordMailsATemporaryPasswordThatLogsIn()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                app.WaitForPage<LoginPage>();
                app.SetEntry("Email", "tech@example.com");
                var link = app.Find<Label>(l => l.Text == "Forgot Password").Single();
                app.Run(() => ((TapGestureRecognizer)link.GestureRecognizers[0]).SendTapped(link));
                Assert.Equal("Confirm: : A temporary password will be sent to your email. Continue? [Yes/No]", app.Answer("No"));
                app.Run(() => ((TapGestureRecognizer)link.GestureRecognizers[0]).SendTapped(link));
                app.Answer("Yes");
                app.WaitUntil(() => Directory.Exists(server.MailDir) && Directory.GetFiles(server.MailDir).Length > 0, "the mail");
                var mail = File.ReadAllText(Directory.GetFiles(server.MailDir).Single());
                Assert.Contains("To: tech@example.com", mail);
                Assert.Equal(1, server.Query("SELECT * FROM eTemporaryPassword WHERE UserID = 1").Rows.Count);

                app.LogIn("tech@example.com", Regex.Match(mail, @"temporary password is (\S+)").Groups[1].Value);
                app.WaitForPage<WorkTasksPage>();
            }
        }

        [Fact]
        public void ChangePasswordKeepsItsRulesAndTheServerRefusesAWrongCurrentOne()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                app.LogIn();
                app.WaitForPage<WorkTasksPage>();
                app.Tap("Change Password");
                app.WaitForPage<ChangePasswordPage>();
                app.SetEntry("Current Password", "Secret#1");
                app.SetEntry("New Password", "Better#pass");
                app.SetEntry("Confirm New Password", "Better#pass");
                app.Click("Change");
                Assert.Equal("Alert: Change Password: New password has to be at lease 6 characters, with lower, upper and special characters [Ok]", app.Answer("Ok"));

                app.SetEntry("Current Password", "Secret#9");
                app.SetEntry("New Password", "Better#2");
                app.SetEntry("Confirm New Password", "Better#2");
                app.Click("Change");
                Assert.Equal("Alert: Change Password: The current password is wrong. [Ok]", app.Answer("Ok"));

                app.SetEntry("Current Password", "Secret#1");
                app.Click("Change");
                Assert.Equal("Alert: Change Password: Password Changed. Please logout and login again [Ok]", app.Answer("Ok"));
                app.Click("Cancel");
                app.WaitForPage<WorkTasksPage>();
                app.Tap("Logout");
                app.LogIn("tech@example.com", "Secret#1");
                Assert.Equal("Alert: LANSARA Mobile: Invalid email or password. [Ok]", app.Answer("Ok"));
                app.LogIn("tech@example.com", "Better#2");
                app.WaitForPage<WorkTasksPage>();
            }
        }
    }
}
