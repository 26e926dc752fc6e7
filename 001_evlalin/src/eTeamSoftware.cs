/*
 * Pairs a team ID with a software ID, both marked PrimaryKey; with no constructor, both ints start
 * at 0.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eTeamSoftware : INotifyPropertyChanged
	{
		private int m_TeamID;
		[PrimaryKey]
		public int TeamID
		{
			get
			{
				return m_TeamID;
			}
			set
			{
				m_TeamID = value;
				OnPropertyChanged("TeamID");
			}
		}
		
		private int m_SoftwareID;
		[PrimaryKey]
		public int SoftwareID
		{
			get
			{
				return m_SoftwareID;
			}
			set
			{
				m_SoftwareID = value;
				OnPropertyChanged("SoftwareID");
			}
		}
		
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Skips raising when no handler is attached, so setting either ID on an unobserved object
		/// only stores it.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != (null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
