using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// Holds one numbered condition of a report email setting, with ReportEmailSettingID and
    /// ConditionNumber both carrying PrimaryKey. It adds an integer ConditionType and a descriptor
    /// string. Setters store the value and raise PropertyChanged with the property name.
    /// </summary>
    public class eReportEmailSettingCondition : INotifyPropertyChanged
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

		private int m_ConditionNumber;
		[PrimaryKey]
		public int ConditionNumber 
		{
			get { return m_ConditionNumber;}
			set 
			{
				m_ConditionNumber = value;
				OnPropertyChanged("ConditionNumber");
			}
		}

		/// <summary>
		/// ConditionType is a bare int; this class gives its values no meaning and accepts any int.
		/// </summary>
		private int m_ConditionType;
		public int ConditionType 
		{
			get { return m_ConditionType;}
			set 
			{
				m_ConditionType = value;
				OnPropertyChanged("ConditionType");
			}
		}

		private string m_ConditionDescriptor;
		public string ConditionDescriptor 
		{
			get { return m_ConditionDescriptor;}
			set 
			{
				m_ConditionDescriptor = value;
				OnPropertyChanged("ConditionDescriptor");
			}
		}

		/// <summary>
		/// ConditionDescriptor starts as String.Empty; both key ints and ConditionType start at 0.
		/// </summary>
		public eReportEmailSettingCondition()
		{
			ConditionDescriptor = String.Empty;
		}
	}
}
