/*
 * Drives the technician's own screens end to end: forgotten and changed passwords, remark
 * templates and daily mileage. Each test seeds the server from `Rows`, logs in through an
 * `AppDriver` where needed, acts through the UI and checks server tables, the mail folder or the
 * clipboard. `Swipe` activates one left swipe item of a card, chosen by its text. The template ID
 * counter in the seed sets the IDs that new templates receive.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using evlalin.mobile;
using evlalin.Tests.Core;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace evlalin.Tests.Mobile
{
    [Collection("App")]
    public class PersonalToolsTests
    {
        /// <summary>
        /// Tina (user 1) is a technician with a remark template; Home needs its setting.
        /// </summary>
        const string Rows = @"<eTechnician UserID='1' Status='Active' />
  <eSetting SettingName='mobile.workOrder.hiddenCustomers' SettingValue='0' />
  <eRemarkTemplate RemarkTemplateID='1' UserID='1' TemplateName='Arrived' Template='Arrived at {ArrivalTime}' />
  <eRemarkTemplate RemarkTemplateID='2' UserID='2' TemplateName='Sam only' Template='-' />
  <eID IDName='RemarkTemplateID' CurrentID='2' />
";

        /// <summary>
        /// Requests a temporary password by mail and logs in with it.
        /// </summary>
        [Fact]
        public void ForgotPasswordMailsATemporaryPasswordThatLogsIn()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                app.WaitForPage<LoginPage>();
                app.SetEntry("Email", "tech@example.com");
                var link = app.Find<Label>(l => l.Text == "Forgot Password").Single();
                // The label has no button behaviour, so its first tap recognizer is fired
                // directly; answering No the first time sends nothing.
                app.Run(() => ((TapGestureRecognizer)link.GestureRecognizers[0]).SendTapped(link));
                Assert.Equal("Confirm: : A temporary password will be sent to your email. Continue? [Yes/No]", app.Answer("No"));
                app.Run(() => ((TapGestureRecognizer)link.GestureRecognizers[0]).SendTapped(link));
                app.Answer("Yes");
                // The test waits for the stored temporary password before reading the mail, so the
                // mail should already be written.
                app.WaitUntil(() => server.Query("SELECT * FROM eTemporaryPassword WHERE UserID = 1").Rows.Count == 1, "the temporary password");
                var mail = File.ReadAllText(Directory.GetFiles(server.MailDir).Single());
                Assert.Contains("To: tech@example.com", mail);

                // The password is taken from the mail text with a regex capture of its first
                // non-space run.
                app.LogIn("tech@example.com", Regex.Match(mail, @"temporary password is (\S+)").Groups[1].Value);
                app.WaitForPage<WorkTasksPage>();
            }
        }

        /// <summary>
        /// Checks the client-side password rule, the server's check of the current password, and
        /// that only the new password logs in afterwards.
        /// </summary>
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
                // Better#pass is refused while Better#2, which adds a digit, passes.
                Assert.Equal("Alert: Change Password: New password has to be at lease 6 characters, with lower, upper and special characters [Ok]", app.Answer("Ok"));

                app.SetEntry("Current Password", "Secret#9");
                app.SetEntry("New Password", "Better#2");
                app.SetEntry("Confirm New Password", "Better#2");
                app.Click("Change");
                // This attempt passes the rule, so the refusal comes from the server's check of
                // the current password.
                Assert.Equal("Alert: Change Password: The current password is wrong. [Ok]", app.Answer("Ok"));

                // Only the current password is corrected; the new password entries still hold
                // Better#2.
                app.SetEntry("Current Password", "Secret#1");
                app.Click("Change");
                Assert.Equal("Alert: Change Password: Password Changed. Please logout and login again [Ok]", app.Answer("Ok"));
                app.Click("Cancel");
                app.WaitForPage<WorkTasksPage>();
                app.Tap("Logout");
                app.LogIn("tech@example.com", "Secret#1");
                // After the change the old password no longer logs in.
                Assert.Equal("Alert: LANSARA Mobile: Invalid email or password. [Ok]", app.Answer("Ok"));
                app.LogIn("tech@example.com", "Better#2");
                app.WaitForPage<WorkTasksPage>();
            }
        }

        /// <summary>
        /// Covers adding, editing, duplicating and deleting templates, and checks the rows and IDs
        /// left on the server.
        /// </summary>
        [Fact]
        public void RemarkTemplatesAreAddedEditedDuplicatedAndDeleted()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                app.LogIn();
                app.WaitForPage<WorkTasksPage>();
                app.Tap("My Remark Template");
                var page = app.WaitForPage<RemarkTemplatePage>();
                var list = app.Find<CollectionView>().Single();
                // Only her one template is listed; user 2's template stays hidden.
                app.WaitUntil(() => ((IList)list.ItemsSource)?.Count == 1, "Tina's template");
                Assert.Equal(new[] { "Arrived" }, app.Texts(app.ShowItems()[0]));

                // The first toolbar item opens an empty edit page for a new template.
                app.Run(() => ((IMenuItemController)page.ToolbarItems[0]).Activate());
                app.WaitForPage<RemarkTemplateEditPage>();
                app.SetEntry("Template Name", "Done");
                app.Click("Data");
                // The chosen element is copied to the clipboard as a braced placeholder, not typed
                // into the editor.
                Assert.StartsWith("[dialog]  Remark Element (Tech | Customer Name | Arrival Time", app.Answer("Customer Name"));
                app.WaitUntil(() => Clipboard.Texts.LastOrDefault() == "{CustomerName}", "the element copied");
                var editor = app.Find<Editor>().Single();
                app.Run(() => editor.Text = "Done for {CustomerName}");
                app.Click("OK");
                app.WaitUntil(() => ((IList)list.ItemsSource).Count == 2, "the new template");
                Assert.Equal("Done for {CustomerName}", server.Query("SELECT Template FROM eRemarkTemplate WHERE UserID = 1 AND TemplateName = 'Done'").Rows[0][0]);

                var arrived = app.ShowItems()[0];
                // Editing starts from the tap recognizer on the name label, found through the
                // card's grid and frame.
                app.Run(() => { var name = (Label)((Frame)((Grid)((SwipeView)arrived).Content).Children[0]).Content; ((TapGestureRecognizer)name.GestureRecognizers[0]).SendTapped(name); });
                app.WaitForPage<RemarkTemplateEditPage>();
                app.SetEntry("Template Name", "On site");
                app.Click("OK");
                app.WaitUntil(() => ((eRemarkTemplate)((IList)list.ItemsSource)[0]).TemplateName == "On site", "the edited template");
                Assert.Equal(new[] { "On site" }, app.Texts(app.ShowItems()[0]));

                Swipe(app, app.ShowItems()[0], "Dup.");
                app.WaitForPage<RemarkTemplateEditPage>();
                // Duplicating pre-fills the name with a "(Dup)" suffix.
                Assert.Equal("On site(Dup)", app.Find<Entry>().Single().Text);
                app.Click("OK");
                app.WaitUntil(() => ((IList)list.ItemsSource).Count == 3, "the duplicate");

                // With the counter at 2, "Done" got ID 3 and the duplicate ID 4; deleting the
                // second card removes ID 3, leaving IDs 1 and 4.
                Swipe(app, app.ShowItems()[1], "Delete");
                Assert.Equal("Confirm: Remark Template: Delete this template? [Yes/No]", app.Answer("No"));
                Swipe(app, app.ShowItems()[1], "Delete");
                app.Answer("Yes");
                app.WaitUntil(() => ((IList)list.ItemsSource).Count == 2, "the template deleted");
                var rows = server.Query("SELECT RemarkTemplateID, TemplateName, Template FROM eRemarkTemplate WHERE UserID = 1 ORDER BY RemarkTemplateID").Rows;
                Assert.Equal(new[] { "1 On site Arrived at {ArrivalTime}", "4 On site(Dup) Arrived at {ArrivalTime}" },
                    rows.Cast<DataRow>().Select(r => string.Join(" ", r.ItemArray)));
            }
        }

        /// <summary>
        /// Covers reporting, changing and removing mileage for today and for the previous day.
        /// </summary>
        [Fact]
        public void MileageIsReportedChangedAndRemovedPerDay()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                app.LogIn();
                app.WaitForPage<WorkTasksPage>();
                app.Tap("Report Mileage");
                app.WaitForPage<MileagePage>();
                var today = DateTime.Today.ToString("yyyy-MM-dd");
                // Remove still asks for confirmation when no record exists, then reports that none
                // was found.
                app.Click("Remove");
                Assert.Equal($"Confirm: LANSARA Mobile: Remove the record for {today}? [Yes/No]", app.Answer("Yes"));
                Assert.Equal($"Alert: Report Mileage: No record found for {today} [Ok]", app.Answer("Ok"));

                var sql = "SELECT RptDate, Mileage FROM eMileage WHERE TechnicianID = 1 ORDER BY RptDate";
                // Lists the rows as "date mileage" pairs ordered by date, so each wait compares
                // one string.
                Func<string> rows = () => string.Join(", ", server.Query(sql).Rows.Cast<DataRow>().Select(r => $"{r[0]:yyyy-MM-dd} {r[1]}"));
                app.SetEntry("Mileage", "42.5");
                app.Click("Report");
                app.WaitUntil(() => rows() == today + " 42.5", "the mileage reported");
                app.SetEntry("Mileage", "50");
                app.Click("Report");
                // Reporting again for the same day updates that day's row rather than adding a
                // second.
                app.WaitUntil(() => rows() == today + " 50", "the mileage changed");

                var date = app.Find<DatePicker>().Single();
                var mileage = app.Find<Entry>().Single();
                app.Run(() => date.Date = DateTime.Today.AddDays(-1));
                // Changing the date reloads the entry, which is empty for a day with no record.
                app.WaitUntil(() => mileage.Text == "", "no mileage the day before");
                app.SetEntry("Mileage", "12");
                app.Click("Report");
                var yesterday = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd");
                app.WaitUntil(() => rows() == $"{yesterday} 12, {today} 50", "the day before's mileage");
                app.Run(() => date.Date = DateTime.Today);
                // Returning to today shows the stored value with two decimals.
                app.WaitUntil(() => mileage.Text == "50.00", "today's mileage");

                app.Click("Remove");
                app.Answer("Yes");
                // Remove deletes only the selected day's record.
                app.WaitUntil(() => rows() == yesterday + " 12" && mileage.Text == "", "today's mileage removed");
            }
        }

        /// <summary>
        /// Swipes the card open and taps its item with that text.
        /// </summary>
        static void Swipe(AppDriver app, View card, string text)
        {
            app.Run(() => ((IMenuItemController)((SwipeView)card).LeftItems.OfType<SwipeItem>().Single(i => i.Text == text)).Activate());
        }
    }
}
