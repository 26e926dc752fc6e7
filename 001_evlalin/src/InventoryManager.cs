/*
 * Concrete manager whose only added behavior is to persist every list by passing it straight to
 * Access.Write.
 */
using System;
using System.Threading.Tasks;
using System.Transactions;

namespace evlalin
{
    public class InventoryManager : InventoryManagerBase
    {
        public InventoryManager(Access access) : base(access)
        {
        }

        protected override async Task Write<T>(DbList<T> list)
        {
            await this.Access.Write<T>(list);
        }
    }
}
