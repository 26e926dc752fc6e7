/*
 * Holds a job's numeric id together with its name and job number, and notifies listeners through
 * PropertyChanged whenever any of the three is assigned.
 */
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eJob : INotifyPropertyChanged
	{
        private int m_JobID;
        private string m_JobName;
        private string m_JobNumber;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Does nothing when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        [PrimaryKey]
        public int JobID
        {
            get { return m_JobID; }
            set
            {
                m_JobID = value;
                this.OnPropertyChanged("JobID");
            }
        }
        public string JobName
        {
            get { return m_JobName; }
            set
            {
                m_JobName = value;
                this.OnPropertyChanged("JobName");
            }
        }
        /// <summary>
        /// JobNumber is kept as a string, so leading zeros or letters pass through unchanged.
        /// </summary>
        public string JobNumber
        {
            get { return m_JobNumber; }
            set
            {
                m_JobNumber = value;
                this.OnPropertyChanged("JobNumber");
            }
        }
		/// <summary>
		/// Both strings start empty rather than null; JobID starts at 0.
		/// </summary>
		public eJob()
        {
            this.JobName = string.Empty;
            this.JobNumber = string.Empty;
        }

	}
}
