/*
 * Pairs an application name with a minimum version string and raises PropertyChanged after each
 * change. Both strings start empty.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eVersionRequirement
		: INotifyPropertyChanged
	{
		private string m_AppName;
		private string m_MinimumVersion;

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		[PrimaryKey]
		public string AppName
		{
			get
			{
				return m_AppName;
			}
			set
			{
				m_AppName = value;
				OnPropertyChanged("AppName");
			}
		}

		/// <summary>
		/// Kept as free text with no parsing or comparing. As plain strings "10.0" sorts before
		/// "9.0", so any ordering of versions needs a parse first.
		/// </summary>
		public string MinimumVersion
		{
			get
			{
				return m_MinimumVersion;
			}
			set
			{
				m_MinimumVersion = value;
				OnPropertyChanged("MinimumVersion");
			}
		}

		public eVersionRequirement()
		{
			this.AppName = string.Empty;
			this.MinimumVersion = string.Empty;
		}
	}
}
