/*
 * Drives the app's remark page through AppDriver against a ServerFixture seeded from Rows, then
 * checks both the screen and the server's tables and storage folder. ShowMyTasks is the shared
 * first step, and TaskInfoTests uses it too: it fixes order 1001's store and time zone in the
 * database, logs in, and waits for Home's list. Each test then taps RMK and must wait for
 * RemarkPage's BindingContext before it touches remarks. Attachments are stored as files named by
 * remark ID under the server's crc2/attachments/workorderremarks folder, and the tests check them
 * through that path.
 */
using System;
using System.IO;
using System.Linq;
using evlalin.mobile;
using evlalin.Tests.Core;
using Plugin.Media.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xunit;

namespace evlalin.Tests.Mobile
{
    /// <summary>
    /// Putting the class in the xUnit collection "App" makes it run one test at a time with the
    /// other app test classes. This matters because they share static state such as App.UserID,
    /// Launcher.Opened, Clipboard.Texts and FilePicker.Supplied.
    /// </summary>
    [Collection("App")]
    public class RemarkTests
    {
        /// <summary>
        /// These are the exact texts that ClickIcon matches to find the send, attach and camera
        /// buttons. They must stay equal to the icon strings the page uses.
        /// </summary>
        const string Send = "\U000F048A";
        const string Attach = "\U000F0066";
        const string Camera = "\U000F0100";

        /// <summary>
        /// Work order 1001, at Acme Downtown (store 1), has a remark by Sam and one by Tina with a
        /// file attached.
        /// </summary>
        const string Rows = @"<eTechnician UserID='1' Status='Active' />
  <eSetting SettingName='mobile.workOrder.hiddenCustomers' SettingValue='0' />
  <eTimeZone TimeZoneID='Eastern Standard Time' SerializedString='Eastern Standard Time;-300;(UTC-05:00) Eastern Time;Eastern Standard Time;Eastern Standard Time;;' />
  <eWorkOrderRemark WorkOrderRemarkID='1' WorkOrderID='1001' UserID='2' UserName='Sam Super' Time='2026-01-05T14:00:00' TimeLocal='2026-01-05T09:00:00' Content='Customer called in.' RemarkType='Internal' />
  <eWorkOrderRemark WorkOrderRemarkID='2' WorkOrderID='1001' UserID='1' UserName='Tina Tech' Time='2026-01-05T15:00:00' TimeLocal='2026-01-05T10:00:00' Content='Receipt' RemarkType='External' FileName='receipt.txt' />
  <eID IDName='WorkOrderRemarkID' CurrentID='2' />
  <eCustomer CustomerID='1' AccountNumber='ACME01' BizName='Acme Stores' />
  <eStore StoreID='1' CustomerID='1' StoreName='Acme Downtown' SiteID='D01' />
";

        /// <summary>
        /// Puts task 1001 at store 1 (rows of the test), in Eastern time; logs Tina in and shows
        /// her task cards on Home.
        /// </summary>
        internal static void ShowMyTasks(ServerFixture server, AppDriver app)
        {
            // This runs before LogIn so that Home, which loads at login, already sees order 1001
            // at store 1 and in the time zone that the eTimeZone row describes.
            server.Query("UPDATE eWorkOrder SET StoreID = 1, TimeZone = 'Eastern Standard Time' WHERE WorkOrderID = 1001");
            app.LogIn();
            app.WaitForPage<WorkTasksPage>();
            var list = app.Find<CollectionView>().Single();
            // ItemsSource is null until the list loads, hence the ?. and the == true. Waiting for
            // at least one item keeps ShowItems from rendering an empty list.
            app.WaitUntil(() => list.ItemsSource?.Cast<object>().Any() == true, "my tasks");
            app.ShowItems();
        }

        /// <summary>
        /// Covers the whole remark page: reading remarks, copying one, being refused when editing
        /// another user's remark, posting, editing one's own remark, opening its attachment, and
        /// the ETA check on Back. The appended eEtaChangeNotificationSetting row is what makes Back
        /// end on PickTimePage here.
        /// </summary>
        [Fact]
        public void RemarksAreReadPostedEditedAndTheirFilesOpened()
        {
            // Acme wants an ETA on its tasks.
            using (var server = ServerFixture.Start(Rows + "<eEtaChangeNotificationSetting EtaChangeNotificationSettingID='1' AccountNumber='ACME01' SiteIDs='' />"))
            using (var app = new AppDriver(server))
            {
                // The file for remark 2 is written before the page opens. Its storage name is only
                // the remark ID, and its text is what the attachment check reads back at the end.
                Directory.CreateDirectory(Path.Combine(server.StorageDir, "crc2/attachments/workorderremarks"));
                File.WriteAllText(Path.Combine(server.StorageDir, "crc2/attachments/workorderremarks/2"), "signed by the manager");
                ShowMyTasks(server, app);
                app.Click("RMK");
                var page = app.WaitForPage<RemarkPage>();
                // The count is taken before any tap, so the later wait sees a new launch even if
                // earlier tests left entries in the shared Launcher.Opened list.
                var opened = Launcher.Opened.Count;
                app.WaitUntil(() => page.BindingContext != null, "the remarks");
                app.ShowItems();
                // Find returns the labels in the order they appear on screen, so this also asserts
                // that remark 1 is listed before remark 2.
                Assert.Equal(new[] { "Customer called in.", "Receipt" }, app.Find<Label>(l => l.Text == "Customer called in." || l.Text == "Receipt").Select(l => l.Text));

                // Sam's remark is Tina's to copy, not to edit.
                app.Swipe("Customer called in.", "Copy");
                // Only the last clipboard entry is checked, so texts left by earlier copies don't
                // matter.
                app.WaitUntil(() => Clipboard.Texts.LastOrDefault() == "Customer called in.", "the remark copied");
                app.Swipe("Customer called in.", "Edit");
                // Remark 1 belongs to user 2 while user 1 is logged in, so Edit is refused with
                // this alert and the entry is left as it was.
                Assert.Equal("Alert: Remark: You can only change your own remark [Ok]", app.Answer("Ok"));

                app.SetEntry("Remark", "Parts ordered");
                // The switch is taken by index: the third Switch on the page. Adding or moving a
                // switch above it would toggle the wrong one, and its value is read back below as
                // IsImportant.
                var important = app.Find<Switch>()[2];
                app.Run(() => important.IsToggled = true);
                app.ClickIcon(Send);
                // Three remarks means the two seeded ones plus the new one. The query below
                // expects ID 3, which follows the eID row's CurrentID of 2.
                app.WaitUntil(() => page.RemarkData.Remarks.Count == 3, "the posted remark");
                var posted = server.Query("SELECT * FROM eWorkOrderRemark WHERE WorkOrderRemarkID = 3").Rows[0];
                // The new row must carry user 1, type External and IsImportant true, the last
                // coming from the switch set above.
                Assert.Equal(("Parts ordered", 1, "External", true), ((string)posted["Content"], Convert.ToInt32(posted["UserID"]), (string)posted["RemarkType"], Convert.ToBoolean(posted["IsImportant"])));

                app.ShowItems();
                // Remark 2 belongs to user 1, so Edit loads it into the entry. Send then updates
                // row 2 instead of adding a row, and EditingRemark goes back to null once the save
                // is done.
                app.Swipe("Receipt", "Edit");
                app.SetEntry("Remark", "Receipt signed");
                app.ClickIcon(Send);
                app.WaitUntil(() => page.RemarkData.EditingRemark == null, "the edited remark");
                Assert.Equal("Receipt signed", server.Query("SELECT Content FROM eWorkOrderRemark WHERE WorkOrderRemarkID = 2").Rows[0][0]);

                // The attachment is fetched from the remark's storage path into the cache folder and opened.
                app.ShowItems();
                // Both the edited text and the posted text must now be on screen.
                Assert.Equal(2, app.Find<Label>(l => l.Text == "Receipt signed" || l.Text == "Parts ordered").Count);
                // Touching the label that shows the file name is what fetches and opens the
                // attachment.
                app.Touch(app.Find<Label>(l => l.Text == "receipt.txt").Single());
                app.WaitUntil(() => Launcher.Opened.Count > opened, "the attachment opened");
                // The opened file holds the text stored under remark ID 2 and sits in the cache
                // folder under the remark's FileName. So the fetch reads storage by ID and saves
                // the file under its display name.
                Assert.Equal("signed by the manager", File.ReadAllText(Launcher.Opened.Last()));
                Assert.Equal(Path.Combine(FileSystem.CacheDirectory, "receipt.txt"), Launcher.Opened.Last());

                // Leaving runs the ETA check.
                app.Back();
                // PickTimePage appears only because of the ETA setting row added for this test;
                // the next test, which has no such row, returns to WorkTasksPage.
                app.WaitForPage<PickTimePage>();
            }
        }

        /// <summary>
        /// Attaching checks the size limit before anything is uploaded. A picked file and a camera
        /// photo each become a new remark whose stored file is named by the new remark ID.
        /// </summary>
        [Fact]
        public void FilesAndPhotosAreAttachedUpTo25MB()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                var dir = Directory.CreateDirectory(Path.Combine(server.StorageDir, "picked")).FullName;
                File.WriteAllText(Path.Combine(dir, "invoice.pdf"), "%PDF invoice");
                File.WriteAllText(Path.Combine(dir, "shot.jpg"), "JPEG shelf");
                // 25 × 1024 × 1024 = 26,214,400, so this length is exactly one byte over the limit
                // the alert names.
                using (var big = File.Create(Path.Combine(dir, "video.mp4")))
                    big.SetLength(25 * 1024 * 1024 + 1);
                ShowMyTasks(server, app);
                app.Click("RMK");
                var page = app.WaitForPage<RemarkPage>();
                app.WaitUntil(() => page.BindingContext != null, "the remarks");

                // The path is queued before the tap that opens the picker, and that pick receives
                // this file.
                FilePicker.Supplied.Enqueue(Path.Combine(dir, "video.mp4"));
                app.ClickIcon(Attach);
                Assert.Equal("Alert: Remark: File too large. Up to 25MB allowed [Ok]", app.Answer("Ok"));

                FilePicker.Supplied.Enqueue(Path.Combine(dir, "invoice.pdf"));
                app.ClickIcon(Attach);
                // The answer to the prompt becomes the remark's Content, and the picked file's own
                // name becomes its FileName.
                Assert.Equal("[prompt] File: invoice.pdf: Add comment (Upload | Cancel)", app.Answer("The invoice"));
                // FileName going back to empty shows that the upload has finished and the page has
                // reset for the next attachment.
                app.WaitUntil(() => page.RemarkData.Remarks.Count == 3 && page.RemarkData.FileName == "", "the file uploaded");
                // The photo is named Picture.jpg on the remark, not shot.jpg, as both the prompt
                // and row 4 show.
                MediaImplementation.PicturesDirectory = Path.Combine(dir, "camera");
                MediaImplementation.Supplied.Enqueue(Path.Combine(dir, "shot.jpg"));
                app.ClickIcon(Camera);
                Assert.Equal("[prompt] File: Picture.jpg: Add comment (Upload | Cancel)", app.Answer("The shelf"));
                app.WaitUntil(() => page.RemarkData.Remarks.Count == 4 && page.RemarkData.FileName == "", "the photo uploaded");

                var rows = server.Query("SELECT WorkOrderRemarkID, Content, FileName FROM eWorkOrderRemark WHERE WorkOrderRemarkID > 2 ORDER BY WorkOrderRemarkID").Rows;
                Assert.Equal(("The invoice", "invoice.pdf"), ((string)rows[0]["Content"], (string)rows[0]["FileName"]));
                Assert.Equal(("The shelf", "Picture.jpg"), ((string)rows[1]["Content"], (string)rows[1]["FileName"]));
                // The two uploads are stored under IDs 3 and 4, after the two seeded remarks.
                Assert.Equal("%PDF invoice", File.ReadAllText(Path.Combine(server.StorageDir, "crc2/attachments/workorderremarks/3")));
                Assert.Equal("JPEG shelf", File.ReadAllText(Path.Combine(server.StorageDir, "crc2/attachments/workorderremarks/4")));

                // No ETA is wanted here, so Back leaves.
                app.Back();
                // With no eEtaChangeNotificationSetting row, Back returns straight to Home.
                app.WaitForPage<WorkTasksPage>();
            }
        }
    }
}
