/*
 * Stores an integer ID and a name, and raises PropertyChanged with the property's name from every
 * setter, even when the new value equals the old one.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eEmailSetup: INotifyPropertyChanged
	{
		private int m_EmailGroupID; 
		private string m_EmailGroupName; 

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[PrimaryKey()]
		public int EmailGroupID
		{
			get
			{
				return m_EmailGroupID;
			}
			set
			{
				m_EmailGroupID = value;
				OnPropertyChanged("EmailGroupID");
			}
		}
		public string EmailGroupName
		{
			get
			{
				return m_EmailGroupName;
			}
			set
			{
				m_EmailGroupName = value;
				OnPropertyChanged("EmailGroupName");
			}
		}

		/// <summary>
		/// EmailGroupName starts as an empty string rather than null, and EmailGroupID keeps its
		/// default of 0.
		/// </summary>
		public eEmailSetup()
		{
			EmailGroupName = String.Empty;
		}
	}
}
