/*
 * Holds one message record, with sender and receiver user names, an identifier string, entry and
 * send times, type, descriptor, subject, payload, a result text and a success flag, as properties
 * with change notification. Each setter stores its value and then raises PropertyChanged with the
 * property's name. The properties do not depend on one another.
 */
using System;

namespace evlalin
{
    public class vPage : System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// event that we can connect to if we want to be notified when something changes
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        // creates the event invocator
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // This check lets setters run safely while no handler is subscribed to
            // PropertyChanged.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

		/// <summary>
		/// EntryTime and SendTime are nullable and independent, so a record can have an EntryTime
		/// while SendTime is still null.
		/// </summary>
		private DateTime? m_EntryTime;
		private string m_SenderUserName;
		private string m_ReceiverUserName;
		/// <summary>
		/// GUID is held as a plain string. Its format is not checked, and null or empty text is
		/// accepted.
		/// </summary>
		private string m_GUID;
		private DateTime? m_SendTime;
		private string m_PageType;
		private string m_PageDescriptor;
		private string m_Subject;
		private string m_Payload;
		private string m_ResultText;
		/// <summary>
		/// Successful starts false on a new instance. It reads as unsuccessful until it is set to
		/// true.
		/// </summary>
		private bool m_Successful;
		private string m_PageHandler;

		public DateTime? EntryTime
		{
			get { return m_EntryTime; }
            set
            {
                m_EntryTime = value;
                OnPropertyChanged("EntryTime");
            }
		}

		public string SenderUserName
		{
			get { return m_SenderUserName; }
            set
            {
                m_SenderUserName = value;
                OnPropertyChanged("SenderUserName");
            }
		}

		public string ReceiverUserName
		{
			get { return m_ReceiverUserName; }
            set
            {
                m_ReceiverUserName = value;
                OnPropertyChanged("ReceiverUserName");
            }
		}

		public string GUID
		{
			get { return m_GUID; }
            set
            {
                m_GUID = value;
                OnPropertyChanged("GUID");
            }
		}

		public DateTime? SendTime
		{
			get { return m_SendTime; }
            set
            {
                m_SendTime = value;
                OnPropertyChanged("SendTime");
            }
		}

		public string PageType
		{
			get { return m_PageType; }
            set
            {
                m_PageType = value;
                OnPropertyChanged("PageType");
            }
		}

		public string PageDescriptor
		{
			get { return m_PageDescriptor; }
            set
            {
                m_PageDescriptor = value;
                OnPropertyChanged("PageDescriptor");
            }
		}

		public string Subject
		{
			get { return m_Subject; }
            set
            {
                m_Subject = value;
                OnPropertyChanged("Subject");
            }
		}

		/// <summary>
		/// Payload is stored as an unchecked string of any length. Assigning it raises a
		/// notification like any other property.
		/// </summary>
		public string Payload
		{
			get { return m_Payload; }
            set
            {
                m_Payload = value;
                OnPropertyChanged("Payload");
            }
		}

		public string ResultText
		{
			get { return m_ResultText; }
            set
            {
                m_ResultText = value;
                OnPropertyChanged("ResultText");
            }
		}

		public bool Successful
		{
			get { return m_Successful; }
            set
            {
                m_Successful = value;
                OnPropertyChanged("Successful");
            }
		}

		public string PageHandler
		{
			get { return m_PageHandler; }
            set
            {
                m_PageHandler = value;
                OnPropertyChanged("PageHandler");
            }
		}


	}
}
