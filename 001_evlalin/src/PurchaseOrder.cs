/*
 * Keeps one purchase order in memory (a header view, its detail lines and its receiving records)
 * and persists it through Access. Create or Open must run first, since every other member reads
 * Header, Details or Receivings. The edit methods change lines and receivings in memory only and
 * recompute the subtotal. Save then writes the header and supplier prices, posts inventory for
 * added and queued-removed receivings, writes the details and reloads the header view. Receivings
 * removed after being saved wait in a private list until processReceiving reverses their
 * inventory.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    public class PurchaseOrder
    {
        /// <summary>
        /// Holds removed receivings that already had a database ID, so processReceiving can post
        /// their negative inventory movements.
        /// </summary>
        private DbList<ePurchaseReceiving> m_toDeleteReceiving;
        private eSupplier m_supplier;
        
        
        public PurchaseOrder(Access access)
        {
            this.Access = access;
        }
        
        public Access Access { get; private set; }
        
        public vPurchase Header { get; set; }
        
        public DbList<vPurchaseDetail> Details { get; set; }
        
        public DbList<ePurchaseReceiving> Receivings { get; set; }
        
        /// <summary>
        /// Created on first use, so an order with no removals never allocates the list.
        /// </summary>
        private DbList<ePurchaseReceiving> ToDeleteReceivings
        {
            get
            {
                if(m_toDeleteReceiving==null)
                {
                    m_toDeleteReceiving = new DbList<ePurchaseReceiving>();
                }
                return m_toDeleteReceiving;
            }
        }

        public eSupplier Supplier
        {
            // Loads the supplier matching Header.SupplierID on first read and blocks on the async
            // query with Wait. If the query yields null, the field stays null and the next read
            // queries again.
            get
            {
                if (m_supplier == null)
                {
                    Task.Run(async () =>
                    {
                        var supplier = await Access.Query<eSupplier>()
                                               .Where(m => m.SupplierID==this.Header.SupplierID)
                                               .FetchOne();
                        m_supplier = supplier;
                    }).Wait();

                }

                return m_supplier;
            }
            set
            {
                m_supplier = value;
            }
        }
        
        /// <summary>
        /// Starts a new order dated now with status Created, stamped with the user found by
        /// Access.UserId. PurchaseID is left unset, which Save treats as a new order when it is 0.
        /// </summary>
        public async Task Create()
        {
            Header = new vPurchase();
            this.Header.OrderDate = DateTimeExtensions.Now();
            this.Header.STS = Enum.GetName(typeof(POStatus), POStatus.Created);
            var user = await Access.Query<eUser>().Where(m => m.UserID == this.Access.UserId).FetchOne();
            this.Header.UserID = user.UserID;
            this.Header.UserName = user.UserName;
            this.Details = new DbList<vPurchaseDetail>();
            this.Receivings = new DbList<ePurchaseReceiving>();
        }
        
        /// <summary>
        /// Loads the header, lines and receivings of one order with three separate queries keyed on
        /// the same ID.
        /// </summary>
        public async Task Open(int purchaseID)
        {
            var purch = await Access.Query<vPurchase>()
                                .Where(m => m.PurchaseID == purchaseID)
                                .FetchOne();
            
            this.Header = purch;

            var dets = await Access.Query<vPurchaseDetail>()
                                .Where(m => m.PurchaseID == purchaseID)
                                .Fetch();

            this.Details = dets;

            var recv = await Access.Query<ePurchaseReceiving>()
                         .Where(m => m.PurchaseID == purchaseID)
                         .Fetch();

            this.Receivings = recv;

        }

        /// <summary>
        /// Order of work: copy the header into an ePurchase entity, insert or update it, sync
        /// supplier prices, process receivings, write the details, then reload the view. The reload
        /// is copied into the existing Header object, so callers holding that reference see the
        /// computed columns.
        /// </summary>
        public async Task Save()
        {
            var purchase = new ePurchase();
            
            Copy.CopyMembers(this.Header, purchase);
            
            var isNew = purchase.PurchaseID == 0;
            
            if (isNew)
            {
                // CreateID returns the first ID of a block of the requested size, here one;
                // details are stamped with it before they are written.
                purchase.PurchaseID = await this.Access.CreateID(nameof(ePurchase.PurchaseID), int.MaxValue, 1);

                foreach (var detail in Details)
                {
                    detail.PurchaseID = purchase.PurchaseID;

                    await updateItemSupplier(detail);
                }
            }
            
            if (isNew)
            {
                await this.Access.Insert<ePurchase>(purchase);
            }
            else
            {
                await this.Access.Update<ePurchase>(purchase);
            }

            foreach (var detail in Details)
            {
                await updateItemSupplier(detail);
            }
            
            await processReceiving();

            await saveView<ePurchaseDetail, vPurchaseDetail>(this.Details);

            var newPurch = await Access.Query<vPurchase>().Where(m => m.PurchaseID == purchase.PurchaseID).FetchOne();

            Copy.CopyMembers(newPurch, this.Header);
        }
        
        /// <summary>
        /// Back order is recomputed from the new request, e.g. request 10 with 4 received gives
        /// BackOrder 6. An unknown line is ignored silently.
        /// </summary>
        public void ChangeRequestQty(short line, double qty)
        {
            var detail = this.Details.Where(m => m.Line == line).FirstOrDefault();

            if (detail == null) return;

            detail.RequestQty = qty;
            detail.BackOrder = detail.RequestQty - detail.ReceivedQty;
            
            this.CalcTotal();
        }
        
        /// <summary>
        /// Only the unit cost changes; CalcTotal then refreshes the line cost and the subtotal.
        /// </summary>
        public void ChangeUnitCost(short line,decimal unitCost)
        {
            var detail = this.Details.Where(m => m.Line == line).FirstOrDefault();

            if (detail == null) return;

            detail.UnitCost = unitCost;
            


            this.CalcTotal();
        }
        
        /// <summary>
        /// Header fields are copied first, then item fields except SupplierID, so the line keeps
        /// the header's supplier. The price comes from this supplier's record for the item, or from
        /// the item's UnitCostCAD when there is none.
        /// </summary>
        public async Task AddDetail(eStockItem item,double requestQty)
        {
            var det = new vPurchaseDetail();
            
            Copy.CopyMembers(this.Header, det);
            
            Copy.CopyMembers(item, det, nameof(item.SupplierID));

            det.StockItemID = item.StockItemID;
            
            det.RequestQty = requestQty;

            det.BackOrder = requestQty;

            det.Line = getMaxLine();

            var supplierItem = await this.Access.Query<eStockItemSupplier>()
                                                .Where(m => m.StockItemID == item.StockItemID && m.SupplierID==this.Header.SupplierID)
                                                .FetchOne();


            det.UnitCost = supplierItem == null ? item.UnitCostCAD : supplierItem.UnitCost;

            

            this.Details.Add(det);
            
            CalcTotal();
        }
        
        /// <summary>
        /// Same as the async overload, but the caller supplies the unit cost, so no supplier lookup
        /// is made.
        /// </summary>
        public void AddDetail(eStockItem item, double requestQty,decimal unitCost)
        {
            var det = new vPurchaseDetail();

            Copy.CopyMembers(this.Header,det);

            Copy.CopyMembers(item, det, nameof(item.SupplierID));

            det.StockItemID = item.StockItemID;

            det.RequestQty = requestQty;

            det.BackOrder = requestQty;

            det.Line = getMaxLine();

            det.UnitCost = unitCost;

            this.Details.Add(det);

            CalcTotal();
        }
        
        /// <summary>
        /// Drops the line from Details and recalculates; nothing reaches the database until Save
        /// writes Details.
        /// </summary>
        public void DeleteDetail(short line)
        {
            var detail = this.Details.Where(m => m.Line == line).FirstOrDefault();

            if (detail == null)
                return;

            this.Details.Remove(detail);
            
            CalcTotal();
        }
        
        /// <summary>
        /// Line cost uses the requested quantity, not the received one, e.g. unit cost 2.50 times
        /// request 4 gives 10.00. The header subtotal is the sum over all lines.
        /// </summary>
        public void CalcTotal()
        {
            decimal total =0;
            
            foreach(var detail in this.Details)
            {
                detail.Cost = DecimalExtensions.Multiply(detail.UnitCost, detail.RequestQty);

                total = total + detail.Cost;
            }

            this.Header.SubTotal = total;
        }
        
        /// <summary>
        /// Only Created or Pending orders can be deleted; any other status throws before anything
        /// is read.
        /// </summary>
        public async Task DeletePO()
        {
            if(this.Header.STS!=Enum.GetName(typeof(POStatus),POStatus.Created) && this.Header.STS!=Enum.GetName(typeof(POStatus),POStatus.Pending))
            {
                throw new AppException("Cannot Delete Purchase Order With Status {0}", this.Header.STS.ToString());
            }

            var details = await Access.Query<ePurchaseDetail>()
                                 .Where(m => m.PurchaseID == Header.PurchaseID)
                                 .Fetch();


            // Iterates a ToList snapshot so that removing from the fetched list does not alter the
            // sequence being enumerated. The emptied list is written before the header row is
            // deleted.
            foreach(var detail in details.ToList())
            {
                details.Remove(detail);
            }

           

            var poToDelete = new ePurchase();

            Copy.CopyMembers(Header, poToDelete);

            await Access.Write(details);

            await Access.Delete(poToDelete);
        }
        
        /// <summary>
        /// Adds an unsaved receiving (ID 0, costed at the line's unit cost) and updates the line
        /// totals in memory only. For example, request 10 with BackOrder 10, receiving 4 gives
        /// ReceivedQty 4 and BackOrder 6.
        /// </summary>
        public void Receive(short line, double receivedQty, string serial, string location,string batchNumber)
        {
            var detail = this.Details.Where(m => m.Line == line).FirstOrDefault();

            if (detail == null)
                return;



            var rcv = new ePurchaseReceiving();

            rcv.ReceivingID = 0; //--> This is the new identity in the database 
            
            rcv.PurchaseID = this.Header.PurchaseID;

            rcv.Line = line;

            rcv.Location = location;

            rcv.Qty = receivedQty;

            rcv.SN = serial;

            rcv.StockItemID = detail.StockItemID;

            rcv.Time = DateTimeExtensions.Now();

            rcv.UnitCost = detail.UnitCost;

            rcv.UserID = this.Access.UserId;

            rcv.Cost = DecimalExtensions.Multiply(rcv.UnitCost, rcv.Qty);

            rcv.BatchNumber = batchNumber;

            this.Receivings.Add(rcv);
            
            detail.ReceivedQty += rcv.Qty;

            // A zero back order on a line not fully received is first reset to the full request
            // before this receipt is subtracted.
            if(detail.ReceivedQty!=detail.RequestQty && detail.BackOrder==0)
            {
                detail.BackOrder = detail.RequestQty;
            }

            if (detail.BackOrder !=0)
            {
                detail.BackOrder -= rcv.Qty;
            }


        }

        /// <summary>
        /// A blank serial selects quantity-based removal; any other serial selects removal of the
        /// matching serial record.
        /// </summary>
        public void RemoveReceiving(int line,double removeQty, string serial)
        {
            if(string.IsNullOrWhiteSpace(serial))
            {
                RemoveReceiving(line, removeQty);
            }
            else
            {
                RemoveReceiving(line, serial);
            }
        }

        /// <summary>
        /// Finds the receiving for the line by serial, ignoring case, and throws if there is none.
        /// Saved records are queued for inventory reversal. The line totals move by exactly one
        /// unit, whatever the record's Qty.
        /// </summary>
        public void RemoveReceiving(int line, string serial)
        {
            var detail = this.Details.Where(m => m.Line == line).FirstOrDefault();

            if (detail == null)
                return;

            var rcv = this.Receivings.Where(m => m.Line == line && m.SN.Equals(serial,StringComparison.InvariantCultureIgnoreCase)).FirstOrDefault();

            if(rcv==null)
            {
                throw new AppException("Could not find line to delete");
            }

            this.Receivings.Remove(rcv);

            if(rcv.ReceivingID!=0)
            {
                this.ToDeleteReceivings.Add(rcv);
            }

            detail.ReceivedQty--;
            detail.BackOrder++;
        }

        /// <summary>
        /// Works on the first receiving for the line that has no serial. Removing its whole
        /// quantity drops the record; a smaller amount shrinks it, e.g. Qty 5 less 2 leaves 3, and
        /// the cost is recomputed for 3.
        /// </summary>
        public void RemoveReceiving(int line,double removeQty)
        {
            var detail = this.Details.Where(m => m.Line == line).FirstOrDefault();

            if (detail == null)
                return;

            var rcv = this.Receivings.Where(m => m.Line == line && string.IsNullOrEmpty(m.SN)).FirstOrDefault();

            if (rcv == null)
            {
                throw new AppException("Could not find line to delete");
            }

            if (removeQty > rcv.Qty)
            {
                throw new AppException("Cannot remove more qty then was received");
            }
            
            // Given the check above, this is true only when removeQty equals the record's Qty.
            if(rcv.Qty <= removeQty)
            {
                this.Receivings.Remove(rcv);
            }
            else
            {
                rcv.Qty = rcv.Qty - removeQty;
                rcv.Cost = DecimalExtensions.Multiply(rcv.UnitCost, rcv.Qty);
            }

            if(rcv.ReceivingID!=0)
            {
                // A clone carrying only the removed amount is queued, so the reversal covers 2
                // units in the example above, not the 3 that remain.
                var toDelete = Copy.Clone<ePurchaseReceiving>(rcv);
                toDelete.Qty = removeQty;
                toDelete.Cost = DecimalExtensions.Multiply(toDelete.UnitCost, removeQty);
                this.ToDeleteReceivings.Add(toDelete);
            }

            detail.ReceivedQty = detail.ReceivedQty - removeQty;
            detail.BackOrder = detail.BackOrder + removeQty;

        }
        
        /// <summary>
        /// Allocates one ID block for all new receivings and assigns IDs in order, e.g. three new
        /// records with a first ID of 500 get 500, 501 and 502. Each posts a positive Receiving
        /// transaction to the header's warehouse. Queued removals post the negated quantity and
        /// cost, and then every receiving is written.
        /// </summary>
        private async Task processReceiving()
        {
            var invManager = new InventoryManager(this.Access);

            var toAddedList = Receivings.Where(m => m.ReceivingID == 0).ToList();

            int id = await Access.CreateID(nameof(ePurchaseReceiving.ReceivingID), int.MaxValue, toAddedList.Count);

            foreach (var receiving in toAddedList)
            {
                receiving.ReceivingID = id++;

                // The cast to int truncates fractional quantities, e.g. 2.7 is posted as 2.
                await invManager.UpdateInventory(this.Header.WarehouseID, InventoryTxType.Receiving, receiving.StockItemID, receiving.SN, (int)receiving.Qty, receiving.Cost, receiving.ReceivingID);

                
            }

            foreach(var receiving in ToDeleteReceivings)
            {
                // The cast runs before the negation, so 2.7 becomes 2 and then -2.
                await invManager.UpdateInventory(this.Header.WarehouseID, InventoryTxType.Receiving, receiving.StockItemID, receiving.SN, (int)receiving.Qty * -1, receiving.Cost * (-1), receiving.ReceivingID);
            }
            
            await this.Access.Write(this.Receivings);

        }        
        
        private short getMaxLine()
        {
            return (short)(this.Details.Maximum(m => m.Line) + 1);
        }
        
        /// <summary>
        /// Converts each tracked view row into a new entity row and copies the row's tracked state
        /// onto it. Write therefore applies the same change the view row was marked with.
        /// Afterwards the view list accepts its changes.
        /// </summary>
        private async Task saveView<T,TView>(DbList<TView> viewList) where TView : new() where T : new()
        {
            var list = new DbList<T>();

            foreach (var item in viewList.ItemsStates)
            {
                var nItem = new T();

                Copy.CopyMembers(item.Key, nItem);

                list.Add(nItem);

                list.ItemsStates[nItem].State = item.Value.State;

            }

            await this.Access.Write(list);
            viewList.AcceptChanges();
        }

        /// <summary>
        /// A USD currency code, matched ignoring case, sets the item's USD cost; any other code
        /// sets the CAD cost. The change is made only on the fetched object.
        /// </summary>
        private async Task updateStockItemCost(vPurchaseDetail detail)
        {
            var stockItem = await Access.Query<eStockItem>().Where(m => m.StockItemID == detail.StockItemID).FetchOne();

            if(detail.CurrencyCode.Equals("USD",StringComparison.InvariantCultureIgnoreCase))
            {
                stockItem.UnitCostUSD = detail.UnitCost;
            }
            else
            {
                stockItem.UnitCostCAD = detail.UnitCost;
            }

        }
        
        /// <summary>
        /// Keeps the supplier's price for the item in step with the line: an existing record is
        /// updated only when the cost differs, and a missing one is created.
        /// </summary>
        private async Task updateItemSupplier(vPurchaseDetail detail)
        {
            var supplierItem = await Access.Query<eStockItemSupplier>()
                                                .Where(m => m.SupplierID == detail.SupplierID && m.StockItemID == detail.StockItemID)
                                                .FetchOne();

            if(supplierItem!=null)
            {
                if (supplierItem.UnitCost!=detail.UnitCost)
                {
                    supplierItem.UnitCost = detail.UnitCost;
                    await this.Access.Update(supplierItem);
                }
            }
            else
            {
                await this.createItemSupplier(detail);
            }


        }

        private async Task createItemSupplier(vPurchaseDetail detail)
        {
            var supplierItem = new eStockItemSupplier();

            supplierItem.SupplierID = detail.SupplierID;

            supplierItem.StockItemID = detail.StockItemID;

            supplierItem.UnitCost = detail.UnitCost;

            await this.Access.Insert(supplierItem);
        }
        
        /// <summary>
        /// True only when every line has received at least its requested quantity; an order with no
        /// lines also returns true.
        /// </summary>
        public bool CanComplete()
        {
            foreach(var item in this.Details)
            {
                if (item.ReceivedQty < item.RequestQty)
                    return false;
            }

            return true;
        }


    }
}
