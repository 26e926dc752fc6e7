/*
 * Lets the user set quantities of consumable stock items and records each positive quantity as a
 * consume action on one line of a work order. The first appearance loads the items into m_items,
 * which the set buttons then edit in place. OK loads and locks the work order given by
 * WorkOrderID, appends actions for LineNumber, saves, unlocks and closes the dialog with true.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.CommunityToolkit.UI.Views;

namespace evlalin.mobile
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AccessoryPage : DialogPage
	{
		/// <summary>
		/// Bound to c_parts in ShowParts, which runs on the first appearance only, so the rows and
		/// the quantities set on them stay when the page appears again.
		/// </summary>
		ObservableCollection<StockItemSelection> m_items {get; set;} = new ObservableCollection<StockItemSelection>();

		int m_appearingCount;

		public event EventHandler    AccessoryConsumed;
		public int WorkOrderID { get; set; }
		public int LineNumber  { get; set; }
		public AccessoryPage()
		{
			InitializeComponent();
		}
		async void OnAppearing(object sender, EventArgs e)
		{
			try
			{
				// Counted on every appearance; the stock items are listed on the first only.
				m_appearingCount++;
				if (m_appearingCount == 1)
					await ShowParts();
			}
			catch (Exception error)
			{
				await App.ShowMessage(error, Title);
			}
		}
		async Task ShowParts()
		{
			using (new InProgress(this))
			{
				foreach (var stock in await App.Access.Read<eStockItem>("*", "Consumable <> 0", "ItemName"))
				{
					var item = new StockItemSelection();
					Copy.CopyMembers(stock, item, "");
					m_items.Add(item);
				}
				c_parts.ItemsSource = m_items;
			}
		}
		void OnSetAll(object sender, EventArgs e)
		{
			// The same quantity goes to every row, so entering 0 here clears all rows from what OK
			// records.
			foreach (var item in m_items)
			    item.Qty = c_qty.Text.ToInt();
		}
		async void OnSet(object sender, EventArgs e)
		{
			if (c_parts.SelectedItem is StockItemSelection stock)
				stock.Qty = c_qty.Text.ToInt();
			else
				await this.ShowToastError("Select item first");
		}
		
		async void OnCancel(object sender, EventArgs e)
		{
			await EndDialog(false);
		}

		async void OnOK(object sender, EventArgs e)
		{
			try
			{
				using (new InProgress(this))
				{
					var wo = new MobileWorkOrder(App.Access);
					await wo.Load(WorkOrderID);
					await wo.Lock();
					
					// Rows with a quantity of zero or less add no action.
					foreach (var item in m_items.Where(i => i.Qty > 0))
					{
						var action = new eWorkOrderLineAction();
						action.WorkOrderID        = WorkOrderID;
						action.LineNumber         = LineNumber;
						// Each action is added before the next number is computed, so later
						// actions in this loop see the numbers already taken on this line.
						action.ActionNumber       = Unique.MostPositive(wo.LineActions.Where(l => l.LineNumber == LineNumber).Select(a => a.ActionNumber));
						action.ActionType         = WorkOrderActionType.Consume.ToString();
						action.Quantity           = item.Qty;
						action.SerialNumber       = "";
						action.StockItemID        = item.StockItemID;
						action.IsReplacement      = false;
						action.WarehouseID        = 0;
						action.UserID             = App.UserID;
						wo.LineActions.Add(action);
					}
			
					// The finally releases the lock even when Save throws.
					try
					{
						await wo.Save();
					}
					finally
					{
						await wo.Unlock();
					}
					// Reached only after a successful save; on failure the catch shows the error
					// and the dialog stays open.
					wo.Unload();
					await EndDialog(true);
				}
			}
			catch (Exception error)
			{
				await App.ShowMessage(error, "LANSARA Mobile");
			}
		}
		/// <summary>
		/// True when this line already has a consume action with WarehouseID 0, the kind OnOK
		/// writes.
		/// </summary>
		public async Task<bool> HasAccessoryAlready()
		{ 
			return (await App.Access.Read<eWorkOrderLineAction>("*", "WorkOrderID = {0} and LineNumber = {1} and ActionType = {2} and WarehouseID = 0", "", WorkOrderID, LineNumber, WorkOrderActionType.Consume.ToString())).Count > 0;
		}
	}
}
