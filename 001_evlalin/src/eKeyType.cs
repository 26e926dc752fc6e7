/*
 * Holds a key type's id and name, raising PropertyChanged with the property's name after each
 * assignment.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eKeyType : INotifyPropertyChanged
	{
        private int m_KeyTypeID;
        private string m_KeyTypeName;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises nothing when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        [PrimaryKey]
        public int KeyTypeID
        {
            get { return m_KeyTypeID; }
            set
            {
                m_KeyTypeID = value;
                this.OnPropertyChanged("KeyTypeID");
            }
        }
        public string KeyTypeName
        {
            get { return m_KeyTypeName; }
            set
            {
                m_KeyTypeName = value;
                this.OnPropertyChanged("KeyTypeName");
            }
        }
		/// <summary>
		/// KeyTypeName starts as an empty string, so a fresh instance never returns null for it;
		/// KeyTypeID starts at 0.
		/// </summary>
		public eKeyType()
        {
            this.KeyTypeName = string.Empty;
        }

	}
}
