/*
 * Shows the results of one inventory count (CountEvent, which must be set before the page appears)
 * and lets the user post that count. OnAppearing loads the results on the first appearance, and
 * later only after SetForRefresh sets m_needRefreshItem. OnConfirmPost asks for confirmation,
 * posts the count, raises PostConfirmed and leaves the page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Collections.ObjectModel;
using System.Threading.Tasks;


namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InventoryCountResultPage : ContentPage
    {
        /// <summary>
        /// Counts appearances so that the first one always triggers a load.
        /// </summary>
        int m_appearingCount = 0;
        ObservableCollection<vInventoryCountResult> m_resultList = null;
        bool m_needRefreshItem = false;

        public vInventoryCount CountEvent { get; set; }
        public event EventHandler PostConfirmed;

        public InventoryCountResultPage()
        {
            InitializeComponent();
        }

        async void OnAppearing(object sender, EventArgs e)
        {
            try
            {
                m_appearingCount++;

                // Returning to this page from another page keeps the current list unless a refresh
                // was requested.
                if (m_appearingCount == 1
                    || m_needRefreshItem)
                {
                    await ShowResult();
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async Task ShowResult()
        {
            using (InProgress ipg = new InProgress(this))
            {
                InventoryCountManager ivcr = new InventoryCountManager((Access)App.Access);
                await ivcr.GetVariantResult(CountEvent.InventoryCountID);

                Access acc = (Access)App.Access;

                // Reads all columns of the rows for this count, sorted by ItemName; the count ID
                // fills the {0} placeholder.
                m_resultList = await acc.Read<vInventoryCountResult>("*", "InventoryCountID = {0}", "ItemName", CountEvent.InventoryCountID);

                c_items.ItemsSource = m_resultList;

                // The flag is cleared only after a successful load, so a failed load leaves it set
                // and the next appearance retries.
                m_needRefreshItem = false;
            }
        }

        async void OnCancel(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        async void OnOK(object sender, EventArgs e)
        {
            await Task.CompletedTask;
        }

        private async void OnConfirmPost(object sender, EventArgs e)
        {
            // Declining returns before any posting happens.
            if (await App.Confirm("Post inventory count?", "Inventory Count") == false)
                return;


            InventoryCountManager icm = new InventoryCountManager((Access)App.Access);

            try
            {
                using (InProgress ipg = new InProgress(this, "Posting"))
                {
                    await icm.PostInventoryCount(CountEvent.InventoryCountID);
                }

                await App.ShowMessage("Posted","Inventory Count");

                // Subscribers are told only after the post succeeds.
                if(PostConfirmed != null)
                    PostConfirmed(this, null);

                await Navigation.PopAsync(false);
            }
            catch(Exception ex)
            {
                // On failure the event is not raised and the page stays open.
                await App.ShowMessage(ex, "Inventory Count");
            }
        }

        /// <summary>
        /// Takes effect on the next OnAppearing, not immediately.
        /// </summary>
        public void SetForRefresh()
        {
            m_needRefreshItem = true;
        }
    }
}
