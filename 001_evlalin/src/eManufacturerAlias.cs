/*
 * Holds one alternative name for a manufacturer id, raising PropertyChanged after either field is
 * set.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eManufacturerAlias : INotifyPropertyChanged
	{
        private int m_ManufacturerID;
        private string m_AliasName;
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// ManufacturerID and AliasName both carry the PrimaryKey attribute, for example id 7
        /// together with one spelling of its name.
        /// </summary>
        [PrimaryKey]
        public int ManufacturerID
        {
            get { return m_ManufacturerID; }
            set
            {
                m_ManufacturerID = value;
                this.OnPropertyChanged("ManufacturerID");
            }
        }
        [PrimaryKey]
        public string AliasName
        {
            get { return m_AliasName; }
            set
            {
                m_AliasName = value;
                this.OnPropertyChanged("AliasName");
            }
        }
		/// <summary>
		/// AliasName starts empty; ManufacturerID starts at 0.
		/// </summary>
		public eManufacturerAlias()
        {
            this.AliasName = string.Empty;
        }

	}
}
