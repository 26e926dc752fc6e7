/*
 * Reads the data for one work order line, with every query keyed on the work order ID and line
 * number given to the constructor. GetDetails replaces Detail and raises a change notification.
 * RefreshDetail copies fresh values into the object that is already there, so it expects
 * GetDetails to have run first. GetParts reads the close-dialog tag remotely and loads the full
 * work order only for the Sybeno and Ralsarex close types. From it, GetParts takes the equipment
 * moves or the line's activity parts, then unloads it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;

using evlalin.ThirdParty.Ralsarex;
using evlalin.ThirdParty.Sybeno;

namespace evlalin.mobile
{
    /// <summary>
    /// Read-only view of one work order line: its detail row, used parts, equipment moves or
    /// Ralsarex parts, and attachments.
    /// </summary>
    public class WorkTaskDetailModel : BaseModel
    {
        int m_workOrderID;
        int m_lineNumber;
        vWorkTaskDetail m_detail;

        /// <summary>
        /// Stays "" until GetParts reads the tag.
        /// </summary>
        public string CloseType { get; set; } = "";

        public WorkTaskDetailModel(int workOrderID, int lineNumber)
        {
            m_workOrderID = workOrderID;
            m_lineNumber = lineNumber;
        }

        public vWorkTaskDetail Detail
        {
            get { return m_detail; }
            set
            {
                m_detail = value;
                NotifyPropertyChanged("Detail");
            }
        }

        public ObservableCollection<vWorkOrderLineAction> PartsList { get; set; }
        public ObservableCollection<EquipmentMove> SybenoMovement { get; set; }
        public ObservableCollection<RalsarexPart> RalsarexPartList { get; set; }
        public ObservableCollection<eAttachment> AttachmentList { get; set; }

        public async Task GetDetails()
        {
            Detail = await GetDetail();
        }

        public async Task RefreshDetail()
        {
            // Copies into the existing Detail, so anything bound to that instance sees the new
            // values without the object being replaced.
            Copy.CopyMembers(await GetDetail(), Detail, "");
        }

        public async Task<vWorkTaskDetail> GetDetail()
        {
            // The filter pins one row, so the result is that row or null when the line does not
            // exist.
            IEnumerable<vWorkTaskDetail> details = await App.Access.Read<vWorkTaskDetail>("*", "WorkOrderID = {0} and LineNumber = {1}", "LineNumber", m_workOrderID, m_lineNumber);

            return details.FirstOrDefault();
        }

        public async Task GetParts()
        {
            PartsList = await App.Access.Read<vWorkOrderLineAction>("*", "WorkOrderID = {0} and LineNumber = {1}", "LineNumber", m_workOrderID, m_lineNumber);

            // Both are reset to empty first, so for other close types, or when no data is found,
            // they are empty rather than null.
            SybenoMovement = new ObservableCollection<EquipmentMove>();
            RalsarexPartList = new ObservableCollection<RalsarexPart>();

            // The cast requires App.Access to be an HttpAccess; any other type throws
            // InvalidCastException.
            CloseType = await new RemoteTagHelper(m_workOrderID, (HttpAccess)App.Access).GetOrDefaultAsync(WorkOrderTagNamespace.CloseRequirement, "CloseDialogType");

            if ((CloseType == "SybenoCloseLineDialog") || (CloseType == "RalsarexCloseLineDialog"))
            {
                WorkOrder wo = new MobileWorkOrder(App.Access);
                await wo.Load(m_workOrderID);

                if (CloseType == "SybenoCloseLineDialog")
                {
                    IEnumerable<EquipmentMove> moves = new WorkOrderTagObjectHelper(wo.Tags).GetArray<EquipmentMove>(WorkOrderTagNamespace.Sybeno, "EquipmentMoves");
                    if (moves != null)
                    {
                        SybenoMovement = new ObservableCollection<EquipmentMove>(moves);
                    }
                }

                if (CloseType == "RalsarexCloseLineDialog")
                {
                    SrInfo srInfo = SrInfo.Get(wo);
                    if (srInfo != null)
                    {
                        // Activities are matched by line number, and if none matches,
                        // RalsarexPartList stays empty.
                        ActivityInfo activityInfo = srInfo.Activities.Where(a => a.LineNumber == m_lineNumber).FirstOrDefault();
                        if (activityInfo != null)
                        {
                            RalsarexPartList = new ObservableCollection<RalsarexPart>(activityInfo.Parts);
                        }
                    }
                }

                // Unloaded once the tag data has been copied into the collections.
                wo.Unload();
            }
        }

        public async Task GetAttachments()
        {
            // The descriptor is "WO:" plus the ID, for example "WO:1234", so attachments for the
            // whole work order are returned, not only this line's.
            AttachmentList = await App.Access.Read<eAttachment>("*", "ResourceDescriptor = {0}", "", "WO:" + m_workOrderID.ToString());
        }

        /// <summary>
        /// Runs the same query as PartsList in GetParts, but returns the result instead of storing
        /// it.
        /// </summary>
        public async Task<ObservableCollection<vWorkOrderLineAction>> GetSybenoParts()
        {
            return await App.Access.Read<vWorkOrderLineAction>("*", "WorkOrderID = {0} and LineNumber = {1}", "LineNumber", m_workOrderID, m_lineNumber);
        }
    }
}
