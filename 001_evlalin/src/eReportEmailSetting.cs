using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// Holds a report email setting as an ID marked PrimaryKey and a name. The condition and
    /// recipient classes carry the same ReportEmailSettingID to refer to it. Each setter raises
    /// PropertyChanged after storing its value.
    /// </summary>
    public class eReportEmailSetting : INotifyPropertyChanged
    {
        #region OnPropertyChanged        
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion


		private int m_ReportEmailSettingID;
		[PrimaryKey]
		public int ReportEmailSettingID 
		{
			get { return m_ReportEmailSettingID;}
			set 
			{
				m_ReportEmailSettingID = value;
				OnPropertyChanged("ReportEmailSettingID");
			}
		}

		private string m_ReportEmailSettingName;
		public string ReportEmailSettingName 
		{
			get { return m_ReportEmailSettingName;}
			set 
			{
				m_ReportEmailSettingName = value;
				OnPropertyChanged("ReportEmailSettingName");
			}
		}

		/// <summary>
		/// Only the name is defaulted, to String.Empty; the ID starts at 0.
		/// </summary>
		public eReportEmailSetting()
		{
			ReportEmailSettingName = String.Empty;
		}
	}
}
