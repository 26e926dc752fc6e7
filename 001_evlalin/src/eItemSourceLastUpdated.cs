/*
 * Holds, for each Source string marked with PrimaryKeyAttribute, an optional last-update time and
 * an Error text; setters store the value and then raise PropertyChanged with the property name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eItemSourceLastUpdated : INotifyPropertyChanged
	{		
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) {
				PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region Data
		private string m_Source;
		private DateTime? m_SourceLastUpdated;
		private string m_Error;

		#endregion

		#region Public Properties

		[PrimaryKeyAttribute]
		public string Source {
			get { return m_Source; }
			set { m_Source = value; OnPropertyChanged("Source"); }
		}
		
		public DateTime? SourceLastUpdated {
			get { return m_SourceLastUpdated; }
			set { m_SourceLastUpdated = value; OnPropertyChanged("SourceLastUpdated"); }
		}
		
		public string Error {
			get { return m_Error; }
			set { m_Error = value; OnPropertyChanged("Error"); }
		}

		#endregion
		
		/// <summary>
		/// Source and Error start as empty strings, so an unset key reads as empty rather than
		/// null; SourceLastUpdated stays null until assigned.
		/// </summary>
		public eItemSourceLastUpdated()
		{
			Source = string.Empty;
			Error = string.Empty;
		}
	}
}
