/*
 * Links a StockItemID and a SupplierID, both marked PrimaryKey, with a decimal UnitCost, raising
 * PropertyChanged after each value is stored. There is no constructor, so both IDs and the cost
 * start at zero.
 */
using System.ComponentModel;

namespace evlalin
{
    public class eStockItemSupplier : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private int m_StockItemID;
        [PrimaryKey]
        public int StockItemID
        {
            get { return m_StockItemID; }
            set 
            { 
                m_StockItemID = value;
                OnPropertyChanged("StockItemID");
            }
        }

        private int m_SupplierID;
        [PrimaryKey]
        public int SupplierID
        {
            get { return m_SupplierID; }
            set 
            { 
                m_SupplierID = value;
                OnPropertyChanged("SupplierID");
            }
        }

        /// <summary>
        /// Any decimal, including zero or a negative value, is stored as given; nothing ties it to
        /// the cost fields on eStockItem.
        /// </summary>
        private decimal m_UnitCost;
        public decimal UnitCost
        {
            get { return m_UnitCost; }
            set 
            { 
                m_UnitCost = value;
                OnPropertyChanged("UnitCost");
            }
        }

    }
}
