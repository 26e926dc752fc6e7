using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace evlalin
{
    public static class CallBlocksTools
    {
        /// <summary>
        /// Completes at once with an empty sequence for every store id.
        /// </summary>
        public static Task<IEnumerable<eCallBlockAccount>> GetApplicableAccounts(Access access, int storeId)
        {
            return Task.FromResult(Enumerable.Empty<eCallBlockAccount>());
        }
    }
}
