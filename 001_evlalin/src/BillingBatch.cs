/*
 * Gathers closed work orders into one batch, locking each as it is added, and later marks them all
 * billed, saves them and writes one batch record. AddWorkOrder and RemoveWorkOrder return null on
 * success and a readable message when they refuse, so callers must check the string. Every work
 * order held stays locked until RemoveWorkOrder or Release unlocks it.
 */
namespace evlalin
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;


    public class BillingBatch
    {
        public String LongDescription { get; set; } = "";
        public String ShortDescription { get; set; } = "";


        /// <summary>
        /// Keyed by WorkOrderId, so the batch holds any work order at most once.
        /// </summary>
        private Dictionary<Int32, WorkOrder> WorkOrders = new Dictionary<Int32, WorkOrder>();


        public Int32 Count => this.WorkOrders.Count;


        /// <summary>
        /// The checks run in the order status, duplicate, lock. An order that is not closed or is
        /// already present is never locked a second time, and a failed lock leaves the batch
        /// unchanged.
        /// </summary>
        public async Task<string> AddWorkOrder(WorkOrder workOrder)
        {
            if (workOrder == null)
            {
                throw new ArgumentNullException(nameof(workOrder));
            }

            if (workOrder.WorkOrderStatus != WorkOrderStatus.Closed)
            {
                return $"Work Order {workOrder.WorkOrderIdAsString} has status {workOrder.WorkOrderStatus}, which cannot be billed.";
            }

            if (this.WorkOrders.ContainsKey(workOrder.WorkOrderId))
            {
                return $"Work Order {workOrder.WorkOrderIdAsString} is already present within the this batch.";
            }

            if ((await workOrder.TryLock()).Successful)
            {
                this.WorkOrders[workOrder.WorkOrderId] = workOrder;
                return null;
            }
            else
            {
                return $"Work Order {workOrder.WorkOrderIdAsString} is locked.";
            }
        }


        public async Task<string> RemoveWorkOrder(Int32 workOrderId)
        {
            var workOrder = this.GetWorkOrder(workOrderId);

            if (workOrder == null)
            {
                return $"Work order {WorkOrder.FormatReferenceNumber(workOrderId)} does not exist within this batch.";
            }

            // The order is unlocked before it is removed, so an unlock that throws leaves it in
            // the batch.
            await workOrder.Unlock();

            this.WorkOrders.Remove(workOrderId);

            return null;
        }


        public WorkOrder GetWorkOrder(Int32 workOrderId)
        {
            if(this.WorkOrders.TryGetValue(workOrderId, out WorkOrder workOrder))
            {
                return workOrder;
            }

            return null;
        }


        /// <summary>
        /// Every status is set to Billed before any save. If one save throws, earlier orders are
        /// already saved as billed, later ones are changed only in memory, and no batch record is
        /// written. The record's Access comes from the first work order.
        /// </summary>
        public async Task Save()
        {
            if(this.WorkOrders.Count == 0)
            {
                throw new InvalidOperationException("Cannot save billing batch of no work orders.");
            }

            foreach (var workOrder in this.WorkOrders.Values)
            {
                workOrder.WorkOrderStatus = WorkOrderStatus.Billed;
            }

            foreach (var workOrder in this.WorkOrders.Values)
            {
                await workOrder.Save();
            }

            await this.SaveBillingBatchRecord(this.WorkOrders.FirstOrFail().Value.Access);
        }


        private async Task SaveBillingBatchRecord(Access access)
        {
            // The record holds only a new id from CreateID and the user id of that Access.
            var billingBatch = new eBillingBatch { BillingBatchID = await access.CreateID("BillingBatchID", Int32.MaxValue), UserID = access.UserId };

            var group = new DbListGroup(access);

            group.Add<evlalin.eBillingBatch>(new DbList<evlalin.eBillingBatch> { billingBatch });

            await group.Upload();
        }


        /// <summary>
        /// Unlocks without touching statuses, then empties the batch, so Count becomes zero.
        /// </summary>
        public async Task Release()
        {
            foreach (var workOrder in this.WorkOrders.Values)
            {
                await workOrder.Unlock();
            }

            this.WorkOrders.Clear();
        }
    }
}
