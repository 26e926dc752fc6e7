/*
 * Maps a country and province pair to a NetsuiteID string, raising PropertyChanged after each of
 * the three strings is assigned.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eNetsuiteClassificationMapping : INotifyPropertyChanged
	{
        private string m_Country;
        private string m_Province;
        private string m_NetsuiteID;
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// Country and Province both carry the PrimaryKey attribute, so the pair marks one mapping;
        /// neither value is trimmed or case-folded here.
        /// </summary>
        [PrimaryKey]
        public string Country
        {
            get { return m_Country; }
            set
            {
                m_Country = value;
                this.OnPropertyChanged("Country");
            }
        }
        [PrimaryKey]
        public string Province
        {
            get { return m_Province; }
            set
            {
                m_Province = value;
                this.OnPropertyChanged("Province");
            }
        }
        public string NetsuiteID
        {
            get { return m_NetsuiteID; }
            set
            {
                m_NetsuiteID = value;
                this.OnPropertyChanged("NetsuiteID");
            }
        }
		/// <summary>
		/// All three strings start empty rather than null, so a fresh mapping has empty country,
		/// province and id.
		/// </summary>
		public eNetsuiteClassificationMapping()
        {
            this.Country = string.Empty;
            this.Province = string.Empty;
            this.NetsuiteID = string.Empty;
        }

	}
}
