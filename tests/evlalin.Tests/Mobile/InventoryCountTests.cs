/*
 * Tests the inventory-count screens against a seeded server. They count parts by barcode into an
 * open count, zero out a part that was never counted, end the user's sub-count, and post. A second
 * test reviews the variance of a count that is already recorded and posts it. Pick waits until an
 * on-screen list shows exactly the expected names and then selects one. ItemNames reads those
 * names by reflection, and Id turns database numbers into ints so that whole tuples can be
 * compared.
 */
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
    public class InventoryCountTests
    {
        /// <summary>
        /// Count 1 of the van (warehouse 2) is open: it holds 2 printers, 40 paper rolls and 5 cables.
        /// </summary>
        const string Rows = @"<eTechnician UserID='1' Status='Active' />
  <eSetting SettingName='mobile.workOrder.hiddenCustomers' SettingValue='0' />
  <eWarehouse WarehouseID='2' WarehouseName='Van 1' />
  <eInventory StockItemID='1' WarehouseID='2' TotalQty='2' />
  <eInventory StockItemID='2' WarehouseID='2' TotalQty='40' />
  <eInventory StockItemID='3' WarehouseID='2' TotalQty='5' />
  <eInventoryCount InventoryCountID='1' WarehouseID='2' EnterDate='2026-01-05T14:00:00' />
";

        [Fact]
        public void CountAPartByBarcodeZeroOutAnUncountedOneThenEndAndPost()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = new AppDriver(server))
            {
                app.LogIn();
                app.WaitForPage<WorkTasksPage>();
                app.Tap("Inventory Count");
                app.WaitForPage<InventoryCountBatchPage>();
                // The batch list holds only the open count of Van 1, which must be selected before
                // Count acts on it.
                Pick(app, "Van 1", "Van 1");
                app.Click("Count");

                var page = app.WaitForPage<InventoryCountPage>();
                app.SetEntry("Barcode", "2");
                var barcode = app.Find<Entry>(e => e.Placeholder == "Barcode").Single();
                // SendCompleted fires the entry's Completed event, as pressing return would, and
                // this starts the barcode lookup that fills c_item.
                app.Run(() => barcode.SendCompleted());
                app.WaitUntil(() => page.FindByName<Label>("c_item").Text == "Part #:\nPaper roll", "the part");
                app.SetEntry("Quantity", "0");
                app.Click("OK");
                // A quantity of zero is refused here. Zero counts are only recorded through Zero
                // Out.
                Assert.Equal("Alert: Inventory Count: Please enter quantity [Ok]", app.Answer("Ok"));
                app.SetEntry("Quantity", "38");
                app.Click("OK");
                // Waiting on the database row makes sure the count is saved before the next
                // barcode is tried.
                app.WaitUntil(() => server.Query("SELECT * FROM eInventoryCountTx").Rows.Count == 1, "the count");
                // A barcode that finds nothing drops the part, so OK no longer counts it.
                app.SetEntry("Barcode", "999");
                app.Run(() => barcode.SendCompleted());
                Assert.Equal("Alert: Inventory Count: Cannot find this item [Ok]", app.Answer("Ok"));
                app.Click("OK");
                // The failed lookup cleared the part, so OK now asks for a part instead of
                // counting the paper roll again.
                Assert.Equal("Alert: Inventory Count: Please find parts first [Ok]", app.Answer("Ok"));

                app.Back();
                app.WaitForPage<InventoryCountBatchPage>();
                Pick(app, "Van 1", "Van 1");
                app.Click("Result");
                var result = app.WaitForPage<InventoryCountResultPage>();
                // The result page is one tab of a TabbedPage. Switching to the second child opens
                // the list of uncounted parts.
                var tabs = app.Run(() => (TabbedPage)result.Parent);
                app.Run(() => tabs.CurrentPage = tabs.Children[1]);
                app.WaitForPage<InventoryCountUncountedPage>();
                app.Click("Zero Out");
                // Zero Out needs a selected item and alerts without one.
                Assert.Equal("Alert: LANSARA Mobile: Select item first [Ok]", app.Answer("Ok"));
                // The paper roll was counted, so only the printer and the cable are uncounted. The
                // cable is selected.
                Pick(app, "Cable", "Receipt printer", "Cable");
                app.Click("Zero Out");
                var list = app.Find<CollectionView>().Single();
                app.WaitUntil(() => ItemNames(list).SequenceEqual(new[] { "Receipt printer" }), "the cable to leave the list");

                // Tina ends her sub-count, so that the count posts.
                app.Back();
                app.WaitForPage<InventoryCountBatchPage>();
                Pick(app, "Van 1", "Van 1");
                app.Click("End");
                Assert.Equal("Alert: Inventory Count: Count ended [Ok]", app.Answer("Ok"));
                app.Click("Result");
                app.WaitForPage<InventoryCountResultPage>();
                var results = app.Find<CollectionView>().Single();
                // Post is clicked only after the results have loaded into the list.
                app.WaitUntil(() => results.ItemsSource != null, "the result");
                app.Click("Post");
                Assert.Equal("Confirm: Inventory Count: Post inventory count? [Yes/No]", app.Answer("Yes"));
                Assert.Equal("Alert: Inventory Count: Posted [Ok]", app.Answer("Ok"));

                // Joins each count transaction to its sub-count detail for count 1. Each row is
                // mapped to a tuple of user, whether EndTime is empty, part, counted quantity and
                // source device.
                var txs = server.Query("SELECT d.UserID, d.EndTime, t.StockItemID, t.Count, t.FromDevice FROM eInventoryCountTx t JOIN eInventoryCountDetail d USING (InventoryCountDetailID) WHERE d.InventoryCountID = 1 ORDER BY t.InventoryCountTxID")
                    .Rows.Cast<global::System.Data.DataRow>().Select(r => (Id(r["UserID"]), r["EndTime"] is global::System.DBNull, Id(r["StockItemID"]), global::System.Convert.ToDouble(r["Count"]), (string)r["FromDevice"]));
                // The paper roll is counted at 38 and the zeroed cable at 0, both under user 1's
                // ended sub-count. The printer got no transaction.
                Assert.Equal(new[] { (1, false, 2, 38d, "Mobile"), (1, false, 3, 0d, "Mobile") }, txs);
            }
        }

        [Fact]
        public void ReviewTheVarianceAndPostTheCount()
        {
            // User 2 has an ended sub-count of count 1 with 38 paper rolls and 6 cables. The
            // printer is not counted.
            var counted = @"<eInventoryCountDetail InventoryCountDetailID='1' InventoryCountID='1' UserID='2' StartTime='2026-01-05T15:00:00' EndTime='2026-01-05T16:00:00' />
  <eInventoryCountTx InventoryCountTxID='1' InventoryCountDetailID='1' StockItemID='2' Count='38' />
  <eInventoryCountTx InventoryCountTxID='2' InventoryCountDetailID='1' StockItemID='3' Count='6' />
";
            using (var server = ServerFixture.Start(Rows + counted))
            using (var app = new AppDriver(server))
            {
                app.LogIn();
                app.WaitForPage<WorkTasksPage>();
                app.Tap("Inventory Count");
                app.WaitForPage<InventoryCountBatchPage>();
                Pick(app, "Van 1", "Van 1");
                app.Click("Result");
                app.WaitForPage<InventoryCountResultPage>();
                var list = app.Find<CollectionView>().Single();
                app.WaitUntil(() => list.ItemsSource != null, "the result");
                // Only counted parts are listed. Variant is count minus on-hand: cable 6 − 5 = 1
                // and paper roll 38 − 40 = −2.
                Assert.Equal(new[] { ("Cable", 5d, 6d, 1d), ("Paper roll", 40d, 38d, -2d) },
                    app.Run(() => list.ItemsSource.Cast<vInventoryCountResult>().Select(r => (r.ItemName, r.OnHandBeforeCount, r.Count, r.Variant)).ToArray()));

                app.Click("Post");
                // Answering No leaves the count unposted, so Post is clicked again.
                Assert.Equal("Confirm: Inventory Count: Post inventory count? [Yes/No]", app.Answer("No"));
                app.Click("Post");
                Assert.Equal("Confirm: Inventory Count: Post inventory count? [Yes/No]", app.Answer("Yes"));
                Assert.Equal("Alert: Inventory Count: Posted [Ok]", app.Answer("Ok"));
                app.WaitForPage<InventoryCountBatchPage>();
                var counts = app.Find<CollectionView>().Single();
                // Once posted, the count drops out of the batch list of open counts.
                app.WaitUntil(() => ItemNames(counts).Length == 0, "the posted count to leave the list");

                Assert.False(server.Query("SELECT CompletedDate FROM eInventoryCount").Rows[0]["CompletedDate"] is global::System.DBNull);
                var stock = server.Query("SELECT StockItemID, TotalQty FROM eInventory WHERE WarehouseID = 2 ORDER BY StockItemID").Rows.Cast<global::System.Data.DataRow>()
                    .Select(r => (Id(r["StockItemID"]), Id(r["TotalQty"])));
                // Stock takes the counted quantities: paper 38 and cable 6. The uncounted printer
                // keeps its 2.
                Assert.Equal(new[] { (1, 2), (2, 38), (3, 6) }, stock);
                // Posting writes one inventory transaction for each counted part, referencing
                // count 1.
                Assert.Equal(2, server.Query("SELECT * FROM eInventoryTx WHERE ReferenceID = 1 AND TxType = 'InventoryCount'").Rows.Count);
            }
        }

        /// <summary>
        /// Waits for the list on screen to show these items, then selects the one named pick.
        /// </summary>
        static void Pick(AppDriver app, string pick, params string[] names)
        {
            // The pick must be one of names. Because the wait first makes the list match names
            // exactly, the index of pick in names is also its index in ItemsSource.
            var list = app.Find<CollectionView>().Single();
            app.WaitUntil(() => ItemNames(list).SequenceEqual(names), string.Join(", ", names));
            app.Run(() => list.SelectedItem = ((IList)list.ItemsSource)[global::System.Array.IndexOf(names, pick)]);
        }

        static string[] ItemNames(CollectionView list)
        {
            // Items are read through an ItemName property, falling back to WarehouseName, so one
            // helper serves both part lists and the warehouse batch list. A list not yet loaded
            // gives an empty array.
            return list.ItemsSource == null ? new string[0] : list.ItemsSource.Cast<object>()
                .Select(i => (string)(i.GetType().GetProperty("ItemName") ?? i.GetType().GetProperty("WarehouseName")).GetValue(i)).ToArray();
        }

        static int Id(object value)
        {
            // Database numbers may come back as different integer types. Converting them to int
            // lets tuples compare with int literals.
            return global::System.Convert.ToInt32(value);
        }
    }
}
