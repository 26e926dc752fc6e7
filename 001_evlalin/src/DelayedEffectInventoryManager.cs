using System.Linq;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace evlalin
{
    /// <summary>
    /// Temporary inventory manager that tracks the effects of manipulation
    /// of the inventory by saving any new or modified <see cref="DbList{T}" />s
    /// in a <see cref="DbListGroup" />
    /// </summary>
    public class DelayedEffectInventoryManager : InventoryManagerBase
    {
        /// <summary>
        /// The <see cref="DbListGroup" /> into which all new and modified
        /// <see cref="DbList{T}" />s are merged
        /// </summary>
        public DbListGroup ListGroup { get; }

        /// <summary>
        /// Initialize a new instance of the
        /// <see cref="DelayedEffectInventoryManager" /> class
        /// </summary>
        /// <param name="access">Database access</param>
        /// <param name="listGroup">
        /// The <see cref="DbListGroup" /> into which all new and modified
        /// <see cref="DbList{T}" />s are merged
        /// </param>
        public DelayedEffectInventoryManager(Access access, DbListGroup listGroup)
            : base(access)
            => ListGroup = listGroup
                ?? throw new System.ArgumentNullException(nameof(listGroup));

        /// <summary>
        /// Merge a new or modified <see cref="DbList{T}" /> into the
        /// <see cref="DbListGroup" />
        /// </summary>
        /// <typeparam name="T">Table object</typeparam>
        /// <param name="list">Table contents in a <see cref="DbList{T}" /></param>
        /// <returns>A task to use to await completion of the merge operation</returns>
        protected override Task Write<T>(DbList<T> list)
        {
            // Lists are keyed by the type name alone, so two table types with the same name in
            // different namespaces would share one entry.
            if (ListGroup.Keys.Contains(typeof(T).Name))
                ListGroup.Get<T>().MergeWith(list);
            else
                ListGroup.Add(list);
            // Nothing is written to the database here; the group is saved later by whoever owns
            // it, so the task completes at once.
            return Task.CompletedTask;
        }
    }
}
