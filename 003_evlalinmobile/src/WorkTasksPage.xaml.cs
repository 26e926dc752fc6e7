/*
 * Runs a task list page: each search entry point (my tasks, team tasks, work order number, filter
 * page) clears the shared filter in WorkTaskData, sets its own criteria, calls SearchWorkTasks and
 * rebinds c_tasks to the result. Row buttons read the vWorkTaskInfo bound to the sender and hand
 * it to OrderHandler or push a detail page. After a change, a single row is read again through
 * App.Access instead of repeating the search. The detail and close pages send "LineUpdate"
 * messages that trigger the same single-row refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Data;
using Plugin.Media;
using Plugin.Media.Abstractions;
using System.Xml.Linq;
using Xamarin.Essentials;

namespace evlalin.mobile
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WorkTasksPage : ContentPage
    {
        /// <summary>
        /// Holds both the search criteria and the result list, so every search must call
        /// ClearSeachFilter before setting new criteria or old ones carry over.
        /// </summary>
        public WorkTasksModel WorkTaskData { get; set; } = new WorkTasksModel();
        public WorkTasksPage()
        {
            InitializeComponent();


            // The message name is the same for both subscriptions, but MessagingCenter matches on
            // sender type too, so each sending page type needs its own subscription.
            MessagingCenter.Subscribe<WorkTaskDetailPage, (int workOrderID, int lineNumber)>(this, "LineUpdate", async (sender, line) =>
            {
                await RefreshInfo(line.workOrderID, line.lineNumber);
            });


            MessagingCenter.Subscribe<WorkTaskClosePage, (int workOrderID, int lineNumber)>(this, "LineUpdate", async (sender, line) =>
            {
                await RefreshInfo(line.workOrderID, line.lineNumber);
            });
        }

        /// <summary>
        /// Counts appearances since FreshStart was last set; only the first one runs Init, so
        /// returning from a pushed detail, remark or filter page keeps the current result list
        /// instead of reloading my tasks.
        /// </summary>
        int m_appearingCount;
        async void OnAppearing(object sender, EventArgs e)
        {
            if(FreshStart)
            {
                m_appearingCount = 0;
                FreshStart = false;
            }

            m_appearingCount++;

            if(m_appearingCount == 1)  
            {
                await Init();
            }
        }

        async Task Init()
        {
            await ShowMyTask();
        }

        #region Order Event Handles
        /// <summary>
        /// The row is refreshed and the toast shown only when AdvanceOrder returns true; the
        /// refresh comes first so the toast shows the new ProgressStatus.
        /// </summary>
        async Task ProcessOrder(vWorkTaskInfo info)
        {
            try
            {
                var handler = new OrderHandler(info, this);
                if(await handler.AdvanceOrder())
                {
                    await RefreshInfo(info);
                    await this.ShowToastSuccess(info.ProgressStatus);
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        /// <summary>
        /// Returns quietly when the line is not in the current list, for example after a different
        /// search replaced it while the sending page was open.
        /// </summary>
        async Task RefreshInfo(int workOrderID, int lineNumber)
        {
            var info = WorkTaskData.WorkTasks.Where(t => t.WorkOrderID == workOrderID && t.LineNumber == lineNumber)
                .FirstOrDefault();
            if (info == null) return;
            await RefreshInfo(info);
        }

        /// <summary>
        /// The work order ID and line number go in as query parameters. The fetched row is not put
        /// into WorkTasks; CopyMembers is called with the listed instance instead, so the list
        /// keeps the same object.
        /// </summary>
        async Task RefreshInfo(vWorkTaskInfo info)
        {
            var task = (await App.Access.Read<vWorkTaskInfo>("*", "WorkOrderID = {0} and  LineNumber = {1}",
                "", new object[] { info.WorkOrderID, info.LineNumber })).FirstOrDefault();

            if (task == null) return;
            task.CopyMembers(info, nameof(info.FirstRemark));
        }

        async Task ProcessRemark(vWorkTaskInfo info)
        {
            try
            {
                // PushAsync completes once the page is shown, so the busy indicator ends then, not
                // when the remark page closes.
                using (new InProgress(this))
                {
                    var page = new RemarkPage();
                    page.WorkOrderID = info.WorkOrderID; 

                    await Navigation.PushAsync(page);
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        internal async void OnItemTapped(object sender, EventArgs e)
        {
            try
            {
                using (new InProgress(this))
                {
                    // The sender is expected to be a StackLayout bound to a vWorkTaskInfo; any
                    // other sender makes info null and the resulting exception is shown by the
                    // catch below.
                    var info = (sender as StackLayout).BindingContext as vWorkTaskInfo;
                    var page = new WorkTaskDetailPage();
                    page.WorkOrderID = info.WorkOrderID;
                    page.LineNumber = info.LineNumber;
                    await Navigation.PushAsync(page);
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }
        #endregion

        #region Main Event Handles

        async void MyTaskClicked(object sender, EventArgs e)
        {
            await ShowMyTask();
        }

        /// <summary>
        /// My tasks means in-progress statuses filtered by the signed-in user's technician ID.
        /// </summary>
        async Task ShowMyTask()
        {
            await this.TryAsync
            (
                async () =>
                {
                    WorkTaskData.ClearSeachFilter();
                    WorkTaskData.SetInProgresssStatus();
                    WorkTaskData.TechID = App.UserID;
                    await WorkTaskData.SearchWorkTasks();
                    c_tasks.ItemsSource = WorkTaskData.WorkTasks;
                }
            );
        }

        async void TeamTaskClicked(object sender, EventArgs e)
        {
            try
            {
                using (new InProgress(this))
                {
                    // Reads the user's team memberships; with none, the AppException ends the
                    // handler before the filter is touched, and the catch shows the message.
                    var myTeams = await App.Access.Read<eTeamMember>("*", "UserID = {0}", "", new object[] { App.UserID });
                    if (myTeams.Count == 0) throw new AppException("Cannot find your teams");

                    WorkTaskData.ClearSeachFilter();
                    WorkTaskData.SetInProgresssStatus();
                    // Only the TeamID values are kept, so the search matches any task of any of
                    // the user's teams.
                    WorkTaskData.Teams = myTeams.ExtractIDList<eTeamMember>("TeamID");

                    await WorkTaskData.SearchWorkTasks();
                    c_tasks.ItemsSource = WorkTaskData.WorkTasks;
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        async void OnSeachByWONumber(object sender, EventArgs e)
        {
            try
            {
                // Leading zeros are trimmed before parsing, so "000123" gives 123. "0000" trims to
                // an empty string and text that is not a number fails to parse; both leave
                // workOrderID at 0 and raise the error.
                var query = (sender as WorkTaskSearchHander).Query;
                int workOrderID = 0;
                int.TryParse(query.TrimStart(new char[] { '0' }), out workOrderID);
                if (workOrderID == 0) throw new Exception("Invalid work order ID");

                using (new InProgress(this))
                {
                    WorkTaskData.ClearSeachFilter();
                    WorkTaskData.WorkOrderID = workOrderID;

                    await WorkTaskData.SearchWorkTasks();
                    c_tasks.ItemsSource = WorkTaskData.WorkTasks;
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        async void OnMore(object sender, EventArgs e)
        {
            try
            {
                // A new filter page is created on each tap, so each instance gets exactly one
                // confirm handler.
                var pg = new SearchFilterPage();
                pg.SeachConfrim += SearchFilter_SeachConfrim;
                await Navigation.PushAsync(pg);
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        /// <summary>
        /// Builds the filter from the page's model, then searches; criteria the model leaves unset
        /// stay as ClearSeachFilter left them.
        /// </summary>
        async void SearchFilter_SeachConfrim(object sender, SearchFilterModel e)
        {
            var model = e;
            WorkTaskData.ClearSeachFilter();
            if (model.UseDateRange)
            {
                WorkTaskData.FromDate = model.FromDate;
                WorkTaskData.ToDate = model.ToDate;
            }
            else
            {
                // Both dates are set to null explicitly when the range is off, so no dates from
                // the model reach the search.
                WorkTaskData.FromDate = null;
                WorkTaskData.ToDate = null;
            }

            WorkTaskData.AccountNumber = model.AccountNumber;
            WorkTaskData.CustomerName = model.CustomerName;
            if (model.Tech != null) WorkTaskData.TechID = model.Tech.UserID;
            // Tech and team are applied only when chosen; the team is appended to Teams after the
            // clear, so it is the only entry.
            if (model.Team != null) WorkTaskData.Teams.Add(model.Team.TeamID);

            // Each ticked status is appended in turn; ticking Entered and Arrived, for example,
            // gives a two-item StatusList.
            if (model.EnteredSelected) WorkTaskData.StatusList.Add(WorkOrderLineProgressStatus.Entered);
            if (model.AssignedSelected) WorkTaskData.StatusList.Add(WorkOrderLineProgressStatus.Assigned);
            if (model.DispatchedSelected) WorkTaskData.StatusList.Add(WorkOrderLineProgressStatus.Dispatched);
            if (model.ArrivedSelected) WorkTaskData.StatusList.Add(WorkOrderLineProgressStatus.Arrived);
            if (model.CompletedSelected) WorkTaskData.StatusList.Add(WorkOrderLineProgressStatus.Completed);
            WorkTaskData.ShowHiddenCustomer = model.ShowHiddenCustomer;

            try
            {
                using (new InProgress(this))
                {
                    await WorkTaskData.SearchWorkTasks();
                    c_tasks.ItemsSource = WorkTaskData.WorkTasks;
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, "LANSARA Mobile");
            }
        }
        #endregion

        #region Translate MyTasks events to order hanlder
        async Task MakePhoneCall(string phoneNumber)
        {
            await OrderHandler.MakePhoneCall(phoneNumber);
        }

        async Task ShowDirection(vWorkTaskInfo info)
        {
            var handler = new OrderHandler(info, this);
            await handler.ShowDirection();
        }
        #endregion

        #region Additional Events
        

        /// <summary>
        /// Same pattern as ProcessOrder: refresh the row and confirm only when SetETA reports a
        /// change.
        /// </summary>
        async Task SetETA(vWorkTaskInfo info)
        {
            try
            {
                var handler = new OrderHandler(info, this);
                if (await handler.SetETA())
                {
                    await RefreshInfo(info);

                    await this.ShowToastSuccess("Changed");
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        async void OnSort(object sender, EventArgs e)
        {
            string answer = await DisplayActionSheet("Sort Work Order By", "Cancel", null,
                new string[]
                {"ETA", "Severity", "Order No.", "Technician", "Customer", "Status"});

            // A dismissed sheet returns null or empty and the cancel button returns "Cancel"; both
            // leave the order unchanged.
            if (string.IsNullOrEmpty(answer) || answer == "Cancel") return;

            // The chosen label is passed to Sort as it stands, and ItemsSource is set again so the
            // list shows the new order.
            WorkTaskData.Sort(answer);
            c_tasks.ItemsSource = WorkTaskData.WorkTasks;
        }


        #endregion

        #region XAML Events
        internal async void OnProcess(object sender, EventArgs e)
        {
            var info = (sender as Button).BindingContext as vWorkTaskInfo;
            await ProcessOrder(info);
        }

        internal async void OnRemark(object sender, EventArgs e)
        {
            var info = (sender as Button).BindingContext as vWorkTaskInfo;
            await ProcessRemark(info);
        }


        internal async void OnETA(object sender, EventArgs e)
        {
            var info = (sender as Button).BindingContext as vWorkTaskInfo;
            await SetETA(info);
        }

        internal async void OnMap(object sender, EventArgs e)
        {
            var info = (sender as Button).BindingContext as vWorkTaskInfo;
            await ShowDirection(info);
        }

        internal async void OnPhone(object sender, EventArgs e)
        {
            var info = (sender as Button).BindingContext as vWorkTaskInfo;
            await MakePhoneCall(info.ContactPhone);
        }

        internal async void OnParts(object sender, EventArgs e)
        {
            try
            {
                // This InProgress is created without the page, unlike the other handlers.
                using (new InProgress())
                {
                    var info = (sender as Button).BindingContext as vWorkTaskInfo;
                    var handler = new OrderHandler(info, this);
                    // The check runs before parts processing; if it throws, ProcessParts is never
                    // reached and the message is shown.
                    await handler.CheckRalsarexActiveNumber();
                    await handler.ProcessParts();
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        internal async void OnUserTappged(object sender, EventArgs e)
        {
            // The touch animation runs before the call and outside the try, so its errors are not
            // caught here.
            await AnimationHelper.ShowTouched(sender);

            try
            {
                // Calls the technician assigned to the tapped row by ID, not the contact phone
                // used by OnPhone.
                await OrderHandler.PhoneUser(((sender as Label).BindingContext as vWorkTaskInfo).TechnicianID);
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }

        async void OnStop(object sender, EventArgs e)
        {
            try
            {
                var info = (sender as Button).BindingContext as vWorkTaskInfo;

                // Only rows assigned to the signed-in user can be stopped; others get an error
                // message before any prompt.
                if(info.TechnicianID != App.UserID) throw new AppException("Cannot change status for others");

                if (!await App.Confirm("Clear your busy status?", this.Title))
                    return;

                using (new InProgress())
                {
                    // The busy record is looked up with BusyID equal to the row's work order ID;
                    // EndTime is stamped in UTC and saved only when one is found.
                    var busy = (await App.Access.Read<eBusy>("*", "BusyID = {0}", "", new object[] { info.WorkOrderID })).FirstOrDefault();
                    if (busy != null)
                    {
                        busy.EndTime = DateTime.UtcNow;
                        await App.Access.Update<eBusy>(busy);
                    }

                    // The row leaves the list whether or not a busy record existed.
                    WorkTaskData.WorkTasks.Remove(info);
                }
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, Title);
            }
        }
        #endregion
    }
}
