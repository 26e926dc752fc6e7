/*
 * Holds a page format under a name marked PrimaryKey, with subject and format text. Each setter
 * stores the value and raises PropertyChanged with the property's name, even when the value is
 * unchanged.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class ePageFormat : INotifyPropertyChanged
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


		private string m_PageFormatName;
		[PrimaryKey]
		public string PageFormatName 
		{
			get { return m_PageFormatName;}
			set 
			{
				m_PageFormatName = value;
				OnPropertyChanged("PageFormatName");
			}
		}

		private string m_PageSubject;
		public string PageSubject 
		{
			get { return m_PageSubject;}
			set 
			{
				m_PageSubject = value;
				OnPropertyChanged("PageSubject");
			}
		}

		private string m_PageFormat;
		public string PageFormat 
		{
			get { return m_PageFormat;}
			set 
			{
				m_PageFormat = value;
				OnPropertyChanged("PageFormat");
			}
		}

		/// <summary>
		/// All three strings start as String.Empty, so readers of a new instance see empty text
		/// rather than null.
		/// </summary>
		public ePageFormat()
		{
			PageFormatName = String.Empty;
			PageSubject = String.Empty;
			PageFormat = String.Empty;
		}
	}
}
