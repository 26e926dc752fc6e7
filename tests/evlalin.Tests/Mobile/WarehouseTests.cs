/*
 * Drives the warehouse screens from the flyout: the stock view, transfers in, stock requests
 * emailed to parts, and choosing primary, repair and other warehouses. Open logs in, waits for
 * Home and taps a flyout item, handing the driver back for the test to dispose. Stock flattens the
 * c_parts list into one string so a wait can compare the whole stock at once. PickWarehouse is the
 * shared step for every SelectWarehousePage. After transfers, the eStockTransfer, eInventoryTx,
 * eInventory and eInventoryDetail rows are checked against each other.
 */
using System;
using System.IO;
using System.Linq;
using evlalin.mobile;
using evlalin.Tests.Core;
using Xamarin.Forms;
using ZXing.Net.Mobile.Forms;
using Xunit;

namespace evlalin.Tests.Mobile
{
    [Collection("App")]
    public class WarehouseTests
    {
        /// <summary>
        /// Tina (user 1) has no warehouse set yet. Her van holds printer SN-1 and 5 paper rolls,
        /// the depot printer SN-2 and 40 rolls.
        /// </summary>
        const string Rows = @"<eTechnician UserID='1' Status='Active' />
  <eSetting SettingName='mobile.workOrder.hiddenCustomers' SettingValue='0' />
  <eWarehouse WarehouseID='10' WarehouseName='Tina Van' KeepStock='true' />
  <eWarehouse WarehouseID='20' WarehouseName='Main Depot' KeepStock='true' />
  <eWarehouse WarehouseID='30' WarehouseName='Repair Shop' KeepStock='true' />
  <eWarehouse WarehouseID='40' WarehouseName='Old Store' />
  <eInventory StockItemID='1' WarehouseID='10' TotalQty='1' />
  <eInventory StockItemID='1' WarehouseID='20' TotalQty='1' />
  <eInventoryDetail StockItemID='1' SerialNumber='SN-1' WarehouseID='10' />
  <eInventoryDetail StockItemID='1' SerialNumber='SN-2' WarehouseID='20' />
  <eInventory StockItemID='2' WarehouseID='10' TotalQty='5' />
  <eInventory StockItemID='2' WarehouseID='20' TotalQty='40' />
  <eInventory StockItemID='3' WarehouseID='10' TotalQty='0' />
";

        /// <summary>
        /// The caller owns the returned driver and disposes it in its using block.
        /// </summary>
        static AppDriver Open(ServerFixture server, string flyoutItem)
        {
            var app = new AppDriver(server);
            app.LogIn();
            app.WaitForPage<WorkTasksPage>();
            app.Tap(flyoutItem);
            return app;
        }

        /// <summary>
        /// The stock My Warehouse shows: name, serial number and quantity of each row.
        /// </summary>
        static string Stock(AppDriver app)
        {
            // Rows without a serial number print two spaces between name and quantity, as in
            // "Paper roll  5".
            return string.Join("; ", app.Items<vWarehouseInventoryDetail>("c_parts").Select(p => $"{p.ItemName} {p.SerialNumber} {p.TotalQty}"));
        }

        [Fact]
        public void MyWarehouseShowsThePrimaryWarehouseStockOnceItIsSet()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = Open(server, "My Warehouse"))
            {
                var page = app.WaitForPage<WarehousePage>();
                // With no PrimaryWarehouseID, the page alerts when it opens, and Tsf. In refuses
                // too.
                Assert.Equal("Alert: My Warehouse: Your primary warehouse is not set [Ok]", app.Answer("Ok"));
                app.Click("Tsf. In");
                Assert.Equal("Alert: My Warehouse: You warehouse is not set [Ok]", app.Answer("Ok"));

                // The warehouse is set straight in the database, and Refresh reloads the stock
                // without reopening the page.
                server.Query("UPDATE eTechnician SET PrimaryWarehouseID = 10 WHERE UserID = 1");
                app.Click("Refresh");
                // Only warehouse 10's rows are listed. The paper roll comes before the printer,
                // and item 3's zero-quantity row is not shown.
                app.WaitUntil(() => Stock(app) == "Paper roll  5; Receipt printer SN-1 1", "the van's stock");
                Assert.Equal("Tina Van", page.Title);

                var search = app.Find<SearchBar>(s => s.Placeholder == "Search Parts").Single();
                // The search ignores case: "PRINT" keeps the printer row.
                app.Run(() => search.Text = "PRINT");
                Assert.Equal("Receipt printer SN-1 1", Stock(app));
            }
        }

        [Fact]
        public void TransferInByScannedSerialNumberAndByPartFromAPickedWarehouse()
        {
            // Only the technician row ends with Status='Active' />, so the Replace gives user 1
            // primary warehouse 10.
            using (var server = ServerFixture.Start(Rows.Replace("Status='Active' />", "Status='Active' PrimaryWarehouseID='10' />")))
            using (var app = Open(server, "My Warehouse"))
            {
                var page = app.WaitForPage<WarehousePage>();
                app.WaitUntil(() => page.Title == "Tina Van", "the van's stock");

                app.Click("Tsf. In");
                var transfer = app.WaitForPage<StockTransferPage>();
                var serialNumber = app.Find<Entry>(e => e.Placeholder == "Serial Number").Single();
                // The scan result is set before the button beside Search Parts is clicked. It
                // fills both the item and the Serial Number entry.
                ZXingScannerPage.Scan("SN-1");
                app.ClickBeside("Search Parts");
                app.WaitUntil(() => transfer.Item != null && serialNumber.Text == "SN-1", "the scanned printer");
                app.Click("Transfer");
                // SN-1 is already in warehouse 10, the primary, so transferring it in is refused.
                Assert.Equal("Alert: Transfer In: Cannot transfer to the same warehouse [Ok]", app.Answer("Ok"));
                ZXingScannerPage.Scan("SN-2");
                app.ClickBeside("Search Parts");
                app.WaitUntil(() => serialNumber.Text == "SN-2", "the scanned printer");
                app.Click("Transfer");
                // SN-2 moves from warehouse 20 to warehouse 10.
                Assert.Equal("Alert: Transfer In: Transfered [Ok]", app.Answer("Ok"));

                app.WaitForPage<WarehousePage>();
                app.Click("Tsf. In");
                transfer = app.WaitForPage<StockTransferPage>();
                // A part without a serial number also needs a source warehouse and a quantity.
                app.FindPart("roll", "Paper roll");
                app.ClickBeside("From Warehouse");
                PickWarehouse(app, "Main Depot");
                app.WaitUntil(() => transfer.FromWarehouse != null, "the picked warehouse");
                app.SetEntry("Quantity", "0");
                app.Click("Transfer");
                // Quantity 0 is rejected before anything is written, which the transfer IDs below
                // confirm.
                Assert.Equal("Alert: Transfer In: Invalid qty [Ok]", app.Answer("Ok"));
                app.SetEntry("Quantity", "3");
                app.Click("Transfer");
                Assert.Equal("Alert: Transfer In: Transfered [Ok]", app.Answer("Ok"));

                app.WaitForPage<WarehousePage>();
                // The van now holds 5 + 3 = 8 rolls and both printers.
                app.WaitUntil(() => Stock(app) == "Paper roll  8; Receipt printer SN-1 1; Receipt printer SN-2 1", "the van's new stock");
                Func<string, string> rows = sql => string.Join("; ", server.Query(sql).Rows.Cast<global::System.Data.DataRow>().Select(r => string.Join(" ", r.ItemArray)));
                // Each transfer is one eStockTransfer row: ID 1 moves SN-2 with quantity 1, and ID
                // 2 moves 3 rolls with no serial number, both by user 1.
                Assert.Equal("1 20 10 1 SN-2 1 1; 2 20 10 2  3 1", rows("SELECT StockTransferID, SourceWarehouseID, DestinationWarehouseID, StockItemID, IFNULL(SerialNumber, ''), Qty, UserID FROM eStockTransfer ORDER BY StockTransferID"));
                // Each transfer writes a negative TransferOut at the source and a positive
                // TransferIn at the destination, both with ReferenceID set to the transfer ID; for
                // example, transfer 2 gives 20 −3 and 10 +3.
                Assert.Equal("20 TransferOut -1 1; 10 TransferIn 1 1; 20 TransferOut -3 2; 10 TransferIn 3 2", rows("SELECT WarehouseID, TxType, Qty, ReferenceID FROM eInventoryTx ORDER BY InventoryTxID"));
                // Printer totals go from 1 to 2 at warehouse 10 and from 1 to 0 at warehouse 20.
                // Rolls go 5 + 3 = 8 and 40 − 3 = 37. The filter keeps item 1's zero row so the
                // drop to 0 is checked.
                Assert.Equal("1 10 2; 1 20 0; 2 10 8; 2 20 37", rows("SELECT StockItemID, WarehouseID, TotalQty FROM eInventory WHERE TotalQty <> 0 OR StockItemID = 1 ORDER BY StockItemID, WarehouseID"));
                // The existing SN-2 row moves to warehouse 10; no second row is added.
                Assert.Equal("SN-1 10; SN-2 10", rows("SELECT SerialNumber, WarehouseID FROM eInventoryDetail ORDER BY SerialNumber"));
            }
        }

        [Fact]
        public void StockRequestIsBuiltAndEmailedToPartsThenMarkedSent()
        {
            // The parts_email setting supplies the mail's To address.
            using (var server = ServerFixture.Start(Rows.Replace("Status='Active' />", "Status='Active' PrimaryWarehouseID='10' />")
                + "<eSetting SettingName='parts_email' SettingValue='parts@example.com' />"))
            using (var app = Open(server, "Stock Request"))
            {
                app.WaitForPage<StockRequestPage>();
                // The request list is found by its EmptyView text, and the wait lasts until it has
                // loaded.
                app.WaitUntil(() => app.Find<CollectionView>(c => (string)c.EmptyView == "Stock Request Empty" && c.ItemsSource != null).Any(), "my requests");
                Assert.Equal("Tina Van", app.Find<Entry>(e => e.Placeholder == "Warehouse").Single().Text);
                app.Click("Send");
                // Send with no parts shows an alert instead of mailing.
                Assert.Equal("Alert: Stock Request: Therir is no part requested [Ok]", app.Answer("Ok"));

                Func<string> shown = () => string.Join("; ", app.Items<vStockRequest>("c_parts").Select(p => $"{p.ItemName} {p.Qty}"));
                app.FindPart("roll", "Paper roll");
                app.WaitUntil(() => shown() == "Paper roll 1", "the roll requested");
                // Finding a part already on the request adds one to its quantity instead of adding
                // a row, so the rolls go from 1 to 2.
                app.FindPart("roll", "Paper roll");
                app.FindPart("print", "Receipt printer");
                app.WaitUntil(() => shown() == "Paper roll 2; Receipt printer 1", "the printer requested");
                // The quantity entry beside the Qty button has no placeholder.
                app.Select<vStockRequest>("c_parts", p => p.ItemName == "Paper roll");
                // SetEntry with null targets that unnamed entry.
                app.SetEntry(null, "4");
                app.Click("Qty");
                app.WaitUntil(() => shown() == "Paper roll 4; Receipt printer 1", "the roll's quantity");
                app.Select<vStockRequest>("c_parts", p => p.ItemName == "Receipt printer");
                // Quantity 0 asks to remove the part, and Yes removes it.
                app.SetEntry(null, "0");
                app.Click("Qty");
                Assert.Equal("Confirm: Stock Request: Do you want to remove this part [Yes/No]", app.Answer("Yes"));
                app.WaitUntil(() => shown() == "Paper roll 4", "the printer removed");

                app.Click("Send");
                Assert.Equal("Confirm: Stock Request: Email stock request? [Yes/No]", app.Answer("Yes"));
                Assert.Equal("Alert: Stock Request: Email Sent [Ok]", app.Answer("Ok"));
                // After sending, the list is empty and the single eStockRequest row for item 2 and
                // quantity 4 is marked Sent for user 1.
                Assert.Equal("", shown());
                Assert.Equal("2 4 Sent 1", string.Join(" ", server.Query("SELECT StockItemID, Qty, Status, RequestUserID FROM eStockRequest").Rows.Cast<global::System.Data.DataRow>().Single().ItemArray));
                // Each mail lands as a .txt file in MailDir, and Single requires that exactly one
                // was sent.
                var mail = File.ReadAllText(Directory.GetFiles(server.MailDir, "*.txt").Single());
                // Carriage returns are stripped so the header check holds for either line ending.
                // Cc is the logged-in user's email.
                Assert.Contains("To: parts@example.com\nCc: tech@example.com\nSubject: Stock Request\n", mail.Replace("\r", ""));
                Assert.Contains("<td>Paper roll</td>", mail);
                Assert.Contains("<td style=\"text-align: right\">4</td>", mail);
                Assert.Contains("<h3>Warehouse: Tina Van</h3>", mail);
            }
        }

        /// <summary>
        /// Picks the warehouse in the SelectWarehousePage on screen, once it lists them, and taps OK.
        /// </summary>
        internal static void PickWarehouse(AppDriver app, string name)
        {
            app.WaitForPage<SelectWarehousePage>();
            // Waiting for a non-empty list keeps Select from running before the warehouses load.
            app.WaitUntil(() => app.Items<eWarehouse>("c_warehouse").Count > 0, "the warehouses");
            app.Select<eWarehouse>("c_warehouse", w => w.WarehouseName == name);
            app.Click("OK");
        }

        [Fact]
        public void SetPrimaryRepairAndOtherWarehousesFromTheWarehouseMenu()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = Open(server, "My Warehouse"))
            {
                var page = app.WaitForPage<WarehousePage>();
                // Dismisses the not-set alert the page shows because Rows gives no primary
                // warehouse.
                app.Answer("Ok");
                // Joins both IDs into one string, so "10 0" means primary 10 and repair 0.
                Func<string> tech = () => string.Join(" ", server.Query("SELECT PrimaryWarehouseID, RepairWarehouseID FROM eTechnician WHERE UserID = 1").Rows[0].ItemArray);

                // The menu is the page's icon-only toolbar item.
                app.Tap(null);
                Assert.Equal("[dialog] Warehouse Management (Change Primary Warehouse | Change Repair Warehosue | Manage Other Warehouses | Cancel)", app.Answer("Change Primary Warehouse"));
                app.WaitForPage<SelectWarehousePage>();
                app.WaitUntil(() => app.Items<eWarehouse>("c_warehouse").Count > 0, "the warehouses");
                // Only KeepStock warehouses are offered, in name order, so Old Store (40) is
                // absent.
                Assert.Equal("Main Depot, Repair Shop, Tina Van", string.Join(", ", app.Items<eWarehouse>("c_warehouse").Select(w => w.WarehouseName)));
                app.Click("OK");
                // OK with nothing selected shows an alert and leaves the picker open for the
                // selection that follows.
                Assert.Equal("Alert: Select Warehouse: Select warehouse first [Ok]", app.Answer("Ok"));
                PickWarehouse(app, "Tina Van");
                app.WaitForPage<WarehousePage>();
                // Two rows are the printer SN-1 and the 5 rolls; item 3's zero row is not counted.
                app.WaitUntil(() => app.Items<vWarehouseInventoryDetail>("c_parts").Count == 2, "the van's stock");
                Assert.Equal("Tina Van", page.Title);
                Assert.Equal("10 0", tech());

                app.Tap(null);
                app.Answer("Change Repair Warehosue");
                // The confirmation shows the current repair warehouse, which here is not set.
                Assert.Equal("Confirm: Repair Warehouse: Current Reair Warehouse:Not Set\nDo you want to change? [Yes/No]", app.Answer("Yes"));
                PickWarehouse(app, "Repair Shop");
                app.WaitUntil(() => tech() == "10 30", "the repair warehouse saved");

                app.Tap(null);
                app.Answer("Manage Other Warehouses");
                var others = app.WaitForPage<OtherWarehousesPage>();
                app.WaitUntil(() => app.Find<CollectionView>(c => c.StyleId == "c_list" && c.ItemsSource != null).Any(), "my other warehouses");
                // The icon-only toolbar item on OtherWarehousesPage opens the picker to add a
                // warehouse.
                app.Tap(null);
                PickWarehouse(app, "Main Depot");
                app.WaitForPage<OtherWarehousesPage>();
                app.WaitUntil(() => app.Items<vTechWarehouse>("c_list").Count == 1, "the added warehouse");
                Assert.Equal("Main Depot", app.Items<vTechWarehouse>("c_list")[0].WarehouseName);
                // Adding writes an eTechWarehouse row that links user 1 to warehouse 20.
                Assert.Equal("1 20", string.Join(" ", server.Query("SELECT UserID, WarehouseID FROM eTechWarehouse").Rows[0].ItemArray));

                var row = app.Items<vTechWarehouse>("c_list")[0];
                // The delete command runs directly with the row, and it still asks for
                // confirmation before removing it.
                app.Run(() => others.DeleteCommand.Execute(row));
                Assert.Equal("Confirm: Other Warehouses: Remove Main Depot? [Yes/No]", app.Answer("Yes"));
                app.WaitUntil(() => app.Items<vTechWarehouse>("c_list").Count == 0, "the warehouse removed");
                Assert.Equal(0, server.Query("SELECT * FROM eTechWarehouse").Rows.Count);
            }
        }
    }
}
