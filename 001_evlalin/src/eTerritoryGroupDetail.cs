/*
 * Links a territory group ID to a territory ID, both marked PrimaryKey; the pair, not either ID
 * alone, carries the key.
 */
using System.ComponentModel;

namespace evlalin
{
	#region eTerritoryGroupDetail Class
	
	public class eTerritoryGroupDetail : INotifyPropertyChanged
	{
		private int m_TerritoryGroupID;
		[PrimaryKey]
		public int TerritoryGroupID
		{
			get
			{
				return m_TerritoryGroupID;
			}
			set
			{
				m_TerritoryGroupID = value;
				OnPropertyChanged("TerritoryGroupID");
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
			// Does nothing when no handler is attached; the setters call it after storing, so a
			// handler sees the new value.
			if (PropertyChanged != (null))
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
	}
	
	#endregion
}
