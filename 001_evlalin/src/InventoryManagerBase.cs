/*
 * Records stock movements as inventory transactions and keeps per-warehouse running totals and
 * serial-number locations in step with them. Adjustments, work-order consumptions and reversals
 * all go through UpdateInventory or UpdateWorkOrderInventory. Each of these prices the movement,
 * writes a new transaction row, updates the quantity, cost and unit cost of the matching inventory
 * row, and then places or drops the serial detail. Every write goes through the abstract Write, so
 * a subclass decides how lists are persisted. The work-order path threads one list of inventory
 * rows through successive calls, so several movements on one item and warehouse build on the same
 * in-memory totals.
 */
using System;
using System.Threading.Tasks;
using System.Transactions;
using System.Linq;
using System.Data;

namespace evlalin
{
    public abstract class InventoryManagerBase
    {
        /// <summary>
        /// Every list this class persists is handed to this override: transactions, inventory rows,
        /// serial details and line actions.
        /// </summary>
        protected abstract Task Write<T>(DbList<T> obj) where T : class, new();

        public Access Access { get; }

        public AsyncCache<int, eTechnician> TechnicianCache { get; set; }

        protected InventoryManagerBase(Access access)
        {
            this.Access = access ?? throw new ArgumentNullException(nameof(access));
            // The fetch function loads the technician whose UserID equals the cache key.
            this.TechnicianCache = new AsyncCache<int, eTechnician>(// Fetch function
                async (int id) => await this.Access.Query<eTechnician>()
                    .Where(t => t.UserID == id)
                    .FetchOne("*"));
        }

        public async Task<eInventoryTx> UpdateInventory(int warehouseId, InventoryTxType txType, int stockItemID, string sn, int qty, decimal? cost, int refID, bool isReversal = false)
        {
            return await UpdateInventory(warehouseId, txType.ToString(), stockItemID, sn, qty, cost, refID, isReversal);
        }

        public async Task<eInventoryTx> UpdateInventory(int warehouseId, string txType, int stockItemID, string sn, int qty, decimal? cost, int refID, bool isReversal = false)
        {
            // Only the first matching row is used; when none exists, a fresh row is created for
            // this item and warehouse.
            var inventoryList = await this.Access.Read<eInventory>("*", "StockItemID = {0} and WarehouseID = {1}", "", stockItemID, warehouseId);
            var inventory =
                        inventoryList.FirstOrDefault() ??
                        new eInventory {StockItemID = stockItemID, WarehouseID = warehouseId};
            inventory.LastUpdate = DateTime.Now;
            var inventoryTx = new eInventoryTx();
            inventoryTx.InventoryTxID = await this.Access.CreateID(nameof(eInventoryTx.InventoryTxID), int.MaxValue);
            inventoryTx.WarehouseID = warehouseId;
            inventoryTx.TxType = txType;
            inventoryTx.TxTime = DateTimeExtensions.Now();
            inventoryTx.StockItemID = stockItemID;
            inventoryTx.SerialNumber = sn;
            inventoryTx.ReferenceID = refID;
            inventoryTx.IsReversal = isReversal;
            inventoryTx.UserID = this.Access.UserId;
            inventoryTx.Qty = qty;
            // An explicit cost is the total for the whole movement, not a per-unit price;
            // reversals pass one so the original value is undone exactly.
            if(cost.HasValue)
            {
                inventoryTx.Cost = cost.Value;
            }
            else
            {
                // Otherwise the movement is priced at the current average unit cost while stock is
                // held, falling back to the stock item's UnitCostCAD, then to zero. Example: with
                // 10 held at unit cost 5, qty -2 gives cost -10.
                var unitCost = decimal.Zero;
                if(inventory.TotalQty != 0 && inventory.UnitCost != decimal.Zero)
                {
                    unitCost = inventory.UnitCost;
                }
                else if ((await this.Access.Read<eStockItem>("*", "StockItemID = {0}", "", stockItemID)).FirstOrDefault() is {} i)
                {
                    unitCost = i.UnitCostCAD;
                }
                inventoryTx.Cost = qty * unitCost;
            }
            // Totals roll forward: 10 units costing 50 plus that -2 at -10 gives EndQty 8 and
            // EndCost 40, which the inventory row takes as its new totals.
            inventoryTx.EndQty = inventory.TotalQty + inventoryTx.Qty;
            inventoryTx.EndCost = inventory.TotalCost + inventoryTx.Cost;
            inventory.TotalCost = inventoryTx.EndCost;
            inventory.TotalQty = inventoryTx.EndQty;
            // Unit cost is recomputed only when quantity and cost share a sign, so 40 over 8 gives
            // 5; a zero quantity or mismatched signs leave it zero, which also keeps the division
            // away from zero.
            if ((inventory.TotalQty > 0 && inventory.TotalCost > decimal.Zero) ||
                (inventory.TotalQty < 0 && inventory.TotalCost < decimal.Zero))
                inventory.UnitCost = inventory.TotalCost.Divide((float)inventory.TotalQty).MoneyRound();
            else
                inventory.UnitCost = decimal.Zero;
            var t = new DbList<eInventoryTx>();
            t.Add(inventoryTx);
            // A row that was read is already in the list; only a newly created one must be added
            // so it gets written.
            if (!inventoryList.Contains(inventory))
                inventoryList.Add(inventory);
            // The transaction is written before the inventory row that reflects it.
            await this.Write(t);
            await this.Write(inventoryList);
            // Serial tracking follows the sign of the quantity: additions place or move the serial
            // detail into this warehouse, and removals drop it.
            if (!string.IsNullOrEmpty(inventoryTx.SerialNumber))
            {
                if (inventoryTx.Qty >= 0)
                    await addToWarehouse(inventoryTx.StockItemID, inventoryTx.SerialNumber, inventoryTx.WarehouseID);
                else
                    await removeFromWarehouse(inventoryTx.StockItemID, inventoryTx.SerialNumber, inventoryTx.WarehouseID);
            }
            return inventoryTx;
        }

        /// <summary>
        /// Without serials the whole qty becomes one adjustment; with serials qty is ignored and
        /// each nonblank entry is one unit, so "A, B,,C" gives three adjustments of 1 for A, B and
        /// C.
        /// </summary>
        public async Task AddInventoryToWarehouse(int warehouseID, int qty, int stockItemID, string serialNumbers)
        {
            if (string.IsNullOrWhiteSpace(serialNumbers))
                await UpdateInventory(warehouseID, InventoryTxType.InventoryAdjustment, stockItemID, null, qty, null, 0);
            else
            {
                var splits = serialNumbers.Split(',');
                foreach (var serial in splits)
                {
                    if (!string.IsNullOrWhiteSpace(serial))
                        await UpdateInventory(warehouseID, InventoryTxType.InventoryAdjustment, stockItemID,
                            serial.Trim(), 1, null, 0);
                }
            }
        }

        /// <summary>
        /// Mirrors AddInventoryToWarehouse with negated quantities, so each serial removes one unit
        /// and drops its serial detail.
        /// </summary>
        public async Task RemoveInventoryFromWarehouse(int warehouseID, int qty, int stockItemID, string serialNumbers)
        {
            if (string.IsNullOrWhiteSpace(serialNumbers))
                await UpdateInventory(warehouseID, InventoryTxType.InventoryAdjustment, stockItemID, null, -qty, null, 0);
            else
            {
                var splits = serialNumbers.Split(',');
                foreach (var serial in splits)
                {
                    if (!string.IsNullOrWhiteSpace(serial))
                        await UpdateInventory(warehouseID, InventoryTxType.InventoryAdjustment, stockItemID, serial.Trim(), -1,
                            null, 0);
                }
            }
        }

        /// <summary>
        /// Keeps one detail row per item and serial: an existing row is moved to the new warehouse
        /// rather than duplicated.
        /// </summary>
        async Task addToWarehouse(int stockItemID, string sn, int warehouseID)
        {
            var iDetail = await this.Access.Read<eInventoryDetail>("*","StockItemID = {0} and SerialNumber = {1}", "", stockItemID, sn);
            var x = iDetail.FirstOrDefault();
            if (x == null)
            {
                x = new eInventoryDetail { StockItemID = stockItemID, SerialNumber = sn, WarehouseID = warehouseID};
                iDetail.Add(x);
            }
            else
            {
                x.WarehouseID = warehouseID;
            }
            await this.Write(iDetail);
        }

        /// <summary>
        /// Only the first matching detail is considered, and only when it sits in this warehouse; a
        /// serial recorded elsewhere is left untouched. The entry is removed from the read list
        /// before that list is written.
        /// </summary>
        async Task removeFromWarehouse(int stockItemID, string sn, int warehouseID)
        {
            var iDetail = await this.Access.Read<eInventoryDetail>("*","StockItemID = {0} and SerialNumber = {1}", "", stockItemID, sn);
            if (iDetail.Count > 0 && iDetail[0].WarehouseID == warehouseID)
            {
                iDetail.RemoveAt(0);
                await this.Write(iDetail);
            }
        }

        /// <summary>
        /// An unknown id is ignored without error. The reversal reuses the original type, serial
        /// and reference, negates both quantity and cost, and sets IsReversal; for example qty -2
        /// at cost -10 becomes qty 2 at cost 10.
        /// </summary>
        public async Task Reverse(int inventoryTxID)
        {
            var existing = (await this.Access.Read<eInventoryTx>("*", "InventoryTxID = {0}","", inventoryTxID)).FirstOrDefault();
            if (existing == null)
            {
                return;
            }

            await this.UpdateInventory(existing.WarehouseID, existing.TxType, existing.StockItemID, 
                existing.SerialNumber, 0- existing.Qty, decimal.Zero - existing.Cost, existing.ReferenceID, true);
        }

        /// <summary>
        /// Posts consumption for each Consume line action that has a warehouse and no transaction
        /// yet. Storing the new InventoryTxID on the action is what makes a second call skip it.
        /// The result is always (true, "OK").
        /// </summary>
        public async Task<(bool, string)> Consume(int workOrderID)
        {
            var crcUtil = new CRCUtil(Access);
            var lineActions = await Access.Read<eWorkOrderLineAction>("*", "WorkOrderID = {0}", "", workOrderID);
            foreach (var lineAction in lineActions)
            {
                if (lineAction.InventoryTxID == 0)
                {
                    if (lineAction.ActionType == WorkOrderActionType.Consume.ToString())
                    {
                        var wh = lineAction.WarehouseID;
                        if(wh != 0)
                        {
                            // For a serialized item, the warehouse the serial is currently
                            // recorded in, as resolved through CRCUtil, takes precedence over the
                            // action's own warehouse.
                            if (!string.IsNullOrEmpty(lineAction.SerialNumber))
                            {
                                var inventory = (await this.Access.Read<eInventoryDetail>("*", "StockItemID = {0} and SerialNumber = {1}", "", lineAction.StockItemID, lineAction.SerialNumber))
                                    .FirstOrDefault();
                                if (inventory != null)
                                {
                                    var whdetails = await crcUtil.GetWarehouse(inventory.WarehouseID);
                                    if (whdetails != null)
                                        wh = whdetails.WarehouseID;
                                }
                            }

                            // Consumption reduces stock, so the action quantity is negated, and
                            // the work order id becomes the reference.
                            var inventoryTx = await this.UpdateInventory(wh, 
                                InventoryTxType.Consume, lineAction.StockItemID, 
                                lineAction.SerialNumber, 0-lineAction.Quantity, null, workOrderID);
                            lineAction.InventoryTxID = inventoryTx.InventoryTxID;
                        }
                    }
                    
                }
            }
            // All read actions are written back, carrying the transaction ids set above.
            await this.Write(lineActions);

            return (true, "OK");
        }

        /// <summary>
        /// Adds consumption inventory transactions as necessary to record inventory losses.
        /// Also reverses deleted inventory transactions to remove the consumption record.
        /// </summary>
        public async Task ConsumeAndReverseConsumeAsNecessary(WorkOrder workOrder)
        {
            if (workOrder == null) throw new ArgumentNullException(nameof(workOrder));
            // This one list of inventory rows is passed to every UpdateWorkOrderInventory call
            // below, so movements on the same item and warehouse accumulate on the same in-memory
            // totals.
            var writeInventoryList = new DbList<eInventory>();

            // Reverse transactions for deleted actions
            foreach (var change in workOrder.ChangeGroup.Changes)
            {
                if (change.Action == ChangeAction.Deleted)
                {
                    if (change is ChangeGroup.DeleteChange deleteChange)
                    {
                        // Only deleted line actions that had posted a transaction are reversed, by
                        // negating that transaction's quantity and cost; a transaction id that no
                        // longer reads back is skipped.
                        if (deleteChange.Original is eWorkOrderLineAction deletedLineAction
                           && deletedLineAction.InventoryTxID != 0)
                        {
                            if ((await this.Access.Read<eInventoryTx>("*", "InventoryTxID = {0}","", deletedLineAction.InventoryTxID)).FirstOrDefault() is {} tx) 
                            {
                                await this.UpdateWorkOrderInventory(writeInventoryList, 
                                    tx.WarehouseID, tx.TxType, tx.StockItemID, 
                                    tx.SerialNumber, 0-tx.Qty, -tx.Cost, 
                                    tx.ReferenceID, true);   
                            }
                        }
                    }
                }
            }

            // Create consume transactions for added lines
            foreach (var line in workOrder.GetAllLines())
            {
                foreach (var action in line.Actions)
                {
                    var whID = action.WarehouseID;
                    // Only Consume actions with a warehouse, a positive stock item and no
                    // transaction yet are posted; an ActionType that does not parse as the enum is
                    // skipped.
                    if (action.WarehouseID != 0 
                        && action.InventoryTxID == 0 
                        && action.StockItemID > 0
                        && Enum.TryParse(action.ActionType, out WorkOrderActionType actionType) 
                        && actionType == WorkOrderActionType.Consume)
                    {
                        // A serial's recorded warehouse overrides the action's. A result of zero
                        // or below throws, after earlier movements in this call have already been
                        // passed to Write.
                        whID = await this.GetWarehouseIdForConsumption(whID, action.StockItemID, action.SerialNumber);
                        if (whID <= 0)
                        {
                            throw new InvalidOperationException(
                                $"Cannot find warehouse for consumption of item of ID {action.StockItemID} " +
                                $"(serial: `{action.SerialNumber}') " +
                                $"by tech of ID {line.Line.TechnicianID}."
                                );
                        }
                        
                        var inventoryTx = await UpdateWorkOrderInventory(
                            writeInventoryList, whID,
                            InventoryTxType.Consume, action.StockItemID,
                            action.SerialNumber, -action.Quantity,
                            null, workOrder.WorkOrderId);
                        // The id is set on the action in memory only; this method does not write
                        // the actions.
                        action.InventoryTxID = inventoryTx.InventoryTxID;
                    }
                }

            }
        }

        public Task<eInventoryTx> UpdateWorkOrderInventory(DbList<eInventory> writeInventoryList, int warehouseId, InventoryTxType txType, int stockItemID, string sn, int qty, decimal? cost, int refID, bool isReversal = false)
        {
            return UpdateWorkOrderInventory(writeInventoryList, warehouseId, txType.ToString(), stockItemID, sn, qty, cost, refID, isReversal);
        }

        public async Task<eInventoryTx> UpdateWorkOrderInventory(DbList<eInventory> writeInventoryList, int warehouseId, string txType, int stockItemID, string sn, int qty, decimal? cost, int refID, bool isReversal = false)
        {
            // The batch list is checked first, so a row updated by an earlier call in the same
            // batch is reused instead of being re-read with older totals.
            var inventory = writeInventoryList.Where(m => m.StockItemID == stockItemID && m.WarehouseID == warehouseId).FirstOrDefault();
            if (inventory == null)
            {
                var inventoryList = await this.Access.Read<eInventory>("*", "StockItemID = {0} and WarehouseID = {1}", "", stockItemID, warehouseId);
                foreach (var inv in inventoryList)
                {
                    writeInventoryList.Add(inv);
                    // Rows just read are added to the list and their tracked state reset to
                    // Unchanged, since they come from the store rather than being created here.
                    var newItemState = writeInventoryList.ItemsStates.Where(m => m.Key == inv).FirstOrDefault();
                    newItemState.Value.State = ItemState.Unchanged;
                }
                inventory =
                    inventoryList.FirstOrDefault() ??
                    new eInventory { StockItemID = stockItemID, WarehouseID = warehouseId };
            }
            inventory.LastUpdate = DateTime.Now;
            var inventoryTx = new eInventoryTx();
            inventoryTx.InventoryTxID = await this.Access.CreateID(nameof(eInventoryTx.InventoryTxID), int.MaxValue);
            inventoryTx.WarehouseID = warehouseId;
            inventoryTx.TxType = txType;
            inventoryTx.TxTime = DateTimeExtensions.Now();
            inventoryTx.StockItemID = stockItemID;
            inventoryTx.SerialNumber = sn;
            inventoryTx.ReferenceID = refID;
            inventoryTx.IsReversal = isReversal;
            inventoryTx.UserID = this.Access.UserId;
            inventoryTx.Qty = qty;
            // Pricing, roll-forward and unit-cost rules here match UpdateInventory, including the
            // fallback to the stock item's UnitCostCAD.
            if (cost.HasValue)
            {
                inventoryTx.Cost = cost.Value;
            }
            else
            {
                var unitCost = decimal.Zero;
                if (inventory.TotalQty != 0 && inventory.UnitCost != decimal.Zero)
                {
                    unitCost = inventory.UnitCost;
                }
                else if ((await this.Access.Read<eStockItem>("*", "StockItemID = {0}", "", stockItemID)).FirstOrDefault() is { } i)
                {
                    unitCost = i.UnitCostCAD;
                }
                inventoryTx.Cost = qty * unitCost;
            }
            inventoryTx.EndQty = inventory.TotalQty + inventoryTx.Qty;
            inventoryTx.EndCost = inventory.TotalCost + inventoryTx.Cost;
            inventory.TotalCost = inventoryTx.EndCost;
            inventory.TotalQty = inventoryTx.EndQty;
            if ((inventory.TotalQty > 0 && inventory.TotalCost > decimal.Zero) ||
                (inventory.TotalQty < 0 && inventory.TotalCost < decimal.Zero))
                inventory.UnitCost = inventory.TotalCost.Divide((float)inventory.TotalQty).MoneyRound();
            else
                inventory.UnitCost = decimal.Zero;
            var t = new DbList<eInventoryTx>();
            t.Add(inventoryTx);
            if (!writeInventoryList.Contains(inventory))
                writeInventoryList.Add(inventory);
            await this.Write(t);
            // The whole accumulated list is written on every call, including rows touched by
            // earlier calls in the batch.
            await this.Write(writeInventoryList);
            if (!string.IsNullOrEmpty(inventoryTx.SerialNumber))
            {
                if (inventoryTx.Qty >= 0)
                    await addToWarehouse(inventoryTx.StockItemID, inventoryTx.SerialNumber, inventoryTx.WarehouseID);
                else
                    await removeFromWarehouse(inventoryTx.StockItemID, inventoryTx.SerialNumber, inventoryTx.WarehouseID);
            }
            return inventoryTx;
        }

        /// <summary>
        /// Returns the warehouse the serial's detail row names when that is positive; otherwise,
        /// and for items without a serial, returns the given warehouse unchanged.
        /// </summary>
        async Task<int> GetWarehouseIdForConsumption(int warehouseID, int stockItemId, string serialNumber)
        {
            if (!string.IsNullOrEmpty(serialNumber))
            {
                var serialDeets = (await this.Access.Read<eInventoryDetail>(
                    "*", "[StockItemID] = {0} AND [SerialNumber] = {1}", "", stockItemId, serialNumber))
                    .FirstOrDefault();
                if (serialDeets?.WarehouseID is {} serialWarehouseId && serialWarehouseId > 0)
                    return serialWarehouseId;
            }

            return warehouseID;
        }
    }
}
