using System.ComponentModel;

namespace evlalin
{
	/// <summary>
	/// The ID counters: one row per IDName holding the last ID given out (table eID, made by DbMigration).
	/// </summary>
	public class eID : INotifyPropertyChanged
	{
		private string m_IDName;
		[PrimaryKey]
		public string IDName
		{
			get
			{
				return m_IDName;
			}
			set
			{
				m_IDName = value;
				OnPropertyChanged("IDName");
			}
		}
		
		private int m_CurrentID;
		public int CurrentID
		{
			get
			{
				return m_CurrentID;
			}
			set
			{
				m_CurrentID = value;
				OnPropertyChanged("CurrentID");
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
