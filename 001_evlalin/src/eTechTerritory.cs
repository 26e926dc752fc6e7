/*
 * Links a user ID to a territory ID, both marked PrimaryKey, raising PropertyChanged on each set.
 */
using System.ComponentModel;

namespace evlalin
{
	#region eTechTerritory Class
	
	public class eTechTerritory : INotifyPropertyChanged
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
				// Raised even when the same value is assigned again, so listeners may receive
				// notifications with no real change.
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
	
	#endregion
}
