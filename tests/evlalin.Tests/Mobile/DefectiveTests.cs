/*
 * Drives the mobile app against a seeded test server to check the defective-parts screens: listing
 * your own and your team's queued parts, deleting one, shipping one on a return, and declaring new
 * parts. Each test starts a server from Rows and reaches the parts list through Open. It then
 * clicks, taps and answers dialogs through AppDriver and checks both the screen and the database
 * rows. Shown flattens the list into one string, so each WaitUntil can wait for an exact screen
 * state.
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
    /// The xUnit collection named App keeps these tests from running in parallel with other test
    /// classes in the same collection.
    /// </summary>
    [Collection("App")]
    public class DefectiveTests
    {
        /// <summary>
        /// Tina (user 1, repair warehouse 30) has two defective parts queued and one shipped; Sam
        /// (user 2) one queued.
        /// </summary>
        const string Rows = @"<eTechnician UserID='1' Status='Active' PrimaryWarehouseID='10' RepairWarehouseID='30' />
  <eSetting SettingName='mobile.workOrder.hiddenCustomers' SettingValue='0' />
  <eID IDName='DefectiveID' CurrentID='4' />
  <eID IDName='DefectiveReturnID' CurrentID='1' />
  <eWarehouse WarehouseID='20' WarehouseName='Main Depot' KeepStock='true' AcceptReturn='true' />
  <eDefective DefectiveID='1' StockItemID='1' Quantity='1' SerialNumber='SN-7' UserID='1' Defect='No power' Status='Queued' EnterTime='2026-01-05 10:00:00' />
  <eDefective DefectiveID='2' StockItemID='2' Quantity='1' UserID='1' Defect='Torn' Status='Queued' EnterTime='2026-01-06 10:00:00' />
  <eDefective DefectiveID='3' StockItemID='3' Quantity='1' UserID='1' Defect='Cut' Status='Shipped' DefectiveReturnID='1' EnterTime='2026-01-04 10:00:00' />
  <eDefective DefectiveID='4' StockItemID='3' Quantity='1' UserID='2' Defect='Frayed' Status='Queued' EnterTime='2026-01-07 10:00:00' />
";

        /// <summary>
        /// Logs in, waits for the work-task home page, then taps through to the defective parts
        /// list, which is where each test starts.
        /// </summary>
        static AppDriver Open(ServerFixture server)
        {
            var app = new AppDriver(server);
            app.LogIn();
            app.WaitForPage<WorkTasksPage>();
            app.Tap("Defective return");
            app.WaitForPage<DefectivePartsPage>();
            return app;
        }

        static string Shown(AppDriver app)
        {
            // Each row becomes "ID item user", and rows are joined with "; ". An empty list gives
            // "", which the shipping step waits for.
            return string.Join("; ", app.Items<vDefective>("c_list").Select(d => $"{d.DefectiveID} {d.ItemName} {d.UserName}"));
        }

        [Fact]
        public void MyAndTeamReturnsListedAndMineDeletedAndShipped()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = Open(server))
            {
                // Only user 1's queued parts show: part 3 is already shipped and part 4 belongs to
                // user 2.
                app.WaitUntil(() => Shown(app) == "1 Receipt printer Tina Tech; 2 Paper roll Tina Tech", "my defective parts");
                app.Click("Team Return");
                // With no team rows seeded, the team view raises an alert. Answer presses Ok and
                // returns the dialog's text.
                Assert.Equal("Alert: Defective Parts: Cannot find your teams [Ok]", app.Answer("Ok"));
                // Adding both users to team 5 straight on the server lets the next click find the
                // team, which brings in user 2's queued part 4.
                server.Query("INSERT INTO eTeamMember (TeamID, UserID) VALUES (5, 1), (5, 2)");
                app.Click("Team Return");
                app.WaitUntil(() => Shown(app) == "1 Receipt printer Tina Tech; 2 Paper roll Tina Tech; 4 Cable Sam Super", "my team's defective parts");
                app.Click("My Return");
                app.WaitUntil(() => Shown(app) == "1 Receipt printer Tina Tech; 2 Paper roll Tina Tech", "my defective parts");

                app.Select<vDefective>("c_list", d => d.DefectiveID == 2);
                app.Click("Delete");
                Assert.Equal("Confirm: Defective Parts: Delete slected parts? [Yes/No]", app.Answer("Yes"));
                app.WaitUntil(() => Shown(app) == "1 Receipt printer Tina Tech", "the part deleted");
                // Deleting removes the row itself from eDefective rather than changing its status.
                Assert.Equal("1 3 4", string.Join(" ", server.Query("SELECT DefectiveID FROM eDefective ORDER BY DefectiveID").Rows.Cast<global::System.Data.DataRow>().Select(r => r[0])));

                app.Select<vDefective>("c_list", d => d.DefectiveID == 1);
                app.Click("Ship");
                app.WaitForPage<DefectiveReturnPage>();
                // The destination is chosen through the shared warehouse picker of WarehouseTests,
                // and the wait below makes sure the entry holds it before the waybill is typed.
                app.ClickBeside("Destination Warehouse");
                WarehouseTests.PickWarehouse(app, "Main Depot");
                app.WaitUntil(() => app.Find<Entry>(e => e.Placeholder == "Destination Warehouse").SingleOrDefault()?.Text == "Main Depot", "the picked warehouse");
                // The waybill is typed with spaces around it; it is stored as WB-1, so the value
                // is trimmed before saving.
                app.SetEntry("Waybill Number", " WB-1 ");
                app.Click("Ship");
                app.WaitForPage<DefectivePartsPage>();
                // The list is empty because part 2 was deleted and part 1 is now shipped.
                app.WaitUntil(() => Shown(app) == "", "the part shipped");
                // The new return gets ID 2, one past the seeded DefectiveReturnID counter of 1. It
                // is sent to warehouse 20, and user 1 is recorded as the shipper.
                Assert.Equal("2 WB-1 20 1", string.Join(" ", server.Query("SELECT DefectiveReturnID, WaybillNumber, DestinationWarehouseID, ShippingUserID FROM eDefectiveReturn").Rows[0].ItemArray));
                Assert.Equal("Shipped 2", string.Join(" ", server.Query("SELECT Status, DefectiveReturnID FROM eDefective WHERE DefectiveID = 1").Rows[0].ItemArray));
            }
        }

        [Fact]
        public void DeclareADefectivePartNeedsADefectAndAKnownWorkOrder()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = Open(server))
            {
                // Tapping with no label leads to the declare page, as the next wait checks.
                app.Tap(null);
                var page = app.WaitForPage<DefectivePartPage>();
                // Searching "print" and choosing Receipt printer sets the page's Item, which the
                // following wait watches for.
                app.FindPart("print", "Receipt printer");
                app.WaitUntil(() => page.Item != null, "the part");
                app.SetEntry("Serial Number", "SN-9");
                app.Click("OK");
                // OK is refused while no defect is entered, even though the part and serial are
                // set.
                Assert.Equal("Alert: Defective Part: Please enter defect [Ok]", app.Answer("Ok"));
                var defect = app.Find<Editor>(e => e.Placeholder == "Defect").Single();
                // The defect is typed with spaces around it; the query below finds it only as
                // 'Paper jam', so it is trimmed.
                app.Run(() => defect.Text = " Paper jam ");
                app.SetEntry("Work Order", "9999");
                app.Click("OK");
                // A work order number that the server does not know is rejected with an alert.
                Assert.Equal("Alert: Defective Part: Work order does not exsit [Ok]", app.Answer("Ok"));
                app.SetEntry("Work Order", "1001");
                app.Click("OK");

                app.WaitForPage<DefectivePartsPage>();
                // The new part gets ID 5, one past the seeded DefectiveID counter of 4.
                app.WaitUntil(() => Shown(app).EndsWith("; 5 Receipt printer Tina Tech"), "the part declared");
                var row = server.Query("SELECT * FROM eDefective WHERE DefectiveID = 5 AND Defect = 'Paper jam'").Rows[0];
                // The source warehouse is 30, user 1's repair warehouse. DefectiveReturnID is
                // stored as 0 rather than left empty.
                Assert.Equal("1 SN-9 1 1 1001 Queued 30 0", string.Join(" ", new[] { "StockItemID", "SerialNumber", "Quantity", "UserID", "WorkOrderID", "Status", "SourceWarehouseID", "DefectiveReturnID" }.Select(c => row[c])));

                // A part picked that has no serial number is declared with none.
                app.Tap(null);
                page = app.WaitForPage<DefectivePartPage>();
                app.FindPart("paper", "Paper roll");
                app.WaitUntil(() => page.Item != null, "the part");
                defect = app.Find<Editor>(e => e.Placeholder == "Defect").Single();
                app.Run(() => defect.Text = "Torn");
                app.Click("OK");
                app.WaitForPage<DefectivePartsPage>();
                app.WaitUntil(() => Shown(app).EndsWith("; 6 Paper roll Tina Tech"), "the part without serial declared");
                // ToString turns DBNull into an empty string, so this passes whether the serial is
                // stored as null or as empty text.
                Assert.Empty(server.Query("SELECT SerialNumber FROM eDefective WHERE DefectiveID = 6").Rows[0][0].ToString());
            }
        }
    }
}
