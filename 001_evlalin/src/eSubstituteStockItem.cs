/*
 * Pairs a stock item ID with a substitute stock item ID, both marked PrimaryKey, so each instance
 * names one substitution link. With no constructor both IDs start at 0. Each assignment raises
 * PropertyChanged with that property's name.
 */
using System.ComponentModel;

namespace evlalin
{
    public class eSubstituteStockItem : INotifyPropertyChanged
    {
        int m_StockItemID;
        int m_SubstituteStockItemID;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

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

        [PrimaryKey]
        public int SubstituteStockItemID
        {
            get { return m_SubstituteStockItemID; }
            set 
            {
                m_SubstituteStockItemID = value;
                OnPropertyChanged("SubstituteStockItemID"); 
            }
        }
    }
}
