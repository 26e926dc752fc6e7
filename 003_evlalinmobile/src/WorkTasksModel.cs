/*
 * Holds the work task search criteria and their results. SearchWorkTasks turns the criteria into
 * one filter string and reads work task rows ordered by work order descending, then by line. When
 * a technician or team is set, it then appends each of their current busy periods as an extra
 * pseudo task. Sort rebuilds the collection in a chosen order, and ClearSeachFilter resets every
 * criterion to its empty value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using static evlalin.CRCConstants;

namespace evlalin.mobile
{
    public class WorkTasksModel:BaseModel
    {
        public DateTime? FromDate { get; set; }
        public DateTime? ToDate { get; set; }
        public List<int> Teams { get; set; } = new List<int>();
        public int TechID { get; set; }
        public int WorkOrderID { get; set; }
        public string AccountNumber { get; set; } = "";
        public string CustomerName { get; set; } = "";
        public bool ShowHiddenCustomer { get; set; } = false;
        public List<WorkOrderLineProgressStatus> StatusList { get; set; } = new List<WorkOrderLineProgressStatus>();

        /// <summary>
        /// SearchWorkTasks and Sort replace this collection, while AddBusyStatus appends to it.
        /// </summary>
        public ObservableCollection<vWorkTaskInfo> WorkTasks { get; set; }

        public void ClearSeachFilter()
        {
            FromDate = null;
            ToDate = null;
            TechID = 0;
            Teams = new List<int>();
            WorkOrderID = 0;
            AccountNumber = "";
            CustomerName = "";
            ShowHiddenCustomer = false;
            StatusList = new List<WorkOrderLineProgressStatus>();
        }

        public async Task SearchWorkTasks()
        {
            string filter = "";
            // A work order number overrides every other criterion, including the hidden-customer
            // exclusion.
            if (WorkOrderID != 0)
            {
                filter = $"WorkOrderID = {WorkOrderID}";
            }
            else
            {
                if (FromDate != null)
                {
                    // A task matches when any one of its four local timestamps is on or after
                    // FromDate. The From and To clauses are checked separately, so different
                    // timestamps can satisfy each one.
                    filter = filter.AddFilter($"(CreatedTimeLocal >= '{FromDate?.ToString("yyyy-MM-dd")}' or DispatchTimeLocal >= '{FromDate?.ToString("yyyy-MM-dd")}' or ArrivalTimeLocal >= '{FromDate?.ToString("yyyy-MM-dd")}' or CompleteTimeLocal >= '{FromDate?.ToString("yyyy-MM-dd")}')");
                }
                if (ToDate != null)
                {
                    // Adding a day and comparing with < makes ToDate inclusive: a ToDate on the
                    // 5th compares against midnight on the 6th, so times throughout the 5th match.
                    filter = filter.AddFilter($"(CreatedTimeLocal < '{ToDate?.AddDays(1).ToString("yyyy-MM-dd")}' or DispatchTimeLocal < '{ToDate?.AddDays(1).ToString("yyyy-MM-dd")}' or ArrivalTimeLocal < '{ToDate?.AddDays(1).ToString("yyyy-MM-dd")}' or CompleteTimeLocal < '{ToDate?.AddDays(1).ToString("yyyy-MM-dd")}')");
                }
                if (!string.IsNullOrEmpty(AccountNumber))
                {
                    // Single quotes are doubled so that a value containing an apostrophe stays
                    // inside the SQL string literal.
                    filter = filter.AddFilter($"AccountNumber = '{AccountNumber.Replace("'", "''")}'");
                }
                if (!string.IsNullOrEmpty(CustomerName))
                {
                    // The customer name can match anywhere within StoreName.
                    filter = filter.AddFilter($"StoreName like '%{CustomerName.Replace("'", "''")}%'");
                }
                if (TechID != 0)
                {
                    filter = filter.AddFilter($"TechnicianID = {TechID}");
                }
                if (Teams.Count != 0)
                {
                    filter = filter.AddFilter($"TechnicianID in (select UserID from eTeamMember where {CRCUtil.FormatIDFilter("TeamID", Teams)})");
                }
                if (StatusList.Count != 0)
                {
                    string statusFilter = "";
                    foreach (var status in StatusList)
                    {
                        if (statusFilter != "")
                        {
                            statusFilter += ",";
                        }
                        // Builds a quoted list; for example, Waiting and Arrived become
                        // 'Waiting','Arrived'.
                        statusFilter += "'" + status.ToString() + "'";
                    }

                    filter = filter.AddFilter($"ProgressStatus in ({statusFilter})");
                }

                var hiddenCustomers = await (new Config(App.Access)).Get("mobile.workOrder.hiddenCustomers");
                // Hidden customers are excluded unless ShowHiddenCustomer is true, and tasks with
                // no customer stay in.
                if (!string.IsNullOrEmpty(hiddenCustomers) && !ShowHiddenCustomer)
                {
                    filter = filter.AddFilter($"(CustomerID not in ({hiddenCustomers}) or CustomerID is null)");
                }
            }

            WorkTasks = await App.Access.Read<vWorkTaskInfo>("*", filter, "WorkOrderID desc, LineNumber");
            // Busy entries are appended after the contact phones are set, so SetContactPhone does
            // not see them.
            OrderHandler.SetContactPhone(WorkTasks);

            if (TechID != 0 || Teams.Count != 0)
            {
                await AddBusyStatus();
            }
        }

        /// <summary>
        /// Appends four open statuses to whatever the list already holds, leaving Completed out.
        /// </summary>
        public void SetInProgresssStatus()
        {
            StatusList.Add(WorkOrderLineProgressStatus.Waiting);
            StatusList.Add(WorkOrderLineProgressStatus.Dispatched);
            StatusList.Add(WorkOrderLineProgressStatus.Arrived);
            StatusList.Add(WorkOrderLineProgressStatus.TroubleShooting);
        }

        public void Sort(string selection)
        {
            if (selection == "ETA")
            {
                // Tasks without an ETA sort last, because a missing ETA is replaced by
                // DateTime.MaxValue.
                WorkTasks = new ObservableCollection<vWorkTaskInfo>(WorkTasks.OrderBy (t=> t.EtaLocal != null ? t.EtaLocal.Value : DateTime.MaxValue));
            }
            else if (selection == "Severity")
            {
                WorkTasks = new ObservableCollection<vWorkTaskInfo>(WorkTasks.OrderBy(t => t.Severity));
            }
            else if (selection == "Order No.")
            {
                WorkTasks = new ObservableCollection<vWorkTaskInfo>(WorkTasks.OrderByDescending(t => t.WorkOrderID));
            }
            else if (selection == "Technician")
            {
                WorkTasks = new ObservableCollection<vWorkTaskInfo>(WorkTasks.OrderBy(t => t.TechnicianUserName));
            }
            else if (selection == "Customer")
            {
                WorkTasks = new ObservableCollection<vWorkTaskInfo>(WorkTasks.OrderBy(t => t.StoreName));
            }
            else //progresss status
            {
                // Any other selection sorts by progress: Completed (5) comes first, down to
                // Waiting (1), and unknown statuses (0) come last.
                WorkTasks = new ObservableCollection<vWorkTaskInfo>(WorkTasks.OrderByDescending(t => GetStatusSecuence(t.ProgressStatus)));
            }
        }

        private int GetStatusSecuence(string progressStatus)
        {
            switch(progressStatus)
            {
                case nameof(WorkOrderLineProgressStatus.Waiting):
                    return 1;
                case nameof(WorkOrderLineProgressStatus.Dispatched):
                    return 2;
                case nameof(WorkOrderLineProgressStatus.Arrived):
                    return 3;
                case nameof(WorkOrderLineProgressStatus.TroubleShooting):
                    return 4;
                case nameof(WorkOrderLineProgressStatus.Completed):
                    return 5;
            }

            return 0;
        }

        private async Task AddBusyStatus()
        {
            // This is only called when TechID or Teams is set, so a user condition always comes
            // before the literal " and" clause added next.
            string filter = "";
            if (TechID != 0)
            {
                filter = filter.AddFilter($"UserID = {TechID}");
            }
            if (Teams.Count != 0)
            {
                filter = filter.AddFilter($"UserID in (select UserID from eTeamMember where {CRCUtil.FormatIDFilter("TeamID", Teams)})");
            }

            // Keeps busy periods that have started and have not ended before now; {0} receives the
            // DateTime.UtcNow passed to Read.
            filter += " and (StartTime is not null) and (EndTime is null or EndTime > {0})";

            var busyRecord = await App.Access.Read<vBusyInfo>("*", filter, "", DateTime.UtcNow);
            foreach (var busy in busyRecord)
            {
                // Each busy period becomes a pseudo task: WorkOrderID holds the busy ID, status is
                // BUSY, progress is Arrived and severity is 4, and the end time serves as the ETA.
                // These rows therefore sort and display alongside real tasks.
                var tInfo = new vWorkTaskInfo();
                tInfo.WorkOrderID = busy.BusyID;
                tInfo.Status = "BUSY";
                tInfo.ProgressStatus = WorkOrderLineProgressStatus.Arrived.ToString();
                tInfo.Severity = 4;
                tInfo.TechnicianID = busy.UserID;
                tInfo.TechnicianUserName = busy.UserName;
                tInfo.StoreName = busy.BranchName;
                tInfo.City = busy.City;
                tInfo.Province = busy.Province;
                tInfo.CreatedTime = busy.StartTime;
                // Start and end times are stored in UTC and converted to local time with the busy
                // record's own time zone.
                tInfo.CreatedTimeLocal = busy.StartTime.UtcToLocal(busy.Timezone);
                tInfo.Eta = busy.EndTime;
                tInfo.EtaLocal = busy.EndTime.UtcToLocal(busy.Timezone);
                tInfo.ProblemDescription = busy.BusyReason + ". " + busy.Description;
                WorkTasks.Add(tInfo);
            }
        }
    }
}
