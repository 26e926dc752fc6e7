/*
 * Holds a major account's numeric id and name, raising PropertyChanged after either is assigned.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eMajorAccount : INotifyPropertyChanged
	{
        private int m_MajorAccountID;
        private string m_MajorAccountName;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Handlers run synchronously on the setter's thread, after the field has already been
        /// updated.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        [PrimaryKey]
        public int MajorAccountID
        {
            get { return m_MajorAccountID; }
            set
            {
                m_MajorAccountID = value;
                this.OnPropertyChanged("MajorAccountID");
            }
        }
        /// <summary>
        /// No trimming or checks are applied; the setter stores whatever string it is given, null
        /// included.
        /// </summary>
        public string MajorAccountName
        {
            get { return m_MajorAccountName; }
            set
            {
                m_MajorAccountName = value;
                this.OnPropertyChanged("MajorAccountName");
            }
        }
		/// <summary>
		/// The name starts empty rather than null, and MajorAccountID starts at 0.
		/// </summary>
		public eMajorAccount()
        {
            this.MajorAccountName = string.Empty;
        }

	}
}
