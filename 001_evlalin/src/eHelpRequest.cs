/*
 * Holds one request record: its ID, a work order ID, the requesting user and time, a reason, an
 * int urgency level, a status string, and the handling user and time. Each setter stores its value
 * and raises PropertyChanged with its own name. No setter touches any other property, so setting
 * Status leaves HandledTime and HandledByUserID unchanged.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eHelpRequest: INotifyPropertyChanged
	{
		private int m_HelpRequestID; 
		private int m_WorkOrderID; 
		private int m_RequestUserID; 
		private DateTime? m_RequestTime; 
		private string m_Reason; 
		/// <summary>
		/// No range check is applied, so any int is stored as given, and a new instance holds 0.
		/// </summary>
		private int m_UrgencyLevel; 
		private string m_Status; 
		/// <summary>
		/// An int, not nullable, so before assignment it reads 0 while HandledTime reads null.
		/// </summary>
		private int m_HandledByUserID; 
		private DateTime? m_HandledTime; 

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[PrimaryKey()]
		public int HelpRequestID
		{
			get
			{
				return m_HelpRequestID;
			}
			set
			{
				m_HelpRequestID = value;
				OnPropertyChanged("HelpRequestID");
			}
		}
		public int WorkOrderID
		{
			get
			{
				return m_WorkOrderID;
			}
			set
			{
				m_WorkOrderID = value;
				OnPropertyChanged("WorkOrderID");
			}
		}
		public int RequestUserID
		{
			get
			{
				return m_RequestUserID;
			}
			set
			{
				m_RequestUserID = value;
				OnPropertyChanged("RequestUserID");
			}
		}
		public DateTime? RequestTime
		{
			get
			{
				return m_RequestTime;
			}
			set
			{
				m_RequestTime = value;
				OnPropertyChanged("RequestTime");
			}
		}
		public string Reason
		{
			get
			{
				return m_Reason;
			}
			set
			{
				m_Reason = value;
				OnPropertyChanged("Reason");
			}
		}
		public int UrgencyLevel
		{
			get
			{
				return m_UrgencyLevel;
			}
			set
			{
				m_UrgencyLevel = value;
				OnPropertyChanged("UrgencyLevel");
			}
		}
		public string Status
		{
			get
			{
				return m_Status;
			}
			set
			{
				m_Status = value;
				OnPropertyChanged("Status");
			}
		}
		public int HandledByUserID
		{
			get
			{
				return m_HandledByUserID;
			}
			set
			{
				m_HandledByUserID = value;
				OnPropertyChanged("HandledByUserID");
			}
		}
		public DateTime? HandledTime
		{
			get
			{
				return m_HandledTime;
			}
			set
			{
				m_HandledTime = value;
				OnPropertyChanged("HandledTime");
			}
		}

		/// <summary>
		/// Reason and Status start empty. RequestTime is not set to the current time and stays null
		/// until assigned.
		/// </summary>
		public eHelpRequest()
		{
			Reason = String.Empty;
			Status = String.Empty;
		}
	}
}
