/*
 * Stores a latitude and longitude for a user ID at a given time, with the user ID and the time
 * both marked PrimaryKey.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	#region eTechnicianPosition Class
	
	public class eTechnicianPosition : INotifyPropertyChanged
	{
		private int m_UserID;
		[PrimaryKey]
		public int UserID
		{
			get
			{
				return m_UserID;
			}
			set
			{
				m_UserID = value;
				OnPropertyChanged("UserID");
			}
		}
		
		/// <summary>
		/// Non-nullable, so a new instance holds DateTime's default value until set; there is no
		/// constructor to fill it.
		/// </summary>
		private DateTime m_Time;
		[PrimaryKey]
		public DateTime Time
		{
			get
			{
				return m_Time;
			}
			set
			{
				m_Time = value;
				OnPropertyChanged("Time");
			}
		}
		
		/// <summary>
		/// Doubles with no range check; values outside the usual degree ranges are stored as given.
		/// </summary>
		private double m_Latitude;
		public double Latitude
		{
			get
			{
				return m_Latitude;
			}
			set
			{
				m_Latitude = value;
				OnPropertyChanged("Latitude");
			}
		}
		
		private double m_Longitude;
		public double Longitude
		{
			get
			{
				return m_Longitude;
			}
			set
			{
				m_Longitude = value;
				OnPropertyChanged("Longitude");
			}
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != (null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
	}
	
	#endregion
}
