/*
 * Lets the user submit a help request for a work order. The OK handler rejects an empty reason,
 * builds an open request with urgency 1 and the current UTC time, inserts it through App.Access,
 * confirms, and returns to the previous page. The appearing handler runs Init only on the page's
 * first appearance, and every handler reports exceptions through App.ShowMessage.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AskForHelpPage : ContentPage
    {
        /// <summary>
        /// Counts appearances so that returning to this page does not run Init again.
        /// </summary>
        int m_appearingCount;

        /// <summary>
        /// Copied into each submitted request; it stays 0 if never assigned.
        /// </summary>
        public int WorkOrderID { get; set; }

        public AskForHelpPage()
        {
            InitializeComponent();
        }

        async void OnAppearing(object sender, EventArgs e)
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
                await App.ShowMessage(ex, this.Title);
            }
        }

        async Task Init()
        {
            await Task.CompletedTask;

            using(new InProgress(this))
            {
            }
        }

        async void OnCancel(object sender, EventArgs e)
        {
            await Navigation.PopAsync();
        }

        async void OnOK(object sender, EventArgs e)
        {
            try
            {
                string reason = c_reason.Text;
                // Whitespace-only text passes this check.
                if(string.IsNullOrEmpty(reason))
                {
                    await this.ShowToastError("Please enter reason for help");
                    return;
                }

                // The ID is awaited first, so a failure there throws before any insert.
                eHelpRequest req = new eHelpRequest()
                {
                    HelpRequestID = await App.Access.CreateID("HelpRequestID"),
                    UrgencyLevel = 1,
                    WorkOrderID = this.WorkOrderID,
                    RequestUserID = App.UserID,
                    Reason = reason,
                    RequestTime = DateTime.UtcNow,
                    Status = HelpRequestStatus.Open.ToString()
                };

                await App.Access.Insert(req);

                await App.ShowMessage("Help submitted. You will receive a message once help is dispatched", this.Title);
                // This is reached only after the insert succeeds; any exception keeps the user on
                // the page with the reason still entered.
                await Navigation.PopAsync();
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, this.Title);
            }
        }
    }
}
