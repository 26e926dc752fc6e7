/*
 * Tests call block accounts. CallBlockManager loads and redeems blocks, which changes the balance,
 * the preauthorization status and the transaction log. The second test shows which accounts apply
 * to a store: the store's own account through StoreCallBlockAccountID and its customer's through
 * CallBlockAccountID.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace evlalin.Tests.Core
{
    public class CallBlockTests : IClassFixture<ServerFixture>
    {
        readonly ServerFixture m_Server;

        public CallBlockTests(ServerFixture server)
        {
            m_Server = server;
        }

        [Fact]
        public async Task RedeemingLowersTheBalanceAndAppliesTheHold()
        {
            var access = await m_Server.LoginAsync();
            var account = new CallBlocksAccount(access);
            // Create and Save assign the account id that the rows below refer to.
            account.Create();
            account.Header.AccountName = "Acme blocks";
            await account.Save();
            var id = account.CallBlocksAccountId;
            await access.Insert(new eCustomer { CustomerID = 3, BizName = "Acme", CallBlockAccountID = id });
            await access.Insert(new eStore { StoreID = 30, CustomerID = 3, StoreName = "Acme Downtown" });
            await access.Insert(new eCallBlockPreauthorization { CallBlockPreauthorizationID = 1, CallBlockAccountID = id, WorkOrderID = 1001, Qty = 2, Status = "Pending" });
            await access.Insert(new eCallBlockPreauthorization { CallBlockPreauthorizationID = 2, CallBlockAccountID = id, WorkOrderID = 1002, Qty = 3, Status = "Pending" });

            var manager = new CallBlockManager(access);
            // The account is found through store 30, then customer 3, then the customer's account.
            var header = await manager.GetCallBlockAccount(30);
            await manager.AddTx(header, CallBlockTxType.Load.ToString(), 10, 0, "bought");
            // Loading 10 and redeeming 2 for work order 1001 leaves a balance of 8.
            await manager.AddTx(header, CallBlockTxType.Redeem.ToString(), -2, 1001, "used");

            Assert.Equal(8, header.Balance);
            // 5 matches the balance of 8 less the 3 still held by the pending preauthorization for
            // work order 1002; the redeem marked 1001's preauthorization Applied.
            Assert.Equal(5, await manager.GetAvaiableBalanceForWorkOrder(header, 1001));
            Assert.Equal("Applied", (await access.ReadWhere<eCallBlockPreauthorization>("CallBlockPreauthorizationID = 1")).Single().Status);
            Assert.Equal(new[] { 10, -2 }, (await access.ReadAll<eCallBlockTx>()).Select(t => t.Qty));

            var loaded = new CallBlocksAccount(access);
            await loaded.Load(id);
            Assert.Equal((8, "Acme blocks"), (loaded.Balance, loaded.Header.AccountName));
            loaded.Header.Phone = "555-0100";
            // Saving only a header edit must keep the stored balance at 8.
            await loaded.Save();
            Assert.Equal(8, (await access.ReadWhere<eCallBlockAccount>("CallBlockAccountID = {0}", id)).Single().Balance);
        }

        [Fact]
        public async Task ApplicableAccountsPutTheStoresBeforeTheCustomers()
        {
            var access = await m_Server.LoginAsync();
            await access.Insert(new eCallBlockAccount { CallBlockAccountID = 71, AccountName = "Customer" });
            await access.Insert(new eCallBlockAccount { CallBlockAccountID = 72, AccountName = "Store" });
            await access.Insert(new eCustomer { CustomerID = 7, CallBlockAccountID = 71 });
            await access.Insert(new eStore { StoreID = 70, CustomerID = 7, StoreCallBlockAccountID = 72 });
            await access.Insert(new eStore { StoreID = 77, CustomerID = 7 });

            // Store 70 has its own account and its customer has one, and the store's comes first;
            // store 77 has only the customer's; unknown store 99 gives none.
            Assert.Equal(new[] { "Store", "Customer" }, (await CallBlocksTools.GetApplicableAccounts(access, 70)).Select(a => a.AccountName));
            Assert.Equal(new[] { "Customer" }, (await CallBlocksTools.GetApplicableAccounts(access, 77)).Select(a => a.AccountName));
            Assert.Empty(await CallBlocksTools.GetApplicableAccounts(access, 99));
            // GetCallBlockAccount takes the first applicable account, the store's.
            Assert.Equal("Store", (await new CallBlockManager(access).GetCallBlockAccount(70)).AccountName);
        }
    }
}
