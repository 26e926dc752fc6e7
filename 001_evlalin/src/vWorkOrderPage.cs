/*
 * Stores the values of a single page record: identifiers, attempt count, type and descriptor, send
 * time, payload, result and the sender, receiver and rescinder. Every setter writes its backing
 * field and then raises PropertyChanged with the property name, without comparing against the old
 * value. The class keeps no rules across fields; Successful stays false and ResultText null until
 * assigned.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class vWorkOrderPage : INotifyPropertyChanged
	{
		/// <summary>
		/// GUID and RequestGUID are held as strings, so assigning them does no format check or
		/// parsing.
		/// </summary>
		private string m_GUID;
		/// <summary>
		/// AttemptNumber is only stored; nothing here increments it, and it reads 0 until set.
		/// </summary>
		private int m_AttemptNumber;
		private string m_PageType;
		private string m_PageDescriptor;
		private DateTime? m_SendTime;
		private int m_ReceiverID;
		/// <summary>
		/// Payload is an opaque string; this class never reads or validates its contents.
		/// </summary>
		private string m_Payload;
		private string m_ResultText;
		private bool m_Successful;
		private string m_PageHandler;
		private string m_ReceiverUserName;
		private string m_RequestGUID;
		private int m_RequestWorkOrderID;
		private string m_SenderUserName;
		private string m_RescinderUserName;
		/// <summary>
		/// SenderID and RescinderID are kept apart from the user-name strings above; setting an ID
		/// does not fill in the matching name.
		/// </summary>
		private int m_SenderID;
		private int m_RescinderID;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Invokes the event only when a handler is subscribed; overriding it lets a subclass see
		/// every assignment.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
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

		public int AttemptNumber
		{
			get { return m_AttemptNumber; }
			set
			{
				m_AttemptNumber = value;
				OnPropertyChanged("AttemptNumber");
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

		public DateTime? SendTime
		{
			get { return m_SendTime; }
			set
			{
				m_SendTime = value;
				OnPropertyChanged("SendTime");
			}
		}

		public int ReceiverID
		{
			get { return m_ReceiverID; }
			set
			{
				m_ReceiverID = value;
				OnPropertyChanged("ReceiverID");
			}
		}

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
				// Successful is a plain flag, independent of ResultText; the class does not stop a
				// failure text from sitting beside Successful set to true.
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

		public string ReceiverUserName
		{
			get { return m_ReceiverUserName; }
			set
			{
				m_ReceiverUserName = value;
				OnPropertyChanged("ReceiverUserName");
			}
		}

		public string RequestGUID
		{
			get { return m_RequestGUID; }
			set
			{
				m_RequestGUID = value;
				OnPropertyChanged("RequestGUID");
			}
		}

		public int RequestWorkOrderID
		{
			get { return m_RequestWorkOrderID; }
			set
			{
				m_RequestWorkOrderID = value;
				OnPropertyChanged("RequestWorkOrderID");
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

		public string RescinderUserName
		{
			get { return m_RescinderUserName; }
			set
			{
				m_RescinderUserName = value;
				OnPropertyChanged("RescinderUserName");
			}
		}

		public int SenderID
		{
			get { return m_SenderID; }
			set
			{
				m_SenderID = value;
				OnPropertyChanged("SenderID");
			}
		}

		public int RescinderID
		{
			get { return m_RescinderID; }
			set
			{
				m_RescinderID = value;
				OnPropertyChanged("RescinderID");
			}
		}

	}
}
