/*
 * Holds one mileage report for a technician: the report date, a distance value and free-text
 * notes, with PropertyChanged raised after each assignment.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;

namespace evlalin
{
	public class eMileage : INotifyPropertyChanged
	{
        private int m_MileageID;
        private int m_TechnicianID;
        /// <summary>
        /// RptDate is nullable and stays null until assigned.
        /// </summary>
        private DateTime? m_RptDate;
        private double m_Mileage;
        private string m_Notes;
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Nothing is raised when no handler is attached.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        [PrimaryKey]
        public int MileageID
        {
            get { return m_MileageID; }
            set
            {
                m_MileageID = value;
                this.OnPropertyChanged("MileageID");
            }
        }
        public int TechnicianID
        {
            get { return m_TechnicianID; }
            set
            {
                m_TechnicianID = value;
                this.OnPropertyChanged("TechnicianID");
            }
        }
        public DateTime? RptDate
        {
            get { return m_RptDate; }
            set
            {
                m_RptDate = value;
                this.OnPropertyChanged("RptDate");
            }
        }
        /// <summary>
        /// Mileage is a double, so fractional values such as 12.5 are kept; no unit or range check
        /// is applied and negative values are stored as given.
        /// </summary>
        public double Mileage
        {
            get { return m_Mileage; }
            set
            {
                m_Mileage = value;
                this.OnPropertyChanged("Mileage");
            }
        }
        public string Notes
        {
            get { return m_Notes; }
            set
            {
                m_Notes = value;
                this.OnPropertyChanged("Notes");
            }
        }
		/// <summary>
		/// Only Notes is set, to an empty string; MileageID and TechnicianID start at 0 and Mileage
		/// at 0.0.
		/// </summary>
		public eMileage()
        {
            this.Notes = string.Empty;
        }

	}
}
