/*
 * Holds one tracked item's State and its Original copy, which Write reads for deletes and updates.
 */
namespace System.Data
{
    public class DbItem<T>
    {
        public ItemState State { set; get; }
        public T Original { set; get; }
    }

}
