/*
 * Holds a named coverage record with an IsCustom flag, keyed by CoverageID through the PrimaryKey
 * attribute. Setters raise PropertyChanged with the property's name, and the constructor starts
 * CoverageName as an empty string instead of null.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eCoverage : INotifyPropertyChanged
	{

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private int m_CoverageID;
		[PrimaryKey]
		public int CoverageID
		{
			get
			{
				return m_CoverageID;
			}
			set
			{
				m_CoverageID = value;
				OnPropertyChanged("CoverageID");
			}
		}

		private string m_CoverageName;
		public string CoverageName
		{
			get
			{
				return m_CoverageName;
			}
			set
			{
				m_CoverageName = value;
				OnPropertyChanged("CoverageName");
			}
		}

		private bool m_IsCustom;
		public bool IsCustom
		{
			get
			{
				return m_IsCustom;
			}
			set
			{
				m_IsCustom = value;
				OnPropertyChanged("IsCustom");
			}
		}

		/// <summary>
		/// Goes through the setter, so OnPropertyChanged runs once before any handler can be
		/// attached.
		/// </summary>
		public eCoverage()
		{
			this.CoverageName = string.Empty;
		}

	}

}
