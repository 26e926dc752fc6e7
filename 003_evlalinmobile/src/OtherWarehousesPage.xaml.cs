/*
 * Shows the warehouses linked to the current user, and lets the user add one through a selection
 * dialog or remove one after confirming. The list loads on the page's first appearance. Each add
 * or delete writes a link record through App.Access and then rereads the whole list. Errors are
 * shown as messages titled with the page title.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace evlalin.mobile {

  public partial class OtherWarehousesPage : ContentPage {

    /// <summary>
    /// Counts appearances so the data loads only on the first one; later appearances keep the
    /// current list.
    /// </summary>
    int m_appearingCount = 0;
    ObservableCollection<vTechWarehouse> m_whList;

    /// <summary>
    /// Returns a new command on each read; its parameter is the row to remove.
    /// </summary>
    public ICommand DeleteCommand {
      get {
        return new Command<vTechWarehouse>(async (vTechWarehouse vtechWarehosue) => {
          await DeleteWarehouse(vtechWarehosue);
        });
      }
    }

    public OtherWarehousesPage() {
      InitializeComponent();
    }

    async void OnAppearing(object sender, EventArgs e) {
      m_appearingCount++;
      try {
        if (m_appearingCount == 1) {
          await Init();
        }
      } catch (Exception ex) {
        await App.ShowMessage(ex, Title);
      }
    }

    async Task Init() {
      using (new InProgress(this)) {
        await ShowWarehouses();
      }
    }

    async Task ShowWarehouses() {
      // Loads only rows whose UserID equals App.UserID, and the result replaces the list's source.
      m_whList = await App.Access.Read<vTechWarehouse>("*", "UserID = {0}", "", App.UserID);
      c_list.ItemsSource = m_whList;
    }

    async void OnAdd(object sender, EventArgs e) {
      await Add();
    }

    public async Task Add() {
      try {
        SelectWarehousePage dlg = new SelectWarehousePage();
        if (await Navigation.PushDialogAsync(dlg) == false) {
          return;
        }
        eWarehouse warehouse = dlg.SelectedWarehouse;
        // An already linked warehouse is not inserted again, but the list still refreshes.
        if (!m_whList.Any((w) => w.WarehouseID == warehouse.WarehouseID)) {
          eTechWarehouse etw = new eTechWarehouse {
            UserID = App.UserID,
            WarehouseID = warehouse.WarehouseID,
          };
          await App.Access.Insert(etw);
        }
        await ShowWarehouses();


      } catch (Exception ex) {
        await App.ShowMessage(ex, Title);
      }
    }

    async Task DeleteWarehouse(vTechWarehouse vtechWarehouse) {
      try {
        if (!await App.Confirm($"Remove {vtechWarehouse.WarehouseName}?", Title)) {
          return;
        }
        // The link record is built from the row's user and warehouse IDs.
        eTechWarehouse etw = new eTechWarehouse() {
          UserID = vtechWarehouse.UserID,
          WarehouseID = vtechWarehouse.WarehouseID
        };
        await App.Access.Delete(etw);
        await ShowWarehouses();


      } catch (Exception ex) {
        await App.ShowMessage(ex, Title);
      }
    }

  }
}
