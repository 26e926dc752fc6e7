/*
 * Holds one auto-assign setting: an ID, a name, a Config string and a Status string, each raising
 * PropertyChanged with its own name after the new value is stored. Config and Status are plain
 * text here; nothing in the class parses or checks them.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eAutoAssignSetting : INotifyPropertyChanged
	{
		#region Private Members

		private int m_AutoAssignSettingID;
		private string m_AutoAssignName;
		private string m_Config;
		private string m_Status;
		#endregion

		#region INotifyPropertyChanged Interface

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Fires only if a handler is attached, so setters called before anyone subscribes,
		/// including those in the constructor, notify nobody.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region Public Accessors

		[PrimaryKey]
		public int AutoAssignSettingID
		{
			get
			{
				return m_AutoAssignSettingID;
			}
			set
			{
				m_AutoAssignSettingID = value;
				OnPropertyChanged("AutoAssignSettingID");
			}
		}

		public string AutoAssignName
		{
			get
			{
				return m_AutoAssignName;
			}
			set
			{
				m_AutoAssignName = value;
				OnPropertyChanged("AutoAssignName");
			}
		}

		public string Config
		{
			get
			{
				return m_Config;
			}
			set
			{
				m_Config = value;
				OnPropertyChanged("Config");
			}
		}

		public string Status
		{
			get
			{
				return m_Status;
			}
			set
			{
				m_Status = value;
				OnPropertyChanged("Status");
			}
		}
		#endregion

		#region eAutoAssignSetting Method
		/// <summary>
		/// All three strings start empty instead of null; AutoAssignSettingID starts at 0.
		/// </summary>
		public eAutoAssignSetting()
		{
			this.AutoAssignName = string.Empty;
			this.Config = string.Empty;
			this.Status = string.Empty;
		}
		#endregion
	}
}
