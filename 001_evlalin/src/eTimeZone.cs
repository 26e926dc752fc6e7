/*
 * Stores a serialized string for a string time-zone ID, marked PrimaryKey, with an optional upload
 * time.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eTimeZone : INotifyPropertyChanged
	{
		/// <summary>
		/// Both strings start empty; UploadTime stays null until set.
		/// </summary>
		public eTimeZone()
		{
			TimeZoneID = string.Empty;
			SerializedString = string.Empty;
		}
		
		private string m_TimeZoneID;
		[PrimaryKey]
		public string TimeZoneID
		{
			get
			{
				return m_TimeZoneID;
			}
			set
			{
				m_TimeZoneID = value;
				OnPropertyChanged("TimeZoneID");
			}
		}
		
		/// <summary>
		/// Kept as opaque text; this class neither serializes nor parses it, so producing and
		/// reading the format is up to the caller.
		/// </summary>
		private string m_SerializedString;
		public string SerializedString
		{
			get
			{
				return m_SerializedString;
			}
			set
			{
				m_SerializedString = value;
				OnPropertyChanged("SerializedString");
			}
		}
		
		private DateTime? m_UploadTime;
		public DateTime? UploadTime
		{
			get
			{
				return m_UploadTime;
			}
			set
			{
				m_UploadTime = value;
				OnPropertyChanged("UploadTime");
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
}
