/*
 * Extends a stock item with a quantity whose setter raises a change notification.
 */
namespace evlalin
{
    public class StockItemSelection : eStockItem
    {
        private int m_qty;
        public int Qty
        {
            get => m_qty;
            set { m_qty = value; OnPropertyChanged(); }
        }

    }
}
