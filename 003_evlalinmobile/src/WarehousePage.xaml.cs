/*
 * Lists the inventory of the signed-in technician's primary warehouse, filters it by search text,
 * and lets the user refresh, start a stock transfer into that warehouse, or change the primary or
 * repair warehouse. ShowWarehouseAndParts looks up the technician, then the warehouse, then its
 * parts, and sets both m_parts and the list source. DoSearch filters m_parts into a new list
 * without querying again. The full load runs on first appearance, on refresh, after a confirmed
 * transfer and after a primary warehouse change.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WarehousePage : ContentPage
	{
		/// <summary>
		/// Holds the full loaded inventory; search results are built from it, so an empty search
		/// restores it without a reload.
		/// </summary>
		ObservableCollection<vWarehouseInventoryDetail> m_parts;
		/// <summary>
		/// Stays null until a load finds the warehouse, and OnTransfer refuses to open the transfer
		/// page while it is null.
		/// </summary>
		eWarehouse m_myWarehosue;
		/// <summary>
		/// Counts appearances so the load runs only on the first one; coming back from a pushed
		/// page keeps the current list.
		/// </summary>
		int m_appearingCount;


		public WarehousePage()
		{
			InitializeComponent();
		}

		private async void OnAppearing(object sender, EventArgs e)
		{
			try
			{
				m_appearingCount++;

				if (m_appearingCount == 1)
				{
					await ShowWarehouseAndParts();
				}
			}
			catch (Exception ex)
			{
				await App.ShowMessage(ex, Title);
			}
		}
		async Task ShowWarehouseAndParts()
		{
			using (new InProgress(this))
			{
				// If a lookup below throws, m_parts stays this empty collection while the list
				// keeps its previous source, so a later search filters nothing.
				m_parts = new ObservableCollection<vWarehouseInventoryDetail>();

				CRCUtil util = new CRCUtil((Access)App.Access);

				eTechnician? tech = await util.GetTechnician(App.UserID);

				// A warehouse ID of zero counts as not set.
				if (tech == null || tech.PrimaryWarehouseID == 0)
				{
					throw new AppException("Your primary warehouse is not set");
				}

				m_myWarehosue = await util.GetWarehouse(tech.PrimaryWarehouseID);

				if (m_myWarehosue == null)
				{
					throw new AppException("Invalid warehouse ID {0}", tech.PrimaryWarehouseID);
				}

				Title = m_myWarehosue.WarehouseName;

				// The query keeps rows of this warehouse with a nonzero total whose location is
				// unset or the same warehouse, with {0} used for both, sorted by ItemName.
				m_parts = await ((Access)App.Access).Read<vWarehouseInventoryDetail>("*", "WarehouseID = {0} and TotalQty <> 0 and  (LocationWHID is null or LocationWHID = {0})", "ItemName", tech.PrimaryWarehouseID);

				foreach (var part in m_parts)
				{
					// A row with a serial number is shown with a quantity of one whatever its
					// stored total.
					if (!string.IsNullOrEmpty(part.SerialNumber))
					{
						// these are serialized parts and all their qty are one
						part.TotalQty = 1;
					}
				}

				c_parts.ItemsSource = m_parts;
			}
		}

		private async void OnRefresh(object sender, EventArgs e)
		{
			try
			{
				// Clearing the search first means the reloaded full list is shown, not an old
				// filtered one.
				c_search.Text = "";
				await ShowWarehouseAndParts();
			}
			catch (Exception ex)
			{
				await App.ShowMessage(ex, Title);
			}
		}

		private async void OnTransfer(object sender, EventArgs e)
		{
			if (m_myWarehosue == null)
			{
				await App.ShowMessage("You warehouse is not set", Title);
				return;
			}

			StockTransferPage page = new StockTransferPage();
			page.ToWarehouse = m_myWarehosue;
			// Each new transfer page gets its own subscription, so a confirmed transfer reloads
			// this list.
			page.TransferConfirmed += TransferPage_TransferConfirmed;
			await Navigation.PushAsync(page);
		}

		private async void TransferPage_TransferConfirmed(object sender, eStockTransfer e)
		{
			try
			{
				await ShowWarehouseAndParts();
			}
			catch (Exception ex)
			{
				await App.ShowMessage(ex, Title);
			}
		}

		private async void OnTextChanged(object sender, TextChangedEventArgs e)
		{
			await DoSearch();
		}

		async Task DoSearch()
		{
			try
			{
				string txt = c_search.Text.Trim();

				if (txt == "")
				{
					c_parts.ItemsSource = m_parts;
					return;
				}

				// Splitting on single spaces gives empty terms for doubled spaces, and Match skips
				// those.
				string[] strs = txt.Split(' ');

				List<vWarehouseInventoryDetail> parts = new List<vWarehouseInventoryDetail>();


				foreach (var part in m_parts)
				{
					if (Match(part, strs))
					{
						parts.Add(part);
					}
				}
				c_parts.ItemsSource = parts;
			}
			catch (Exception ex)
			{
				await App.ShowMessage(ex, "Find Parts");
			}
		}
		bool Match(vWarehouseInventoryDetail part, string[] strs)
		{
			// Every non-empty term must be in ItemName, ignoring case: "blue valve" matches
			// "Valve, Blue 2in", and "red valve" does not.
			foreach (string str in strs)
			{
				if (!String.IsNullOrEmpty(str) && !part.ItemName.ToLower().Contains(str.ToLower()))
				{
					return false;
				}
			}

			return true;
		}

		private async void OnMoreCommand(object sender, EventArgs e)
		{
			string res = await DisplayActionSheet("Warehouse Management", "Cancel", null,
					"Change Primary Warehouse",
					"Change Repair Warehosue",
					"Manage Other Warehouses");

			// A dismissed sheet can give null or empty, which is handled like Cancel.
			if (String.IsNullOrEmpty(res) || res == "Cancel")
			{
				return;
			}

			switch (res)
			{
				case "Change Primary Warehouse":
					await ChangeWarehosue(true);
					break;
				// The case strings must equal the button texts exactly, spelling included.
				case "Change Repair Warehosue":
					await ChangeWarehosue(false);
					break;
				case "Manage Other Warehouses":
					await ManageOtherWarehouses();
					break;
			}

		}

		async Task ManageOtherWarehouses()
		{
			try
			{
				using (new InProgress(this))
				{
					OtherWarehousesPage page = new OtherWarehousesPage();
					await Navigation.PushAsync(page);
				}

				
			}
			catch(Exception ex)
			{
				await App.ShowMessage(ex, Title);
			}
		}


		async Task ChangeWarehosue(bool isPrimary)
		{
			try
			{
				DbList<eTechnician> techs = await ((Access)App.Access).Read<eTechnician>("*", "UserID = {0}", "", App.UserID);

				eTechnician? tech = techs.FirstOrDefault();

				if (tech == null)
				{
					throw new AppException("Technician not found");
				}

				// A repair change first shows the current repair warehouse and needs confirmation;
				// a primary change goes straight to selection.
				if (!isPrimary)
				{
					bool res = await ShowRepairWarehosueAndConfirmChange(tech);

					if (res == false)
					{
						return;
					}
				}


				SelectWarehousePage? dlg = new SelectWarehousePage();

				// shows dialog and return false if canceled
				if ((await Navigation.PushDialogAsync(dlg)) == false)
				{
					return;
				}

				eWarehouse wh = dlg.SelectedWarehouse;

				using (new InProgress(null))
				{
					if (isPrimary)
					{
						tech.PrimaryWarehouseID = wh.WarehouseID;
					}
					else
					{
						tech.RepairWarehouseID = wh.WarehouseID;
					}

					await ((Access)App.Access).Update(tech);

					// Only a primary change reloads, as the list shows the primary warehouse.
					if (isPrimary)
					{
						await ShowWarehouseAndParts();
					}
				}
			}
			catch (Exception ex)
			{
				await App.ShowMessage(ex, Title);
			}
		}

		async Task<bool> ShowRepairWarehosueAndConfirmChange(eTechnician tech)
		{
			string msg = "Current Reair Warehouse:";
			// Zero shows "Not Set"; a nonzero ID that finds no warehouse shows "Invalid".
			if (tech.RepairWarehouseID == 0)
			{
				msg += "Not Set";
			}
			else
			{
				CRCUtil util = new CRCUtil((Access)App.Access);
				eWarehouse? repair = await util.GetWarehouse(tech.RepairWarehouseID);

				if (repair == null)
				{
					msg += "Invalid";
				}
				else
				{
					msg += repair.WarehouseName;
				}
			}

			msg += "\nDo you want to change?";

			// The user's answer is returned; false makes ChangeWarehosue stop before selection.
			return await App.Confirm(msg, "Repair Warehouse");

		}

	}
}
