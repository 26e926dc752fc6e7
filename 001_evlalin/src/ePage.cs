/*
 * Holds one page record: its identifier, send time, type, descriptor, subject, payload, result
 * text, success flag and handler name. Each property is backed by a private field; its setter
 * stores the value and then raises PropertyChanged with the property's name, so listeners such as
 * data-bound views see every assignment. No setter compares the old and new values, so assigning
 * the same value again still raises the event. The constructor sets every string property to
 * String.Empty, leaving SendTime null and Successful false.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class ePage : INotifyPropertyChanged
    {
        #region OnPropertyChanged        
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged synchronously on the calling thread; the null check makes it a
        /// no-op when nothing is subscribed. Because it is virtual, a subclass override also runs
        /// for the assignments the constructor makes.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion


		private string m_GUID;
		/// <summary>
		/// The text passed to OnPropertyChanged in each setter must match the property name
		/// exactly, because listeners receive only that string; renaming a property means updating
		/// the literal too.
		/// </summary>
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

		private DateTime? m_SendTime;
		public DateTime? SendTime 
		{
			get { return m_SendTime;}
			set 
			{
				m_SendTime = value;
				OnPropertyChanged("SendTime");
			}
		}

		private string m_PageType;
		public string PageType 
		{
			get { return m_PageType;}
			set 
			{
				m_PageType = value;
				OnPropertyChanged("PageType");
			}
		}

		private string m_PageDescriptor;
		public string PageDescriptor 
		{
			get { return m_PageDescriptor;}
			set 
			{
				m_PageDescriptor = value;
				OnPropertyChanged("PageDescriptor");
			}
		}

		private string m_Subject;
		public string Subject 
		{
			get { return m_Subject;}
			set 
			{
				m_Subject = value;
				OnPropertyChanged("Subject");
			}
		}

		private string m_Payload;
		public string Payload 
		{
			get { return m_Payload;}
			set 
			{
				m_Payload = value;
				OnPropertyChanged("Payload");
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

		private bool m_Successful;
		public bool Successful 
		{
			get { return m_Successful;}
			set 
			{
				m_Successful = value;
				OnPropertyChanged("Successful");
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

		public ePage()
		{
			GUID = String.Empty;
			PageType = String.Empty;
			PageDescriptor = String.Empty;
			Subject = String.Empty;
			Payload = String.Empty;
			ResultText = String.Empty;
			PageHandler = String.Empty;
		}
	}
}
