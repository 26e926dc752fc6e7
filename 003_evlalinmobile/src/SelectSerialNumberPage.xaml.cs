/*
 * Shows the serial numbers of one stock item in a dialog and returns the one the user picks. On
 * first appearance, Init calls ShowSerialNumber, which reads the current user's tech record and
 * gathers its primary and assigned warehouse IDs. It then reads inventory detail rows for
 * StockItemID, sorted by serial number, and binds their serial numbers to c_list. OK stores the
 * picked string in SelectedSerialNumber and ends the dialog with true, while Cancel ends it with
 * false. Callers set StockItemID before the page appears.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SelectSerialNumberPage : DialogPage
    {
        /// <summary>
        /// Never reset, so the list loads at most once per page instance.
        /// </summary>
        int m_appearingCount;

        public int StockItemID { get; set; }
        public string SelectedSerialNumber { get; set; }
        ObservableCollection<string> m_list { get; set; }

        public SelectSerialNumberPage()
        {
            InitializeComponent();
        }

        async void OnAppearing(object sender, EventArgs e)
        {
            try
            {
                m_appearingCount++;
                if (m_appearingCount == 1) // this trick keeps the OnAppearing from being called twice
                {
                    await Init();
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }

        }


        async System.Threading.Tasks.Task Init()
        {
            try
            {
                await ShowSerialNumber();
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async void OnCancel(object sender, EventArgs e)
        {
            await EndDialog(false);
        }

        private async void OnOK(object sender, EventArgs e)
        {
            // With nothing selected, the dialog stays open after the message and
            // SelectedSerialNumber is left unchanged.
            if (c_list.SelectedItem == null)
            {
                await App.ShowMessage("Select serial number first", Title);
                return;
            }
            SelectedSerialNumber = c_list.SelectedItem as string;
            await EndDialog(true);
        }

        async System.Threading.Tasks.Task ShowSerialNumber()
        {
            using (new InProgress(this))
            {
                var idLIst = new List<int>();

                // get the warehouse ids from tech object
                var tech = await new CRCUtil(App.Access).GetTech(App.UserID);
                if (tech != null)
                {
                    // The {0} placeholder is filled by the StockItemID argument passed to the Read
                    // call below.
                    var filter = "StockItemID = {0}";
                    // A primary warehouse ID of 0 is skipped, so a tech with no assigned
                    // warehouses ends with an empty list.
                    if (tech.PrimaryWarehouseID != 0)
                        idLIst.Add(tech.PrimaryWarehouseID);

                    var wh = await App.Access.Read<eTechWarehouse>("*", "UserID = {0}", "", tech.UserID);
                    foreach (var w in wh)
                        idLIst.Add(w.WarehouseID);

                    // filter only the warehouses where the user asking has inventory
                    if (idLIst.Count > 0)
                    {
                        // Keeps only detail rows whose stock item has an eInventory row in a
                        // collected warehouse, for example the primary plus any assigned ones.
                        var whereIds = string.Format("StockItemID in (select StockItemID from eInventory where {0})", CRCUtil.FormatIDFilter("WarehouseID", idLIst, false));
                        filter = filter.AddFilter(whereIds);

                        // get all inventory detail of the stock item being edited
                        var inv = await App.Access.Read<eInventoryDetail>("*", filter, "SerialNumber", StockItemID);

                        // put the serial number to the observable list
                        m_list = new ObservableCollection<string>(inv.Select(i => i.SerialNumber).ToList());
                    }
                    else
                    {
                        // the user does not have inventory, nothing will be show
                        m_list = new ObservableCollection<string>();
                    }
                }
                // If GetTech returned null, m_list was not assigned in this call, so its earlier
                // value is what gets bound.
                c_list.ItemsSource = m_list;
            }
        }

    }
}
