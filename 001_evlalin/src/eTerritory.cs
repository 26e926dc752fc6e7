/*
 * Describes a territory by integer ID, code, name and province, reporting each assignment through
 * PropertyChanged.
 */
using System.ComponentModel;

namespace evlalin
{
	#region eTerritory Class
	
	public class eTerritory : INotifyPropertyChanged
	{
		/// <summary>
		/// The three strings start empty, so they read as empty rather than null before they are
		/// set.
		/// </summary>
		public eTerritory()
		{
			TerritoryCode = string.Empty;
			TerritoryName = string.Empty;
			Province = string.Empty;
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
		
		/// <summary>
		/// Not marked PrimaryKey; only TerritoryID is, so nothing here prevents duplicate codes.
		/// </summary>
		private string m_TerritoryCode;
		public string TerritoryCode
		{
			get
			{
				return m_TerritoryCode;
			}
			set
			{
				m_TerritoryCode = value;
				OnPropertyChanged("TerritoryCode");
			}
		}
		
		private string m_TerritoryName;
		public string TerritoryName
		{
			get
			{
				return m_TerritoryName;
			}
			set
			{
				m_TerritoryName = value;
				OnPropertyChanged("TerritoryName");
			}
		}
		
		/// <summary>
		/// A plain string with no check against any list of provinces.
		/// </summary>
		private string m_Province;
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
