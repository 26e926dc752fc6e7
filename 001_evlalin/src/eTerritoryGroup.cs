/*
 * Names a territory group by integer ID; eTerritoryGroupDetail pairs the same ID with territory
 * IDs.
 */
using System.ComponentModel;

namespace evlalin
{
	#region eTerritoryGroup Class
	
	public class eTerritoryGroup : INotifyPropertyChanged
	{
		/// <summary>
		/// Only the name is defaulted, to empty; TerritoryGroupID starts at 0.
		/// </summary>
		public eTerritoryGroup()
		{
			TerritoryGroup = string.Empty;
		}
		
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
		
		/// <summary>
		/// Holds the group's name; it is not a key, so two groups may carry the same text.
		/// </summary>
		private string m_TerritoryGroup;
		public string TerritoryGroup
		{
			get
			{
				return m_TerritoryGroup;
			}
			set
			{
				m_TerritoryGroup = value;
				OnPropertyChanged("TerritoryGroup");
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
