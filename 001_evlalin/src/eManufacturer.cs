/*
 * Holds a manufacturer's id, name and a short code, raising PropertyChanged after each assignment.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eManufacturer : INotifyPropertyChanged
	{
        private int m_ManufacturerID;
        private string m_Name;
        private string m_TwoDigitCode;
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        /// <summary>
        /// ManufacturerID is the PrimaryKey-marked field, and eManufacturerAlias carries a property
        /// of the same name.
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
        public string Name
        {
            get { return m_Name; }
            set
            {
                m_Name = value;
                this.OnPropertyChanged("Name");
            }
        }
        /// <summary>
        /// The setter stores any string as given; no length or format check is made here.
        /// </summary>
        public string TwoDigitCode
        {
            get { return m_TwoDigitCode; }
            set
            {
                m_TwoDigitCode = value;
                this.OnPropertyChanged("TwoDigitCode");
            }
        }
		/// <summary>
		/// Name and TwoDigitCode start as empty strings; ManufacturerID starts at 0.
		/// </summary>
		public eManufacturer()
        {
            this.Name = string.Empty;
            this.TwoDigitCode = string.Empty;
        }

	}
}
