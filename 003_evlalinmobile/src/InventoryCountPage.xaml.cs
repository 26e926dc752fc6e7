/*
 * Lets a user pick a stock part and record a counted quantity for the assigned Batch. A part can
 * come from a typed barcode, a camera scan or the search control, and each of these ends by
 * setting Item and showing it. OnOK checks Item and the quantity, then sends the count with the
 * serial number through InventoryCountManager. After a successful add it raises AddConfirmed and
 * resets the fields for the next part.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InventoryCountPage : ContentPage
    {
        /// <summary>
        /// Counts how often the page has appeared, so Init runs only on the first appearance.
        /// </summary>
        int m_appearingCount;
        public vInventoryCountDetail Batch { get; set; }

        public InventoryCountPage()
        {
            InitializeComponent();

            SetScanFocus();

            c_search.ScanPressed += OnScan;
            c_search.ItemSelected += C_search_ItemSelected;
            c_search.ClosePressed += C_search_ClosePressed;
            c_search.ListVisibleChanged += C_search_ListVisibleChanged;
        }


        /// <summary>
        /// On later appearances Init is skipped, so a preset part and the fields already entered
        /// are kept.
        /// </summary>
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
        /// <summary>
        /// Focus goes to the search control when it is shown, and to the barcode entry otherwise.
        /// </summary>
        private void SetScanFocus()
        {
            if (c_search.IsVisible)
                c_search.SetFoucs();
            else
                c_barcode.Focus();
        }
        /// <summary>
        /// If the caller set Item before the page appeared, that part is shown and the clear button
        /// is hidden. Otherwise the barcode entry gets focus after a 500 ms pause.
        /// </summary>
        private async Task Init()
        {
            if (Item != null)
            {
                ShowItem();
                c_clear.IsVisible = false;
            }
            else
            {
                await Task.Delay(500);
                c_barcode.Focus();
            }
        }
        /// <summary>
        /// Exceptions from the lookup are caught inside the scan callback, so a failed lookup shows
        /// a message instead of escaping the async void handler.
        /// </summary>
        async void OnScan(object sender, EventArgs e)
        {
            await Scanner.StartScan(Navigation, async barcode =>
            {
                try
                {
                    await TryFindPartFromBarcode(barcode);
                }
                catch (Exception ex)
                {
                    await App.ShowMessage(ex, Title);
                }
            });
        }
        async Task TryFindPartFromBarcode(string barcode)
        {
            var uih = new UIHelper(Navigation);
            var (item, serial) = await uih.FindPart(barcode);
            // The last found part is dropped with the fields, so OK after a failed lookup asks
            // for a part.
            if (item is null)
            {
                await App.ShowMessage("Cannot find this item", Title);
                Item = null;
                Clear();
                return;
            }
            Item = item;
            ShowItem();
            // The serial field is written only when the lookup returns a serial, so any serial
            // already entered stays otherwise.
            if (!string.IsNullOrEmpty(serial))
                c_sn.Text = serial;
        }
        /// <summary>
        /// While the result list is open, the search control spans 4 grid rows so the list can
        /// cover the rows below. When the list closes it goes back to one row.
        /// </summary>
        private void C_search_ListVisibleChanged(object sender, bool searchListVisible)
        {
            if (searchListVisible)
            {
                c_search.SetValue(Grid.RowSpanProperty, 4);
            }
            else
            {
                c_search.SetValue(Grid.RowSpanProperty, 1);
            }
        }

        public event EventHandler AddConfirmed;

        /// <summary>
        /// Members of the selected ItemInfo that match are copied into a new eStockItem, and the
        /// selection's serial replaces the serial field.
        /// </summary>
        private void C_search_ItemSelected(object sender, ItemInfo e)
        {
            Item = new eStockItem();
            Copy.CopyMembers(e, Item);
            ShowItem();
            c_sn.Text = e.SerialNumber;
        }
        public eStockItem Item { get; set; }
        void ShowItem()
        {
            var info = $"Part #:{Item.PartNumber}\n{Item.ItemName}";
            c_item.Text = info;
        }
        async void OnCancel(object sender, EventArgs e)
        {
            await Navigation.PopAsync(false);
        }
        async void OnOK(object sender, EventArgs e)
        {
            try
            {
                // Each validation failure throws, and the catch below shows the message, so
                // nothing is sent.
                if (Item is null)
                    throw new Exception("Please find parts first");

                var qty = c_qty.Text.ToInt();
                if (qty == 0)
                    throw new Exception("Please enter quantity");

                // Batch must be assigned by the caller before OK is pressed. The quantity is the
                // parsed text and must be nonzero.
                await new InventoryCountManager(App.Access).AddInventoryCountTx(Batch.InventoryCountDetailID, Item.StockItemID, qty, c_sn.Text, "Mobile");

                await this.ShowToastSuccess("Added");
                // Subscribers are notified only after the add and the toast both succeed.
                AddConfirmed?.Invoke(this, null);

                Clear();
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }
        async void OnScanSerialNumber(object sender, EventArgs e)
        {
            await Scanner.StartScan(Navigation, c_sn);
        }

        void OnClear(object sender, EventArgs e)
        {
            Clear();
        }
        /// <summary>
        /// Only the fields are reset here, with quantity going back to 1. Item is left as it was,
        /// so pressing OK again without a new lookup counts the same part again.
        /// </summary>
        void Clear()
        {
            c_barcode.Text = "";
            c_item.Text = "";
            c_qty.Text = "1";
            c_sn.Text = "";
            SetScanFocus();
        }

        private async void OnBarCodeEntered(object sender, EventArgs e)
        {
            try
            {
                string barcode = c_barcode.Text.Trim();
                await TryFindPartFromBarcode(barcode);
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private void C_search_ClosePressed(object sender, EventArgs e)
        {
            ShowSearch(false);
            SetScanFocus();
        }


        private async void OnSearchParts(object sender, EventArgs e)
        {
            await sender.ShowTouched();
            ShowSearch(true);
        }
        void ShowSearch(bool show)
        {

            if (show)
            {
                c_search.IsVisible = true;
                c_search.SetFoucs();
            }
            else
            {
                c_search.IsVisible = false;
            }
        }
    }
}
