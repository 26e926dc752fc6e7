/*
 * Holds one name/value pair, with GUID and PropertyName both carrying the PrimaryKey attribute,
 * plus a created time and a modified time. Each setter stores the value and then raises
 * PropertyChanged with the literal property name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class ePageExtraProperty : INotifyPropertyChanged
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

		private string m_PropertyName;
		[PrimaryKey]
		public string PropertyName 
		{
			get { return m_PropertyName;}
			set 
			{
				m_PropertyName = value;
				OnPropertyChanged("PropertyName");
			}
		}

		private string m_PropertyValue;
		public string PropertyValue 
		{
			get { return m_PropertyValue;}
			set 
			{
				m_PropertyValue = value;
				OnPropertyChanged("PropertyValue");
			}
		}

		/// <summary>
		/// CreatedTime and ModifiedTime stay null after construction; nothing in this class fills
		/// them in or keeps them in order.
		/// </summary>
		private DateTime? m_CreatedTime;
		public DateTime? CreatedTime 
		{
			get { return m_CreatedTime;}
			set 
			{
				m_CreatedTime = value;
				OnPropertyChanged("CreatedTime");
			}
		}

		private DateTime? m_ModifiedTime;
		public DateTime? ModifiedTime 
		{
			get { return m_ModifiedTime;}
			set 
			{
				m_ModifiedTime = value;
				OnPropertyChanged("ModifiedTime");
			}
		}

		/// <summary>
		/// Only the three strings are defaulted to String.Empty; the setters still accept null
		/// afterwards.
		/// </summary>
		public ePageExtraProperty()
		{
			GUID = String.Empty;
			PropertyName = String.Empty;
			PropertyValue = String.Empty;
		}
	}
}
