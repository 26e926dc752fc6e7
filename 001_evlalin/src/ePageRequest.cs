/*
 * Holds one page request: who sends and receives it (SenderID, ReceiverID), when it was entered,
 * and its subject, payload, type and descriptor text. Every setter stores its value and raises
 * PropertyChanged with the property name, even when the value is unchanged. GUID is the only
 * member marked PrimaryKey.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class ePageRequest : INotifyPropertyChanged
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
		/// SenderID and ReceiverID default to 0 because the constructor does not set them.
		/// </summary>
		private int m_SenderID;
		public int SenderID 
		{
			get { return m_SenderID;}
			set 
			{
				m_SenderID = value;
				OnPropertyChanged("SenderID");
			}
		}

		private int m_ReceiverID;
		public int ReceiverID 
		{
			get { return m_ReceiverID;}
			set 
			{
				m_ReceiverID = value;
				OnPropertyChanged("ReceiverID");
			}
		}

		/// <summary>
		/// EntryTime is nullable and stays null until it is assigned.
		/// </summary>
		private DateTime? m_EntryTime;
		public DateTime? EntryTime 
		{
			get { return m_EntryTime;}
			set 
			{
				m_EntryTime = value;
				OnPropertyChanged("EntryTime");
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

		/// <summary>
		/// Strings start as String.Empty. The PropertyChanged events raised here reach no outside
		/// subscriber, since none can attach before the constructor returns.
		/// </summary>
		public ePageRequest()
		{
			GUID = String.Empty;
			Subject = String.Empty;
			Payload = String.Empty;
			PageType = String.Empty;
			PageDescriptor = String.Empty;
		}
	}
}
