/*
 * Records a defective part. The user finds a stock item either by scanning a barcode or by picking
 * it from the search list, then enters a defect, an optional serial number and an optional work
 * order. OK saves a queued defect record, closes the page and raises AddConfirmed with that
 * record. Item holds the part chosen by either path, and OnOK refuses to save while it is still
 * null.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using evlalin;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefectivePartPage : ContentPage
    {
        /// <summary>
        /// Counts appearances so that Init runs only on the first one, and later returns to this
        /// page skip it.
        /// </summary>
        int m_appearingCount = 0;
        public eStockItem Item { get; private set; } = null;
        public event EventHandler<eDefective> AddConfirmed;

        public DefectivePartPage()
        {
            InitializeComponent();

            c_search.ScanPressed += OnScan;
            c_search.ItemSelected += C_search_ItemSelected;
            c_search.ListVisibleChanged += C_search_ListVisibleChanged;
        }

        async void OnAppearing(object sender, EventArgs e)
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

        async void OnScan(object sender, EventArgs e)
        {
            // The callback gets the scanned barcode, and FindPart turns it into a part plus an
            // optional serial number. If no part is found, a message is shown and the current Item
            // is kept.
            await Scanner.StartScan(Navigation, async (barcode) =>
            {
                try
                {
                    UIHelper uh = new UIHelper(Navigation);
                    (eStockItem stockIteem, string serialNumber) = await uh.FindPart(barcode);

                    if (stockIteem == null)
                    {
                        await App.ShowMessage("Cannot find this item", Title);
                        return;
                    }

                    Item = stockIteem;
                    ShowItem();

                    // The serial box is only overwritten when the barcode carried a serial, so a
                    // serial the user typed earlier is kept otherwise.
                    if (!string.IsNullOrEmpty(serialNumber))
                        c_sn.Text = serialNumber;
                }
                catch (Exception ex)
                {
                    await App.ShowMessage(ex, Title);
                }

            });
        }

        private void C_search_ListVisibleChanged(object sender, bool searchListVisible)
        {
            // While its result list is showing, the search control spans four grid rows so the
            // list has room. It drops back to one row when the list closes.
            if (searchListVisible)
                Grid.SetRowSpan(c_search, 4);
            else
                Grid.SetRowSpan(c_search, 1);
        }

        private void C_search_ItemSelected(object sender, ItemInfo e)
        {
            // Builds a fresh stock item from the matching members of the selected entry. Unlike
            // the scan path, this always replaces the serial box, using an empty string when there
            // is no serial.
            Item = new eStockItem();
            Copy.CopyMembers(e, Item);
            ShowItem();

            c_sn.Text = e.SerialNumber ?? "";
        }

        void ShowItem()
        {
            string text = $"Part #:{Item.PartNumber}\n{Item.ItemName}";
            c_item.Text = text;
        }

        async void OnCancel(object sender, EventArgs e)
        {
            await Navigation.PopAsync(false);
        }

        async void OnOK(object sender, EventArgs e)
        {
            try
            {
                if (Item == null)
                    throw new Exception("Please find parts first");

                if (c_defect.Text.Trim() == "")
                    throw new Exception("Please enter defect");

                int workOrderID = c_wo.Text.Trim().ToInt();
                // A work order ID of 0 means none was given. Any other value must match an
                // existing work order before anything is saved.
                if (workOrderID != 0)
                {
                    var wo = (await App.Access.Read<eWorkOrder>("*", "WorkOrderID = {0}", "", workOrderID)).FirstOrDefault();
                    if (wo == null)
                        throw new Exception("Work order does not exsit");
                }


                eDefective defective = new eDefective()
                {
                    StockItemID = Item.StockItemID,
                    SerialNumber = c_sn.Text.Trim(),
                    Quantity = 1,
                    SourceWarehouseID = App.Tech.RepairWarehouseID,
                    EnterTime = DateTime.Now,
                    UserID = App.UserID,
                    WorkOrderID = workOrderID,
                    LineNumber = 0,
                    ActionNumber = 0,
                    Defect = c_defect.Text.Trim(),
                    Status = DefectiveStatus.Queued.ToString(),
                    DefectiveReturnID = 0
                };
                // The new ID is fetched before the insert so the record is stored with it.
                defective.DefectiveID = await App.Access.CreateID(nameof(defective.DefectiveID), int.MaxValue, 1);
                await App.Access.Insert(defective);

                // The page is popped before AddConfirmed fires, so subscribers handle the new
                // defect after navigation has gone back.
                await Navigation.PopAsync(false);

                AddConfirmed?.Invoke(this, defective);

            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title) ;
            }
        }

        private async void OnScanSerialNumber(object sender, EventArgs e)
        {
            await Scanner.StartScan(Navigation, c_sn);
        }
    }
}
