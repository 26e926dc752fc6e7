/*
 * Holds one injector setting as a record with the single key WorkOrderInjectorSettingID and four
 * free-text properties: Name, Status, Source and Mapping. The class stores whatever strings it is
 * given and does not parse or check Mapping or Status. Each setter just writes the field and
 * raises PropertyChanged.
 */
using System.Data.SqlClient;
using System.ComponentModel;

namespace evlalin
{
	public class eWorkOrderInjectorSetting : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		private int m_WorkOrderInjectorSettingID;
		[PrimaryKey]
		public int WorkOrderInjectorSettingID
		{
			get { return this.m_WorkOrderInjectorSettingID; }
			set
			{
				this.m_WorkOrderInjectorSettingID = value;
				OnPropertyChanged("WorkOrderInjectorSettingID");
			}
		}

		private string m_Name;
		public string Name
		{
			get { return this.m_Name; }
			set
			{
				this.m_Name = value;
				OnPropertyChanged("Name");
			}
		}

		private string m_Status;
		public string Status
		{
			get { return this.m_Status; }
			set
			{
				this.m_Status = value;
				OnPropertyChanged("Status");
			}
		}

		private string m_Source;
		public string Source
		{
			get { return this.m_Source; }
			set
			{
				this.m_Source = value;
				OnPropertyChanged("Source");
			}
		}

		private string m_Mapping;
		public string Mapping
		{
			get { return this.m_Mapping; }
			set
			{
				this.m_Mapping = value;
				OnPropertyChanged("Mapping");
			}
		}

		/// <summary>
		/// Every string property starts empty, so a fresh instance can be read or bound without
		/// null checks on any of the four.
		/// </summary>
		public eWorkOrderInjectorSetting()
		{
			this.Name = string.Empty;
			this.Status = string.Empty;
			this.Source = string.Empty;
			this.Mapping = string.Empty;
		}
	}
}
