/*
 * A search dialog for stock items: typing a name queries up to 100 matching items, while entering
 * a barcode and pressing the button queries by serial number or item ID. Results are shown in the
 * c_parts list. OK copies the chosen item into SelectedItem and ends the dialog with true. In
 * ContinueMode, Add instead raises ConfirmAdd with the copy and leaves the dialog open.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;


namespace evlalin.mobile {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchPartsPage : DialogPage {
        /// <summary>
        /// A new eStockItem filled by Copy.CopyMembers from the list selection, not the list's own
        /// instance; it stays null until OK or Add succeeds with an item selected.
        /// </summary>
        public eStockItem SelectedItem {
            get; private set;
        }
        /// <summary>
        /// Read in OnAppearing, so it must be set before the page is shown for the button swap to
        /// apply.
        /// </summary>
        public bool ContinueMode { get; set; }

        /// <summary>
        /// Counts appearances so that Init runs only the first time, even if the page is shown
        /// again.
        /// </summary>
        int m_appearingCount;
        ObservableCollection<eStockItem> m_items;

        public SearchPartsPage () {
            InitializeComponent ();
        }

        async void OnAppearing(object sender, EventArgs e) {
            try {
                if ( ContinueMode ) {
                    c_okCancel.IsVisible = false;
                    c_finishAdd.IsVisible = true;
                }
                m_appearingCount++;
                if ( m_appearingCount == 1 ) {
                    await Init();
                }
            }
            catch (Exception ex) {
                await App.ShowMessage(ex, Title);
                return;
            }
        }

        async Task Init() {
            await Task.CompletedTask;
            using ( new InProgress(this, null)) {
            }
        }

        async void OnCancel(object sender, EventArgs e) {
            await EndDialog(false);
        }

        async void OnOK ( object sender, EventArgs e ) {
            if ( c_parts.SelectedItem == null ) {
                await App.ShowMessage("Please select item first", Title);
                return;
            }
            eStockItem selectedItem = c_parts.SelectedItem as eStockItem;
            SelectedItem = new eStockItem();
            Copy.CopyMembers(selectedItem, SelectedItem, "");
            await EndDialog(true);
        }

        async void OnSearchByName ( object sender, TextChangedEventArgs e ) {
            try {
                string nameSearch = e.NewTextValue;
                // Empty text clears the list without querying.
                if ( string.IsNullOrEmpty(nameSearch)) {
                    m_items = new ObservableCollection<eStockItem>();
                } else {
                    string filter = CRCUtil.FormatKeyWordFilter("ItemName", nameSearch);
                    // Names containing "DO NOT USE" are left out of name search results.
                    filter += " and (ItemName Not like '%DO NOT USE%')";
                    m_items =  await GetItems(filter, 100);
                }
                c_parts.ItemsSource = m_items;
            } catch (Exception ex ) {
                await App.ShowMessage(ex, Title);
            }
        }

        async void OnByBarcodePressed ( object sender, EventArgs e ) {
            try {
                string barcode = c_barcode.Text;
                if ( string.IsNullOrEmpty(barcode)) {
                    return;
                }
                // TryParse leaves itemId at 0 for non-numeric input, so "A12" matches only
                // SerialNumber = 'A12', while "123" matches SerialNumber '123' or StockItemID 123.
                // Single quotes are doubled before going into the filter.
                int.TryParse(barcode, out int itemId);
                string filter = string.Format("SerialNumber = '{0}'", barcode.Replace("'", "''"));
                if ( itemId != 0 ) {
                    filter += string.Format(" or StockItemID = {0}", itemId);
                }
                // A top of 0 means no row limit for barcode lookups.
                m_items = await GetItems(filter, 0);
                c_parts.ItemsSource = m_items;
            } catch ( Exception ex ) {
                await App.ShowMessage(ex, Title);
            }
        }

        private async Task<ObservableCollection<eStockItem>> GetItems(string filter, int top) {
            string selectStr = "StockItemID, ItemName, PartNumber, Serialized";
            // For example, a top of 100 gives "Top 100 StockItemID, ItemName, PartNumber,
            // Serialized". Results are ordered by ItemName.
            if ( top != 0 ) {
                selectStr = "Top " + top.ToString() + " " + selectStr;
            }
            return await ((Access)App.Access).Read<eStockItem>(selectStr,
                                                     filter, 
                                                     "ItemName");
        }

        async void OnBarcodeChanged(object sender, TextChangedEventArgs e) {
            try {
                // Only clearing is handled here; the barcode query itself runs when the button is
                // pressed.
                if ( string.IsNullOrEmpty(e.NewTextValue)) {
                    m_items = new ObservableCollection<eStockItem>();
                    c_parts.ItemsSource = m_items;
                }
            } catch ( Exception ex ) {
                await App.ShowMessage(ex, Title);
            }
        }
        /// <summary>
        /// Gives the focused search field's column the wider 3:2 share.
        /// </summary>
        void OnNameGetFocus ( object sender, FocusEventArgs e ) {
            c_colName.Width = new GridLength(3, GridUnitType.Star);
            c_colBarcode.Width = new GridLength(2, GridUnitType.Star);
        }

        void OnBarcodeGetFoucs ( object sender, FocusEventArgs e ) {
            c_colName.Width = new GridLength(2, GridUnitType.Star);
            c_colBarcode.Width = new GridLength(3, GridUnitType.Star);
        }
        /// <summary>
        /// Raised by OnAdd with a copied item while the dialog stays open, so several items can be
        /// added in one session.
        /// </summary>
        public event EventHandler<eStockItem> ConfirmAdd;
        async void OnAdd(object sender, EventArgs e) {
            if ( c_parts.SelectedItem == null ) {
                await App.ShowMessage("Please select item first", Title);
                return;
            }
            eStockItem selectedItem = c_parts.SelectedItem as eStockItem;
            SelectedItem = new eStockItem();
            Copy.CopyMembers(selectedItem, SelectedItem, "");
            ConfirmAdd?.Invoke(this, SelectedItem);
        }
    }
}
