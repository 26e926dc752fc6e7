/*
 * Holds one numbered line of a link, naming the item placed on that line, with PropertyChanged
 * raised after each of its three integers is set.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eLinkItem : INotifyPropertyChanged
	{
        private int m_LinkItemID;
        private int m_LineNumber;
        private int m_ItemID;
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        [PrimaryKey]
        public int LinkItemID
        {
            get { return m_LinkItemID; }
            set
            {
                m_LinkItemID = value;
                this.OnPropertyChanged("LinkItemID");
            }
        }
        [PrimaryKey]
        public int LineNumber
        {
            get { return m_LineNumber; }
            set
            {
                m_LineNumber = value;
                this.OnPropertyChanged("LineNumber");
            }
        }
        public int ItemID
        {
            get { return m_ItemID; }
            set
            {
                m_ItemID = value;
                this.OnPropertyChanged("ItemID");
            }
        }
		/// <summary>
		/// The constructor is empty, so all three ids start at 0.
		/// </summary>
		public eLinkItem()
        {
            
        }

	}
}
