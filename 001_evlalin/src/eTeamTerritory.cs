/*
 * Links a team ID to a territory ID, both marked PrimaryKey, and every set raises PropertyChanged.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eTeamTerritory : INotifyPropertyChanged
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
				// The literal passed here must match the property name; renaming TeamID without
				// updating it would leave listeners receiving a name that no longer exists.
				OnPropertyChanged("TeamID");
			}
		}
		
		private int m_TerritoryID;
		[PrimaryKey]
		public int TerritoryID
		{
			get
			{
				return m_TerritoryID;
			}
			set
			{
				m_TerritoryID = value;
				OnPropertyChanged("TerritoryID");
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
