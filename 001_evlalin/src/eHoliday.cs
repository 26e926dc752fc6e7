/*
 * Holds one dated entry keyed by four properties tagged PrimaryKey, namely Country, Province,
 * HolidayName and InstanceYear, plus a nullable date. Each setter raises PropertyChanged with its
 * property's name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eHoliday: INotifyPropertyChanged
	{
		private string m_Country; 
		private string m_Province; 
		private string m_HolidayName; 
		private int m_InstanceYear; 
		private DateTime? m_HolidayDate; 

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[PrimaryKey()]
		public string Country
		{
			get
			{
				return m_Country;
			}
			set
			{
				m_Country = value;
				OnPropertyChanged("Country");
			}
		}
		[PrimaryKey()]
		public string Province
		{
			get
			{
				return m_Province;
			}
			set
			{
				m_Province = value;
				OnPropertyChanged("Province");
			}
		}
		[PrimaryKey()]
		public string HolidayName
		{
			get
			{
				return m_HolidayName;
			}
			set
			{
				m_HolidayName = value;
				OnPropertyChanged("HolidayName");
			}
		}
		[PrimaryKey()]
		public int InstanceYear
		{
			get
			{
				return m_InstanceYear;
			}
			set
			{
				m_InstanceYear = value;
				OnPropertyChanged("InstanceYear");
			}
		}
		/// <summary>
		/// Not checked against InstanceYear, so a date that falls in another year is stored as
		/// given.
		/// </summary>
		public DateTime? HolidayDate
		{
			get
			{
				return m_HolidayDate;
			}
			set
			{
				m_HolidayDate = value;
				OnPropertyChanged("HolidayDate");
			}
		}

		/// <summary>
		/// The three key strings start empty, InstanceYear starts at 0 and HolidayDate starts null.
		/// </summary>
		public eHoliday()
		{
			Country = String.Empty;
			Province = String.Empty;
			HolidayName = String.Empty;
		}
	}
}
