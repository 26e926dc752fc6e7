/*
 * Lists inventory counts that have no CompletedDate, ordered by EnterDate, and acts on the one the
 * user selects. Each action starts with GetSelectedCount, whose AppException for an empty
 * selection lands in the handler's catch and is shown as a message. Counting and ending go through
 * InventoryCountManager and work on the current user's open sub-count of the selected count. The
 * result action hands the count to InventoryCountPostPage.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    /// <summary>
    /// Lists the open inventory counts; the chosen one is counted, the user's count of it ended, or
    /// its result posted.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InventoryCountBatchPage : ContentPage
    {
        public InventoryCountBatchPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Reloads on every appearance, so a count posted from the result page leaves the list.
        /// </summary>
        async void OnAppearing(object sender, EventArgs e)
        {
            try
            {
                using (new InProgress(this))
                {
                    c_counts.ItemsSource = await App.Access.Read<vInventoryCount>("*", "CompletedDate is null", "EnterDate");
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        vInventoryCount GetSelectedCount()
        {
            // Throwing here stops the calling handler before it builds a manager or page or
            // touches data.
            if (c_counts.SelectedItem == null)
            {
                throw new AppException("Select inventory count first");
            }

            return c_counts.SelectedItem as vInventoryCount;
        }

        /// <summary>
        /// Counting goes into the user's open sub-count, which is started when there is none.
        /// </summary>
        async void OnCount(object sender, EventArgs e)
        {
            try
            {
                var count = GetSelectedCount();
                // The manager takes the concrete Access type, so this cast throws if App.Access is
                // another implementation, and the catch shows that error.
                var manager = new InventoryCountManager((Access)App.Access);
                // The page is built here but pushed only after the InProgress scope has been
                // disposed.
                InventoryCountPage page = new InventoryCountPage();

                using (new InProgress(this))
                {
                    var batch = await manager.GetActiveSubCount(count.InventoryCountID, App.UserID);
                    // With no open sub-count for this user, one is added and then looked up again,
                    // because the add call's result is not used as the batch.
                    if (batch == null)
                    {
                        await manager.AddInventoryCountDetail(count.InventoryCountID);
                        batch = await manager.GetActiveSubCount(count.InventoryCountID, App.UserID);
                    }
                    page.Batch = batch;
                }

                await Navigation.PushAsync(page);
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        /// <summary>
        /// Ends the user's open sub-count, so that the count can be posted.
        /// </summary>
        async void OnEnd(object sender, EventArgs e)
        {
            try
            {
                var count = GetSelectedCount();
                var manager = new InventoryCountManager((Access)App.Access);

                using (new InProgress(this))
                {
                    // The sub-count is looked up by App.UserID. With none open there is nothing to
                    // end, and the throw reports that.
                    var batch = await manager.GetActiveSubCount(count.InventoryCountID, App.UserID);
                    if (batch == null)
                    {
                        throw new AppException("You have no open count to end");
                    }
                    await manager.EndInventoryCountDetail(batch.InventoryCountDetailID);
                }

                // Shown only when ending succeeded, since any failure jumps to the catch first.
                await App.ShowMessage("Count ended", Title);
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        async void OnResult(object sender, EventArgs e)
        {
            try
            {
                var page = new InventoryCountPostPage();
                // GetSelectedCount throws before the push, so the post page never opens without a
                // count.
                page.CountEvent = GetSelectedCount();
                await Navigation.PushAsync(page);
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }
    }
}
