/*
 * Tests paging and busy status against a seeded server. Pending page requests appear right after
 * login, and each acknowledgement is recorded in the database. Busy status is set from a reason
 * with a duration, then cleared on its own page or from the busy card on the home list. Both tests
 * drive the app through AppDriver and check both the screens and the server's tables.
 */
using System;
using System.Collections;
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
    public class PagingTests
    {
        /// <summary>
        /// Tina (user 1) is a technician with two pages pending on work order 1001 (and one she
        /// acknowledged before); she may be busy for lunch or training. Her home list shows times
        /// in her zone.
        /// </summary>
        const string Rows = @"<eTechnician UserID='1' Status='Active' />
  <eSetting SettingName='mobile.workOrder.hiddenCustomers' SettingValue='0' />
  <eWorkOrderPageRequest GUID='9b0c7a11-0000-4000-8000-000000000001' WorkOrderID='1001' ReceiverID='1' SenderID='2' Status='Pending' EntryTime='2026-01-05 10:00:00' />
  <eWorkOrderPageRequest GUID='9b0c7a11-0000-4000-8000-000000000002' WorkOrderID='1001' ReceiverID='1' SenderID='2' Status='Pending' EntryTime='2026-01-05 11:00:00' />
  <eWorkOrderPageRequest GUID='9b0c7a11-0000-4000-8000-000000000003' WorkOrderID='1001' ReceiverID='1' SenderID='2' Status='Acknowledged' EntryTime='2026-01-05 09:00:00' />
  <eBusyReason BusyReasonID='1' BusyReasonName='Lunch' BusyReasonDefaultDescription='Lunch break' DoNotPage='true' Active='true' DefaultDuration='30' />
  <eBusyReason BusyReasonID='2' BusyReasonName='Training' DoNotPage='false' Active='true' DefaultDuration='60' />
  <eTimeZone TimeZoneID='Eastern Standard Time' SerializedString='Eastern Standard Time;-300;(UTC-05:00) Eastern Time;Eastern Standard Time;Eastern Standard Time;;' />
";

        [Fact]
        public void PendingPagesShowAfterLoginAndEachAckIsRecorded()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                app.LogIn();
                // Login goes straight to the acknowledge page because pending requests exist.
                app.WaitForPage<AcknowledgePage>();
                var list = app.Find<CollectionView>().Single();
                // Only the two Pending requests are listed; the one already acknowledged is left
                // out.
                app.WaitUntil(() => ((IList)list.ItemsSource)?.Count == 2, "two pages");
                var card = app.ShowItems()[0];
                // Labeled texts contain a colon and are filtered out, which leaves the padded work
                // order number and the customer name.
                Assert.Equal(new[] { "00001001", "Acme Downtown" }, app.Texts(card).Where(t => !t.Contains(":")).ToArray());

                app.Click(card, "ACK");
                app.WaitUntil(() => ((IList)list.ItemsSource).Count == 1, "one page left");
                var sql = "SELECT r.GUID, r.Status, a.AcknowledgingUserID FROM eWorkOrderPageRequest r LEFT JOIN eWorkOrderPageAcknowledgement a ON a.GUID = r.GUID ORDER BY r.GUID";
                var rows = server.Query(sql).Rows;
                // Rows are ordered by GUID. The first row is the acknowledged request, now marked
                // Acknowledged, with an acknowledgement row by user 1. The other pending row has
                // none.
                Assert.Equal(("Acknowledged", 1L), ((string)rows[0]["Status"], Convert.ToInt64(rows[0]["AcknowledgingUserID"])));
                Assert.Equal(("Pending", DBNull.Value), ((string)rows[1]["Status"], rows[1]["AcknowledgingUserID"]));

                app.Click(app.ShowItems()[0], "ACK");
                // Acknowledging the last pending page leaves the page and returns to the home task
                // list.
                app.WaitForPage<WorkTasksPage>();
                Assert.Equal(2, server.Query("SELECT * FROM eWorkOrderPageAcknowledgement WHERE AcknowledgingUserID = 1").Rows.Count);

                app.Tap("Pending Page Request");
                app.WaitForPage<AcknowledgePage>();
                Assert.Empty(app.ShowItems());
                // Reopened with nothing pending, the list is empty and shows its empty-view text.
                Assert.Equal("(No Pending Page Request)", app.Find<CollectionView>().Single().EmptyView);
            }
        }

        [Fact]
        public void BusyStatusIsSetWithADurationAndClearedOnThePageOrFromTheHomeCard()
        {
            // Pending requests are changed to Sent, so login lands on the home page instead of the
            // acknowledge page.
            using (var server = ServerFixture.Start(Rows.Replace("Status='Pending'", "Status='Sent'")))
            using (var app = new AppDriver(server))
            {
                app.LogIn();
                app.WaitForPage<WorkTasksPage>();
                app.Tap("Status Update");
                app.WaitForPage<BusyStatusPage>();
                var reason = app.Find<Picker>().Single();
                var ok = app.Find<Button>().Single();
                // The button reads Set once the reasons and the current status have loaded and no
                // busy status is running.
                app.WaitUntil(() => ok.Text == "Set", "the reasons and status");
                app.Run(() => reason.SelectedIndex = 0);
                // Picking Lunch fills the description from the reason's default description.
                Assert.Equal("Lunch break", app.Find<Entry>(e => e.Placeholder == "Description").Single().Text);
                app.Click("Set");
                // Set is refused without a duration.
                Assert.Equal("Alert: Busy Status: Enter duration [Ok]", app.Answer("Ok"));

                app.SetEntry("Duration(Minutes)", "30");
                app.Click("Set");
                app.WaitUntil(() => ok.Text == "Clear", "the Clear button");
                var busy = server.Query("SELECT UserID, BusyReason, Description, DoNotPage, StartTime, EndTime FROM eBusy").Rows[0];
                // The reason's DoNotPage flag is copied into the busy row.
                Assert.Equal((1L, "Lunch", "Lunch break", true), (Convert.ToInt64(busy["UserID"]), (string)busy["BusyReason"], (string)busy["Description"], Convert.ToBoolean(busy["DoNotPage"])));
                // EndTime is StartTime plus the 30 minutes entered.
                Assert.Equal(TimeSpan.FromMinutes(30), (DateTime)busy["EndTime"] - (DateTime)busy["StartTime"]);

                app.Click("Clear");
                app.WaitUntil(() => ok.Text == "Set", "the Set button");
                // Clearing keeps the row and ends it by setting EndTime to no later than now, in
                // UTC.
                Assert.True((DateTime)server.Query("SELECT EndTime FROM eBusy").Rows[0]["EndTime"] <= DateTime.UtcNow);

                app.Run(() => reason.SelectedIndex = 1);
                app.SetEntry("Duration(Minutes)", "60");
                app.Click("Set");
                app.WaitUntil(() => ok.Text == "Clear", "the Clear button");
                app.Tap("Home");
                app.WaitForPage<WorkTasksPage>();
                var list = app.Find<CollectionView>().Single();
                // A running busy status shows on the home list as a card with status BUSY.
                app.WaitUntil(() => ((IEnumerable)list.ItemsSource)?.Cast<vWorkTaskInfo>().Any(t => t.Status == "BUSY") == true, "the busy card");
                var card = app.ShowItems().Single(c => ((vWorkTaskInfo)c.BindingContext).Status == "BUSY");
                app.Click(card, "CLR");
                Assert.Equal("Confirm: Work Tasks: Clear your busy status? [Yes/No]", app.Answer("Yes"));
                app.WaitUntil(() => !((IEnumerable)list.ItemsSource).Cast<vWorkTaskInfo>().Any(t => t.Status == "BUSY"), "no busy card");
                // After the confirmed clear, no busy row is still running.
                Assert.Equal(0, server.Query("SELECT * FROM eBusy WHERE EndTime > {0}", DateTime.UtcNow).Rows.Count);
            }
        }
    }
}
