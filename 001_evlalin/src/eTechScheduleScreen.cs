/*
 * Describes a schedule screen by ID, name and a grid size in Rows and Columns, raising
 * PropertyChanged on each change.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eTechScheduleScreen : INotifyPropertyChanged
	{
		/// <summary>
		/// The name starts empty; Rows and Columns start at 0, so a new screen has no grid size
		/// until both are set.
		/// </summary>
		public eTechScheduleScreen()
		{
			TechScheduleScreenName = string.Empty;
		}
		
		private int m_TechScheduleScreenID;
		[PrimaryKey]
		public int TechScheduleScreenID
		{
			get
			{
				return m_TechScheduleScreenID;
			}
			set
			{
				m_TechScheduleScreenID = value;
				OnPropertyChanged("TechScheduleScreenID");
			}
		}
		
		private string m_TechScheduleScreenName;
		public string TechScheduleScreenName
		{
			get
			{
				return m_TechScheduleScreenName;
			}
			set
			{
				m_TechScheduleScreenName = value;
				OnPropertyChanged("TechScheduleScreenName");
			}
		}
		
		/// <summary>
		/// No range check is made here; zero or negative counts are stored as given.
		/// </summary>
		private int m_Rows;
		public int Rows
		{
			get
			{
				return m_Rows;
			}
			set
			{
				m_Rows = value;
				OnPropertyChanged("Rows");
			}
		}
		
		private int m_Columns;
		public int Columns
		{
			get
			{
				return m_Columns;
			}
			set
			{
				m_Columns = value;
				OnPropertyChanged("Columns");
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
