/*
 * Carries out a technician's actions on one work-order task line from a mobile page. These actions
 * are advancing its progress, assigning it, reversing progress, flagging ownership, setting ETA or
 * resolve time, changing severity, and recording parts or closing it. Instance methods decide from
 * m_info, a task snapshot filled in the constructor, and use m_page for prompts and navigation.
 * Each edit reloads the order through MobileWorkOrder and saves it between Lock and Unlock. A true
 * result tells the caller to refresh its list. Static helpers acknowledge pages, dial phones,
 * merge alternate contacts and decide whether an ETA is required.
 */
using evlalin;
using evlalin.ThirdParty.Ralsarex;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace evlalin.mobile
{
    /// <summary>
    /// Handle WO reload & reflow
    /// </summary>
    public class OrderHandler
    {
        /// <summary>
        /// Snapshot of the task, taken when the handler is built. Every branch is chosen from its
        /// TechnicianID and ProgressStatus, not from the order reloaded later, so the handler must
        /// be rebuilt after a refresh to see new values.
        /// </summary>
        private vWorkTaskInfo m_info;
        /// <summary>
        /// Page that owns the busy scopes, confirmation dialogs and pushed pages. Every instance
        /// method that navigates goes through its Navigation.
        /// </summary>
        ContentPage m_page;

        /// <summary>
        /// Fills a fresh vWorkTaskInfo from the list item with Copy.CopyMembers, so the handler
        /// works on its own instance rather than the caller's object.
        /// </summary>
        public OrderHandler(vWorkTaskInfo info, ContentPage page)
        {
            m_info = new vWorkTaskInfo();
            Copy.CopyMembers(info, m_info, ""); 
            m_page = page;
        }

        /// <summary>
        /// Same as the other constructor, but the fields come from a task detail. Both sources end
        /// as the same vWorkTaskInfo shape, so the rest of the class does not care which was used.
        /// </summary>
        public OrderHandler(vWorkTaskDetail detail, ContentPage page)
        {
            m_info = new vWorkTaskInfo();
            Copy.CopyMembers(detail, m_info, "");
            m_page = page;
        }

        /// <summary>
        /// Return true to refresh 
        /// </summary>
        /// <returns></returns>
        public async Task<bool> AdvanceOrder()
        {
            // Moves the task one step according to ProgressStatus. Waiting assigns it to the user.
            // Dispatched either records the dispatch time for the assigned user or re-assigns the
            // task to the current user. Arrived records the arrival time. Completed and
            // TroubleShooting go to parts or close instead and return false. Any pending page for
            // this order is acknowledged first.
            var lansaraUtil = new LANSARAUtil(App.Access);

            // The busy scope covers only the acknowledgement and ownership checks. It ends before
            // the confirmation prompt, and the early return inside it still disposes it.
            using (new InProgress(m_page))
            {
                // acknowledge pager
                await AckowlegePage(m_info.WorkOrderID);

                // Blocks the user only when another technician holds the task and it is past
                // Dispatched. For example, TechnicianID 12, current user 7 and status Arrived
                // shows "has started working" and returns false. The same owner with status
                // Waiting or Dispatched falls through, and so does TechnicianID 0.
                if (m_info.TechnicianID != 0 && m_info.TechnicianID != App.UserID)
                {
                    if (m_info.ProgressStatus != WorkOrderLineProgressStatus.Waiting.ToString())
                    {
                        if (m_info.ProgressStatus != WorkOrderLineProgressStatus.Dispatched.ToString())
                        {
                            var tech = await lansaraUtil.GetUser(m_info.TechnicianID);
                            if (tech == null)
                            {
                                throw new AppException("Tech ID {0} on this task is invalid", m_info.TechnicianID);
                            }

                            await App.ShowMessage(string.Format("{0} has started working on this task", tech.UserName), "Work Order");                           
                            return false;
                        }
                    }
                }                   
            }

            // These two statuses never edit the order here. They open the parts or close flow,
            // which pushes its own page, so false keeps the caller from refreshing before the user
            // returns.
            if (m_info.ProgressStatus == WorkOrderLineProgressStatus.Completed.ToString() || m_info.ProgressStatus == WorkOrderLineProgressStatus.TroubleShooting.ToString())
            {
                await DoPartsCloseWorkTask();
                return false; // no need to refresh
            }

            // ConfirmAction can also throw, for a missing required ETA or an unknown status. That
            // exception leaves AdvanceOrder before any order is loaded or locked.
            if (!await ConfirmAction())
                return false;

            using (new InProgress(m_page))
            {
                var workOrder = new MobileWorkOrder(App.Access);
                await workOrder.Load(m_info.WorkOrderID);
                // Each edit below follows the same order: load, lock, change, save, unlock,
                // unload. Skipping Unlock would leave the order locked for other users. If an
                // exception is thrown before Unlock, the lock is released and the exception rethrown.
                await workOrder.Lock();
                try
                {
            
                    var line = workOrder.Lines.Where(l => l.LineNumber == m_info.LineNumber).FirstOrDefault();
                    if (line == null)
                        throw new AppException("Cannot find this task line");

                    if (m_info.ProgressStatus == WorkOrderLineProgressStatus.Waiting.ToString()) // waiting will trigger re-flow in server side
                    {
                        // Taking a Waiting task also clears any delayed assignment on that line,
                        // so a scheduled assignment cannot later replace the user.
                        line.TechnicianID = App.UserID;
                        workOrder.RemoveDelayedAssignment(line.LineNumber);
                        workOrder.AddInternalRemark($"Task {line.LineNumber}. Assigned to {App.UserName}");
                    }
                    else if (m_info.ProgressStatus == WorkOrderLineProgressStatus.Dispatched.ToString())
                    {
                        // A Dispatched task held by the current user is being started now. One
                        // held by someone else, allowed through by the earlier check, is taken
                        // over without setting a dispatch time.
                        if (m_info.TechnicianID == App.UserID)
                        {
                            // Throws when the technician already has lines on site. Because this
                            // runs inside try, DispatchTime is not set, Save is skipped, and the
                            // finally still unlocks.
                            await CheckMultipleDispatch();
                            line.DispatchTime = DateTime.UtcNow;
                            workOrder.AddInternalRemark($"Task {line.LineNumber}. {App.UserName} dispatched");
                        }
                        else
                        {
                            line.TechnicianID = App.UserID;
                            workOrder.AddInternalRemark($"Task {line.LineNumber}.Re-Assigned To {App.UserName} ");
                        }                         
                    }
                    else if (m_info.ProgressStatus == WorkOrderLineProgressStatus.Arrived.ToString())
                    {
                        // Times are stored in UTC. The remark records who arrived, not the time.
                        line.ArrivalTime = DateTime.UtcNow;
                        workOrder.AddInternalRemark($"Task {line.LineNumber}. {App.UserName} arrived on site");
                    }                     

                    // Save runs only if every branch above succeeded. An unmatched status saves
                    // the order unchanged and still returns true.
                    await workOrder.Save();
                }
                finally
                {
                    await workOrder.Unlock();
                }

                workOrder.Unload(); // things can change on server side

                return true;
            }
        }

        /// <summary>
        /// Rejects a second dispatch when the technician's record forbids it. A missing technician
        /// record or AllowMultipleDispatch skips the check entirely.
        /// </summary>
        private async Task CheckMultipleDispatch() // if tech is allow to dispatch multiple tasks it's ok
        {
            var tech = await new LANSARAUtil(App.Access).GetTechnician(App.UserID);
            if (tech == null || tech.AllowMultipleDispatch)
                return;

            // The {0} placeholder is filled by the argument App.UserID passed to Read. AddFilter
            // appends the status condition to the technician condition.
            var filter = "TechnicianID = {0}";
            filter = filter.AddFilter($"ProgressStatus in ('{WorkOrderLineProgressStatus.Arrived.ToString()}', '{WorkOrderLineProgressStatus.TroubleShooting.ToString()}')");
            var others = await App.Access.Read<vWorkTaskInfo>("*", filter, "", App.UserID);
            // One matching row is enough to refuse. For example, one line in Arrived on another
            // order throws. The task being dispatched is still Dispatched, so the filter never
            // matches it.
            if (others.Count > 0)
                throw new System.Exception("You have dispatched yourself on other work orders. Please finish them first");
        }

        /// <summary>
        /// Lets the user pick a technician for the task, saves the assignment and sends that
        /// technician a Pending page request. It returns false when the task is already under way
        /// or the picker is cancelled.
        /// </summary>
        public async Task<bool> AssignToTech()
        {
            // An assigned task can be re-assigned only while it is Dispatched. With TechnicianID 0
            // the picker opens directly.
            if (m_info.TechnicianID != 0)
            {
                if (m_info.ProgressStatus != WorkOrderLineProgressStatus.Dispatched.ToString())
                {
                    var tech = await new LANSARAUtil(App.Access).GetUser(m_info.TechnicianID);
                    if (tech == null)                       
                        throw new AppException("Tech ID {0} on this task is invalid", m_info.TechnicianID);

                    await App.ShowMessage(string.Format("{0} has started working on this task. Cannot re-assign", tech.UserName), "Work Order");
                    return false;
                }
            }

            var dlg = new SelectTechPage();
            // A false result from the dialog means nothing was chosen, and the order is left
            // untouched.
            if (!await m_page.Navigation.PushDialogAsync(dlg))
                return false;

            // The technician picked in the dialog supplies both the new TechnicianID and the page
            // request's ReceiverID.
            var tech2 = dlg.SelectedTech;

            using (new InProgress(m_page))
            {
                var workOrder = new MobileWorkOrder(App.Access);
                await workOrder.Load(m_info.WorkOrderID);

                var line = workOrder.Lines.Where(l => l.LineNumber == m_info.LineNumber).FirstOrDefault();
                if (line == null)
                    throw new AppException("Cannot find this task line");
                // The line is looked up before Lock, so a missing line throws without taking the
                // lock.
                await workOrder.Lock();

                // assign to technician                
                line.TechnicianID = tech2.UserID;
                workOrder.RemoveDelayedAssignment(line.LineNumber);
                workOrder.AddInternalRemark($"Task {line.LineNumber}. Assigned to {tech2.UserName}");

                try
                {
                    await workOrder.Save();
                }
                finally
                {
                    await workOrder.Unlock();
                }
                workOrder.Unload(); // may be incomplete after save

                // create notification
                var req = new eWorkOrderPageRequest()
                {
                    WorkOrderID = m_info.WorkOrderID,
                    GUID = TemporalGuidTools.CreateUID(),
                    Status = WorkOrderPageRequestStatus.Pending.ToString(),
                    EntryTime = DateTime.UtcNow,
                    NotBefore = null,
                    ReceiverID = tech2.UserID,
                    SenderID = App.UserID,
                    RescinderID = 0
                };
                // Pages the new tech with a Pending request, which AckowlegePage acknowledges when
                // that tech opens the task.
                await App.Access.Insert(req);

                // The page request is inserted only after Save and Unlock return, so a failed save
                // sends no page.
                return true;
            }
        }

        /// <summary>
        /// Sets or clears the line's TechRequestedOwnership flag for the assigned technician only.
        /// The "Locked" and "Unlocked" remark wording refers to this flag, not to the order edit
        /// lock taken below.
        /// </summary>
        public async Task<bool> RequestOwnerShip(bool requestOwership)
        {
            // The check uses the snapshot. Anyone else, including on an unassigned task, gets a
            // message and false with no load.
            if (m_info.TechnicianID != App.UserID)
            {
                await App.ShowMessage("This task is not assigned to your", "Work Order");
                return false;
            }

            using (new InProgress(m_page))
            {
                var workOrder = new MobileWorkOrder(App.Access);
                await workOrder.Load(m_info.WorkOrderID);

                var line = workOrder.Lines.Where(l => l.LineNumber == m_info.LineNumber).FirstOrDefault();
                if (line == null)
                    throw new AppException("Cannot find this task line");
                await workOrder.Lock();

                // The flag takes the argument directly, so a repeated call with the same value
                // still saves and adds another remark.
                line.TechRequestedOwnership = requestOwership;

                if (requestOwership)
                    workOrder.AddInternalRemark($"Task {line.LineNumber}. Locked to {App.UserName}");
                else
                    workOrder.AddInternalRemark($"Task {line.LineNumber}. Unlocked from {App.UserName}");

                try
                {
                    await workOrder.Save();
                }
                finally
                {
                    await workOrder.Unlock();
                }
                workOrder.Unload(); // may be incomplete after save
                return true;
            }
        }

        public async Task<bool> ReverseOrder()
        {

            // The technician lookup runs before the ownership check. An unknown TechnicianID
            // therefore throws before the "not under your name" message can be shown.
            using (new InProgress(m_page))
            {
                var tech = await new LANSARAUtil(App.Access).GetUser(m_info.TechnicianID);
                if (tech == null)
                    throw new AppException("Tech ID {0} on this task is invalid", m_info.TechnicianID);

                if (m_info.TechnicianID != App.UserID)
                {
                    await App.ShowMessage("This order is not under your name. Cannot reverse the status.", "Work Order");
                    return false;
                }

                // Only these three statuses have a recorded time to undo. Waiting and Dispatched
                // stop here with a message.
                if (m_info.ProgressStatus != WorkOrderLineProgressStatus.Arrived.ToString() && m_info.ProgressStatus != WorkOrderLineProgressStatus.TroubleShooting.ToString() && m_info.ProgressStatus != WorkOrderLineProgressStatus.Completed.ToString())
                {
                    await App.ShowMessage("There is no progresss to reverse on this task", "Work Ordres");
                    return false;
                }
            }

            // The confirmation runs outside the busy scope. Declining returns false with nothing
            // loaded.
            if (!await ConfirmReverse())
                return false;

            using (new InProgress(m_page))
            {
                var workOrder = new MobileWorkOrder(App.Access);
                await workOrder.Load(m_info.WorkOrderID);

                var line = workOrder.Lines.Where(l => l.LineNumber == m_info.LineNumber).FirstOrDefault();
                if (line == null)
                    throw new AppException("Cannot find this task line");
                await workOrder.Lock();

                // Each status clears the single most recent timestamp. Completed removes
                // CompleteTime, TroubleShooting removes ArrivalTime, and Arrived removes
                // DispatchTime, so one call steps back exactly one stage.
                if (m_info.ProgressStatus == WorkOrderLineProgressStatus.Completed.ToString())
                {
                    line.CompleteTime = null;
                    workOrder.AddInternalRemark($"Task {line.LineNumber}. Completion time removed by {App.UserName}.");
                }
                else if (m_info.ProgressStatus == WorkOrderLineProgressStatus.TroubleShooting.ToString())
                {
                    line.ArrivalTime = null;
                    workOrder.AddInternalRemark($"Task {line.LineNumber}. Arrival time removed by {App.UserName}.");
                }
                else if (m_info.ProgressStatus == WorkOrderLineProgressStatus.Arrived.ToString())
                {
                    line.DispatchTime = null;
                    workOrder.AddInternalRemark($"Task {line.LineNumber}. Dispatch time removed by {App.UserName}.");
                }

                // Every reversal also resets the line to Open and forces the header to
                // Open, whatever those values were before.
                line.Status = WorkOrderLineStatus.Open.ToString();
                workOrder.Header.Status = WorkOrderStatus.Open.ToString(); // force into status available

                try
                {
                    await workOrder.Save();
                }
                finally
                {
                    await workOrder.Unlock();
                }
                workOrder.Unload(); // things can change on server side
                return true;
            }            
        }

        /// <summary>
        /// Builds the question for the current ProgressStatus and returns the user's answer. Any
        /// status outside the four handled ones throws instead of asking.
        /// </summary>
        private async Task<bool> ConfirmAction()
        {
            string s = ""; 
            if (m_info.ProgressStatus == WorkOrderLineProgressStatus.Waiting.ToString())
            {
                s = "Assign it to yoursefl?";
            }
            else if (m_info.ProgressStatus == WorkOrderLineProgressStatus.Dispatched.ToString())
            {
                if (m_info.TechnicianID == App.UserID)
                {
                    // Only the assigned user's own dispatch needs an ETA. If the account's
                    // notification setting covers this site and no ETA is set, this throws and
                    // dispatch stops.
                    if (!m_info.Eta.HasValue)
                    {
                        if (await NeedToSetEta(m_info.AccountNumber, m_info.SiteID))
                            throw new AppException("Please set ETA first");
                    }

                    s = "Dispatch now?";
                }
                else
                {
                    s = "Re-assign it to yourself?";
                }
            }
            else if (m_info.ProgressStatus == WorkOrderLineProgressStatus.Arrived.ToString())
            {
                s = "Arrived on site?";
            }
            else if (m_info.ProgressStatus == WorkOrderLineProgressStatus.TroubleShooting.ToString())
            {
                s = "Complete the task?";
            }
            else
            {
                // AdvanceOrder diverts Completed before calling here, so that status lands in this
                // branch.
                throw new AppException("Invalid progress status {0}", m_info.ProgressStatus);
            }

            return await App.Confirm(s, "Work Order");
        }

        /// <summary>
        /// Mirrors the status mapping that ReverseOrder applies, so the question names the
        /// timestamp about to be removed.
        /// </summary>
        private async Task<bool> ConfirmReverse()
        {
            string s = "";
            if (m_info.ProgressStatus == WorkOrderLineProgressStatus.Completed.ToString())
            {
                s = "Remove completion time?";
            }
            else if (m_info.ProgressStatus == WorkOrderLineProgressStatus.TroubleShooting.ToString())
            {
                s = "Remove arrival time?";
            }
            else if (m_info.ProgressStatus == WorkOrderLineProgressStatus.Arrived.ToString())
            {
                s = "Remove dispatch time";
            }
            else
            {
                throw new AppException("Invalid progress status {0}", m_info.ProgressStatus);
            }

            return await App.Confirm(s, "Work Order");
        }

        /// <summary>
        /// Chooses between the close page and the parts pages. Any exception, including the
        /// Ralsarex activity check, is shown as a message rather than rethrown to the caller.
        /// </summary>
        public async Task DoPartsCloseWorkTask()
        {
            try
            {
                // True means go straight to the close page and skip the parts question.
                bool goClose = false;
                using (new InProgress(m_page))
                {
                    // Throws for Ralsarex orders whose line has no activity, which stops both close
                    // and parts.
                    await CheckRalsarexActiveNumber();

                    // See if this task has been closed from phone
                    var lineActions = await App.Access.Read<eWorkOrderLineAction>("*", "WorkOrderID = {0} and LineNumber = {1}", "", m_info.WorkOrderID, m_info.LineNumber);
                    // Any existing line action for this order and line counts as already closed
                    // from the phone, so the user is not asked about parts.
                    if (lineActions.Count > 0)
                        goClose = true;
                }

                if (!goClose)
                {
                    // Answering yes means parts were used and leads to ProcessParts. Answering no
                    // leads to the close page.
                    var b = await App.Confirm("Did you use a part?", "Work Order");
                    goClose = !b; // if part not used then go to close; else process parts
                }

                using (new InProgress(m_page))
                {
                    // PushAsync returns once the page is shown, not when it closes, so the caller
                    // refreshes only after navigating back.
                    if (goClose)
                    {
                        var dlg = new WorkTaskClosePage();
                        dlg.WorkOrderID = m_info.WorkOrderID;
                        dlg.LineNumber = m_info.LineNumber;
                        await m_page.Navigation.PushAsync(dlg); // post it. we need to refresh list after returns form close
                    }
                    else
                    {
                        await ProcessParts(); // post it. we need to refresh the list after return from part           
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures end here, so the caller of this method sees normal completion even when
                // nothing was pushed.
                await App.ShowMessage(ex, "Work Order");
            }
        }

        /// <summary>
        /// Only the assigned tech may record parts. Sybeno and Ralsarex close-dialog types get a
        /// tabbed page, with the consume panel first and then the vendor panel, padding zeroed. All
        /// other types get the consume panel alone.
        /// </summary>
        public async Task ProcessParts()
        {
            if (m_info.TechnicianID != App.UserID)
                throw new AppException("This task is not under your name");

            // put panels together if possible
            var dispatchType = await new RemoteTagHelper(m_info.WorkOrderID, App.Access).GetOrDefaultAsync(WorkOrderTagNamespace.CloseRequirement, "CloseDialogType");
            var consumePanel = new ConsumePartsPage() { WorkOrderID = m_info.WorkOrderID, LineNumber = m_info.LineNumber };
            if (dispatchType == "SybenoCloseLineDialog" || dispatchType == "RalsarexCloseLineDialog")
            {
                var multiPage = new WorkTaskPartsPage();
                // One zero Thickness value is applied to each panel so the tabs sit flush in the
                // container.
                Thickness paddings = new Thickness(0, 0, 0, 0);
                consumePanel.Padding = paddings;
                multiPage.Title = "WO-" + WorkOrder.FormatReferenceNumber(m_info.WorkOrderID) + " Parts";
                multiPage.Children.Add(consumePanel);
                if (dispatchType == "SybenoCloseLineDialog")
                {
                    var upsPanel = new SybenoPartsPage() { WorkOrderID = m_info.WorkOrderID, LineNumber = m_info.LineNumber };
                    upsPanel.Padding = paddings;
                    multiPage.Children.Add(upsPanel);
                }
                else if (dispatchType == "RalsarexCloseLineDialog")
                {
                    var servicePerformed = new RalsarexPartsPage() { WorkOrderID = m_info.WorkOrderID, LineNumber = m_info.LineNumber };
                    servicePerformed.Padding = paddings;
                    multiPage.Children.Add(servicePerformed);
                }

                // nagivate to the panels
                await m_page.Navigation.PushAsync(multiPage);
            }
            else
            {
                await m_page.Navigation.PushAsync(consumePanel);
            }
        }

        /// <summary>
        /// Marks every Pending page request for this order and user as Acknowledged and writes one
        /// acknowledgement per request. Each acknowledgement carries the request's GUID, which
        /// links the two records.
        /// </summary>
        public static async Task AckowlegePage(int woID)
        {
            // Handle pager here in case the user doesn't restart the mobile
            try
            {
                // The three placeholders take woID, App.UserID and the Pending status text, in
                // that order.
                string filter = "WorkOrderID = {0} and ReceiverID = {1} and Status = {2}";
                var reqs = await App.Access.Read<eWorkOrderPageRequest>("*", filter, "", woID, App.UserID, WorkOrderPageRequestStatus.Pending.ToString());
                if (reqs.Count == 0)
                    return;

                // acknowledge all pagers that sent to this tech before
                DbList<eWorkOrderPageAcknowledgement> ackList = new DbList<eWorkOrderPageAcknowledgement>();
                // For example, two earlier Pending pages from different senders both become
                // Acknowledged, and two acknowledgement rows with their GUIDs are added.
                foreach (var req in reqs)
                {
                    req.Status = WorkOrderPageRequestStatus.Acknowledged.ToString();

                    var ack = new eWorkOrderPageAcknowledgement();
                    ack.GUID = req.GUID;
                    ack.AcknowledgeTime = DateTime.UtcNow;
                    ack.AcknowledgingUserID = App.UserID;
                    ackList.Add(ack);
                }

                // Requests are written before acknowledgements. Any failure in reading or writing
                // is swallowed, so AdvanceOrder continues regardless.
                await App.Access.Write(reqs);
                await App.Access.Write(ackList);
            }
            catch
            {
            }
        }

        /// <summary>
        /// An empty or null number shows a message instead of opening the dialer.
        /// </summary>
        public static async Task MakePhoneCall(string phoneNumber)
        {
            if (string.IsNullOrEmpty(phoneNumber))
            {
                await App.ShowMessage("Phone # is empty", "LANSARA Mobile");
                return;
            }

            try
            {
                // PhoneDialer.Open throws when the device cannot place calls, and the catch turns
                // that into a message.
                Xamarin.Essentials.PhoneDialer.Open(phoneNumber);

            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, "Work Order");
            }
        }

        /// <summary>
        /// Looks up the user and dials their cell phone. A missing user or empty cell number shows
        /// a message, and any other error is shown too.
        /// </summary>
        public static async Task PhoneUser(int userID)
        {
            try
            {
                var user = await new LANSARAUtil(App.Access).GetUser(userID);
                if (user == null)
                {
                    await App.ShowMessage("Cannot find this user", "Work Order");
                    return;
                }

                if (string.IsNullOrEmpty(user.CellPhone))
                {
                    await App.ShowMessage("User's cell phone # is empty", "Work Order");
                    return;
                }

                Xamarin.Essentials.PhoneDialer.Open(user.CellPhone);
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, "Work Order");
            }
        }

        /// <summary>
        /// Hands the task's address fields to the platform maps app as a placemark, with default
        /// launch options. No coordinates are looked up here.
        /// </summary>
        public async Task ShowDirection()
        {
            try
            {
                // Fields left empty on the task are passed through as they are. The maps app
                // decides how to resolve the partial address.
                var placemark = new Xamarin.Essentials.Placemark();
                placemark.CountryName = m_info.Country;
                placemark.AdminArea = m_info.Province;
                placemark.Locality = m_info.City;
                placemark.Thoroughfare = m_info.Address;
                placemark.PostalCode = m_info.Postal;

                var options = new Xamarin.Essentials.MapLaunchOptions();
                await Xamarin.Essentials.Map.OpenAsync(placemark, options);
            }
            catch (Exception ex)
            {
                await App.ShowMessage(ex, "Work Order");
            }
        }

        /// <summary>
        /// Opens a time picker seeded with the task's local ETA and writes the result to the order
        /// header in UTC. Clearing the picker removes the ETA, and a cancelled picker returns false
        /// with no load.
        /// </summary>
        public async Task<bool> SetETA()
        {
            var time = new PickTimePage();
            // The picker works in the order's local time. ToUtc converts the value back before it
            // is stored.
            time.Time = m_info.EtaLocal;
            time.Title = "Set ETA";
            if (!await m_page.Navigation.PushDialogAsync(time))
                return false;

            using (new InProgress(m_page))
            {
                var workOrder = new MobileWorkOrder(App.Access);
                await workOrder.Load(m_info.WorkOrderID);
                await workOrder.Lock();

                string remark = "";
                // A picker with no value means the user cleared the time, so the header value is
                // set to null rather than left unchanged.
                if (time.Time.HasValue)
                {
                    var t = time.Time.Value;
                    // The header gets the UTC value while the remark shows the time as picked, in
                    // local time.
                    workOrder.Header.Eta = ToUtc(t, workOrder);
                    remark = string.Format("{0} set ETA to {1}", App.UserName, t.ToDisplayWithTime());
                }
                else
                {
                    workOrder.Header.Eta = null;
                    remark = string.Format("{0} removed ETA", App.UserName);
                }

                workOrder.AddInternalRemark(remark);
                try
                {
                    await workOrder.Save();
                }
                finally
                {
                    await workOrder.Unlock();
                }
                workOrder.Unload(); // things can change on server side
                return true;
            }
        }

        /// <summary>
        /// Same flow as SetETA, applied to the header's ResolveTime and seeded from
        /// ResolveTimeLocal.
        /// </summary>
        public async Task<bool> SetRSLV()
        {
            var time = new PickTimePage();
            time.Time = m_info.ResolveTimeLocal;
            time.Title = "Set Resolve Time";
            if (!await m_page.Navigation.PushDialogAsync(time))
                return false;

            using (new InProgress(m_page))
            {
                var workOrder = new MobileWorkOrder(App.Access);
                await workOrder.Load(m_info.WorkOrderID);
                await workOrder.Lock();

                string remark = "";
                if (time.Time.HasValue)
                {
                    var t = time.Time.Value;
                    workOrder.Header.ResolveTime = ToUtc(t, workOrder);
                    remark = string.Format("{0} set Resolve Time to {1}", App.UserName, t.ToDisplayWithTime());
                }
                else
                {
                    workOrder.Header.ResolveTime = null;
                    remark = string.Format("{0} removed Resolve Time", App.UserName);                    
                }

                workOrder.AddInternalRemark(remark);
                try
                {
                    await workOrder.Save();
                }
                finally
                {
                    await workOrder.Unlock();
                }
                workOrder.Unload(); // things can change on server side
                return true;
            }
        }

        /// <summary>
        /// Reads the picked time as wall-clock time in the order's LocalTimeZone. Forcing
        /// Unspecified is needed because ConvertTimeToUtc throws when a Local or Utc kind disagrees
        /// with the given zone. For example, 09:00 in a zone five hours behind UTC becomes 14:00
        /// UTC, and a time inside a daylight-saving gap throws.
        /// </summary>
        private DateTime ToUtc(DateTime localTime, WorkOrder workOrder) {
            return TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(localTime, DateTimeKind.Unspecified), workOrder.LocalTimeZone);
        }

        /// <summary>
        /// DisplayActionSheet returns the chosen button text, the cancel text, or null when
        /// dismissed. The last two end with false and no change.
        /// </summary>
        public async Task<bool> ChangeSeverity()
        {
            var action = await m_page.DisplayActionSheet("Change Severity?", "Cancel", null, "Severity 1", "Severity 2", "Severity 3", "Severity 4");
            if (string.IsNullOrEmpty(action) || action == "Cancel")
                return false;

            // The label maps to its number, so "Severity 2" gives 2. Any other non-cancel text
            // falls to 4.
            int severity = 4;
            if (action == "Severity 1")
                severity = 1;
            else if (action == "Severity 2")
                severity = 2;
            else if (action == "Severity 3")
                severity = 3;
            else
                severity = 4;

            using (new InProgress(m_page))
            {
                var workOrder = new MobileWorkOrder(App.Access);
                await workOrder.Load(m_info.WorkOrderID);
                await workOrder.Lock();

                // The previous value is kept only so the remark can record the change. Picking the
                // current severity still saves and adds a remark.
                var oldSeverity = workOrder.Header.Severity;
                workOrder.Header.Severity = severity;
                string remark = string.Format("{0} changed severity from {1} to {2}", App.UserName, oldSeverity, severity);
                workOrder.AddInternalRemark(remark);
                try
                {
                    await workOrder.Save();
                }
                finally
                {
                    await workOrder.Unlock();
                }
                workOrder.Unload(); // things can change on server side
                return true;
            }
        }

        /// <summary>
        /// Only orders tagged RalsarexCloseLineDialog are checked. They need a Ralsarex activity for
        /// this line number. The order is loaded without a lock because it is only read.
        /// </summary>
        public async Task CheckRalsarexActiveNumber()
        {
            var dispatchType = await new RemoteTagHelper(m_info.WorkOrderID, App.Access).GetOrDefaultAsync(WorkOrderTagNamespace.CloseRequirement, "CloseDialogType");
            if (dispatchType != "RalsarexCloseLineDialog")
                return;

            var wo = new MobileWorkOrder(App.Access);
            await wo.Load(m_info.WorkOrderID);
            // The activities come from the order's SrInfo. A single activity whose LineNumber
            // matches this task is enough to pass.
            var sr = SrInfo.Get(wo);
            if (sr.Activities.Where(a => a.LineNumber == m_info.LineNumber).FirstOrDefault() == null)
                throw new AppException("Ralsarex activity not found for task {0}. Please contact SYLATEC dispatch for help", m_info.LineNumber);
        }

        /// <summary>
        /// Uses the alternate phone whenever it is set. The alternate contact name replaces Contact
        /// only when that phone is present and the name is not empty. For example, an item with
        /// AltContactPhone set but an empty AltContact keeps its original Contact and takes the
        /// alternate phone.
        /// </summary>
        public static void SetContactPhone(ObservableCollection<vWorkTaskInfo> list)
        { // alt phone takes precedent
            foreach (var item in list)
            {
                if (string.IsNullOrEmpty(item.AltContactPhone))
                    continue;

                item.ContactPhone = item.AltContactPhone;
                if (!string.IsNullOrEmpty(item.AltContact))
                    item.Contact = item.AltContact;
            }
        }

        /// <summary>
        /// Is there a need for tech to set ETA first before starting (Dispatch)?
        /// </summary>
        /// <param name="accountNumber"></param>
        /// <param name="siteID"></param>
        /// <returns></returns>
        public static async Task<bool> NeedToSetEta(string accountNumber, string siteID)
        {
            // Only the first setting row for the account is used. No setting at all means no ETA
            // is required.
            var setting = (await App.Access.Read<eEtaChangeNotificationSetting>("*", "AccountNumber = {0}", "", accountNumber)).FirstOrDefault();
            if (setting == null)
                return false;

            // An empty SiteIDs applies the rule to every site of the account.
            if (string.IsNullOrEmpty(setting.SiteIDs))
                return true;

            // Otherwise the ETA is required only for the sites contained in the list built by
            // SiteIDs.ToList().
            if (setting.SiteIDs.ToList().Contains(siteID))
                return true;

            return false;
        }

        /// <summary>
        /// Loads the order's view row, then applies the account and site rule only when no ETA is
        /// set yet.
        /// </summary>
        public static async Task<bool> NeedToSetEta(int woID)
        {
            var wo = (await App.Access.Read<vWorkOrder>("*", "WorkOrderID = {0}", "", woID)).FirstOrDefault();
            if (wo == null)
                return false;

            // An order that already has an ETA never needs one, whatever the account setting. A
            // missing order also returns false.
            if (wo.Eta.HasValue)
                return false;

            return await NeedToSetEta(wo.AccountNumber, wo.SiteID);
        }        
    }
}
