/*
 * Holds one mileage entry for a technician, with a report date, a distance value, notes and a user
 * name, as properties that raise PropertyChanged on each assignment. Each setter writes the field
 * and then notifies with the property name.
 */
using System;

namespace evlalin
{
    public class vMileage : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// event that we can connect to if we want to be notified when something changes
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        // creates the event invocator
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The event is null when no listener is attached. This check prevents a null call from
            // inside the setters.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

		private int m_MileageID;
		private int m_TechnicianID;
		/// <summary>
		/// RptDate is nullable, so an entry with no date reads as null rather than as a default
		/// date.
		/// </summary>
		private DateTime? m_RptDate;
		/// <summary>
		/// Mileage is a double that accepts any value, including negatives, with no range check.
		/// Adding many entries can show small floating point rounding differences.
		/// </summary>
		private double m_Mileage;
		private string m_Notes;
		private string m_UserName;

		public int MileageID
		{
			get { return m_MileageID; }
            set
            {
                m_MileageID = value;
                OnPropertyChanged("MileageID");
            }
		}

		public int TechnicianID
		{
			get { return m_TechnicianID; }
            set
            {
                m_TechnicianID = value;
                OnPropertyChanged("TechnicianID");
            }
		}

		public DateTime? RptDate
		{
			get { return m_RptDate; }
            set
            {
                m_RptDate = value;
                OnPropertyChanged("RptDate");
            }
		}

		public double Mileage
		{
			get { return m_Mileage; }
            set
            {
                m_Mileage = value;
                OnPropertyChanged("Mileage");
            }
		}

		public string Notes
		{
			get { return m_Notes; }
            set
            {
                m_Notes = value;
                OnPropertyChanged("Notes");
            }
		}

		public string UserName
		{
			get { return m_UserName; }
            set
            {
                m_UserName = value;
                OnPropertyChanged("UserName");
            }
		}


	}
}
