/*
 * Links a time-zone ID string to an alias string, both marked PrimaryKey.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eTimeZoneAlias : INotifyPropertyChanged
	{
		/// <summary>
		/// Both key strings start empty rather than null; eTimeZone uses the same TimeZoneID name.
		/// </summary>
		public eTimeZoneAlias()
		{
			TimeZoneID = string.Empty;
			Alias = string.Empty;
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
		/// Stored as given, with no trimming or case change.
		/// </summary>
		private string m_Alias;
		[PrimaryKey]
		public string Alias
		{
			get
			{
				return m_Alias;
			}
			set
			{
				m_Alias = value;
				OnPropertyChanged("Alias");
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
