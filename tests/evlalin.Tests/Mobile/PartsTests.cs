/*
 * Drives the mobile parts screens end to end against a seeded server and checks both the UI and
 * the server tables after each step. Each test starts a `ServerFixture` from the shared `Rows`
 * seed (some add extra tags or codes) and wraps it in an `AppDriver`, then opens the parts page
 * through `OpenParts`. The static helpers sit on top of the driver: `FindPart` taps the search
 * button, `ConsumePrinter` runs search, serial choice and Consume in that order, and `Select`
 * turns a query into rows for assertions. `SnackBar.Shown` is a static list shared by every test,
 * so `OpenParts` empties it before anything can show a toast.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using evlalin.mobile;
using evlalin.Tests.Core;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xunit;
using Host = AndroidHost.Host;
using ZXing.Net.Mobile.Forms;

namespace evlalin.Tests.Mobile
{
    /// <summary>
    /// xUnit never runs two test classes in the same named collection in parallel, which matters
    /// because the app host and `SnackBar.Shown` are static.
    /// </summary>
    [Collection("App")]
    public class PartsTests
    {
        /// <summary>
        /// Tina's van (warehouse 2) holds printers P-1 and P-2; her removed parts go to warehouse 3.
        /// </summary>
        const string Rows = @"<eTechnician UserID='1' Status='Active' PrimaryWarehouseID='2' RepairWarehouseID='3' />
  <eSetting SettingName='mobile.workOrder.hiddenCustomers' SettingValue='0' />
  <eWarehouse WarehouseID='2' WarehouseName='Van 1' KeepStock='true' />
  <eWarehouse WarehouseID='3' WarehouseName='Repairs' KeepStock='true' />
  <eInventory StockItemID='1' WarehouseID='2' TotalQty='2' TotalCost='398' UnitCost='199' />
  <eInventoryDetail StockItemID='1' SerialNumber='P-1' WarehouseID='2' />
  <eInventoryDetail StockItemID='1' SerialNumber='P-2' WarehouseID='2' />
  <eWarehouse WarehouseID='4' WarehouseName='Van 2' KeepStock='true' />
  <eTechWarehouse UserID='1' WarehouseID='4' />
  <eInventory StockItemID='2' WarehouseID='4' TotalQty='10' TotalCost='25' UnitCost='2.5' />
";

        /// <summary>
        /// Logs in and taps PART on the card of task 1001-1 in her tasks; the parts page loads.
        /// </summary>
        static ConsumePartsPage OpenParts(AppDriver app)
        {
            // Toasts left over from an earlier test would satisfy `WaitForToast` too early, so the
            // list is emptied first; the lock matches the one taken while polling it.
            lock (SnackBar.Shown)
                SnackBar.Shown.Clear();
            // With the seed's single task, the list must reach exactly one item before the first
            // card's PART action can be clicked.
            app.LogIn();
            app.WaitForPage<WorkTasksPage>();
            var list = app.Find<CollectionView>().Single();
            app.WaitUntil(() => (list.ItemsSource as ICollection)?.Count == 1, "the task");
            app.Click(app.ShowItems()[0], "PART");
            var page = app.WaitForPage<ConsumePartsPage>();
            // The page is ready only once `PartsData.PartsList` is non-null; callers then read
            // `PartsData` without null checks.
            app.WaitUntil(() => page.PartsData?.PartsList != null, "the parts");
            return page;
        }

        /// <summary>
        /// Raises `Clicked` through `IButtonController` on the app's thread via `app.Run`, as an
        /// image button has no text for `app.Click` to match.
        /// </summary>
        static void Tap(AppDriver app, ImageButton button)
        {
            app.Run(() => ((IButtonController)button).SendClicked());
        }

        /// <summary>
        /// Polls under the same lock used by `OpenParts`, since the list is read here while the app
        /// may be adding to it.
        /// </summary>
        static void WaitForToast(AppDriver app, string text)
        {
            app.WaitUntil(() => { lock (SnackBar.Shown) return SnackBar.Shown.Contains(text); }, "the toast " + text);
        }

        /// <summary>
        /// Opens the part search and picks the part found.
        /// </summary>
        static void FindPart(AppDriver app, string text, string itemName)
        {
            Tap(app, app.Find<ImageButton>()[1]);
            app.FindPart(text, itemName);
        }

        /// <summary>
        /// Finds the receipt printer, picks the serial and taps Consume, which opens the defective
        /// info page; returns the serials that were offered.
        /// </summary>
        static string[] ConsumePrinter(AppDriver app, ConsumePartsPage page, string serial)
        {
            FindPart(app, "printer", "Receipt printer");
            app.WaitForPage<SelectSerialNumberPage>();
            var serials = app.Find<CollectionView>().Single();
            app.WaitUntil(() => serials.ItemsSource != null, "the serial numbers");
            // The serials are copied into an array inside `app.Run`, so enumeration happens on the
            // app's thread and the result no longer depends on the view.
            var offered = app.Run(() => ((IEnumerable<string>)serials.ItemsSource).ToArray());
            app.Run(() => serials.SelectedItem = serial);
            app.Click("OK");
            app.WaitForPage<ConsumePartsPage>();
            // Waiting for `PartsData.SerialNumber` confirms the choice reached the parts page
            // before Consume is pressed.
            app.WaitUntil(() => page.PartsData.SerialNumber == serial, "the serial picked");
            app.Click("Consume");
            app.WaitForPage<DefectiveInfoPage>();
            return offered;
        }

        /// <summary>
        /// The server's rows for the query.
        /// </summary>
        static List<DataRow> Select(ServerFixture server, string sql)
        {
            // `DataRowCollection` is non-generic, hence the `Cast<DataRow>` before `ToList`.
            return server.Query(sql).Rows.Cast<DataRow>().ToList();
        }

        /// <summary>
        /// Walks the main flow: scan and consume with a return, swipe both lines away, consume from
        /// another warehouse with a junked part, consume by search, then a return refused by a
        /// lock.
        /// </summary>
        [Fact]
        public void ConsumeAScannedPartAndReturnTheRemovedOne()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                var page = OpenParts(app);
                Assert.Equal("WO-00001001 Parts", app.Run(() => page.Title));
                // Exactly these three buttons, in this order; pressing Consume with no part chosen
                // must only show a toast.
                Assert.Equal(new[] { "Accessory", "Email", "Consume" }, app.Find<Button>().Select(b => b.Text));
                app.Click("Consume");
                WaitForToast(app, "Please find parts first");

                // The barcode is the item's number: both printers in the van match.
                Tap(app, app.Find<ImageButton>()[0]);
                app.WaitForPage<ZXingScannerPage>();
                // The scanned value matches stock item 1, so the confirm page offers both serials
                // held in warehouse 2.
                ZXingScannerPage.Scan("1");
                app.WaitForPage<ConfirmPartsPage>();
                var found = app.Find<CollectionView>().Single();
                // The item is chosen by serial, not by position, so the test does not depend on
                // the order of the offered list.
                app.Run(() => found.SelectedItem = ((IEnumerable<vItemInventoryDetail>)found.ItemsSource).Single(i => i.SerialNumber == "P-2"));
                app.Click("OK");
                app.WaitForPage<ConsumePartsPage>();
                app.WaitUntil(() => page.PartsData.SerialNumber == "P-2", "the part");
                Assert.Contains(app.Find<Label>(), l => l.Text == "Part #:\nReceipt printer");
                app.Click("Consume");

                // The removed printer goes back for repair.
                app.WaitForPage<DefectiveInfoPage>();
                app.SetEntry("Serial Number", "OLD-7");
                app.SetEntry("Defect Reason", "Paper jams");
                app.Click("RETURN");
                app.WaitForPage<ConsumePartsPage>();
                // The new consume and return actions make two lines, and `Item` going null shows
                // the form was reset after saving.
                app.WaitUntil(() => page.PartsData.PartsList.Count == 2 && page.PartsData.Item == null, "the parts on the task");
                var actions = Select(server, "SELECT ActionNumber, ActionType, StockItemID, SerialNumber, WarehouseID, InventoryTxID, Defect FROM eWorkOrderLineAction ORDER BY ActionNumber");
                // The consume action records the van's warehouse 2, where P-2 was held.
                Assert.Equal(("Consume", "P-2", 2), ((string)actions[0]["ActionType"], (string)actions[0]["SerialNumber"], (int)actions[0]["WarehouseID"]));
                Assert.Equal(("Return", "OLD-7", "Paper jams"), ((string)actions[1]["ActionType"], (string)actions[1]["SerialNumber"], (string)actions[1]["Defect"]));
                var tx = Select(server, "SELECT * FROM eInventoryTx").Single();
                // The action points at the one inventory transaction, which takes one unit (`Qty`
                // -1) of P-2 and refers to work order 1001.
                Assert.Equal(((int)tx["InventoryTxID"], "Consume", -1, "P-2", 1001), ((int)actions[0]["InventoryTxID"], (string)tx["TxType"], (int)tx["Qty"], (string)tx["SerialNumber"], (int)tx["ReferenceID"]));
                // One unit at unit cost 199 leaves the seeded 2 units / 398 at 1 unit / 199.
                Assert.Equal((1, 199m), ((int)Select(server, "SELECT * FROM eInventory")[0]["TotalQty"], (decimal)Select(server, "SELECT * FROM eInventory")[0]["TotalCost"]));
                Assert.Equal(new[] { "P-1" }, Select(server, "SELECT SerialNumber FROM eInventoryDetail").Select(r => (string)r[0]));
                var defective = Select(server, "SELECT * FROM eDefective").Single();
                // The defective row is queued with source warehouse 3, the technician's repair
                // warehouse, and action number 2, the return.
                Assert.Equal(("Queued", 3, 2, "OLD-7"), ((string)defective["Status"], (int)defective["SourceWarehouseID"], (int)defective["ActionNumber"], (string)defective["SerialNumber"]));
                // Each action also writes a remark; the return's remark adds the defect reason.
                Assert.Equal(new[] { "*** Parts Consume\nReceipt printer\nSN: P-2\nQty: 1\n", "*** Parts Return\nReceipt printer\nSN: OLD-7\nQty: 1\nDefect: Paper jams\n" },
                    Select(server, "SELECT Content FROM eWorkOrderRemark ORDER BY WorkOrderRemarkID").Select(r => (string)r[0]));

                // Swiping a line away deletes it, its defective row, and puts the consumed printer back.
                foreach (var left in new[] { 1, 0 })
                {
                    var card = (SwipeView)app.ShowItems().Last();
                    // The first left swipe item is the delete action; it asks for confirmation
                    // before anything is removed.
                    app.Run(() => ((IMenuItemController)card.LeftItems[0]).Activate());
                    Assert.Equal("Confirm: WO-00001001 Parts: Are you sure to remove this parts line? [Yes/No]", app.Answer("Yes"));
                    // The test also waits for the loading indicator to clear, so the server has
                    // finished before the tables are read below.
                    app.WaitUntil(() => page.PartsData.PartsList.Count == left && !Acr.UserDialogs.UserDialogs.IsLoading, "the line deleted");
                }
                Assert.Equal(0, server.Query("SELECT * FROM eWorkOrderLineAction").Rows.Count);
                Assert.Equal(0, server.Query("SELECT * FROM eDefective").Rows.Count);
                // Deleting the consume line restores the quantity to 2 and P-2 to the inventory
                // details.
                Assert.Equal(2, (int)Select(server, "SELECT * FROM eInventory")[0]["TotalQty"]);
                Assert.Equal(new[] { "P-1", "P-2" }, Select(server, "SELECT SerialNumber FROM eInventoryDetail ORDER BY SerialNumber").Select(r => (string)r[0]));

                // Paper found by search, taken from the other van; the old roll is junked.
                FindPart(app, "paper", "Paper roll");
                app.WaitUntil(() => page.PartsData.Item?.ItemName == "Paper roll", "the paper");
                // The fourth image button opens the warehouse choice for the part being consumed.
                Tap(app, app.Find<ImageButton>()[3]);
                app.WaitForPage<SelectWarehousePage>();
                var warehouses = app.Find<CollectionView>().Single();
                app.WaitUntil(() => warehouses.ItemsSource != null, "the warehouses");
                // Warehouse 4 appears only through the technician's `eTechWarehouse` row,
                // alongside her primary and repair warehouses.
                Assert.Equal(new[] { "Repairs", "Van 1", "Van 2" }, app.Run(() => ((IEnumerable<eWarehouse>)warehouses.ItemsSource).Select(w => w.WarehouseName).ToArray()));
                // The last entry is Van 2 (warehouse 4), the only one that holds stock item 2.
                app.Run(() => warehouses.SelectedItem = ((IEnumerable<eWarehouse>)warehouses.ItemsSource).Last());
                app.Click("OK");
                app.WaitForPage<ConsumePartsPage>();
                app.SetEntry("Quantity", "3");
                app.Click("Consume");
                app.WaitForPage<DefectiveInfoPage>();
                app.Click("TO JUNK YARD");
                // Junking without a defect reason shows a toast and stays on the page.
                WaitForToast(app, "Please enter defect reason");
                app.SetEntry("Defect Reason", "Wet");
                app.Click("TO JUNK YARD");
                app.WaitForPage<ConsumePartsPage>();
                app.WaitUntil(() => page.PartsData.PartsList.Count == 2 && page.PartsData.Item == null, "the paper on the task");
                // Three rolls at 2.5 each take the seeded 10 / 25 down to 7 / 17.5.
                Assert.Equal((7, 17.5m), ((int)Select(server, "SELECT * FROM eInventory WHERE StockItemID = 2")[0]["TotalQty"], (decimal)Select(server, "SELECT * FROM eInventory WHERE StockItemID = 2")[0]["TotalCost"]));
                defective = Select(server, "SELECT * FROM eDefective").Single();
                // The junked part is recorded as Discarded with the quantity of 3 entered on the
                // parts page.
                Assert.Equal(("Discarded", 3, "Wet"), ((string)defective["Status"], (int)defective["Quantity"], (string)defective["Defect"]));

                // A printer found by search: its serial is picked from those in her warehouses.
                Assert.Equal(new[] { "P-1", "P-2" }, ConsumePrinter(app, page, "P-1"));
                app.SetEntry("Defect Reason", "Cracked");
                app.Click("RETURN");
                app.WaitForPage<ConsumePartsPage>();
                // The printer's consume and return lines join the two paper lines, giving four.
                app.WaitUntil(() => page.PartsData.PartsList.Count == 4, "the printers on the task");
                Assert.Equal(new[] { "P-2" }, Select(server, "SELECT SerialNumber FROM eInventoryDetail").Select(r => (string)r[0]));

                // A return that cannot be saved, as Sam holds the order, is shown and the page is back on Consume.
                ConsumePrinter(app, page, "P-2");
                // A second session as another user loads work order 1001 and locks it;
                // `GetAwaiter().GetResult()` blocks because this test method is synchronous.
                var held = new WorkOrder(server.LoginAsync("super@example.com", "Secret#2").GetAwaiter().GetResult());
                held.Load(1001).GetAwaiter().GetResult();
                held.Lock().GetAwaiter().GetResult();
                app.SetEntry("Defect Reason", "Cracked");
                app.Click("RETURN");
                // Only the start of the alert is checked, since the lock message continues past
                // the holder's name.
                Assert.StartsWith("Alert: WO-00001001 Parts: Resource is locked by Sam Super", app.Answer("Ok"));
                // The consume line was still added, making five, while the refused return leaves
                // the form's action back on Consume.
                Assert.Equal(("Consume", 5), app.Run(() => (page.PartsData.Action, page.PartsData.PartsList.Count)));
            }
        }

        /// <summary>
        /// Checks that Email refuses when there is no request, then mails one request line and
        /// records it as an action and a remark.
        /// </summary>
        [Fact]
        public async Task EmailAPartsRequest()
        {
            // The `parts_email` setting supplies the mail's To address.
            using (var server = ServerFixture.Start(Rows + "<eSetting SettingName='parts_email' SettingValue='parts@example.com' />"))
            using (var app = new AppDriver(server))
            {
                // The remark's local time needs the server's time zones.
                await server.LoginAsync();
                var page = OpenParts(app);
                app.Click("Email");
                // Email with no request lines shows an alert and sends nothing.
                Assert.Equal("Alert: WO-00001001 Parts: This is no part request [Ok]", app.Answer("Ok"));

                var action = app.Find<Picker>(p => p.Title == "Action").Single();
                // Switching the action to Request brings in the Urgency picker and the Add button
                // used below.
                app.Run(() => action.SelectedItem = "Request");
                FindPart(app, "paper", "Paper roll");
                app.WaitUntil(() => page.PartsData.Item?.ItemName == "Paper roll", "the paper");
                app.SetEntry("Quantity", "5");
                var urgency = app.Find<Picker>(p => p.Title == "Urgency").Single();
                app.Run(() => urgency.SelectedItem = "High");
                app.Click("Add");
                // Add saves the request as one line and clears the chosen item.
                app.WaitUntil(() => page.PartsData.PartsList.Count == 1 && page.PartsData.Item == null, "the request");
                app.Click("Email");
                // The prompt's answer becomes the comment that appears in both the mail body and
                // the remark.
                Assert.Equal("[prompt] Part Request: Add comment (Send | Cancel)", app.Answer("Before Friday"));
                Assert.Equal("Alert: WO-00001001 Parts: Email Sent [Ok]", app.Answer("Ok"));

                // `Single` requires that exactly one mail was written to `MailDir`.
                var mail = global::System.IO.File.ReadAllText(global::System.IO.Directory.GetFiles(server.MailDir).Single());
                // Carriage returns are removed so the header check holds with either line ending.
                Assert.StartsWith("From: disp@partsdesk.example\nTo: parts@example.com\nCc: tech@example.com\nSubject: Parts Request. WO 00001001\nContent-Type: text/html\n", mail.Replace("\r", ""));
                Assert.Contains("<td>Paper roll</td>", mail);
                Assert.Contains("<p>Before Friday</p>", mail);
                var request = Select(server, "SELECT * FROM eWorkOrderLineAction").Single();
                // A request moves no stock, so its `InventoryTxID` is 0 while stock item, quantity
                // and urgency are kept.
                Assert.Equal(("Request", 2, 5, "High", 0), ((string)request["ActionType"], (int)request["StockItemID"], (int)request["Quantity"], (string)request["Urgency"], (int)request["InventoryTxID"]));
                var remark = Select(server, "SELECT * FROM eWorkOrderRemark").Single();
                // The request remark is internal, in the technician's name, and numbers each
                // requested part.
                Assert.Equal(("Internal", "Tina Tech", "*** Parts Request\nBefore Friday\n------ Part 1 ------\nStock ID: 2\nDescription: Paper roll\nQty: 5\nUrgency: High\n"),
                    ((string)remark["RemarkType"], (string)remark["UserName"], (string)remark["Content"]));
            }
        }

        /// <summary>
        /// Leaving the parts page asks about accessories; once they are recorded as consume lines,
        /// leaving again asks nothing.
        /// </summary>
        [Fact]
        public void RecordAccessoriesWhenLeavingTheParts()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                var page = OpenParts(app);
                app.Back();
                // Going back from the parts page asks about accessories before leaving.
                Assert.Equal("Confirm: LANSARA Mobile: Have you used any accessory? [Yes/No]", app.Answer("Yes"));
                app.WaitForPage<AccessoryPage>();
                var accessories = app.Find<CollectionView>().Single();
                // Two accessories are offered.
                app.WaitUntil(() => (accessories.ItemsSource as ICollection)?.Count == 2, "the accessories");
                // The button text has a leading space, which `Click` must match; pressing it with
                // nothing selected shows a toast.
                app.Click(" Set");
                WaitForToast(app, "Select item first");
                app.Click("Set All");
                app.Run(() => accessories.SelectedItem = ((IEnumerable<StockItemSelection>)accessories.ItemsSource).First(i => i.ItemName == "Cable"));
                app.SetEntry("Qty", "3");
                app.Click(" Set");
                app.Click("Consume");

                app.WaitForPage<ConsumePartsPage>();
                app.WaitUntil(() => page.PartsData.PartsList.Count == 2, "the accessories on the task");
                // After Set All and the override for Cable, the saved lines are Cable at 3 and
                // Paper roll at 1.
                Assert.Equal(new[] { "Consume Cable Qty: 3", "Consume Paper roll Qty: 1" },
                    app.ShowItems().Select(c => app.Run(() => string.Join(" ", ((Grid)((SwipeView)c).Content).Children.OfType<Label>().Take(3).Select(l => l.Text)))).OrderBy(t => t));
                var rows = Select(server, "SELECT ActionType, StockItemID, Quantity, WarehouseID FROM eWorkOrderLineAction ORDER BY StockItemID");
                // Accessory consume lines carry `WarehouseID` 0.
                Assert.Equal(new[] { ("Consume", 2, 1, 0), ("Consume", 3, 3, 0) }, rows.Select(r => ((string)r[0], (int)r[1], (int)r[2], (int)r[3])));

                // With the accessories recorded, leaving asks nothing.
                app.Back();
                app.WaitForPage<WorkTasksPage>();
            }
        }

        /// <summary>
        /// Adds a third-party parts tab to the parts page, saves and edits a part there, then
        /// suspends the task as incomplete.
        /// </summary>
        [Fact]
        public void RalsarexPartsOnTheActivityThenAnIncompleteClose()
        {
            // The tags select the third-party close dialog and describe one activity, whose index
            // 0 is the key prefix for its parts.
            using (var server = ServerFixture.Start(Rows + @"<eWorkOrderTag WorkOrderID='1001' Namespace='CloseRequirement' Key='CloseDialogType' Value='RalsarexCloseLineDialog' />
  <eWorkOrderTag WorkOrderID='1001' Namespace='Ralsarex' Key='SrInfo.SrNumber' Value='SR-5' />
  <eWorkOrderTag WorkOrderID='1001' Namespace='Ralsarex' Key='SrInfo.Activities.Length' Value='1' />
  <eWorkOrderTag WorkOrderID='1001' Namespace='Ralsarex' Key='SrInfo.Activities.0.ActivityNumber' Value='A-77' />
  <eWorkOrderTag WorkOrderID='1001' Namespace='Ralsarex' Key='SrInfo.Activities.0.LineNumber' Value='1' />
  <eThirdPartyCodes ThirdPartyCodeID='1' ThirdPartyName='Ralsarex' CodeType='IncompleteReason' Code='PARTS' />
  <eThirdPartyCodes ThirdPartyCodeID='2' ThirdPartyName='Ralsarex' CodeType='TroubleCode' Code='T1' CodeDesc='T1 Printer' />"))
            using (var app = new AppDriver(server))
            {
                CloseTaskTests.FindTroubleShootingTask(server, app);
                app.Click(app.ShowItems()[0], "PART");
                app.WaitForPage<ConsumePartsPage>();
                // The parts page sits in a tabbed parent with two children; the second is the
                // third-party parts tab.
                var tabs = app.Run(() => (WorkTaskPartsPage)Host.CurrentPage.Parent);
                Assert.Equal(("WO-00001001 Parts", 2), app.Run(() => (tabs.Title, tabs.Children.Count)));
                app.Run(() => tabs.CurrentPage = tabs.Children[1]);
                app.WaitForPage<RalsarexPartsPage>();
                var list = app.Find<CollectionView>().Single();
                app.WaitUntil(() => list.ItemsSource != null, "the activity's parts");
                app.Click("Save");
                // Saving with an empty part number shows an alert and saves nothing.
                Assert.Equal("Alert: Ralsarex: Please enter part number [Ok]", app.Answer("Ok"));
                var partNumber = app.Find<Entry>(e => e.Placeholder == "Part Number").Single();
                app.SetEntry("Part Number", "PN-1");
                app.SetEntry("Qty", "2");
                var type = app.Find<Picker>(p => p.Title == "Transaction Type").Single();
                app.Run(() => type.SelectedIndex = 0);
                app.Click("Save");
                // The list reaching one item and the part number entry emptying together show the
                // save completed and the form reset.
                app.WaitUntil(() => (list.ItemsSource as ICollection).Count == 1 && partNumber.Text == "", "the part saved");

                // Edited by swiping.
                var row = (SwipeView)app.ShowItems()[0];
                // The second left swipe item loads the line back into the form for editing.
                app.Run(() => ((IMenuItemController)row.LeftItems[1]).Activate());
                Assert.Equal("PN-1", app.Run(() => partNumber.Text));
                app.SetEntry("Qty", "3");
                app.Click("Save");
                app.WaitUntil(() => partNumber.Text == "", "the part saved");
                // Parts are stored as flattened tags under the activity's prefix, with a `Length`
                // key and one indexed group per part.
                var tags = Select(server, "SELECT [Key], Value FROM eWorkOrderTag WHERE Namespace = 'Ralsarex' AND [Key] LIKE 'SrInfo.Activities.0.Parts.%' ORDER BY [Key]");
                // Both sides are sorted, so the check ignores key order.
                Assert.Equal(new[] { "Length=1", "0.PartNumber=PN-1", "0.Quantity=3", "0.TransactionType=Replace" }.OrderBy(t => t),
                    tags.Select(r => ((string)r[0]).Substring("SrInfo.Activities.0.Parts.".Length) + "=" + r[1]).OrderBy(t => t));

                // Closed incomplete (suspended), with its reason and trouble code; the remark lists the parts.
                app.Back();
                Assert.Equal("Confirm: LANSARA Mobile: Have you used any accessory? [Yes/No]", app.Answer("No"));
                app.WaitForPage<WorkTasksPage>();
                CloseTaskTests.OpenClosePage(app);
                var mode = app.Find<Picker>(p => p.Title == "Close Mode").Single();
                app.Run(() => mode.SelectedItem = "Incomplete");
                var complete = app.Find<Button>(b => b.Text == "Complete").Single();
                // In Incomplete mode Complete is disabled, leaving Suspend as the only way to
                // close.
                Assert.False(app.Run(() => complete.IsEnabled));
                app.Click("Suspend");
                // Suspend first asks for a reason; the alert after it shows that the incomplete
                // reason is still required.
                app.Answer("Waiting for the part");
                Assert.Equal("Alert: WO-00001001 Close: Please select incomplete reason [Ok]", app.Answer("Ok"));
                // Selects the first code in each picker.
                foreach (var title in new[] { "Incomplete Reason", "Trouble Code" })
                {
                    var picker = app.Find<Picker>(p => p.Title == title).Single();
                    app.Run(() => picker.SelectedIndex = 0);
                }
                app.Click("Suspend");
                app.Answer("Waiting for the part");
                Assert.Equal("Alert: WO-00001001 Close: Suspended [Ok]", app.Answer("Ok"));
                app.WaitForPage<WorkTasksPage>();
                var activity = Select(server, "SELECT [Key], Value FROM eWorkOrderTag WHERE Namespace = 'Ralsarex' AND [Key] IN ('SrInfo.Activities.0.CloseComplete', 'SrInfo.Activities.0.IncompleteReason', 'SrInfo.Activities.0.TroubleCode') ORDER BY [Key]");
                // Ordered by key: `CloseComplete` False, `IncompleteReason` PARTS, `TroubleCode`
                // T1.
                Assert.Equal(new[] { "False", "PARTS", "T1" }, activity.Select(r => (string)r[1]));
                // The external remark lists the codes, then each part as number, quantity and
                // type, then the suspend reason.
                Assert.Equal("\nTrouble code: T1\nIncomplete Reason: PARTS\nParts:(Part#, Qty, Type)\nPN-1, 3, Replace\n\nSuspend Reason: Waiting for the part",
                    (string)server.Query("SELECT Content FROM eWorkOrderRemark WHERE RemarkType = 'External'").Rows[0][0]);
                // The test expects two work order lines after the suspend.
                Assert.Equal(2, server.Query("SELECT * FROM eWorkOrderLine").Rows.Count);
            }
        }

        /// <summary>
        /// Records an equipment move on the third-party tab with a scanned serial, then completes
        /// the task with its codes.
        /// </summary>
        [Fact]
        public void SybenoEquipmentMovesThenTheResolutionCode()
        {
            using (var server = ServerFixture.Start(Rows + @"<eWorkOrderTag WorkOrderID='1001' Namespace='CloseRequirement' Key='CloseDialogType' Value='SybenoCloseLineDialog' />
  <eThirdPartyCodes ThirdPartyCodeID='1' ThirdPartyName='Sybeno' CodeType='ResolutionActionCode' Code='I' CodeDesc='Install' />
  <eThirdPartyCodes ThirdPartyCodeID='2' ThirdPartyName='Sybeno' CodeType='ResolutionActionCode' Code='R' CodeDesc='Remove' />
  <eThirdPartyCodes ThirdPartyCodeID='3' ThirdPartyName='Sybeno' CodeType='DiagnosticCode' Code='A' CodeDesc='Hardware' />
  <eThirdPartyCodes ThirdPartyCodeID='4' ThirdPartyName='Sybeno' CodeType='ActionCode' Code='A' CodeDesc='Adjusted' />
  <eThirdPartyCodes ThirdPartyCodeID='5' ThirdPartyName='Sybeno' CodeType='ActionCode' Code='C' CodeDesc='Cleaned' />
  <eThirdPartyCodes ThirdPartyCodeID='6' ThirdPartyName='Sybeno' CodeType='ActionCode' Code='F' CodeDesc='Fixed' />
  <eThirdPartyCodes ThirdPartyCodeID='7' ThirdPartyName='Sybeno' CodeType='ActionCode' Code='G' CodeDesc='Guided' />
  <eThirdPartyCodes ThirdPartyCodeID='8' ThirdPartyName='Sybeno' CodeType='ActionCode' Code='H' CodeDesc='Handed over' />
  <eThirdPartyCodes ThirdPartyCodeID='9' ThirdPartyName='Sybeno' CodeType='EquipmentCode' Code='N' CodeDesc='No equipment' />"))
            using (var app = new AppDriver(server))
            {
                CloseTaskTests.FindTroubleShootingTask(server, app);
                app.Click(app.ShowItems()[0], "PART");
                app.WaitForPage<ConsumePartsPage>();
                var tabs = app.Run(() => (WorkTaskPartsPage)Host.CurrentPage.Parent);
                app.Run(() => tabs.CurrentPage = tabs.Children[1]);
                app.WaitForPage<SybenoPartsPage>();
                var list = app.Find<CollectionView>().Single();
                app.WaitUntil(() => list.ItemsSource != null, "the equipment moves");
                app.Click("Save");
                // Saving before an action is chosen shows an alert.
                Assert.Equal("Alert: Sybeno: Please select action [Ok]", app.Answer("Ok"));

                var action = app.Find<Picker>(p => p.Title == "Action").Single();
                // The action picker lists the descriptions of the resolution action codes.
                Assert.Equal(new[] { "Install", "Remove" }, app.Run(() => action.Items.ToArray()));
                app.Run(() => action.SelectedIndex = 1);
                app.SetEntry("Model", "M-400");
                app.SetEntry("Terminal", "T-9");
                // The page's only image button opens the scanner, and the scanned text fills the
                // Serial entry.
                Tap(app, app.Find<ImageButton>().Single());
                app.WaitForPage<ZXingScannerPage>();
                ZXingScannerPage.Scan("SN-123");
                app.WaitForPage<SybenoPartsPage>();
                var serial = app.Find<Entry>(e => e.Placeholder == "Serial").Single();
                app.WaitUntil(() => serial.Text == "SN-123", "the serial scanned");
                app.Click("Save");
                // One saved move plus an emptied Serial entry show the save completed and the form
                // reset.
                app.WaitUntil(() => (list.ItemsSource as ICollection).Count == 1 && serial.Text == "", "the move saved");
                var tags = Select(server, "SELECT [Key], Value FROM eWorkOrderTag WHERE Namespace = 'Sybeno' ORDER BY [Key]");
                // Moves are stored as indexed tags with a `Length` key; the keys are already
                // ordered by the query.
                Assert.Equal(new[] { "EquipmentMoves.0.Action=Remove", "EquipmentMoves.0.ModelId=M-400", "EquipmentMoves.0.SerialId=SN-123", "EquipmentMoves.0.TerminalId=T-9", "EquipmentMoves.Length=1" },
                    tags.Select(r => r[0] + "=" + r[1]));

                // Closing the task gives its resolution code; the remark lists the moves.
                app.Back();
                Assert.Equal("Confirm: LANSARA Mobile: Have you used any accessory? [Yes/No]", app.Answer("No"));
                app.WaitForPage<WorkTasksPage>();
                CloseTaskTests.OpenClosePage(app);
                app.Click("Complete");
                // Completing without a diagnostic code shows an alert.
                Assert.Equal("Alert: WO-00001001 Close: Please select diagnostic code [Ok]", app.Answer("Ok"));
                foreach (var title in new[] { "Diagnostic Code", "Action Code", "Equipment Code" })
                {
                    var picker = app.Find<Picker>(p => p.Title == title).Single();
                    app.Run(() => picker.SelectedIndex = 0);
                }
                app.Click("Complete");
                Assert.Equal("Alert: WO-00001001 Close: Completed [Ok]", app.Answer("Ok"));
                app.WaitForPage<WorkTasksPage>();
                // The test pins the stored resolution code to this value for the first code in
                // each picker and the Remove action.
                Assert.Equal("CAAN", (string)server.Query("SELECT Value FROM eWorkOrderTag WHERE Namespace = 'Sybeno' AND [Key] = 'ResolutionCode'").Rows[0][0]);
                // The external remark gives the resolution code, then each move as action, model,
                // terminal and serial.
                Assert.Equal("\nResolution Code: CAAN\nEquipment:(Action, Model, Terminal, Serial):\nRemove, M-400, T-9, SN-123\n",
                    (string)server.Query("SELECT Content FROM eWorkOrderRemark WHERE RemarkType = 'External'").Rows[0][0]);
            }
        }
    }
}
