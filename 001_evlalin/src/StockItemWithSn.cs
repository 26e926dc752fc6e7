/*
 * Extends a stock item with a serial number and a warehouse ID. Both values raise a change
 * notification when set, so a bound view can update.
 */
using System.Runtime.CompilerServices;

namespace evlalin
{
    public class StockItemWithSn : eStockItem
    {
        private string m_serialNumber;
        private int m_warehouseID;
        /// <summary>
        /// Stored unchanged; no format or uniqueness is checked here.
        /// </summary>
        public string SerialNumber
        {
            get => m_serialNumber;
            set { m_serialNumber = value; OnPropertyChanged(); }
        }

        public int WarehouseID
        {
            get => m_warehouseID;
            set { m_warehouseID = value; OnPropertyChanged(); }
        }

    }
}
