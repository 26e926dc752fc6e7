/*
 * Shows a store's latest work orders as a list. On first appearance it reads up to 500 orders for
 * StoreID, newest first. It then fetches the task lines of all those orders in one read and copies
 * an item id and name onto each order, preferring a hardware task line. Tapping a row pushes a
 * detail page for that order, so StoreID must be set before the page appears.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
    {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HistoryPage : ContentPage
        {
        public HistoryPage()
            {
            InitializeComponent();
            }

        private async void OnAppearing( object sender, EventArgs e )
            {
            try
                {
                // The counter lets loading run only on the first appearance, so returning to this
                // page keeps the list already loaded instead of reading it again.
                m_appearingCount++;
                if (m_appearingCount == 1)
                    await Init();
                }
            catch (Exception ex)
                { await App.ShowMessage(ex, Title); }
            }

        async Task Init()
            {
            await Task.CompletedTask;
            using var p = new InProgress(this);
            var list = await App.Access.Read<vWorkOrderInfo>("top 500 *", "StoreID = {0}", "WorkOrderID Desc", StoreID);
            await SetItemInfo( list );

            // The list is bound only after item fields are filled in.
            c_woList.ItemsSource = list;
            }
        static async Task SetItemInfo( ObservableCollection<vWorkOrderInfo> list )
            {
            var woIDs = list.Select( w => w.WorkOrderID ).ToList();
            if (woIDs.Count == 0)
                return;
            var taskList = await App.Access.Read<vWorkTaskDetail>("*", CRCUtil.FormatIDFilter("WorkOrderID", woIDs, false), "WorkOrderID, LineNumber");
            
            foreach (var wo in list)
                {
                var woTasks = taskList.Where( d => d.WorkOrderID == wo.WorkOrderID ).ToList();
                var task = woTasks.Where( l => l.HardwareOrSoftware == HardwareOrSoftware.Hardware.ToString() ).FirstOrDefault();
                // With no hardware line, the first task line in the read's LineNumber order is
                // used; orders with no task lines keep their item fields unchanged.
                if (task is null && woTasks.Count >= 1)
                    task = woTasks[0];
                if (task != null)
                    {
                    wo.ItemID = task.ItemID;
                    wo.ItemName = task.ItemName;
                    }
                }
            }

        async void OnCancel( object sender, EventArgs e )
            {
            await Navigation.PopAsync();
            }

        async void OnOK( object sender, EventArgs e )
            {
            await Task.CompletedTask;
            }

        async void OnItemTapped( object sender, EventArgs e )
            {
            try
                {
                using var p = new InProgress(this);
                // Each row's layout carries its work order as binding context.
                var wo = ((StackLayout)sender).BindingContext as vWorkOrderInfo;
                var page = new WorkOrderInfoPage { WorkOrderID = wo.WorkOrderID };
                await Navigation.PushAsync(page);
                }
            catch (Exception ex)
                { await App.ShowMessage(ex, Title); }
            }

        public int StoreID { get; set; }
        int m_appearingCount = 0;
    }
}
