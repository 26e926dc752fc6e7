/*
 * Wraps one line of a work order and reaches all of its data through the parent WorkOrder passed
 * to the constructor. LoadData finds the line record in the parent's Lines and filters the
 * parent's LineActions into a sublist for that line number. ReLoad repeats that lookup, and the
 * Delete methods remove records through the same collections. The static helpers derive a progress
 * status from a line's technician and timestamps. The async methods build views from a stock item
 * cache, or read solution and barrier codes through the parent's Access object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    public class WorkOrderLine
    {

        /// <summary>
        /// Recomputes the status from the line's own fields and writes the string only when it
        /// differs, so an unchanged status leaves the property untouched.
        /// </summary>
        public static void SetProgressStatus(eWorkOrderLine line)
        {
            var progressStatus = GetProcessStatusFromLineProperties(line.TechnicianID, line.DispatchTime, line.ArrivalTime, line.CompleteTime);
            if (line.ProgressStatus != progressStatus.ToString())
            {
                line.ProgressStatus = progressStatus.ToString();
            }
        }

        /// <summary>
        /// The most advanced milestone wins, checked from completion back to assignment. For
        /// example, technician 5 with a dispatch time, no arrival and a CompleteTime of
        /// DateTime.MinValue gives Dispatched. Technician 0 with all times null gives Entered.
        /// </summary>
        public static WorkOrderLineProgressStatus GetProcessStatusFromLineProperties(int technicianId, DateTime? dispatchTime, DateTime? arrivalTime, DateTime? completeTime)
        {
            WorkOrderLineProgressStatus status;
            // DateTime.MinValue is treated as an absent time, just like null, so a defaulted
            // timestamp never advances the status.
            if (completeTime.HasValue && completeTime.Value != DateTime.MinValue)
            {
                status = WorkOrderLineProgressStatus.Completed;
            }
            else if (arrivalTime.HasValue && arrivalTime.Value != DateTime.MinValue)
            {
                status = WorkOrderLineProgressStatus.Arrived;
            }
            else if (dispatchTime.HasValue && dispatchTime.Value != DateTime.MinValue)
            {
                status = WorkOrderLineProgressStatus.Dispatched;
            }
            else if (technicianId > 0)
            {
                status = WorkOrderLineProgressStatus.Assigned;
            }
            else
            {
                status = WorkOrderLineProgressStatus.Entered;
            }
            return status;
        }

        /// <summary>
        /// The parent work order; it supplies the line collections, the stock item cache, the
        /// header and the data access used by every member below.
        /// </summary>
        public WorkOrder WorkOrder { get; private set; }
        /// <summary>
        /// The record found in WorkOrder.Lines by line number, replaced on each LoadData call.
        /// </summary>
        public eWorkOrderLine Line { get; private set; }
        /// <summary>
        /// The actions of this line, filtered from WorkOrder.LineActions by line number.
        /// </summary>
        public SubList<eWorkOrderLineAction> Actions { get; private set; }
        public SubList<eWorkOrderLineExpense> Expenses { get; private set; }
        public SubList<eWorkOrderLineShipment> Shipments { get; private set; }

        /// <summary>
        /// Throws on a null work order before LoadData runs, so LoadData can assume WorkOrder is
        /// set.
        /// </summary>
        public WorkOrderLine(WorkOrder workOrder, int lineNumber)
        {
            WorkOrder = workOrder ?? throw new ArgumentNullException(nameof(workOrder));
            LoadData(lineNumber);
        }

        /// <summary>
        /// Shared by the constructor and ReLoad, so both refresh Line and Actions from the parent's
        /// current collections in the same way.
        /// </summary>
        private void LoadData(int lineNumber)
        {
            Line = WorkOrder.Lines.FirstOrFail(line => line.LineNumber == lineNumber);
            Actions = WorkOrder.LineActions.SubList(action => action.LineNumber == lineNumber);
        }

        // Accessors.

        public WorkOrderLineStatus Status { get => EnumPropertyHelper.ParseOrThrow<WorkOrderLineStatus>(Line.Status, nameof(Status)); set => Line.Status = EnumPropertyHelper.TrySet(value, nameof(Status)); }
        /// <summary>
        /// True only when a dispatch time is present and is not DateTime.MinValue. This is the same
        /// test that GetProcessStatusFromLineProperties applies; the arrival and complete
        /// properties below use it too.
        /// </summary>
        public bool HasDispatchTime { get => Line.DispatchTime.HasValue && Line.DispatchTime.Value != DateTime.MinValue && Line.DispatchTime.Value != DateTime.MinValue; }
        public bool HasArrivalTime { get => Line.ArrivalTime.HasValue && Line.ArrivalTime.Value != DateTime.MinValue && Line.ArrivalTime.Value != DateTime.MinValue; }
        public bool HasCompleteTime { get => Line.CompleteTime.HasValue && Line.CompleteTime.Value != DateTime.MinValue && Line.CompleteTime.Value != DateTime.MinValue; }

        /// <summary>
        /// Removes the line record from the parent's Lines and clears the action sublist. Expenses
        /// and Shipments are cleared only when they are not null.
        /// </summary>
        public void Delete()
        {
            WorkOrder.Lines.Remove(Line);
            Actions.Clear();
            Expenses?.Clear();
            Shipments?.Clear();
        }

        /// <summary>
        /// Returns false without reloading when the parent no longer holds a line with this number,
        /// for example after Delete, and Line keeps the old record. Otherwise it reloads and
        /// returns true.
        /// </summary>
        public bool ReLoad()
        {
            if (!WorkOrder.Lines.Any(line => line.LineNumber == Line.LineNumber))
            {
                return false;
            }
            else
            {
                LoadData(Line.LineNumber);
                return true;
            }
        }

        public void DeleteAction(eWorkOrderLineAction action)
        {
            if (action == null) { throw new ArgumentNullException(nameof(action)); }
            // A false result from Remove means the action is not in this line's sublist, and that
            // is reported as an argument error.
            if (!Actions.Remove(action))
            {
                throw new ArgumentException($"Given {nameof(action)} does not belong to this {nameof(WorkOrderLine)}.");
            }
        }

        public void DeleteExpense(eWorkOrderLineExpense expense)
        {
            if (expense == null) { throw new ArgumentNullException(nameof(expense)); }
            // Comparing with true makes a null Expenses sublist fail the same way as an expense
            // that is not found, so both throw ArgumentException.
            if (Expenses?.Remove(expense) != true)
            {
                throw new ArgumentException($"Given {nameof(expense)} does not belong to this {nameof(WorkOrderLine)}.");
            }
        }

        public void DeleteShipment(eWorkOrderLineShipment shipment)
        {
            if (shipment == null) { throw new ArgumentNullException(nameof(shipment)); }
            // As with expenses, a null Shipments sublist and a shipment that is not found both
            // throw.
            if (Shipments?.Remove(shipment) != true)
            {
                throw new ArgumentException($"Given {nameof(shipment)} does not belong to this {nameof(WorkOrderLine)}.");
            }
        }

        /// <summary>
        /// Clones each action into a view and awaits a cache lookup of its stock item, one action
        /// at a time and in list order. When an item is found, its members are copied onto the
        /// view, with the comma-joined names of every eWorkOrderLineAction property as CopyMembers'
        /// second argument. When no item is found, the view stays a plain clone.
        /// </summary>
        public async Task<IEnumerable<vWorkOrderLineAction>> GetActionViews()
        {
            var views = new List<vWorkOrderLineAction>();
            foreach (var action in Actions)
            {
                var view = action.Clone<vWorkOrderLineAction>();
                var item = await WorkOrder.StockItemCache.GetAsync(action.StockItemID);
                if (item != null)
                {
                    item.CopyMembers(view, string.Join(",", typeof(eWorkOrderLineAction).GetProperties().Select(prop => prop.Name)));
                }
                views.Add(view);
            }
            return views;
        }

        /// <summary>
        /// Returns the majors whose solution code type belongs to a type group linked to the
        /// technician, either directly through eTechnician or through membership of a team in
        /// eTeamMember. The major already on the line is added as well, so it stays selectable. The
        /// technician defaults to the line's own. UNION removes repeats, so the final join yields
        /// each major once. The arguments fill {0}, {1} and {2} in the order given.
        /// </summary>
        public async Task<IEnumerable<eSolutionCodeMajor>> GetAvailableSolutionCodeMajors(int? technicianId = null)
        => await WorkOrder.Access.ReadBase<eSolutionCodeMajor>(@"WITH [MajorsByGroup] AS (
                    SELECT DISTINCT [Major].[SCMajorID]
                                  , [Group].[SCTypeGroupID]
                    FROM [eSolutionCodeMajor] [Major]
                    JOIN [eSolutionCodeType] [Type]
                      ON [Major].[SCTypeID] = [Type].[SCTypeID]
                    JOIN [eSolutionCodeTypeGroupDetail] [GroupDetail]
                      ON [Type].[SCTypeID] = [GroupDetail].[SCTypeID]
                    JOIN [eSolutionCodeTypeGroup] [Group]
                      ON [GroupDetail].[SCTypeGroupID] = [Group].[SCTypeGroupID]
                  )  , [Primary] AS (
                    (
                      SELECT [SCMajorID]
                      FROM [MajorsByGroup]
                      JOIN [eTechnician] ON [MajorsByGroup].[SCTypeGroupID] = [eTechnician].[SCTypeGroupID]
                      WHERE [eTechnician].[UserID] = {1}
                      UNION
                      SELECT [SCMajorID]
                      FROM [MajorsByGroup]
                      JOIN [eTeam] ON [MajorsByGroup].[SCTypeGroupID] = [eTeam].[SCTypeGroupID]
                      JOIN [eTeamMember] ON [eTeam].[TeamID] = [eTeamMember].[TeamID]
                      WHERE [eTeamMember].[UserID] = {1}
                    )
                    UNION
                    (
                      SELECT [SCMajorID]
                      FROM [eSolutionCodeMajor]
                      WHERE [SCMajorID] = {2}
                    )
                  )
                  SELECT [eSolutionCodeMajor].*
                  FROM [eSolutionCodeMajor]
                  JOIN [Primary]
                    ON [eSolutionCodeMajor].[SCMajorID] = [Primary].[SCMajorID]"
                , WorkOrder.Header.StoreID, technicianId ?? Line.TechnicianID, Line.SCMajorID);

        /// <summary>
        /// Same query shape as the majors query, keyed by SCMinorID, with the line's current minor
        /// always included.
        /// </summary>
        public async Task<IEnumerable<eSolutionCodeMinor>> GetAvailableSolutionCodeMinors(int? technicianId = null)
        => await WorkOrder.Access.ReadBase<eSolutionCodeMinor>(@"WITH [MinorsByGroup] AS (
                    SELECT DISTINCT [Minor].[SCMinorID]
                                  , [Group].[SCTypeGroupID]
                    FROM [eSolutionCodeMinor] [Minor]
                    JOIN [eSolutionCodeType] [Type]
                      ON [Minor].[SCTypeID] = [Type].[SCTypeID]
                    JOIN [eSolutionCodeTypeGroupDetail] [GroupDetail]
                      ON [Type].[SCTypeID] = [GroupDetail].[SCTypeID]
                    JOIN [eSolutionCodeTypeGroup] [Group]
                      ON [GroupDetail].[SCTypeGroupID] = [Group].[SCTypeGroupID]
                  )  , [Primary] AS (
                    (
                      SELECT [SCMinorID]
                      FROM [MinorsByGroup]
                      JOIN [eTechnician] ON [MinorsByGroup].[SCTypeGroupID] = [eTechnician].[SCTypeGroupID]
                      WHERE [eTechnician].[UserID] = {1}
                      UNION
                      SELECT [SCMinorID]
                      FROM [MinorsByGroup]
                      JOIN [eTeam] ON [MinorsByGroup].[SCTypeGroupID] = [eTeam].[SCTypeGroupID]
                      JOIN [eTeamMember] ON [eTeam].[TeamID] = [eTeamMember].[TeamID]
                      WHERE [eTeamMember].[UserID] = {1}
                    )
                    UNION
                    (
                      SELECT [SCMinorID]
                      FROM [eSolutionCodeMinor]
                      WHERE [SCMinorID] = {2}
                    )
                  )
                  SELECT [eSolutionCodeMinor].*
                  FROM [eSolutionCodeMinor]
                  JOIN [Primary]
                    ON [eSolutionCodeMinor].[SCMinorID] = [Primary].[SCMinorID]"
                , WorkOrder.Header.StoreID, technicianId ?? Line.TechnicianID, Line.SCMinorID);

        /// <summary>
        /// Same query shape as the majors query, applied to barrier codes through their SCTypeID,
        /// with the line's current barrier code always included.
        /// </summary>
        public async Task<IEnumerable<eBarrierCode>> GetAvailableBarrierCodes(int? technicianId = null)
        => await WorkOrder.Access.ReadBase<eBarrierCode>(@"WITH [BarriersByGroup] AS (
                    SELECT DISTINCT [Barrier].[BarrierCodeID]
                                  , [Group].[SCTypeGroupID]
                    FROM [eBarrierCode] [Barrier]
                    JOIN [eSolutionCodeType] [Type]
                      ON [Barrier].[SCTypeID] = [Type].[SCTypeID]
                    JOIN [eSolutionCodeTypeGroupDetail] [GroupDetail]
                      ON [Type].[SCTypeID] = [GroupDetail].[SCTypeID]
                    JOIN [eSolutionCodeTypeGroup] [Group]
                      ON [GroupDetail].[SCTypeGroupID] = [Group].[SCTypeGroupID]
                  )  , [Primary] AS (
                    (
                      SELECT [BarrierCodeID]
                      FROM [BarriersByGroup]
                      JOIN [eTechnician] ON [BarriersByGroup].[SCTypeGroupID] = [eTechnician].[SCTypeGroupID]
                      WHERE [eTechnician].[UserID] = {1}
                      UNION
                      SELECT [BarrierCodeID]
                      FROM [BarriersByGroup]
                      JOIN [eTeam] ON [BarriersByGroup].[SCTypeGroupID] = [eTeam].[SCTypeGroupID]
                      JOIN [eTeamMember] ON [eTeam].[TeamID] = [eTeamMember].[TeamID]
                      WHERE [eTeamMember].[UserID] = {1}
                    )
                    UNION
                    (
                      SELECT [BarrierCodeID]
                      FROM [eBarrierCode]
                      WHERE [BarrierCodeID] = {2}
                    )
                  )
                  SELECT [eBarrierCode].*
                  FROM [eBarrierCode]
                  JOIN [Primary]
                    ON [eBarrierCode].[BarrierCodeID] = [Primary].[BarrierCodeID]"
                , WorkOrder.Header.StoreID, technicianId ?? Line.TechnicianID, Line.BarrierCodeID);
    }
}
