
/*
 * Shows the stock items in the count's warehouse that have a nonzero total quantity and no
 * transaction yet in the current inventory count. For the selected item, the user can record a
 * zero count or open a counting page. Items are queried once, on the first appearance, into an
 * observable list bound to c_items. Both actions remove the handled item from that list and mark
 * ResultPage for refresh. CountEvent and ResultPage must be set before the page appears, since
 * loading and both actions read them.
 */
using SkiaSharp;
using SkiaSharp.Views.Forms;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Xamarin.CommunityToolkit.Extensions;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InventoryCountUncountedPage : ContentPage
    {
        /// <summary>
        /// Counts OnAppearing calls so the query runs only the first time. Returning from the
        /// pushed counting page raises OnAppearing again, and the list is kept current by removals
        /// instead of a reload.
        /// </summary>
        int m_appearingCount = 0;

        public vInventoryCount CountEvent { get; set; }
        public InventoryCountResultPage ResultPage { get; set; }

        /// <summary>
        /// Bound to c_items, so each Remove on this collection also drops the row from the
        /// displayed list.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<vInventory> m_inventoryList = null;

        public InventoryCountUncountedPage()
        {
            this.InitializeComponent();
        }

        async void
        OnAppearing(object sender, EventArgs e)
        {
            try
            {
                m_appearingCount++;

                if (m_appearingCount == 1)
                {
                    await Init();
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        async Task
        Init()
        {
            await Task.CompletedTask;

            // InProgress is disposed when loading ends, whether ShowItems succeeds or throws.
            using (var d = new InProgress(this))
            {
                await ShowItems();
            }
        }

        private async Task
        ShowItems()
        {
            m_inventoryList = new System.Collections.ObjectModel.ObservableCollection<vInventory>();

            // {0} and {1} take WarehouseID and InventoryCountID in the order passed to Read. The
            // subquery excludes items that already have a transaction in this count.
            string filter = @"TotalQty <> 0 and WarehouseID = {0} and  StockItemID not in (select StockItemID from vInventoryCountTx where InventoryCountID = {1})";

            m_inventoryList = await ((Access)App.Access).Read<vInventory>
                (@"*", filter, "", CountEvent.WarehouseID, CountEvent.InventoryCountID);

            c_items.ItemsSource = m_inventoryList;
        }

        async void
        OnCancel(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        async void
        OnOK(object sender, EventArgs e)
        {
            await Task.CompletedTask;
        }

        void
        OnPost(object sender, EventArgs e)
        {
        }

        private vInventory
        GetSelectedInventoryItem()
        {
            // Throwing lets each caller's catch show the message through App.ShowMessage rather
            // than acting on a null item.
            if (c_items.SelectedItem == null)
            {
                throw new Exception("Select item first");
            }

            return c_items.SelectedItem as vInventory;
        }

        async void
        OnZero(object sender, EventArgs e)
        {
            try
            {
                vInventory inv = GetSelectedInventoryItem();

                var invManager = new InventoryCountManager((Access)App.Access);

                // get active sub count
                var batch = await invManager.GetActiveSubCount(CountEvent.InventoryCountID, App.UserID);

                // Reuses this user's active sub count if there is one; otherwise a new count
                // detail is created for the count event, so a batch ID always exists before the
                // transaction.
                int batchId = 0;

                if (batch == null)
                {
                    batchId = (await invManager.AddInventoryCountDetail(CountEvent.InventoryCountID)).InventoryCountDetailID;
                }
                else
                {
                    batchId = batch.InventoryCountDetailID;
                }

                // Quantity 0 records the item as counted at zero, which is why it no longer
                // belongs in the uncounted list.
                var tx = await invManager.AddInventoryCountTx(batchId, inv.StockItemID, 0, "", "Mobile");

                m_inventoryList.Remove(inv);

                ResultPage.SetForRefresh();

                await this.ShowToastSuccess("Zeroed out");
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, "LANSARA Mobile");
            }
        }

        async void
        OnStartCounting(object sender, EventArgs e)
        {
            vInventory invItem = null;

            try
            {
                invItem = GetSelectedInventoryItem();
                // Loads the full stock item record, because the counting page takes an eStockItem
                // rather than the vInventory row.
                var item = await new LANSARAUtil((Access)(App.Access)).Get<eStockItem>
                (@"StockItemID = {0}", invItem.StockItemID);

                if (item == null)
                {
                    throw new Exception("Cannot find this item");
                }

                // get active sub count
                vInventoryCountDetail iBatch = await new InventoryCountManager((Access)App.Access).GetActiveSubCount
                (CountEvent.InventoryCountID, App.UserID);

                // iBatch is passed even when null; unlike OnZero, no new sub count is created
                // here.
                InventoryCountPage p = new InventoryCountPage();
                p.Batch = iBatch;
                p.Item = item;

                // The item is removed only when the counting page raises AddConfirmed, using the
                // invItem captured from this method.
                p.AddConfirmed += (s, ev) =>
                {
                    m_inventoryList.Remove(invItem);

                    ResultPage.SetForRefresh();
                };

                await Navigation.PushAsync(p);

                await this.ShowToastSuccess("Zeroed out");
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

    }
}
