/*
 * Resolves which call block accounts apply to a store, reading its store and customer links from a
 * view and then the linked account records.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    public static class CallBlocksTools
    {
        /// <summary>
        /// The store's own account first, then its customer's; accounts set to 0 are skipped.
        /// </summary>
        public static async Task<IEnumerable<eCallBlockAccount>> GetApplicableAccounts(Access access, int storeId)
        {
            var info = (await access.Read<vStoreCustomerCallBlockAccount>("*", "StoreID = {0}", "", storeId)).FirstOrDefault();
            // A zero id means no account is linked, so it is dropped; for example, store 5 and
            // customer 5 give [5], and store 0 with customer 7 gives [7].
            var ids = info == null ? new List<int>() : new[] { info.StoreCallBlockAccountID, info.CallBlockAccountID }.Where(id => id != 0).Distinct().ToList();
            if (ids.Count == 0)
                return Enumerable.Empty<eCallBlockAccount>();
            var accounts = await access.Read<eCallBlockAccount>("*", CRCUtil.FormatIDFilter("CallBlockAccountID", ids), "");
            // Puts the records back in the store-then-customer order of ids, dropping any id with
            // no matching record.
            return ids.Select(id => accounts.FirstOrDefault(account => account.CallBlockAccountID == id)).Where(account => account != null).ToList();
        }
    }
}
