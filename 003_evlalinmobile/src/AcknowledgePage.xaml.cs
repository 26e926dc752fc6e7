/*
 * Lists the current user's pending work order page requests and lets the user acknowledge them one
 * at a time or all at once. ShowRequest reads the pending requests, ordered by entry time, into
 * m_reqInfoList and binds them to the list. Every accept path calls it again afterwards so
 * acknowledged entries drop out. Accept marks a request Acknowledged, writes it back and records
 * an acknowledgement stamped with the UTC time and the user ID. Errors are shown with the page
 * title rather than rethrown.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AcknowledgePage : ContentPage
    {
        /// <summary>
        /// Last loaded pending requests; it is both the list's item source and the set that
        /// OnAcceptAll walks.
        /// </summary>
        ObservableCollection<vWorkOrderPageRequestInfo> m_reqInfoList;

        public AcknowledgePage()
        {
            InitializeComponent();
        }

        async void OnAppearing(object sender, EventArgs e)
        {
            try
            {
                await ShowRequest();
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        public static async Task<bool> HasPendingRequest()
        {
            // Passes an empty ordering because only the count matters here.
            return (await App.Access.Read<vWorkOrderPageRequestInfo>("*", "ReceiverID = {0} and Status = {1}",
                "", App.UserID, WorkOrderPageRequestStatus.Pending.ToString())).Count > 0;
        }

        async Task ShowRequest()
        {
            try
            {
                m_reqInfoList = await App.Access.Read<vWorkOrderPageRequestInfo>("*", "ReceiverID = {0} and Status = {1}",
                    "EntryTime", App.UserID, WorkOrderPageRequestStatus.Pending.ToString());
                c_list.ItemsSource = m_reqInfoList;
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        async void OnAccept(object sender, EventArgs e)
        {
            // The button's binding context is its row's request, so each row's Accept button acts
            // on its own item.
            vWorkOrderPageRequestInfo reqInfo = (sender as Button).BindingContext as vWorkOrderPageRequestInfo;
            try
            {
                using (var ip = new InProgress(this))
                {
                    await Accept(reqInfo);
                    await ShowRequest();
                    // The list is reloaded first, so the count reflects what was just read; with
                    // nothing left pending the user is sent to the WorkOrders route.
                    if (m_reqInfoList.Count == 0)
                    {
                        await Xamarin.Forms.Shell.Current.GoToAsync("//WorkOrders");
                    }
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        async void OnRefresh(object sender, EventArgs e)
        {
            await ShowRequest();
        }

        async void OnAcceptAll(object sender, EventArgs e)
        {
            try
            {
                using (var ip = new InProgress(this))
                {
                    // Accepts one request at a time; if one fails, the loop stops, earlier
                    // requests stay acknowledged and the rest remain pending.
                    foreach (vWorkOrderPageRequestInfo reqInfo in m_reqInfoList)
                    {
                        await Accept(reqInfo);
                    }
                    await ShowRequest();
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        async Task Accept(vWorkOrderPageRequestInfo reqInfo)
        {
            // Set Status before CopyMembers so that the update writes Acknowledged to the stored
            // request.
            reqInfo.Status = WorkOrderPageRequestStatus.Acknowledged.ToString();
            eWorkOrderPageAcknowledgement ack = new eWorkOrderPageAcknowledgement()
            {
                GUID = reqInfo.GUID,
                AcknowledgeTime = DateTime.UtcNow,
                AcknowledgingUserID = App.UserID
            };
            eWorkOrderPageRequest dbReq = new eWorkOrderPageRequest();
            reqInfo.CopyMembers(dbReq);
            // The request is updated before the acknowledgement is inserted, so a failed insert
            // leaves the request already marked Acknowledged.
            await App.Access.Update(dbReq);
            await App.Access.Insert(ack);
        }
    }
}
