/*
 * Ships a given list of defective parts back to a chosen warehouse. The caller sets PartList
 * before pushing the page, and OnAppearing binds it to the list. The user picks the destination
 * through SelectWarehousePage. OnShip checks both, inserts one eDefectiveReturn record, then
 * re-reads the eDefective rows for the listed IDs, marks them Shipped with that return's ID and
 * writes them back. ShipConfirmed is raised only after all of that succeeds, and then the page
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DefectiveReturnPage : ContentPage
    {
        /// <summary>
        /// The defective parts to ship; must be set before the page appears.
        /// </summary>
        public ObservableCollection<vDefective> PartList { get; set; }
        /// <summary>
        /// Raised with null event args after the shipment is stored and before the page is popped.
        /// </summary>
        public event EventHandler ShipConfirmed;

        /// <summary>
        /// Stays null until a warehouse is picked, and OnShip refuses to run without one.
        /// </summary>
        eWarehouse m_warehouse = null;

        public DefectiveReturnPage()
        {
            InitializeComponent();
        }

        void OnAppearing(object sender, EventArgs e)
        {
            c_list.ItemsSource = PartList;
        }

        async void OnSelectWarehouse(object sender, EventArgs e)
        {
            try
            {
                var dlg = new SelectWarehousePage();
                // A false result means the dialog was cancelled, so any earlier warehouse choice
                // and its label stay as they were.
                if (await Navigation.PushDialogAsync(dlg) == false)
                {
                    return;
                }
                m_warehouse = dlg.SelectedWarehouse;
                c_warehouse.Text = m_warehouse.WarehouseName;
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        async void OnCancel(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        /// <summary>
        /// Writes one return shipment and marks every listed part Shipped on it.
        /// </summary>
        async void OnShip(object sender, EventArgs e)
        {
            try
            {
                if (PartList == null || PartList.Count == 0)
                {
                    throw new AppException("Select parts to ship first");
                }

                if (m_warehouse == null)
                {
                    throw new AppException("Select destination warehouse");
                }

                using (new InProgress(this))
                {
                    var ret = new eDefectiveReturn();
                    // The return's ID is taken from App.Access.CreateID before the insert, because
                    // every shipped part below is stamped with it.
                    ret.DefectiveReturnID = await App.Access.CreateID("DefectiveReturnID", int.MaxValue, 1);
                    ret.ShippingTime = DateTime.UtcNow;
                    ret.ShippingUserID = App.UserID;
                    ret.WaybillNumber = c_waybill.Text.Trim();
                    ret.DestinationWarehouseID = m_warehouse.WarehouseID;
                    await App.Access.Insert(ret);

                    List<int> ids = new List<int>();
                    // Only the IDs are taken from the view items. The eDefective rows themselves
                    // are read fresh, and those are what gets written.
                    foreach (var part in PartList)
                    {
                        ids.Add(part.DefectiveID);
                    }

                    var defects = await App.Access.Read<eDefective>("*", CRCUtil.FormatIDFilter("DefectiveID", ids), "");
                    foreach (var defect in defects)
                    {
                        defect.Status = DefectiveStatus.Shipped.ToString();
                        defect.DefectiveReturnID = ret.DefectiveReturnID;
                    }
                    await App.Access.Write(defects);
                }

                ShipConfirmed?.Invoke(this, null);

                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }
    }
}
