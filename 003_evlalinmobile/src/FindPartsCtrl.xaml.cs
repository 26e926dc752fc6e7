/*
 * Searches stock items by name or part number as the user types, optionally narrowed by category
 * and by the current technician's warehouses, and reports the item the user picks. A text change
 * first loads the category list if needed, then DoSearch builds a filter string from the search
 * text, m_categoryID and m_techWarhouses, reads items through GetItems and binds them to c_parts.
 * Changing the category picker or the warehouse checkbox updates that shared state and reruns
 * DoSearch. Tapping a row hides the list, stores SelectedItem, clears the search text and raises
 * ItemSelected.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Linq;
using System;
using System.Collections.Generic;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FindPartsCtrl : ContentView
    {
        /// <summary>
        /// Current results bound to c_parts; each search replaces it with a new collection, which
        /// is empty when the search text is blank.
        /// </summary>
        ObservableCollection<ItemInfo> m_items;
        /// <summary>
        /// Stays null until the first text change, and that null is the signal that categories
        /// still need loading.
        /// </summary>
        ObservableCollection<eStockCategory> m_categoryList;
        /// <summary>
        /// Zero means no category restriction, which matches the "All Category" entry inserted at
        /// index 0.
        /// </summary>
        int m_categoryID;

        public bool ShowScan
        {
            get { return c_scan.IsVisible; }
            set { c_scan.IsVisible = value; }
        }
        public bool ShowClose
        {
            get { return c_close.IsVisible; }
            set { c_close.IsVisible = value; }
        }
        public bool ListVisisble { get; set; }

        public event EventHandler<ItemInfo> ItemSelected;
        public event EventHandler ScanPressed;
        public event EventHandler ClosePressed;
        public event EventHandler<bool> ListVisibleChanged;
        public ItemInfo SelectedItem { get; private set; }
        string m_columns = "StockItemID, ItemName, PartNumber, Serialized, Consumable";
        /// <summary>
        /// Warehouse IDs used to limit results to stock held in those warehouses; an empty list
        /// means no warehouse restriction.
        /// </summary>
        List<int> m_techWarhouses = new List<int>();

        public FindPartsCtrl()
        {
            InitializeComponent();
        }

        async Task SetupCategory()
        {
            c_category.BackgroundColor = c_label.BackgroundColor;
            c_category.TitleColor = c_label.TextColor;
            m_categoryList = await App.Access.Read<eStockCategory>("*", "", "CategoryName");
            eStockCategory newCategory = new eStockCategory() { CategoryID = 0, CategoryName = "All Category" };
            m_categoryList.Insert(0, newCategory);
            c_category.ItemsSource = m_categoryList;
            c_category.SelectedIndex = 0;
            // The handler is attached only after SelectedIndex is set to 0, so the initial
            // selection does not start a search of its own.
            c_category.SelectedIndexChanged += C_category_SelectedIndexChanged;
        }

        async void C_category_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedCat = c_category.SelectedItem as eStockCategory;
            if (selectedCat != null)
            {
                m_categoryID = selectedCat.CategoryID;
            }

            await DoSearch();
        }

        private async void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Categories load lazily on the first keystroke and not in the constructor.
            if (m_categoryList == null)
            {
                await SetupCategory();
            }
            await DoSearch();
        }

        async Task DoSearch()
        {
            try
            {
                string filter = c_search.Text.Trim();
                if (string.IsNullOrEmpty(filter))
                    {
                        SetListVisible(false);
                        m_items = new ObservableCollection<ItemInfo>();
                    }
                else
                {
                    SetListVisible(true);
                    // The result has the form "((name filter) or (part number filter)) and
                    // (ItemName Not like '%DO NOT USE%')", and category and warehouse conditions
                    // are appended after it.
                    string keywords = string.Format("(({0}) or ({1}))", CRCUtil.FormatKeyWordFilter("ItemName", filter),
                            CRCUtil.FormatKeyWordFilter("PartNumber", filter));
                    keywords += " and (ItemName Not like '%DO NOT USE%')";
                    if (m_categoryID != 0)
                    {
                        keywords = keywords.AddFilter($"CategoryID = {m_categoryID}");
                    }
                    if(m_techWarhouses.Count > 0)
                    {
                        // The subquery keeps only stock items that have an eInventory row in one
                        // of the listed warehouses.
                        string warehouseFilter = $"StockItemID in (select StockItemID from eInventory where {CRCUtil.FormatIDFilter("WarehouseID", m_techWarhouses, false)})";
                        keywords = keywords.AddFilter(warehouseFilter);
                    }
                    m_items = await GetItems(keywords);
                }
                c_parts.ItemsSource = m_items;
            }
            catch (Exception ex)
            {
                // On failure the message is shown and c_parts keeps its previous results.
                await App.ShowMessage(ex, "Find Parts");
                return;
            }
        }

        private void SetListVisible(bool isVisible)
        {
            // The event is raised only on a real transition, so repeated hides or shows do not
            // notify listeners again.
            bool changed = c_listPanel.IsVisible != isVisible;
            c_listPanel.IsVisible = isVisible;
            if (changed)
            {
                ListVisibleChanged?.Invoke(this, isVisible);
            }
        }

        private async Task<ObservableCollection<ItemInfo>> GetItems(string filter)
        {
            // The "Top 100" prefix caps a search at 100 rows, ordered by ItemName.
            string cols = "Top 100 " + m_columns;
            ObservableCollection<ItemInfo> items = new ObservableCollection<ItemInfo>();
            var list = (await App.Access.Read<eStockItem>(cols, filter, "ItemName")).ToList();
            foreach(object i in list)
            {
                ItemInfo ivi = new ItemInfo();
                // Each eStockItem row is turned into a new ItemInfo through Copy.CopyMembers, so
                // the list binds to ItemInfo and not to the database type.
                Copy.CopyMembers(i, ivi);
                items.Add(ivi);
            }
            return items;

        }

        async void OnSearchButtonPressed(object sender, EventArgs e)
        {
            await Task.CompletedTask;
        }

        public void SetFoucs()
        {
            c_search.Focus();
        }

        void OnItemTapped(object sender, EventArgs e)
        {
            // The sender is the tapped Grid row, and its BindingContext is the ItemInfo bound from
            // m_items.
            ItemInfo item = (sender as Grid).BindingContext as ItemInfo;
            if (item == null)
                return;

            SetListVisible(false);

            SelectedItem = item;

            c_search.Text = "";
            ItemSelected?.Invoke(this, SelectedItem);
        }

        void OnScan(object sender, EventArgs e)
        {
            ScanPressed?.Invoke(c_scan, null);
        }

        void OnClose(object sender, EventArgs e)
        {
            c_search.Text = "";
             ClosePressed?.Invoke(this, null);
        }

        async Task SetTechWarehouse()
        {
            vTechnician tech = await new CRCUtil(App.Access).GetTech(App.UserID);
            if (tech == null)
                return;
            // A PrimaryWarehouseID of zero is treated as no primary warehouse.
            if(tech.PrimaryWarehouseID != 0)
            {
                m_techWarhouses.Add(tech.PrimaryWarehouseID);
            }
            var list = await App.Access.Read<eTechWarehouse>("*", "UserID = {0}", "", tech.UserID);
            foreach(var w in list)
            {
                m_techWarhouses.Add(w.WarehouseID);
            }
        }

        async void SerchMyWarehouseChanged(object sender, CheckedChangedEventArgs e)
        {
            if (e.Value)
            {
                // Checking the box loads the technician's warehouses, and unchecking it empties
                // the list; either way the search runs again.
                await SetTechWarehouse();
            }
            else
            {
                m_techWarhouses.Clear();
            }
            await DoSearch();
        }
    }
}
