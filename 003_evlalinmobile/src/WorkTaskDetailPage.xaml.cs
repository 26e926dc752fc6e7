/*
 * Shows one work order line: its detail, remarks and part actions, with buttons and commands that
 * change it. The page's creator sets WorkOrderID and LineNumber; on the first appearance Init
 * loads a WorkTaskDetailModel into DetailData and binds its Detail to the page. Each action builds
 * a fresh OrderHandler over the current detail. When the action reports success, RefreshDetail
 * reloads the data, broadcasts "LineUpdate" with this line's ids and shows a toast. In the other
 * direction, "LineUpdate" and "PartsUpdate" messages from other pages make this page reload, but
 * only when both ids match its own.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Media;
using SkiaSharp;
using Plugin.Media.Abstractions;
using System.Threading.Tasks;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkTaskDetailPage : ContentPage
    {

        /// <summary>
        /// The getter builds a new Command on every read, and the bound control passes the row's
        /// vWorkTaskDetail as the execute parameter. The other command properties below follow the
        /// same pattern with their own parameter types.
        /// </summary>
        public ICommand DirectionCommand
        {
            get
            {
                return new Command<vWorkTaskDetail>(async (vWorkTaskDetail detail) =>
                {
                    await ShowDirection(detail);
                });
            }
        }
        public ICommand PhoneCommand
        {
            get
            {
                return new Command<string>(async (string phoneNumber) =>
                {
                    await MakePhoneCall(phoneNumber);
                });
            }
        }
        public ICommand ETACommand
        {
            get
            {
                return new Command<vWorkTaskDetail>(async (vWorkTaskDetail detail) =>
                {
                    await SetETA(detail);
                });
            }
        }
        public ICommand RSLVCommand
        {
            get
            {
                return new Command<vWorkTaskDetail>(async (vWorkTaskDetail detail) =>
                {
                    await SetRSLV(detail);
                });
            }
        }

        public ICommand ViewCommand
        {
            get
            {
                return new Command<vWorkOrderRemark>(async (vWorkOrderRemark remark) =>
                {
                    await ViewDocument(remark);
                });
            }
        }

        /// <summary>
        /// Must be set, together with LineNumber, before the page first appears, because Init and
        /// every message filter read them.
        /// </summary>
        public Int32 WorkOrderID { get; set; }

        public Int32 LineNumber { get; set; }
        /// <summary>
        /// Stays null until Init assigns it; the handlers and message callbacks dereference it, so
        /// they depend on Init having run.
        /// </summary>
        public WorkTaskDetailModel DetailData { get; set; }

        public WorkTaskDetailPage()
        {
            InitializeComponent();
            // The part-action rows and the remark cards are built in code (CreateWorkItemTemplate, te).
            BindableLayout.SetItemTemplate(c_actions, CreateWorkItemTemplate());
            BindableLayout.SetItemTemplate(c_remark, new DataTemplate(() => new te { parentValues = new object[] { this } }.LoadDataTemplate()));
            // There is one subscription per sender type, because MessagingCenter matches the
            // sender's generic type exactly; a message sent from a different page type does not
            // reach these callbacks.
            MessagingCenter.Subscribe<WorkTaskClosePage, (Int32 WorkOrderID, Int32 LineNumber)>(this, "LineUpdate",
                async (sender, line) =>
                {
                    await TryUpdateLine(line);
                });
            MessagingCenter.Subscribe<ContractPage, (Int32 WorkOrderID, Int32 LineNumber)>(this, "LineUpdate",
                async (sender, line) =>
                {
                    await TryUpdateLine(line);
                });

            // Messages from any sender that is sent as ContentPage reload only the part sections,
            // and only for a matching order and line.
            MessagingCenter.Subscribe<ContentPage, (Int32 WorkOrderID, Int32 LineNumber)>(this, "PartsUpdate",
                async (sender, line) =>
                {
                    if (WorkOrderID == line.WorkOrderID && LineNumber == line.LineNumber)
                    {
                        await ShowShartParts();
                    }
                });
        }

        /// <summary>
        /// LineUpdateを受信した際、自分と一致すればLineデータを再取得。
        /// </summary>
        private async Task TryUpdateLine((Int32 WorkOrderID, Int32 LineNumber) line)
        {
            if (WorkOrderID == line.WorkOrderID && LineNumber == line.LineNumber)
            {
                await DetailData.RefreshDetail();
            }
        }


        sealed partial class te
        {
            /// <summary>
            /// The page first: its resources and names are looked up through these.
            /// </summary>
            internal object[] parentValues;
        }

        /// <summary>
        /// Counts appearances so that Init runs only on the first one; returning from pushed pages
        /// does not reload, and later changes arrive through the messages instead.
        /// </summary>
        private Int32 m_appearingCount;
        /// <summary>
        /// An async void event handler cannot pass exceptions back to its caller, so failures are
        /// caught here and shown with the page title. The other handlers follow the same pattern.
        /// </summary>
        private async void OnAppearing(object sender, EventArgs e)
        {
            try
            {
                // The using block disposes the InProgress object when Init finishes or throws.
                using (new InProgress(this, null))
                {
                    m_appearingCount++;
                    if (m_appearingCount == 1)
                    {
                        await Init();
                    }
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async Task Init()
        {
            // "d8" zero-pads the id to eight digits: 1234 becomes "WO-00001234 Details", and
            // longer ids are not cut.
            Title = $"WO-{WorkOrderID.ToString("d8")} Details";

            // The assign control is only ever made visible here, never hidden, so its starting
            // state comes from the markup.
            if (await App.Access.HasPermission(Permission.AssignWorkOrderOnMobile))
            {
                c_assign.IsVisible = true;
            }
            DetailData = new WorkTaskDetailModel(WorkOrderID, LineNumber);
            // The detail must load before ShowLockUnlock and the binding below, because both read
            // DetailData.Detail.
            await DetailData.GetDetails();
            ShowLockUnlock();
            BindingContext = DetailData.Detail;

            // Remarks and parts are loaded only after the detail and acknowledgement, each with
            // its own query.
            await OrderHandler.AckowlegePage(DetailData.Detail.WorkOrderID);
            await ShowRemarks();
            await ShowShartParts();
        }

        private void ShowLockUnlock()
        {
            // The two buttons are always shown in opposite states: lock while the tech has not
            // requested ownership, and unlock once they have.
            c_lock.IsVisible = !DetailData.Detail.TechRequestedOwnership;
            c_unlock.IsVisible = DetailData.Detail.TechRequestedOwnership;
        }

        private async Task ShowShartParts()
        {
            // Re-run whenever a matching "PartsUpdate" arrives; each call fetches the parts again
            // and rebinds the lists.
            await DetailData.GetParts();
            BindableLayout.SetItemsSource(c_actions, DetailData.PartsList);
            // CloseType chooses at most one of the two extra sections; any other value leaves both
            // unchanged. Neither section is hidden again here.
            if (DetailData.CloseType == "SybenoCloseLineDialog")
            {
                BindableLayout.SetItemsSource(c_sybenoList, DetailData.SybenoMovement);
                c_sybeno.IsVisible = true;
            }
            else if (DetailData.CloseType == "RalsarexCloseLineDialog")
            {
                BindableLayout.SetItemsSource(c_ralsarexList, DetailData.RalsarexPartList);
                c_ralsarex.IsVisible = true;
            }
        }

        private async Task ShowRemarks()
        {
            RemarkPageModel remarkData = new RemarkPageModel();
            remarkData.WorkOrderID = WorkOrderID;
            await remarkData.GetRemarks();
            BindableLayout.SetItemsSource(c_remark, remarkData.Remarks);
        }

        /// <summary>
        /// Unlike the other handlers, InProgress here is given null instead of the page.
        /// </summary>
        private async void OnParts(Object sender, EventArgs e)
        {
            try
            {
                using (new InProgress(null, null))
                {
                    OrderHandler handler = new OrderHandler(DetailData.Detail, this);

                    //try getting the ralsarex request number
                    await handler.CheckRalsarexActiveNumber();

                    await handler.ProcessParts();
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async void OnGoForward(Object sender, EventArgs e)
        {
            try
            {
                OrderHandler handler = new OrderHandler(DetailData.Detail, this);
                // Nothing reloads unless the handler returns true, so a cancelled or refused step
                // leaves the page as it is.
                if (await handler.AdvanceOrder() == true)
                {
                    await RefreshDetail();
                    // ProgressStatus is read after RefreshDetail, so the toast shows the status as
                    // reloaded.
                    await this.ShowToastSuccess(DetailData.Detail.ProgressStatus);
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async void OnGoBackwork(Object sender, EventArgs e)
        {
            try
            {
                OrderHandler handler = new OrderHandler(DetailData.Detail, this);
                if (await handler.ReverseOrder() == true)
                {
                    await RefreshDetail();
                    // Also reads the status after the reload, so the message names the step the
                    // order went back to.
                    await this.ShowToastSuccess($"Reversed Back To {DetailData.Detail.ProgressStatus}");
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async void OnAssign(Object sender, EventArgs e)
        {
            try
            {
                OrderHandler handler = new OrderHandler(DetailData.Detail, this);
                if (await handler.AssignToTech() == true)
                {
                    await RefreshDetail();
                    await this.ShowToastSuccess("Re-Assigned");
                }

            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        /// <summary>
        /// Reloads this page's data and then tells other subscribers which line changed. The
        /// message is sent as WorkTaskDetailPage, so this page's own subscriptions, keyed on other
        /// sender types, do not receive it.
        /// </summary>
        private async Task RefreshDetail()
        {
            await DetailData.RefreshDetail();
            MessagingCenter.Send(this, "LineUpdate", (WorkOrderID, LineNumber));
        }

        private async Task MakePhoneCall(string phoneNumber)
        {
            await OrderHandler.MakePhoneCall(phoneNumber);
        }

        private async Task ShowDirection(vWorkTaskDetail detail)
        {
            var handler = new OrderHandler(detail, this);
            await handler.ShowDirection();
        }

        /// <summary>
        /// Acts on the vWorkTaskDetail passed by the command, not on DetailData.Detail.
        /// </summary>
        private async Task SetETA(vWorkTaskDetail detail)
        {
            try
            {
                OrderHandler handler = new OrderHandler(detail, this);
                if (await handler.SetETA() == true)
                {
                    await RefreshDetail();
                    await this.ShowToastSuccess("Changed");
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async Task SetRSLV(vWorkTaskDetail detail)
        {
            try
            {
                OrderHandler handler = new OrderHandler(detail, this);
                if (await handler.SetRSLV() == true)
                {
                    await RefreshDetail();
                    await this.ShowToastSuccess("Changed");
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async void OnRemark(Object sender, EventArgs e)
        {
            try
            {
                using (new InProgress(this, null))
                {
                    // RemarkPage gets only the order id; remark cards on this page are not
                    // reloaded when it returns, because Init runs only once.
                    RemarkPage Page = new RemarkPage();
                    Page.WorkOrderID = WorkOrderID;
                    await Navigation.PushAsync(Page);
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async void OnDocument(Object sender, EventArgs e)
        {
            var Page = new WorkOrderInfoPage();
            Page.WorkOrderID = WorkOrderID;

            await Navigation.PushAsync(Page);
        }

        private async Task ViewDocument(vWorkOrderRemark remark)
        {
            await UIHelper.ViewDocument(remark);
        }

        private async void OnHistory(Object sender, EventArgs e)
        {
            try
            {
                using (new InProgress(this, null))
                {
                    HistoryPage Page = new HistoryPage();
                    Page.StoreID = DetailData.Detail.StoreID;
                    await Navigation.PushAsync(Page);
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async void OnContract(Object sender, EventArgs e)
        {
            try
            {
                // Gets the store, order and line from the loaded detail; ContractPage is one of
                // the senders whose "LineUpdate" this page listens for.
                ContractPage Page = new ContractPage();
                Page.StoreID = DetailData.Detail.StoreID;
                Page.WorkOrderID = DetailData.Detail.WorkOrderID;
                Page.LineNumber = DetailData.Detail.LineNumber;
                await Navigation.PushAsync(Page);
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async void OnSeverity(Object sender, EventArgs e)
        {
            try
            {
                var handler = new OrderHandler(DetailData.Detail, this);
                if (await handler.ChangeSeverity() == true)
                {
                    await RefreshDetail();
                    await this.ShowToastSuccess("Severity Changed");
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        /// <summary>
        /// The touch animation runs before the try block, so its failures are not caught here.
        /// </summary>
        private async void OnUserTappged(Object sender, EventArgs e)
        {
            await AnimationHelper.ShowTouched(sender);
            try
            {
                // If the sender's BindingContext is not a vWorkTaskDetail, "as" yields null and
                // the property read throws; that exception, like a failed cast to Label, is caught
                // below and shown.
                int techniciandID = (((Label)sender).BindingContext as vWorkTaskDetail).TechnicianID;
                await OrderHandler.PhoneUser(techniciandID);
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async void OnLockUnlock(Object sender, EventArgs e)
        {
            try
            {
                // Both buttons share this handler, and the sender decides the direction: c_lock
                // requests ownership, and anything else releases it.
                Boolean requestOwnership = sender == c_lock;
                String prompt = "";
                if (requestOwnership)
                {
                    prompt = "Lock this task to you?";
                }
                else
                {
                    prompt = "Unlock this task from you?";
                }

                // Nothing is sent unless the user confirms.
                if (await App.Confirm(prompt, "Work Order"))
                {
                    OrderHandler handler = new OrderHandler(DetailData.Detail, this);
                    if (await handler.RequestOwnerShip(requestOwnership))
                    {
                        await RefreshDetail();
                        // Runs after the reload so the buttons follow the refreshed
                        // TechRequestedOwnership flag instead of the requested one.
                        ShowLockUnlock();
                        if (requestOwnership)
                        {
                            await this.ShowToastSuccess("Task locked to you");
                        }
                        else
                        {
                            await this.ShowToastSuccess("Task unlocked from you");
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        private async void OnGetSoftwareHelp(Object sender, EventArgs e)
        {
            try
            {
                // Gets only the order id, not the line number.
                AskForHelpPage page = new AskForHelpPage();
                page.WorkOrderID = WorkOrderID;
                await Navigation.PushAsync(page);
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }
    }
}
