/*
 * Holds one day's time window for a coverage, keyed by CoverageID and Day through the PrimaryKey
 * attribute, so a coverage can have one detail per distinct Day string. Setters raise
 * PropertyChanged with the property's name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eCoverageDetail : INotifyPropertyChanged
	{

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private int m_CoverageID;
		[PrimaryKey]
		public int CoverageID
		{
			get
			{
				return m_CoverageID;
			}
			set
			{
				m_CoverageID = value;
				OnPropertyChanged("CoverageID");
			}
		}

		private string m_Day;
		[PrimaryKey]
		public string Day
		{
			get
			{
				return m_Day;
			}
			set
			{
				m_Day = value;
				OnPropertyChanged("Day");
			}
		}

		/// <summary>
		/// StartTime and EndTime are nullable and unchecked; nothing here requires either to be set
		/// or StartTime to come before EndTime.
		/// </summary>
		private DateTime? m_StartTime;
		public DateTime? StartTime
		{
			get
			{
				return m_StartTime;
			}
			set
			{
				m_StartTime = value;
				OnPropertyChanged("StartTime");
			}
		}

		private DateTime? m_EndTime;
		public DateTime? EndTime
		{
			get
			{
				return m_EndTime;
			}
			set
			{
				m_EndTime = value;
				OnPropertyChanged("EndTime");
			}
		}

		public eCoverageDetail()
		{
			this.Day = string.Empty;
		}

	}

}
