/*
 * Records one acknowledgement of a work order line: the work order ID, the line number, the kind,
 * the acknowledging user's ID and the time, keyed by a string GUID. Each setter writes its field
 * and then raises PropertyChanged with the property's name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eWorkOrderAcknowledgement
		: INotifyPropertyChanged
	{
		private string m_GUID;
		private int m_WorkOrderID;
		private int m_LineNumber;
		private string m_AcknowledgeType;
		private int m_AcknowledgingUserID;
		private DateTime? m_AcknowledgeTime;

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// A plain string rather than System.Guid, so it starts empty and no format is checked. It
		/// carries the PrimaryKey attribute.
		/// </summary>
		[PrimaryKey]
		public string GUID
		{
			get
			{
				return m_GUID;
			}
			set
			{
				m_GUID = value;
				OnPropertyChanged("GUID");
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

		/// <summary>
		/// LineNumber and AcknowledgingUserID stay 0, and AcknowledgeTime stays null, on a new
		/// object until a caller assigns them.
		/// </summary>
		public int LineNumber
		{
			get
			{
				return m_LineNumber;
			}
			set
			{
				m_LineNumber = value;
				OnPropertyChanged("LineNumber");
			}
		}

		public string AcknowledgeType
		{
			get
			{
				return m_AcknowledgeType;
			}
			set
			{
				m_AcknowledgeType = value;
				OnPropertyChanged("AcknowledgeType");
			}
		}

		public int AcknowledgingUserID
		{
			get
			{
				return m_AcknowledgingUserID;
			}
			set
			{
				m_AcknowledgingUserID = value;
				OnPropertyChanged("AcknowledgingUserID");
			}
		}

		public DateTime? AcknowledgeTime
		{
			get
			{
				return m_AcknowledgeTime;
			}
			set
			{
				m_AcknowledgeTime = value;
				OnPropertyChanged("AcknowledgeTime");
			}
		}

		public eWorkOrderAcknowledgement()
		{
			this.GUID = string.Empty;
			this.AcknowledgeType = string.Empty;
		}
	}
}
