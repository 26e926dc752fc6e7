/*
 * Keeps call block account balances and the preauthorizations held against them. AddTx takes a
 * lock keyed to the account and reloads the stored account inside it. It then builds the
 * transaction and adds its quantity to the balance. For a redeem tied to a work order, it marks
 * the matching pending preauthorization applied before it saves the transaction and the account.
 * Pending preauthorizations lower the balance available to other work orders, and they can be
 * rejected in bulk by work order.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace evlalin
{
	/// <summary>
	/// The Call Block Manager
	/// </summary>
	/// <remarks>
	/// Use Access.CallBlockManager to get an instance of this object.
	/// </remarks>
	public class CallBlockManager
	{
		/// <summary>
		/// Gets the Access that this object is using.
		/// </summary>
		public Access Access { get; }

		/// <summary>
		/// Initializes a new instance of the <see cref="CallBlockManager"/> class.
		/// </summary>
		/// <param name="access">The Access object.</param>
		public CallBlockManager(Access access)
		{
			Access = access ?? throw new ArgumentNullException(nameof(access));
		}

		/// <summary>
		/// Add a transaction to the call block account.
		/// </summary>
		/// <param name="account">The account.</param>
		/// <param name="txType">Type of the transaction.</param>
		/// <param name="qty">The QTY.</param>
		/// <param name="woID">The work order ID.</param>
		/// <param name="notes">The notes.</param>
		/// <returns>The transaction.</returns>
		/// <exception cref="AppException">This call block account is being used</exception>
		public async Task<eCallBlockTx> AddTx(eCallBlockAccount account, string txType, int qty, int woID, string notes)
		{
			// The key holds the account ID, so concurrent AddTx calls on one account contend for
			// the same lock.
			var temporaryLock = new TemporaryResourceLock(Access, $"CallBlockAccount:{account.CallBlockAccountID}");
			// If the lock can't be acquired, this throws before any record is written.
			if (!await temporaryLock.AttemptToAcquire(5, TimeSpan.FromMilliseconds(10)))
			{
				throw new AppException("This call block account is being used");
			}
			var tx = new eCallBlockTx();
			await temporaryLock.OperateAsync(async () =>
			{
				var latestAccount = (await Access.Read<eCallBlockAccount>("*", "CallBlockAccountID = {0}", "", account.CallBlockAccountID)).FirstOrDefault();
				Copy.CopyMembers(latestAccount, account);
				tx.CallBlockTxID = await Access.CreateID("CallBlockTxID", int.MaxValue, 1);
				tx.CallBlockAccountID = account.CallBlockAccountID;
				tx.WorkOrderID = woID;
				tx.TxType = txType;
				tx.TxTime = DateTime.UtcNow;
				tx.Qty = qty;
				tx.UserID = Access.UserId;
				tx.Notes = notes;
				// Qty is signed. A redeem of -3 on a balance of 10 leaves 7.
				account.Balance += qty;
				if (txType == CallBlockTxType.Redeem.ToString() && woID != 0)
				{
					// Preauthorizations are matched on exact quantity, so the negative redeem qty
					// is made positive. For example, -2 matches a pending preauthorization of 2.
					await ReleasePendingPreauth(account.CallBlockAccountID, woID, Math.Abs(qty), CallBlockPreauthorizationStatus.Applied);
				}
				// The insert and the update both run inside the locked operation.
				await Access.Insert(tx);
				await Access.Update(account);
			});
			return tx;
		}

		public async Task ReleasePendingPreauth(int callBlockAccountID, int woID, int qty, CallBlockPreauthorizationStatus status = CallBlockPreauthorizationStatus.Applied)
		{
			// Only the first matching pending preauthorization is released, and if none matches
			// the method returns without writing.
			var preauth = (await Access.Read<eCallBlockPreauthorization>("*", "CallBlockAccountID = {0} and WorkOrderID = {1} and Qty = {2} and Status = {3}", "", callBlockAccountID, woID, qty, CallBlockPreauthorizationStatus.Pending.ToString())).FirstOrDefault();
			if (preauth == null) { return; }
			preauth.Status = status.ToString();
			preauth.ReleaseTime = DateTime.UtcNow;
			preauth.ReleaseUserID = Access.UserId;
			await Access.Update(preauth);
		}

		public async Task RejectPendingPreauth(List<int> woList)
		{
			// An empty list returns early, before any ID filter is built.
			if (woList.Count == 0) { return; }
			var filter = "Status = {0}";
			filter = filter.AddFilter(CRCUtil.FormatIDFilter("WorkOrderID", woList, false));
			var preauthList = await Access.Read<eCallBlockPreauthorization>("*", filter, "", CallBlockPreauthorizationStatus.Pending.ToString());
			foreach (var preauth in preauthList)
			{
				preauth.Status = CallBlockPreauthorizationStatus.Rejected.ToString();
				preauth.ReleaseTime = DateTime.UtcNow;
				preauth.ReleaseUserID = Access.UserId;
			}
			// All rejected records are written in one call.
			await Access.Write(preauthList);
		}

		public async Task<eCallBlockAccount> GetCallBlockAccount(int storeID)
		{
			var storeCustomerCallBlockInfo = (await Access.Read<vStoreCustomerCallBlockAccount>("*", "StoreID = {0}", "", storeID)).FirstOrDefault();
			if (storeCustomerCallBlockInfo == null) { return null; }
			var callBlockAccountID = storeCustomerCallBlockInfo.StoreCallBlockAccountID;
			// A zero ID means no account, so the store's own account is used first and the
			// customer's account is the fallback.
			if (callBlockAccountID == 0)
			{
				callBlockAccountID = storeCustomerCallBlockInfo.CallBlockAccountID;
			}
			if (callBlockAccountID == 0)
			{
				return null;
			}
			return (await Access.Read<eCallBlockAccount>("*", "CallBlockAccountID = {0}", "", callBlockAccountID)).FirstOrDefault();
		}

		public async Task<int> GetAvaiableBalanceForWorkOrder(eCallBlockAccount account, int woID)
		{
			var available = account.Balance;
			// Holds for the given work order are left out, so its own pending amount is not
			// counted against it. With a balance of 20, 5 pending for work order 7 and 3 for work
			// order 9, work order 7 sees 17.
			var preauthList = await Access.Read<eCallBlockPreauthorization>("*", "CallBlockAccountID = {0} and WorkOrderID <> {1} and Status = {2}", "", account.CallBlockAccountID, woID, CallBlockPreauthorizationStatus.Pending.ToString());
			var pendingTotal = preauthList.Sum(p => p.Qty);
			available -= pendingTotal; // for this woID

			return available;
		}
	}
}
