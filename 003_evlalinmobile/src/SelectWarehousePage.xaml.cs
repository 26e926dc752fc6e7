/*
 * Lets the user pick one warehouse from those whose KeepStock is nonzero, optionally narrowed to
 * the warehouses linked to the signed-in technician. On the first appearance the list is loaded
 * once while a progress indicator shows, and it is bound to c_warehouse. The search box then
 * filters that cached list by name on the device. OK stores the chosen item in SelectedWarehouse
 * and closes the dialog with true, and Cancel closes it with false. ShowMyWarehouseOnly must be
 * set before the page first appears, because it is read only during that single load.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectWarehousePage : DialogPage
    {
        public bool ShowMyWarehouseOnly { get; set; }
        public eWarehouse SelectedWarehouse { get; set; }
        ObservableCollection<eWarehouse> m_warehouses { get; set; }

        public SelectWarehousePage()
        {
            InitializeComponent();
        }

        private async void OnAppearing(object sender, EventArgs e)
        {
            try
            {
                // Counting appearances means Init runs only the first time, so coming back to the
                // page keeps the loaded list and the current selection.
                m_appearingCount++;

                if (m_appearingCount == 1)
                {
                    await Init();
                }
            }
            catch (Exception x)
            {
                // An async void handler has no caller that could catch an error, so load failures
                // are shown to the user here.
                await App.ShowMessage(x, Title);
            }
        }

        int m_appearingCount = 0;

        async Task Init()
        {
            using (new InProgress(this))
            {
                await ShowWarehouse();
            }
        }

        private async void OnCancel(object sender, EventArgs e)
        {
            await EndDialog(false);
        }

        private async void OnOK(object sender, EventArgs e)
        {
            if (c_warehouse.SelectedItem == null)
            {
                // With nothing selected the dialog stays open rather than ending with a null
                // warehouse.
                await App.ShowMessage("Select warehouse first", Title);
            }
            else
            {
                SelectedWarehouse = c_warehouse.SelectedItem as eWarehouse;
                await EndDialog(true);
            }
        }

        private async Task ShowWarehouse()
        {
            string filter = "KeepStock <> 0";

            // The technician's primary, repair and additional warehouses are gathered, skipping
            // any ID of 0.
            if(ShowMyWarehouseOnly == true)
            {
                List<int> ids = new List<int>();

                // get technican assigned warehouse
                eTechnician tech = await new CRCUtil(App.Access).GetTechnician(App.UserID);
                if (tech != null)
                {
                    if (tech.PrimaryWarehouseID != 0)
                    {
                        ids.Add(tech.PrimaryWarehouseID);
                    }

                    if (tech.RepairWarehouseID != 0)
                    {
                        ids.Add(tech.RepairWarehouseID);
                    }

                    // get tech additional warehouse
                    var whs = await App.Access.Read<eTechWarehouse>("*", "UserID = {0}", "", App.UserID);

                    foreach (var wh in whs)
                    {
                        ids.Add(wh.WarehouseID);
                    }
                }

                // If there is no technician record or no linked warehouse, no ID filter is added,
                // so every stocked warehouse is listed.
                if (ids.Count > 0)
                {
                    filter = filter.AddFilter(CRCUtil.FormatIDFilter("WarehouseID", ids));
                }
            }

            m_warehouses =  await App.Access.Read<eWarehouse>("*", filter, "WarehouseName");

            c_warehouse.ItemsSource = m_warehouses;
        }

        private void OnSeach(object sender, TextChangedEventArgs e)
        {
            string key = e.NewTextValue;

            // Clearing the search box brings back the full cached list.
            if(string.IsNullOrEmpty(key) == true)
            {
                c_warehouse.ItemsSource = m_warehouses;
            }
            else
            {
                c_warehouse.ItemsSource = m_warehouses.Where((eWarehouse w) => {

                    // Every word in the search text must appear somewhere in the name, in any
                    // order and ignoring case, so "main van" matches "Van 3 Main" but not "Main
                    // Depot".
                    string[] keys = key.ToLower().Split(' ');
                    string text = w.WarehouseName.ToLower();

                    foreach (var k in keys)
                    {
                        string t = k.Trim();
                        // Extra spaces produce empty pieces, and these are skipped so they do not
                        // affect the match.
                        if (string.IsNullOrEmpty(t) == false)
                        {
                            if (text.Contains(t) == false)
                            {
                                return false;
                            }
                        }
                    }

                    return true;
                });
            }
        }
    }
}
