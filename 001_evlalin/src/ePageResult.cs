using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// Holds a result code, result text and handler name for one pair of GUID and PagerOrdinal,
    /// both marked PrimaryKey. Each setter stores the value and raises PropertyChanged with the
    /// property name.
    /// </summary>
    public class ePageResult : INotifyPropertyChanged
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


		private string m_GUID;
		[PrimaryKey]
		public string GUID 
		{
			get { return m_GUID;}
			set 
			{
				m_GUID = value;
				OnPropertyChanged("GUID");
			}
		}

		/// <summary>
		/// PagerOrdinal is an int starting at 0, so any unset instance carries ordinal 0 until a
		/// caller assigns a value.
		/// </summary>
		private int m_PagerOrdinal;
		[PrimaryKey]
		public int PagerOrdinal 
		{
			get { return m_PagerOrdinal;}
			set 
			{
				m_PagerOrdinal = value;
				OnPropertyChanged("PagerOrdinal");
			}
		}

		private string m_ResultCode;
		public string ResultCode 
		{
			get { return m_ResultCode;}
			set 
			{
				m_ResultCode = value;
				OnPropertyChanged("ResultCode");
			}
		}

		private string m_ResultText;
		public string ResultText 
		{
			get { return m_ResultText;}
			set 
			{
				m_ResultText = value;
				OnPropertyChanged("ResultText");
			}
		}

		private string m_PageHandler;
		public string PageHandler 
		{
			get { return m_PageHandler;}
			set 
			{
				m_PageHandler = value;
				OnPropertyChanged("PageHandler");
			}
		}

		/// <summary>
		/// PagerOrdinal is left at 0; only the strings are defaulted to String.Empty.
		/// </summary>
		public ePageResult()
		{
			GUID = String.Empty;
			ResultCode = String.Empty;
			ResultText = String.Empty;
			PageHandler = String.Empty;
		}
	}
}
