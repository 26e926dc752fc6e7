using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// Links an email address to a report email setting, with ReportEmailSettingID and Email both
    /// carrying PrimaryKey. Each setter stores the value and raises PropertyChanged.
    /// </summary>
    public class eReportEmailSettingRecipient : INotifyPropertyChanged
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

		/// <summary>
		/// Email is stored as given; no format check, trimming or case change happens here.
		/// </summary>
		private string m_Email;
		[PrimaryKey]
		public string Email 
		{
			get { return m_Email;}
			set 
			{
				m_Email = value;
				OnPropertyChanged("Email");
			}
		}

		public eReportEmailSettingRecipient()
		{
			Email = String.Empty;
		}
	}
}
