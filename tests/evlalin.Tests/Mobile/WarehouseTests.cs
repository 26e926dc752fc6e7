using System;
using System.Collections;
using System.Linq;
using evlalin.mobile;
using evlalin.Tests.Core;
using Xamarin.Forms;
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

        static AppDriver Open(ServerFixture server, string flyoutItem)
        {
            var app = new AppDriver(server);
            app.LogIn();
            app.WaitForPage<WorkTasksPage>();
            app.Tap(flyoutItem);
            return app;
        }

        /// <summary>
        /// The rows the page's collection view shows.
        /// </summary>
        static string Shown(AppDriver app, string name, Func<object, string> row)
        {
            var view = app.Find<CollectionView>(c => c.StyleId == name).Single();
            return app.Run(() => string.Join("; ", ((IEnumerable)view.ItemsSource).Cast<object>().Select(row)));
        }

        [Fact]
        public void MyWarehouseShowsThePrimaryWarehouseStockOnceItIsSet()
        {
            using (var server = ServerFixture.Start(Rows))
            using (var app = Open(server, "My Warehouse"))
            {
                var page = app.WaitForPage<WarehousePage>();
                Assert.Equal("Alert: My Warehouse: Your primary warehouse is not set [Ok]", app.Answer("Ok"));

                server.Query("UPDATE eTechnician SET PrimaryWarehouseID = 10 WHERE UserID = 1");
                app.Click("Refresh");
                app.WaitUntil(() => page.Title == "Tina Van", "the van's stock");
                Func<object, string> row = o => { var p = (vWarehouseInventoryDetail)o; return $"{p.ItemName} {p.SerialNumber} {p.TotalQty}"; };
                Assert.Equal("Paper roll  5; Receipt printer SN-1 1", Shown(app, "c_parts", row));

                var search = app.Find<SearchBar>(s => s.Placeholder == "Search Parts").Single();
                app.Run(() => search.Text = "PRINT");
                Assert.Equal("Receipt printer SN-1 1", Shown(app, "c_parts", row));
            }
        }
    }
}
