/*
 * Holds a category ID marked PrimaryKey and a category name, raising PropertyChanged after each
 * value is stored.
 */
using System.ComponentModel;

namespace evlalin
{
    public class eStockCategory : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// The ID starts at zero and accepts any int, including negative ones.
        /// </summary>
        private int m_CategoryID;
        [PrimaryKey]
        public int CategoryID
        {
            get { return m_CategoryID; }
            set 
            { 
                m_CategoryID = value;
                OnPropertyChanged("CategoryID");
            }
        }

        private string m_CategoryName;
        public string CategoryName
        {
            get { return m_CategoryName; }
            set 
            { 
                m_CategoryName = value;
                OnPropertyChanged("CategoryName");
            }
        }


        /// <summary>
        /// Starts CategoryName as an empty string; the call runs OnPropertyChanged, which finds no
        /// subscriber yet and returns without raising.
        /// </summary>
        public eStockCategory()
        {
            CategoryName = string.Empty;
        }
    }
}
