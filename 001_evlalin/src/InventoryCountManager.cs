/*
 * Records stocktakes for a warehouse and turns them into inventory adjustments. A count is opened
 * with AddInventoryCount, and each user adds a sub count (detail) through AddInventoryCountDetail.
 * Counted quantities and serial numbers are stored as tx rows under that detail, and
 * EndInventoryCountDetail closes it. GetVariantResult compares the summed tx counts with on-hand
 * stock and builds per-item results with remarks. PostInventoryCount does the same comparison,
 * pushes the differences through InventoryManager and stamps CompletedDate, after which the delete
 * and change methods refuse to touch that count.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace evlalin {
   public class InventoryCountManager {
      public Access Access { get; }
      public AsyncCache<int, eTechnician> TechnicianCache { get; set; }
      public InventoryCountManager(Access access) {
         Access = access ?? throw new ArgumentNullException(nameof(access));
         // The cache's loader looks up the technician whose UserID equals the requested key and
         // returns the single match.
         TechnicianCache = new AsyncCache<int, eTechnician>(async ( id ) => await Access.Query<eTechnician>().Where(t => t.UserID == id).FetchOne());
         
      }

      public async Task<eInventoryCount> AddInventoryCount(int warehouseID) {
         var count = new eInventoryCount {
            WarehouseID = warehouseID,
            EnterDate = DateTimeExtensions.Now().ToUniversalTime()
         };
         // The ID is requested before the insert so the returned entity already carries its key.
         count.InventoryCountID=  await Access.CreateID(nameof(eInventoryCount.InventoryCountID));

         await Access.Insert(count);
         return count;
      }
      public async Task<eInventoryCountDetail> AddInventoryCountDetail(int inventoryCountID) {
         var detail = new eInventoryCountDetail {
            StartTime = DateTimeExtensions.Now().ToUniversalTime()
         };
         detail.InventoryCountDetailID =  await Access.CreateID(nameof(eInventoryCountDetail.InventoryCountDetailID));
         detail.InventoryCountID = inventoryCountID;
         // The sub count belongs to the user of the current Access, which is what
         // GetActiveSubCount later filters on.
         detail.UserID = Access.UserId;
         await Access.Insert(detail);
         return detail;
      }
      public async Task<eInventoryCountTx> AddInventoryCountTx(int inventoryCountDetailID, int stockItemID, double count, string serialNumber = null, string device = "" ) {
         var tx = new eInventoryCountTx {
            InventoryCountDetailID = inventoryCountDetailID
         };
         tx.InventoryCountTxID = await Access.CreateID(nameof(eInventoryCountTx.InventoryCountTxID));
         tx.EnterTime = DateTimeExtensions.Now().ToUniversalTime();
         tx.StockItemID = stockItemID;
         tx.Count = count;
         // Both null and empty device values fall back to the machine name, so FromDevice is
         // always filled.
         if (string.IsNullOrEmpty(device))
            tx.FromDevice = Environment.MachineName;
         else
            tx.FromDevice = device;
         tx.SerialNumber = serialNumber;
         await Access.Insert(tx);
         return tx;
      }

      /// <summary>
      /// Writes one tx per serial number, each with Count 1, in a single Write, and returns null
      /// when the list is empty.
      /// </summary>
      public async Task<DbList<eInventoryCountTx>> AddInventoryCountSerialNumbers(
         int inventoryCountDetailID, int stockItemID, List<string> serialNumbers) {
         if (serialNumbers.Count == 0)
            return null;
         var items = new DbList<eInventoryCountTx>();
         // Asks for serialNumbers.Count IDs in one call and numbers the rows from the returned
         // start; for a start of 500 and three serials, the rows get 500, 501 and 502.
         var serialStart = await Access.CreateID(nameof(eInventoryCountTx.InventoryCountTxID), int.MaxValue, serialNumbers.Count);
         foreach (var sn in serialNumbers) {
            var tx = new eInventoryCountTx {
               InventoryCountDetailID = inventoryCountDetailID,
               InventoryCountTxID = serialStart++,
               EnterTime = DateTimeExtensions.Now().ToUniversalTime(),
               StockItemID = stockItemID,
               Count = 1,
               FromDevice = Environment.MachineName,
               SerialNumber= sn
            };
            items.Add(tx);
         }
         await Access.Write(items);
         return items;
      }

      public async Task<eInventoryCountDetail> EndInventoryCountDetail(int inventoryCountDetailID) {
         // Throws when no row matches. Setting EndTime is what GetActiveSubCount and the posting
         // check treat as a closed sub count.
         var detail = (await Access.Read<eInventoryCountDetail>("*", "InventoryCountDetailID={0}", "", inventoryCountDetailID)).FirstOrDefault();
         if (detail == null)
            throw new AppException("Inventory Count Detail could not be found");
         detail.EndTime = DateTimeExtensions.Now().ToUniversalTime();
         await Access.Update(detail);
         return detail;
      }

      public async Task DeleteInventoryCountTx(int inventoryCountTxID) {
         // The view row is read because it carries CompletedDate, which the tx entity lacks and
         // which guards against editing a posted count.
         vInventoryCountTx detail = await Access.Query<vInventoryCountTx>().Where(m => m.InventoryCountTxID == inventoryCountTxID).FetchOne();
         if (detail == null)
            throw new AppException("Inventory count tx does not exist, may have already been deleted");
         if (detail.CompletedDate.HasValue)
            throw new AppException("Cannot delete from posted inventory count");
         // Only the key is set, because Delete is given just enough to identify the row.
         var dbTx = new eInventoryCountTx {
            InventoryCountTxID = inventoryCountTxID
         };
         await Access.Delete(dbTx);
      }

      public async Task ChangeTxCount(int inventoryCountTxID, double count) {
         vInventoryCountTx vTx = await Access.Query<vInventoryCountTx>().Where(m => m.InventoryCountTxID == inventoryCountTxID).FetchOne();
         if (vTx == null)
            throw new AppException("Inventory count tx does not exist, may have already been deleted");
         if (vTx.CompletedDate.HasValue)
            throw new AppException("Cannot update count tx from posted inventory count");
         var dbTx = new eInventoryCountTx();
         // Copies every matching member from the view into a fresh entity, so the Update writes
         // the existing row with only Count changed.
         Copy.CopyMembers(vTx, dbTx, "");
         dbTx.Count = count;
         await Access.Update(dbTx);
      }

      public async Task DeleteAllInventoryCountTx(int inventoryCountDetailID, 
         bool isDeleteDetail = false) {
         // The check runs on the view so that a posted count blocks the delete before any tx is
         // read.
         var detail = await Access.Query<vInventoryCountDetail>().Where(m => m.InventoryCountDetailID == inventoryCountDetailID).FetchOne();
         if (detail == null)
            throw new AppException("Inventory count does not exist, may have already been deleted");
         if (detail.CompletedDate.HasValue)
            throw new AppException("Cannot delete from posted inventory count");
         var txs = await Access.Read<eInventoryCountTx>("*", "InventoryCountDetailID={0}", "", inventoryCountDetailID);
         // Every tx read for the detail is taken out of the list before Write. The loop iterates a
         // ToList copy because removing from the list it enumerates would throw.
         foreach (var tx in txs.ToList()) {
            txs.Remove(tx);
         }
         await Access.Write(txs);
         // The detail row is deleted only on request, after its txs have been handled.
         if (isDeleteDetail) {
            var dbDetail = new eInventoryCountDetail {
               InventoryCountDetailID = detail.InventoryCountDetailID
            };
            await Access.Delete(dbDetail);
         }
      }
      /// <summary>
      /// A sub count is active while EndTime is NULL. This returns the first open one for the user,
      /// or null when there is none.
      /// </summary>
      public async Task<vInventoryCountDetail> GetActiveSubCount(int inventoryCountID, int userID) {
         return (await Access.Read<vInventoryCountDetail>("*", 
            "InventoryCountID={0} AND UserID={1} AND EndTime IS NULL", "", inventoryCountID, userID)).FirstOrDefault();
      }

      /// <summary>
      /// Returns the stored results unchanged once the count is posted. Otherwise it recomputes
      /// them from the txs and saves them without changing stock. Throws when the count, its sub
      /// counts or its txs are missing.
      /// </summary>
      public async Task<DbList<eInventoryCountResult>> GetVariantResult(int inventoryCountID) {
         var count = await Access.Query<eInventoryCount>().Where(m => m.InventoryCountID == inventoryCountID).FetchOne();
         if (count == null)
            throw new AppException("Inventory Count does not exist");
         var results = await Access.Read<eInventoryCountResult>("*", "InventoryCountID={0}", "", inventoryCountID);
         //if posted just return results
         if (count.CompletedDate != null)
            return results;
         var details = await Access.Read<eInventoryCountDetail>("*", "InventoryCountID={0}", "", count.InventoryCountID);
         //verify inventory count has inventory count details
         if (details.Count == 0)
            throw new AppException("This inventory count has not counts");
         var detailFilter = CRCUtil.FormatIDFilter("InventoryCountDetailID",
            details.Select(m => m.InventoryCountDetailID).ToList(), false);
         var txs = await Access.Read<eInventoryCountTx>("*", detailFilter);
         //verify inventory count has any tx's
         if (txs.Count == 0)
            throw new AppException("This inventory count does not have any inventory count transactions");
         // Each stock item that appears in any tx gets exactly one result row, even when several
         // sub counts counted it.
         var stockItemIDs = txs.GroupBy(m => m.StockItemID).Select(m => m.Key).ToList();
         var stockItemIDFilter = CRCUtil.FormatIDFilter(nameof(eStockItem.StockItemID), stockItemIDs, false);
         var inventories = await Access.Read<eInventory>("*", "WarehouseID={0} AND " + stockItemIDFilter, "", count.WarehouseID);
         //check if inventory of serial number items changed to another warehouse or to no warehouse
         var snInFilter = createSnFilter(txs);
         var inventoryDetails = new DbList<vInventoryDetail>();
         if (!string.IsNullOrWhiteSpace(snInFilter))
            inventoryDetails = await Access.Read<vInventoryDetail>("*", snInFilter, "", count.WarehouseID);
         var allWarehouseDetails = await Access.Read<eInventoryDetail>("*", "WarehouseID={0} AND " + stockItemIDFilter, "", count.WarehouseID);
         var enterTime = DateTimeExtensions.Now().ToUniversalTime();
         foreach (var stockItemID in stockItemIDs) {
            // An existing result row is reused and updated in place, so recomputing does not
            // duplicate rows.
            var result = results.Where(m => m.StockItemID == stockItemID).FirstOrDefault();
            var isAdd = result == null;
            if (result == null)
               result = new eInventoryCountResult();
            result.InventoryCountID = count.InventoryCountID;
            result.StockItemID = stockItemID;
            result.Count = txs.Where(m => m.StockItemID == stockItemID).Sum(m => m.Count);
            // An item with no inventory row in this warehouse counts as 0 on hand. For example, 12
            // counted against 15 on hand gives a Variant of -3.
            result.OnHandBeforeCount = inventories.Where(m => m.StockItemID == stockItemID).FirstOrDefault()?.TotalQty ?? 0;
            result.Variant = result.Count - result.OnHandBeforeCount;
            result.ResultTime = enterTime;
            result.Remark = makeRemark(count.WarehouseID, stockItemID, inventoryDetails, txs, allWarehouseDetails);
            if (isAdd)
               results.Add(result);
         }
         // Results left over for items that no longer have any tx are taken out of the list before
         // the Write.
         foreach (var result in results.Where(m => !stockItemIDs.Contains(m.StockItemID)).ToList())
            results.Remove(result);
         await Access.Write(results);
         return results;
      }

      /// <summary>
      /// Builds a text note for one item with up to three parts. First, a "Move" line for each
      /// counted serial found in another warehouse. Then the other counted serials, one per line
      /// with a trailing comma on all but the last. Then a "Remove" line for each warehouse serial
      /// of the item that no tx counted.
      /// </summary>
      string makeRemark(int warehouseID, int stockItemID, 
         DbList<vInventoryDetail> details, DbList<eInventoryCountTx> txs, DbList<eInventoryDetail> allWarehouseDetails) {
         if (txs.Count == 0)
            return null;
         var sb = new StringBuilder();
         var detailsInOherWarehouse = details.Where(m => m.StockItemID == stockItemID && m.WarehouseID != warehouseID);
         if (detailsInOherWarehouse.Count() > 0) {
            foreach (var sn in detailsInOherWarehouse)
               sb.AppendLine($"Move {sn.SerialNumber} from warehouse {sn.WarehouseName}");
         }
         var accountedForSn = detailsInOherWarehouse.Select(m => m.SerialNumber).ToList();
         // Serials already reported as moves are left out here, and the match ignores case.
         var txnotAccountedFor = txs.Where(m => m.StockItemID == stockItemID && !string.IsNullOrEmpty(m.SerialNumber) && !accountedForSn.Contains(m.SerialNumber, StringComparer.InvariantCultureIgnoreCase));
         int index = 0;
         foreach (var tx in txnotAccountedFor) {
            if (index == txnotAccountedFor.Count() - 1)
               sb.AppendLine(tx.SerialNumber);
            else
               sb.AppendLine($"{tx.SerialNumber}, ");
            index++;
         }
         var allSns = txs.Select(m => m.SerialNumber).ToList();
         // allSns spans the txs of every item, so a serial is only reported for removal when no tx
         // at all names it.
         var inventoryNotOnInventoryCount = allWarehouseDetails.Where(m => m.StockItemID == stockItemID && !allSns.Contains(m.SerialNumber, StringComparer.InvariantCultureIgnoreCase));
         foreach (var warehouseDetailNotInCount in inventoryNotOnInventoryCount)
            sb.AppendLine($"Remove {warehouseDetailNotInCount.SerialNumber}");
         return sb.ToString();
      }

      /// <summary>
      /// Builds an OR chain of item-and-serial pairs. Two serials A and B of item 5 give "
      /// (StockItemID=5 AND SerialNumber='A')  OR (StockItemID=5 AND SerialNumber='B') ". Txs
      /// without a serial are skipped, and the result is empty when none has one.
      /// </summary>
      string createSnFilter(DbList<eInventoryCountTx> txs) {
         //create filter to get all serial numbers that inventory may have transfer to other warehouse or non warehouse
         var sb = new StringBuilder();
         var snTxs = txs.Where(m => !string.IsNullOrEmpty(m.SerialNumber));
         var index = 0;
         foreach (var tx in snTxs) {
            // Single quotes are doubled so that a serial such as O'Neil stays inside its SQL
            // string literal.
            var serialNumber = tx.SerialNumber.Replace("'", "''");
            if (index == 0)
               sb.Append($" (StockItemID={tx.StockItemID} AND SerialNumber='{serialNumber}') ");
            else
               sb.Append($" OR (StockItemID={tx.StockItemID} AND SerialNumber='{serialNumber}') ");
            index++;
         }
         return sb.ToString();
      }

      /// <summary>
      /// Posts a count. Every sub count must be ended first. The results are recomputed in the same
      /// way as GetVariantResult, and each difference is applied to stock. CompletedDate is set
      /// last.
      /// </summary>
      public async Task<eInventoryCount> PostInventoryCount(int inventoryCountID) {
         var count = await Access.Query<eInventoryCount>().Where(m => m.InventoryCountID == inventoryCountID).FetchOne();
         if (count == null)
            throw new AppException("Inventory Count does not exist");
         var details = await Access.Read<eInventoryCountDetail>("*", "InventoryCountID={0}", "", count.InventoryCountID);
         //verify inventory count has inventory count details
         if (details.Count == 0)
            throw new AppException("This inventory count has not counts");
         //verify all details are ended
         if (details.Where(m => m.EndTime == null).FirstOrDefault() != null)
            throw new AppException("Please make sure all sub counts are ended before posting");
         var detailFilter = CRCUtil.FormatIDFilter("InventoryCountDetailID",
            details.Select(m => m.InventoryCountDetailID).ToList(), false);
         var txs = await Access.Read<eInventoryCountTx>("*", detailFilter);
         //verify inventory count has any tx's
         if (txs.Count == 0)
            throw new AppException("This inventory count does not have any inventory count transactions");
         var results = await Access.Read<eInventoryCountResult>("*", "InventoryCountID={0}", "", inventoryCountID);
         var stockItemIDs = txs.GroupBy(m => m.StockItemID).Select(m => m.Key).ToList();
         var stockItemIDFilter = CRCUtil.FormatIDFilter(nameof(eStockItem.StockItemID), stockItemIDs, false);
         var inventories = await Access.Read<eInventory>("*", "WarehouseID={0} AND "+stockItemIDFilter, "", count.WarehouseID);
         //check if inventory of serial number items changed to another warehouse or to no warehouse
         var snInFilter = createSnFilter(txs);
         var inventoryDetails = new DbList<vInventoryDetail>();
         if (!string.IsNullOrWhiteSpace(snInFilter))
            inventoryDetails = await Access.Read<vInventoryDetail>("*", snInFilter, "", count.WarehouseID);
         var allWarehouseDetails = await Access.Read<eInventoryDetail>("*", "WarehouseID={0} AND "+stockItemIDFilter, "", count.WarehouseID);
         var enterTime = DateTimeExtensions.Now().ToUniversalTime();
         foreach (var stockItemID in stockItemIDs) {
            var result = results.Where(m => m.StockItemID == stockItemID).FirstOrDefault();
            var isAdd = result == null;
            if (result == null)
               result = new eInventoryCountResult();
            result.InventoryCountID = count.InventoryCountID;
            result.StockItemID = stockItemID;
            result.Count = txs.Where(m => m.StockItemID == stockItemID).Sum(m => m.Count);
            result.OnHandBeforeCount = inventories.Where(m => m.StockItemID == stockItemID).FirstOrDefault()?.TotalQty ?? 0;
            result.Variant = result.Count - result.OnHandBeforeCount;
            result.ResultTime = enterTime;
            result.Remark = makeRemark(count.WarehouseID, stockItemID, inventoryDetails, txs, allWarehouseDetails);
            if (isAdd)
               results.Add(result);
         }
         foreach (var result in results.Where(m => !stockItemIDs.Contains(m.StockItemID)).ToList())
            results.Remove(result);
         await Access.Write(results);
         //process inventory count result
         var warehouseDetails = await Access.Read<eInventoryDetail>("*", "WarehouseID={0} AND "+stockItemIDFilter, "", count.WarehouseID);
         InventoryManager manager = new InventoryManager(Access);
         foreach (var result in results) {
            // Counts the units already adjusted through serial-number moves, so they are not
            // applied a second time as a plain quantity.
            double serialAccountedFor = 0;
            var itemTxs = txs.Where(m => m.StockItemID == result.StockItemID && !string.IsNullOrWhiteSpace(m.SerialNumber));
            if (itemTxs.Count() > 0) {
               var existInventoryDetails = await Access.Read<eInventoryDetail>("*", snInFilter);
               foreach (var itemTx in itemTxs) {
                  var exist = existInventoryDetails.Where(m => m.SerialNumber.Trim().Equals(itemTx.SerialNumber.Trim(), 
                     StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();
                  // A counted serial that has no inventory row anywhere is added to this warehouse
                  // as new stock.
                  if (exist == null) { //not exist in wherehouse
                     await manager.UpdateInventory(count.WarehouseID, InventoryTxType.InventoryCount, itemTx.StockItemID,
                        itemTx.SerialNumber, Convert.ToInt32(itemTx.Count), null, count.InventoryCountID, false);
                     serialAccountedFor++;
                  }
                  // A counted serial found in another warehouse is taken out of that warehouse and
                  // added here. A serial already in this warehouse needs no adjustment and is not
                  // counted in serialAccountedFor.
                  if (exist != null && exist.WarehouseID != count.WarehouseID) {
                     await manager.UpdateInventory(exist.WarehouseID, InventoryTxType.InventoryCount, itemTx.StockItemID,
                        itemTx.SerialNumber, Convert.ToInt32(itemTx.Count) * -1, null, count.InventoryCountID, false);
                     await manager.UpdateInventory(count.WarehouseID, InventoryTxType.InventoryCount, itemTx.StockItemID,
                        itemTx.SerialNumber, Convert.ToInt32(itemTx.Count), null, count.InventoryCountID, false);
                     serialAccountedFor++;
                  }
               }
            }
            //figure out which serial numbers are not counted
            var countedSerialNumbers = itemTxs.Select(m => m.SerialNumber).ToList();
            var warehouseDetilsNotCounted = warehouseDetails.Where(m => m.StockItemID == result.StockItemID && !countedSerialNumbers.Contains(m.SerialNumber));
            // Each uncounted serial in the warehouse is written off by one unit.
            foreach (var detail in warehouseDetilsNotCounted) {
               await manager.UpdateInventory(detail.WarehouseID, InventoryTxType.InventoryCount, detail.StockItemID, detail.SerialNumber,
                  -1, null, count.InventoryCountID, false);
            }
            // Whatever remains of the variant after the serial adjustments is applied without a
            // serial. Example: counted 10 (3 new serials and 7 plain units) against 8 on hand,
            // with 1 uncounted serial, gives a variant of 2. Subtracting 3 and adding 1 leaves 0,
            // so no plain adjustment is posted.
            var nonSerialNumberQuantity = result.Variant - serialAccountedFor + warehouseDetilsNotCounted.Count();
            if (nonSerialNumberQuantity != 0) {
               await manager.UpdateInventory(count.WarehouseID, InventoryTxType.InventoryCount,
                  result.StockItemID, "", Convert.ToInt32(nonSerialNumberQuantity), null, count.InventoryCountID, false);
            }
         }
         // Setting CompletedDate marks the count as posted. After that, GetVariantResult returns
         // the stored results, and the tx delete and change methods throw.
         count.CompletedDate = DateTimeExtensions.Now().ToUniversalTime();
         await Access.Update(count);
         return count;
      }
   }
}
