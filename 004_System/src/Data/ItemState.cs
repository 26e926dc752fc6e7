/*
 * Names the four change states of an item: added, deleted, modified or unchanged.
 */
namespace System.Data
{
    public enum ItemState
    {
        Added,
        Deleted,
        Modified,
        Unchanged
    }
}
