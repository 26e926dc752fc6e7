/*
 * Tests WorkOrder against a server fixture: saving a new order with remarks, closing it through a
 * completed line, tags and cancel time, CollectionProxy write-back in memory, orders built from a
 * store, progress detection and the server notice it triggers, resource locks between two users,
 * and page requests. Order 1001 comes from the fixture's data.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using evlalin.WorkOrders.Progression;
using Xunit;

namespace evlalin.Tests.Core
{
    public class WorkOrderTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public WorkOrderTests(ServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public async Task CreatedWorkOrderSavesWithAuditRowsAndLoadsBack()
        {
            var access = await m_Server.LoginAsync();
            var wo = WorkOrder.CreateWithoutStore(access);
            var line = wo.CreateNewLine();
            line.TechnicianID = 1;
            // The remark is added before the first Save and gets its id from the server, which the
            // header then records as its first remark.
            await wo.AddRemark(WorkOrderRemarkType.External, "Printer jams");
            await wo.Save();

            var loaded = new WorkOrder(access);
            await loaded.Load(wo.WorkOrderId);
            Assert.Equal("Open", loaded.Header.Status);
            Assert.Equal(("Open", 1), (Assert.Single(loaded.Lines).Status, loaded.Lines[0].TechnicianID));
            Assert.True(Assert.Single(loaded.Remarks).WorkOrderRemarkID > 0);
            // The order loads no shipments or expenses, so none belongs to its line.
            Assert.Throws<ArgumentException>(() => loaded.GetLine(1).DeleteShipment(new eWorkOrderLineShipment { LineNumber = 1 }));
            Assert.Throws<ArgumentException>(() => loaded.GetLine(1).DeleteExpense(new eWorkOrderLineExpense { LineNumber = 1 }));
            Assert.Equal(loaded.Remarks[0].WorkOrderRemarkID, loaded.Header.FirstRemarkID);
            // Saving also writes a technician assignment for user 1 and an audit change group with
            // its changes.
            Assert.Single(await access.ReadWhere<eTechnicianAssignment>("WorkOrderID = {0} AND UserID = 1", wo.WorkOrderId));
            var group = Assert.Single(await access.ReadWhere<eChangeGroup>("PrimaryTable = 'eWorkOrder' AND PrimaryID = {0}", wo.WorkOrderId));
            Assert.NotEmpty(await access.ReadWhere<eChange>("ChangeGroupUID = {0}", group.ChangeGroupUID));

            loaded.Lines[0].CompleteTime = DateTime.UtcNow;
            var again = loaded.AddLineFromSuspension(loaded.Lines[0]);
            Assert.Equal((2, 1), (again.LineNumber, again.TechnicianID));
            loaded.Lines.Remove(again);
            await loaded.Save();
            var closed = (await access.ReadWhere<eWorkOrder>("WorkOrderID = {0}", wo.WorkOrderId)).Single();
            Assert.Equal("Closed", closed.Status);
            Assert.NotNull(closed.ClosedTime);
            Assert.Equal(1, closed.LineCompleteTechnicianID);

            // A new open line leaves the header on the line completed last; a header-only load brings the tags.
            loaded.CreateNewLine().TechnicianID = 2;
            loaded.Tags.Set(WorkOrderTagNamespace.Default, "po", "PO-7");
            await loaded.Save();
            var reopened = (await access.ReadWhere<eWorkOrder>("WorkOrderID = {0}", wo.WorkOrderId)).Single();
            Assert.Equal((closed.LineCompleteTime, 1), (reopened.LineCompleteTime, reopened.LineCompleteTechnicianID));
            var header = new WorkOrder(access);
            await header.LoadHeader(wo.WorkOrderId);
            Assert.Equal("PO-7", header.Tags.Get(WorkOrderTagNamespace.Default, "po"));

            // A canceled order saved again keeps the time it was canceled.
            loaded.WorkOrderStatus = WorkOrderStatus.Canceled;
            await loaded.Save();
            var canceledTime = loaded.Header.CanceledTime;
            // The pause would make a re-stamped time differ, so equality shows the second Save
            // kept the first cancel time.
            await Task.Delay(20);
            await loaded.Save();
            Assert.Equal((canceledTime != null, canceledTime), (true, loaded.Header.CanceledTime));
        }

        [Fact]
        public void LineProxyWritesAssignedAndInsertedLinesAndTheirEditsBack()
        {
            var lines = new global::System.Data.DbList<eWorkOrderLine> { new eWorkOrderLine { LineNumber = 1 } };
            // The proxy wraps the list, and BindDefaultHandlers matches a proxy item to a list
            // item by line number.
            var proxy = new CollectionProxy<eWorkOrderLine, eWorkOrderLine, global::System.Data.DbList<eWorkOrderLine>>(lines);
            proxy.BindDefaultHandlers((line, p) => line.LineNumber == p.LineNumber);
            proxy[0] = new eWorkOrderLine { LineNumber = 2 };
            proxy[0].TechnicianID = 7;
            proxy.Insert(0, new eWorkOrderLine { LineNumber = 3 });
            proxy[0].TechnicianID = 8;
            Assert.Equal(new[] { (3, 8), (2, 7) }, lines.Select(l => (l.LineNumber, l.TechnicianID)));
        }

        [Fact]
        public async Task OrderFromAStoreTakesItsAddressAndDefaultRemarks()
        {
            var access = await m_Server.LoginAsync();
            await access.Insert(new eCustomer { CustomerID = 40, BizName = "Delta" });
            await access.Insert(new eStore { StoreID = 40, CustomerID = 40, StoreName = "Delta North", City = "Laval", Phone = "5145550100" });
            await access.Insert(new eCustomerDefaultWorkOrderRemark { CustomerID = 40, RemarkNumber = 1, RemarkType = "External", Content = "Ask for the manager" });
            var store = (await access.ReadWhere<vCustomerStore>("StoreID = {0}", 40)).Single();

            var wo = WorkOrder.CreateFromStore(access, store);
            // The header copies the store's name, city and phone, the phone as ContactPhone.
            Assert.Equal(("Delta North", "Laval", "5145550100"), (wo.Header.StoreName, wo.Header.City, wo.Header.ContactPhone));
            await wo.Save();
            var remark = (await access.ReadWhere<eWorkOrderRemark>("WorkOrderID = {0}", wo.WorkOrderId)).Single();
            // Saving adds the customer's default remark under the user name System.
            Assert.Equal(("Ask for the manager", "System"), (remark.Content, remark.UserName));
        }

        [Fact]
        public async Task SaveDetectsProgressAndNotifiesTheServer()
        {
            var access = await m_Server.LoginAsync();
            var wo = new WorkOrder(access);
            await wo.Load(1001);
            wo.Lines[0].TechnicianID = 2;
            wo.Lines[0].ArrivalTime = DateTime.UtcNow;
            await wo.AddRemark(WorkOrderRemarkType.Internal, "Checked stock");
            // The internal remark does not count as NewRemark; the technician change and arrival
            // time do.
            Assert.Equal(new[] { WorkOrderProgress.TechAssigned, WorkOrderProgress.TechArrivedOnSite },
                WorkOrderProgression.GetWorkOrderProgress(wo).OrderBy(p => p));

            await wo.AddRemark(WorkOrderRemarkType.External, "On my way");
            Assert.Contains(WorkOrderProgress.NewRemark, WorkOrderProgression.GetWorkOrderProgress(wo));
            await wo.Save();

            // The notice arrives after Save returns, so this polls for up to 5 seconds in 100 ms
            // steps.
            for (int i = 0; i < 50 && !m_Server.Server.Api.Notifications.Any(n => n.Contains("work order 1001")); i++)
                await Task.Delay(100);
            var notice = Assert.Single(m_Server.Server.Api.Notifications, n => n.Contains("work order 1001"));
            Assert.Contains("TechAssigned", notice);
            Assert.Contains("NewRemark", notice);
            Assert.Contains(await access.ReadWhere<eWorkOrderRemark>("WorkOrderID = {0}", 1001),
                r => r.Content == "Technician on Line: 1 has changed from: Tina Tech to: Sam Super");
        }

        [Fact]
        public async Task LockIsRefusedNamingTheHolder()
        {
            var tech = await m_Server.LoginAsync();
            var super = await m_Server.LoginAsync("super@example.com", "Secret#2");
            var held = new WorkOrder(tech);
            await held.Load(1001);
            await held.Lock();

            var wanted = new WorkOrder(super);
            await wanted.Load(1001);
            // TryLock reports failure, while Lock throws with the holder's name and how long ago
            // the lock was taken.
            Assert.False((await wanted.TryLock()).Successful);
            var ex = await Assert.ThrowsAsync<LockAcquisitionFailureException>(() => wanted.Lock());
            Assert.StartsWith("Resource is locked by Tina Tech as of ", ex.Message);
            Assert.EndsWith("(just now).", ex.Message);
            // A name resolver replaces the holder's name; it receives user id 1.
            ex = await Assert.ThrowsAsync<LockAcquisitionFailureException>(() => wanted.Lock(id => Task.FromResult("user " + id)));
            Assert.StartsWith("Resource is locked by user 1 ", ex.Message);

            var temporary = new TemporaryResourceLock(super, held.ResourceDescriptor);
            // While the tech holds the lock, this bounded attempt fails.
            Assert.False(await temporary.AttemptToAcquire(2, TimeSpan.FromMilliseconds(5)));
            await held.Unlock();
            Assert.True(await temporary.AttemptToAcquire());
            await temporary.OperateAsync(() => { });
            // OperateAsync released the temporary lock, so the tech can take it again.
            Assert.True((await held.TryLock()).Successful);
            await held.Unlock();
        }

        [Fact]
        public async Task PagesAreWrittenRescindedAndAcknowledgedOnce()
        {
            var access = await m_Server.LoginAsync();
            var wo = new WorkOrder(access);
            await wo.Load(1001);
            // Receiver 2 appears twice but gets one page.
            await wo.Page(new[] { 1, 2, 2 });
            var pages = await access.ReadWhere<eWorkOrderPageRequest>("WorkOrderID = {0}", 1001);
            Assert.Equal(new[] { 1, 2 }, pages.Select(p => p.ReceiverID).OrderBy(id => id));
            Assert.All(pages, p => Assert.Equal("Pending", p.Status));

            var toTech = pages.Single(p => p.ReceiverID == 1).GUID;
            var toSuper = pages.Single(p => p.ReceiverID == 2).GUID;
            // User 1 accepts the page addressed to them; with none left pending, the second call
            // returns false.
            Assert.True(await WorkOrderTools.AcceptAllPageRequestsForSelf(wo));
            Assert.False(await WorkOrderTools.AcceptAllPageRequestsForSelf(wo));
            // The acknowledged page cannot be rescinded; the pending one can, and it records user
            // 1 as rescinder.
            Assert.False(await wo.RescindPage(toTech));
            Assert.True(await wo.RescindPage(toSuper));

            pages = await access.ReadWhere<eWorkOrderPageRequest>("WorkOrderID = {0}", 1001);
            Assert.Equal("Acknowledged", pages.Single(p => p.GUID == toTech).Status);
            Assert.Equal(("Rescinded", 1), (pages.Single(p => p.GUID == toSuper).Status, pages.Single(p => p.GUID == toSuper).RescinderID));
            // One acknowledgement row exists for the tech's page, though acceptance ran twice.
            Assert.Equal(1, Assert.Single(await access.ReadWhere<eWorkOrderPageAcknowledgement>("GUID = {0}", toTech)).AcknowledgingUserID);
        }
    }
}
