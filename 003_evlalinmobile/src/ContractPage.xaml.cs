/*
 * Shows the contracts of one store and lets the user swap the item on a single work order line. On
 * its first appearance the page loads a ContractModel for StoreID and binds its Contracts to the
 * list. Choosing an item runs ChangeItemCommand, which asks for confirmation, then loads the work
 * order, locks it, updates the line, adds a remark, saves, unlocks and broadcasts the change.
 * StoreID, WorkOrderID and LineNumber must be set before the page appears or an item is chosen.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using System.Linq;
using Xamarin.CommunityToolkit.UI.Views;
using System.Windows.Input;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContractPage : ContentPage
    {
        /// <summary>
        /// Counts appearances so that Init runs only on the first one. If Init throws, the count is
        /// already 1, so later appearances do not retry the load.
        /// </summary>
        int m_appearingCount;
        ContractModel m_contractData;

        public int StoreID { get; set; }
        public int WorkOrderID { get; set; }
        public int LineNumber { get; set; }

        /// <summary>
        /// Each read of this property builds a new Command. It passes the bound ContractItemInfo on
        /// to ChangeWorkOrderLineItem.
        /// </summary>
        public ICommand ChangeItemCommand => new Command<ContractItemInfo>(async (ItemInfo) =>
        {
            await ChangeWorkOrderLineItem(ItemInfo);
        });

        public ContractPage()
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
            using (new InProgress(this))
            {
                // StoreID is copied into the model here, so changing it afterwards does not reload
                // the list.
                m_contractData = new ContractModel() { StoreID = StoreID };
                await m_contractData.LoadContract();
                c_list.ItemsSource = m_contractData.Contracts;
            }
        }

        /// <summary>
        /// Change the work order line item based upon the selected item.
        /// </summary>
        private async Task ChangeWorkOrderLineItem(ContractItemInfo itemInfo)
        {
            try
            {
                // Declining returns before anything is loaded or locked.
                if (!await App.Confirm("Update the work order with this item?", Title)) return;

                using (new InProgress())
                {
                    // read in the database data and then update the model.
                    var workOrder = new MobileWorkOrder(App.Access);
                    await workOrder.Load(WorkOrderID);
                    // Takes the lock before any line is edited. It is held until Save completes or
                    // fails, so no other change can slip in between reading and saving.
                    await workOrder.Lock();
                    try
                    {

                        // Only the first line with a matching number is changed. If there is no
                        // match, the throw sits inside the try, so the finally block still
                        // unlocks.
                        var line = workOrder.Lines.Where(l => l.LineNumber == LineNumber).FirstOrDefault();
                        if (line == default) throw new AppException("Cannot find work order line");

                        // getting the description for the mobile comment.
                        line.ItemID = itemInfo.ItemID;
                        line.ContractItemID = itemInfo.ContractItemID;
                        workOrder.AddInternalRemark($"Task {line.LineNumber}. Item changed to {itemInfo.Description} by {App.UserName}");
                        await workOrder.Save();
                    }
                    finally
                    {
                        await workOrder.Unlock();
                    }
                    // Unload is skipped when an exception has escaped the try or Unlock.
                    workOrder.Unload();

                    // Let the userpage know about this changed item.
                    MessagingCenter.Send(this, "LineUpdate", (WorkOrderID, LineNumber));
                }

                // The toast appears only after InProgress has been disposed and every step has
                // succeeded.
                await this.ShowToastSuccess("Work Order Item Changed");
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async void OnCancel(object sender, EventArgs e)
        {
            // Leaving this way does not touch the work order.
            await Navigation.PopAsync();
        }

        private async void OnOK(object sender, EventArgs e)
        {
            await Task.CompletedTask;
        }
    }
}
