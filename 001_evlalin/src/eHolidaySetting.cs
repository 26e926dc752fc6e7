/*
 * Holds one rule keyed by Country, Province, HolidayName and YearStart (all tagged PrimaryKey),
 * plus a YearEnd and a DateSpecifier string. Each setter stores its value and then raises
 * PropertyChanged with its property's name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eHolidaySetting: INotifyPropertyChanged
	{
		private string m_Country; 
		private string m_Province; 
		private string m_HolidayName; 
		private int m_YearStart; 
		private int m_YearEnd; 
		private string m_DateSpecifier; 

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
		public int YearStart
		{
			get
			{
				return m_YearStart;
			}
			set
			{
				m_YearStart = value;
				OnPropertyChanged("YearStart");
			}
		}
		/// <summary>
		/// Not part of the key and not checked against YearStart, so an end year of 2000 with a
		/// start year of 2010 is stored as given.
		/// </summary>
		public int YearEnd
		{
			get
			{
				return m_YearEnd;
			}
			set
			{
				m_YearEnd = value;
				OnPropertyChanged("YearEnd");
			}
		}
		/// <summary>
		/// Kept as text only; this class does not parse it or turn it into a date.
		/// </summary>
		public string DateSpecifier
		{
			get
			{
				return m_DateSpecifier;
			}
			set
			{
				m_DateSpecifier = value;
				OnPropertyChanged("DateSpecifier");
			}
		}

		/// <summary>
		/// The three key strings and DateSpecifier start empty, and both years start at 0.
		/// </summary>
		public eHolidaySetting()
		{
			Country = String.Empty;
			Province = String.Empty;
			HolidayName = String.Empty;
			DateSpecifier = String.Empty;
		}
	}
}
