/*
 * Holds the entry form for parts actions on one work order line and applies those actions to the
 * server. Generate sets defaults and loads PartsList, which AddParts and RemoveParts then update
 * in place, so Generate or GetParts has to run before them. Both write paths load the work order,
 * lock it, change its line actions, save, and unlock in a finally block before unloading.
 * Defective-part records are written separately through direct reads, inserts and deletes, and
 * Clear resets the entry fields between entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using static evlalin.CRCConstants;

namespace evlalin.mobile
{
    public class WorkTaskPartsModel : BaseModel
    {
        #region Properties
        /// <summary>
        /// Together these identify the line that GetParts, AddParts and RemoveParts work on.
        /// </summary>
        public int WorkOrderID { get; set; }
        public int LineNumber { get; set; }

        /// <summary>
        /// Backing value for SerialNumber; it is empty by default and after Clear.
        /// </summary>
        private string m_serailNumber { get; set; } = "";

        private eStockItem m_item;
        public eStockItem Item
        {
            get => m_item;
            set
            {
                m_item = value;
                NotifyPropertyChanged(nameof(Item));
            }
        }

        public string SerialNumber
        {
            get => m_serailNumber;
            set
            {
                m_serailNumber = value;
                NotifyPropertyChanged(nameof(SerialNumber));
            }
        }

        /// <summary>
        /// A new entry starts at quantity 1, and Clear returns it to 1.
        /// </summary>
        private int m_quantity { get; set; } = 1;
        public int Quantity
        {
            get => m_quantity;
            set
            {
                m_quantity = value;
                NotifyPropertyChanged(nameof(Quantity));
            }
        }

        private string m_action { get; set; } = "";
        public string Action
        {
            get => m_action;
            set
            {
                m_action = value;
                NotifyPropertyChanged(nameof(Action));
            }
        }

        private string m_defect { get; set; } = "";
        public string Defect
        {
            get => m_defect;
            set
            {
                m_defect = value;
                NotifyPropertyChanged(nameof(Defect));
            }
        }

        /// <summary>
        /// Starts at the Normal urgency; AddParts keeps it only for Request actions.
        /// </summary>
        private string m_urgency { get; set; } = PartsRequestUrgency.Normal.ToString();
        public string Urgency
        {
            get => m_urgency;
            set
            {
                m_urgency = value;
                NotifyPropertyChanged(nameof(Urgency));
            }
        }

        /// <summary>
        /// The replacement flag is copied to the line action for every action type.
        /// </summary>
        public bool m_isReplacement { get; set; }
        public bool IsReplacement
        {
            get => m_isReplacement;
            set
            {
                m_isReplacement = value;
                NotifyPropertyChanged(nameof(IsReplacement));
            }
        }

        private int m_warehouseID { get; set; }
        public int WarehouseID
        {
            get => m_warehouseID;
            set
            {
                m_warehouseID = value;
                NotifyPropertyChanged(nameof(WarehouseID));
            }
        }

        private string m_warehouseName { get; set; } = "";
        public string WarehouseName
        {
            get => m_warehouseName;
            set
            {
                m_warehouseName = value;
                NotifyPropertyChanged(nameof(WarehouseName));
            }
        }

        public ObservableCollection<vWorkOrderLineAction> PartsList { get; set; }


        #endregion

        public WorkTaskPartsModel()
        {

        }

        /// <summary>
        /// Sets defaults for a new entry: action Consume and, when the technician has a primary
        /// warehouse that resolves, that warehouse. Writes the backing fields directly, so no
        /// change notification is raised for the warehouse.
        /// </summary>
        public async Task Generate()
        {
            Action = WorkOrderActionType.Consume.ToString();

            var util = new CRCUtil(App.Access);
            // The warehouse default is skipped when there is no technician, no primary warehouse,
            // or the lookup returns nothing; the fields then keep their previous values.
            if (App.Tech != null && App.Tech.PrimaryWarehouseID != 0)
            {
                var tech_warehouse = await util.GetWarehouse(App.Tech.PrimaryWarehouseID);
                if (tech_warehouse != null)
                {
                    m_warehouseID = tech_warehouse.WarehouseID;
                    m_warehouseName = tech_warehouse.WarehouseName;
                }
            }

            await GetParts();
        }

        public async Task GetParts()
        {
            // Reads every line action for this work order line. The property is assigned a new
            // collection without raising a change notification.
            PartsList = await App.Access.Read<vWorkOrderLineAction>("*", "WorkOrderID = {0} and LineNumber = {1}", "", WorkOrderID, LineNumber);
        }

        public async Task<eWorkOrderLineAction> AddParts()
        {
            // The work order is loaded and locked before any change. The finally block unlocks it
            // even when building the action or Save throws, and in that case Unload and the local
            // PartsList update are skipped.
            var wo = new MobileWorkOrder(App.Access);
            await wo.Load(WorkOrderID);
            await wo.Lock();
            var lineAction = new eWorkOrderLineAction();
            var vlineAction = new vWorkOrderLineAction();
            try
            {
                lineAction.WorkOrderID = WorkOrderID;
                lineAction.LineNumber = LineNumber;
                // The new action number is derived only from the numbers already used on this
                // line, not on the whole work order.
                lineAction.ActionNumber = Unique.MostPositive(wo.LineActions.Where(l=>l.LineNumber == LineNumber).Select(action => action.ActionNumber));        
                lineAction.ActionType = Action;
                lineAction.Quantity = Quantity;
                lineAction.SerialNumber = SerialNumber;
                // Item must be set, since its stock item ID is read here and its display fields
                // are read below.
                lineAction.StockItemID = Item.StockItemID;
                lineAction.IsReplacement = IsReplacement;

                // Defect is stored only for Discard and Return, urgency only for Request, and the
                // warehouse only for Consume; other action types leave those fields at their defaults.
                if (lineAction.ActionType == WorkOrderActionType.Discard.ToString() || lineAction.ActionType == WorkOrderActionType.Return.ToString())
                {
                    lineAction.Defect = Defect;
                }

                if (lineAction.ActionType == WorkOrderActionType.Request.ToString())
                {
                    lineAction.Urgency = Urgency;
                }

                lineAction.UserID = App.UserID;

                if (lineAction.ActionType == WorkOrderActionType.Consume.ToString())
                {
                    lineAction.WarehouseID = WarehouseID;
                }

                wo.LineActions.Add(lineAction);

                // The view row starts as a copy of the new action's members and then takes the
                // item display fields, so PartsList can show it without rereading from the server.
                System.Copy.CopyMembers((object)lineAction, vlineAction);

                vlineAction.ItemName = Item.ItemName;
                vlineAction.ItemShortName = Item.ItemShortName;
                vlineAction.PartNumber = Item.PartNumber;
                vlineAction.Manufacturer = Item.Manufacturer;
                vlineAction.ItemType = Item.ItemType;

                //if the parts is Order, we don't have to add line action to remakrs
                //dispathcer who handle the ordered parts, could add remarks
                if (vlineAction.ActionType != WorkOrderActionType.Request.ToString())
                {
                    wo.AddInternalRemark(FormatActionRemark(vlineAction));
                }


                // Save runs while the lock is still held.
                await wo.Save();
            }
            finally
            {
                await wo.Unlock();
            }
            wo.Unload();

            // PartsList must already exist, normally from GetParts.
            PartsList.Add(vlineAction);

            return lineAction;
        }

        /// <summary>
        /// Builds the remark as newline-separated lines; the SN and Defect lines are left out when
        /// empty, e.g. "Parts Consume\nWidget\nQty: 1\n".
        /// </summary>
        private string FormatActionRemark(vWorkOrderLineAction vlineAction)
        {
            var remark = $"Parts {vlineAction.ActionType}\n";
            remark += vlineAction.ItemName + "\n";
            if (!string.IsNullOrEmpty(vlineAction.SerialNumber))
            {
                remark += $"SN: {vlineAction.SerialNumber}\n";
            }
            remark += $"Qty: {vlineAction.Quantity.ToString()}\n";
            if (!string.IsNullOrEmpty(vlineAction.Defect))
            {
                remark += $"Defect: {vlineAction.Defect}\n";
            }
            return remark;
        }

        public async Task RemoveParts(vWorkOrderLineAction part)
        {
            var wo = new MobileWorkOrder(App.Access);
            await wo.Load(WorkOrderID);
            await wo.Lock();
            try
            {
                // Matches by line and action number. If nothing matches, the work order is still
                // saved and the row is still removed from PartsList.
                var obsoleteLineAction = wo.LineActions.Where(a => a.LineNumber == part.LineNumber && a.ActionNumber == part.ActionNumber).FirstOrDefault();
                if (obsoleteLineAction != null)
                {
                    wo.LineActions.Remove(obsoleteLineAction);
                }

                await wo.Save();
            }
            finally
            {
                await wo.Unlock();
            }
            // As in AddParts, an exception skips Unload and the removal from PartsList.
            wo.Unload();

            PartsList.Remove(part);
        }

        public async Task DeleteDefectivePart(int woID, int lineNumber, int actionNumber)
        {
            // Only the first matching defective record is deleted; when there is none, nothing
            // changes.
            var defectiveParts = await App.Access.Read<eDefective>("*", "WorkOrderID = {0} and LineNumber = {1} and ActionNumber = {2}", "", woID, lineNumber, actionNumber);
            var obsoleteParts = defectiveParts.FirstOrDefault();
            if (obsoleteParts != null)
            {
                await App.Access.Delete(obsoleteParts);
            }
        }

        /// <summary>
        /// Needs Item and App.Tech to be set. A Discard is recorded as Discarded and any other action
        /// type as Queued.
        /// </summary>
        public async Task AddDefectivePart(int woID, int lineNumber, int actionNumber, string actionType)
        {
            var defective = new eDefective();
            defective.StockItemID = Item.StockItemID;
            defective.SerialNumber = SerialNumber;
            defective.Quantity = Quantity;
            // The source warehouse is the technician's repair warehouse, not the WarehouseID
            // chosen on the form.
            defective.SourceWarehouseID = App.Tech.RepairWarehouseID;
            defective.EnterTime = DateTime.Now;
            defective.UserID = App.UserID;
            defective.WorkOrderID = woID;
            defective.LineNumber = lineNumber;
            defective.ActionNumber = actionNumber;
            defective.Defect = Defect;
            defective.Status = (actionType == WorkOrderActionType.Discard.ToString() ? DefectiveStatus.Discarded : DefectiveStatus.Queued).ToString();
            defective.DefectiveReturnID = 0;

            // The ID is obtained through CreateID before the insert, so the record goes in with
            // its key already set.
            defective.DefectiveID = await App.Access.CreateID("DefectiveID", int.MaxValue, 1);

            await App.Access.Insert(defective);
        }

        public void Clear()
        {
            // Resets only the item fields. Action, Urgency and the warehouse keep their values, so
            // the next entry reuses them.
            Item = null;
            SerialNumber = "";
            Quantity = 1;
            IsReplacement = false;
            Defect = "";
        }
    }
}
