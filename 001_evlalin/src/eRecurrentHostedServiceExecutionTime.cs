/*
 * Stores the start time of each service's last execution, keyed by service name, which is the
 * PrimaryKey member. Each setter raises PropertyChanged named after the property.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class eRecurrentHostedServiceExecutionTime : INotifyPropertyChanged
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


		private string m_ServiceName;
		[PrimaryKey]
		public string ServiceName 
		{
			get { return m_ServiceName;}
			set 
			{
				m_ServiceName = value;
				OnPropertyChanged("ServiceName");
			}
		}

		/// <summary>
		/// Null means no start time has been assigned; the constructor leaves it null.
		/// </summary>
		private DateTime? m_LastExecutionStartTime;
		public DateTime? LastExecutionStartTime 
		{
			get { return m_LastExecutionStartTime;}
			set 
			{
				m_LastExecutionStartTime = value;
				OnPropertyChanged("LastExecutionStartTime");
			}
		}

		/// <summary>
		/// ServiceName starts as String.Empty rather than null.
		/// </summary>
		public eRecurrentHostedServiceExecutionTime()
		{
			ServiceName = String.Empty;
		}
	}
}
