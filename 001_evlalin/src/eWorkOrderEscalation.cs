/*
 * Records one escalation of a work order from one user to another. Its single PrimaryKey property,
 * WorkOrderEscalationID, is a string rather than an int. Each setter stores the value and raises
 * PropertyChanged with a literal property name that must stay in step with the property if it is
 * renamed.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;

namespace evlalin
{
	public class eWorkOrderEscalation : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		private string m_WorkOrderEscalationID;
		[PrimaryKey]
		public string WorkOrderEscalationID
		{
			get { return this.m_WorkOrderEscalationID; }
			set
			{
				this.m_WorkOrderEscalationID = value;
				OnPropertyChanged("WorkOrderEscalationID");
			}
		}

		private int m_WorkOrderID;
		public int WorkOrderID
		{
			get { return this.m_WorkOrderID; }
			set
			{
				this.m_WorkOrderID = value;
				OnPropertyChanged("WorkOrderID");
			}
		}

		/// <summary>
		/// Nothing here checks FromUserID against ToUserID, so both may hold the same value, and
		/// EscalationTime may stay null while they are set.
		/// </summary>
		private int m_FromUserID;
		public int FromUserID
		{
			get { return this.m_FromUserID; }
			set
			{
				this.m_FromUserID = value;
				OnPropertyChanged("FromUserID");
			}
		}

		private int m_ToUserID;
		public int ToUserID
		{
			get { return this.m_ToUserID; }
			set
			{
				this.m_ToUserID = value;
				OnPropertyChanged("ToUserID");
			}
		}

		private DateTime? m_EscalationTime;
		public DateTime? EscalationTime
		{
			get { return this.m_EscalationTime; }
			set
			{
				this.m_EscalationTime = value;
				OnPropertyChanged("EscalationTime");
			}
		}

		private string m_EscalationType;
		public string EscalationType
		{
			get { return this.m_EscalationType; }
			set
			{
				this.m_EscalationType = value;
				OnPropertyChanged("EscalationType");
			}
		}

		/// <summary>
		/// Sets the string key to empty, so a new escalation has a non-null but blank ID until one
		/// is assigned; EscalationType starts empty the same way.
		/// </summary>
		public eWorkOrderEscalation()
		{
			this.WorkOrderEscalationID = string.Empty;
			this.EscalationType = string.Empty;
		}
	}
}
