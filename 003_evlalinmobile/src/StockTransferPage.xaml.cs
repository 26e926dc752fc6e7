/*
 * Records a stock transfer between warehouses. The user picks an item, either by scanning a
 * barcode or by choosing it from the search list, and then enters a serial number, quantity,
 * reference and remark. The source warehouse comes from the warehouse picker, unless an inventory
 * detail for the same item and serial number says otherwise. OK reads ToWarehouse.WarehouseID, so
 * the caller sets ToWarehouse before the user confirms; otherwise the resulting exception is
 * caught and shown as a message. A successful OK inserts the transfer, posts an outgoing and an
 * incoming inventory movement, closes the page and raises TransferConfirmed.
 */
using Microsoft.Data.Sqlite;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StockTransferPage : ContentPage
    {
        public eStockItem Item { get; private set; }
        public eWarehouse FromWarehouse { get; private set; }
        public eWarehouse ToWarehouse { get; set; }

        /// <summary>
        /// Raised only after the insert and both inventory updates succeed and the page has been
        /// popped; the argument is the saved transfer, including its new ID.
        /// </summary>
        public event EventHandler<eStockTransfer> TransferConfirmed;

        public StockTransferPage()
        {
            InitializeComponent();
            c_search.ScanPressed += OnScan;
            c_search.ItemSelected += C_search_ItemSelected;
            c_search.ListVisibleChanged += C_search_ListVisibleChanged;
        }
        /// <summary>
        /// Counts appearances so that Init runs on the first appearance only, not each time the
        /// page comes back into view.
        /// </summary>
        int m_appearingCount;
        private async void OnAppearing(object sender, EventArgs e)
        {
            m_appearingCount++;
            try
            {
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
        private async Task Init()
        {
            await Task.CompletedTask;
        }

        private async void OnScan(object sender, EventArgs e)
        {
            // The scan callback resolves the barcode to an item and an optional serial number; the
            // serial number overwrites whatever is in the serial field.
            await Scanner.StartScan(Navigation, async (barcode) =>
            {
                try
                {
                    UIHelper helper = new UIHelper(Navigation);
                    var (item, serialNumber) = await helper.FindPart(barcode);
                    // On a miss, the previously chosen Item and serial text stay as they were.
                    if (item == null)
                    {
                        await App.ShowMessage("Cannot find this item", Title);
                        return;
                    }
                    Item = item;
                    ShowItem();
                    c_sn.Text = serialNumber;
                }
                catch (Exception ex)
                {
                    await App.ShowMessage(ex, Title);
                }
            }
            );
        }
        /// <summary>
        /// While the search list is open, the search control spans four grid rows so the list
        /// covers the fields beneath it; it shrinks back to one row when the list closes.
        /// </summary>
        private void C_search_ListVisibleChanged(object sender, bool searchListVisible)
        {
            if (searchListVisible)
            {
                Grid.SetRowSpan(c_search, 4);
            }
            else
            {
                Grid.SetRowSpan(c_search, 1);
            }
        }

        private void C_search_ItemSelected(object sender, ItemInfo e)
        {
            Item = new eStockItem();
            // Builds a fresh stock item from the selected search entry rather than reusing the
            // entry itself.
            Copy.CopyMembers(e, Item, "");
            ShowItem();
            c_sn.Text = e.SerialNumber;
        }
        private void ShowItem()
        {
            var text = $"Part #:{Item.PartNumber}\n{Item.ItemName}";
            c_item.Text = text;
        }
        private async void OnCancel(object sender, EventArgs e)
        {
            await Navigation.PopAsync(false);
        }
        private async void OnOK(object sender, EventArgs e)
        {
            try
            {
                if (Item == null)
                {
                    throw new AppException("Please find parts first");
                }
                if (Item.Serialized && string.IsNullOrEmpty(c_sn.Text))
                {
                    throw new AppException("Please serial no.");
                }
                eStockTransfer tsf = new eStockTransfer();
                // The picked warehouse is optional here, because a serial-number match below can
                // still supply the source.
                if (FromWarehouse != null)
                {
                    tsf.SourceWarehouseID = FromWarehouse.WarehouseID;
                }
                tsf.DestinationWarehouseID = ToWarehouse.WarehouseID;
                tsf.Reference = c_ref.Text;
                tsf.TransferTime = DateTimeExtensions.Now();
                tsf.StockItemID = Item.StockItemID;
                tsf.SerialNumber = c_sn.Text;
                tsf.Qty = c_qty.Text.ToInt();
                tsf.WorkOrderID = 0;
                tsf.Remark = c_remark.Text;
                tsf.UserID = App.UserID;

                // A serialized unit's recorded location overrides the picked warehouse, and only
                // the first matching detail is used. For example, if warehouse 3 is picked but the
                // detail for that serial shows warehouse 5, the transfer leaves warehouse 5.
                if (!string.IsNullOrEmpty(tsf.SerialNumber))
                {
                    var idetials = await ((Access)App.Access).Read<eInventoryDetail>("*","StockItemID = {0} and SerialNumber = {1}","",tsf.StockItemID, tsf.SerialNumber);
                    var id = idetials.FirstOrDefault();
                    if (id != null)
                    {
                        tsf.SourceWarehouseID = id.WarehouseID;
                    }
                }
                // These checks run only after the lookup, so a source found by serial number
                // passes even when no warehouse was picked.
                if (tsf.SourceWarehouseID == 0)
                {
                    throw new AppException("Please select warehouse");
                }
                if (tsf.SourceWarehouseID == tsf.DestinationWarehouseID)
                {
                    throw new AppException("Cannot transfer to the same warehouse");
                }
                if (Item.Serialized && string.IsNullOrEmpty(tsf.SerialNumber))
                {
                    throw new AppException("Please enter serial number");
                }
                if (tsf.Qty <= 0)
                {
                    throw new AppException("Invalid qty");
                }
                // The ID is obtained before the insert so that both inventory movements can
                // reference it.
                tsf.StockTransferID = await ((Access)App.Access).CreateID(nameof(eStockTransfer.StockTransferID), int.MaxValue, 1);
                // The progress indicator stays up across the insert and both inventory updates.
                using (new InProgress(this, null))
                {
                    await ((Access)App.Access).Insert(tsf);
                    InventoryManager inventoryManager = new InventoryManager((Access)App.Access);
                    // Quantity leaves the source as a negative amount and enters the destination
                    // as a positive one. For example, a qty of 2 posts -2 at the source and +2 at
                    // the destination, both tagged with the same transfer ID.
                    await inventoryManager.UpdateInventory(tsf.SourceWarehouseID, InventoryTxType.TransferOut, tsf.StockItemID, tsf.SerialNumber, -tsf.Qty, null, tsf.StockTransferID, false);
                    await inventoryManager.UpdateInventory(tsf.DestinationWarehouseID, InventoryTxType.TransferIn, tsf.StockItemID, tsf.SerialNumber, tsf.Qty, null, tsf.StockTransferID, false);
                }

                await Navigation.PopAsync(false);
                TransferConfirmed?.Invoke(this, tsf);
                await App.ShowMessage("Transfered", Title);
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }
        private async void OnWarehouse(object sender, EventArgs e)
        {
            try
            {
                var dlg = new SelectWarehousePage();
                // If the dialog is cancelled, the current FromWarehouse and its label are kept.
                if (!await Navigation.PushDialogAsync(dlg))
                {
                    return;
                }
                FromWarehouse = dlg.SelectedWarehouse;
                c_warehouse.Text = FromWarehouse.WarehouseName;
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async void OnScanSerialNumber(object sender, EventArgs e)
        {
            // The scanned value is written straight into the serial number field.
            await Scanner.StartScan(Navigation, c_sn);
        }
    }
}
