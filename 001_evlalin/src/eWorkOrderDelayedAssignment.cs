/*
 * Describes a delayed assignment for a work order line to a target, identified by the single
 * PrimaryKey property DelayedAssignmentID. WorkOrderID and LineNumber are plain properties here,
 * not key parts. Each setter writes its backing field first and then raises PropertyChanged, so a
 * handler reading the property sees the new value.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;

namespace evlalin
{
	public class eWorkOrderDelayedAssignment : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		private int m_DelayedAssignmentID;
		[PrimaryKey]
		public int DelayedAssignmentID
		{
			get { return this.m_DelayedAssignmentID; }
			set
			{
				this.m_DelayedAssignmentID = value;
				OnPropertyChanged("DelayedAssignmentID");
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

		private int m_LineNumber;
		public int LineNumber
		{
			get { return this.m_LineNumber; }
			set
			{
				this.m_LineNumber = value;
				OnPropertyChanged("LineNumber");
			}
		}

		private string m_TargetType;
		public string TargetType
		{
			get { return this.m_TargetType; }
			set
			{
				this.m_TargetType = value;
				OnPropertyChanged("TargetType");
			}
		}

		private int m_TargetID;
		public int TargetID
		{
			get { return this.m_TargetID; }
			set
			{
				this.m_TargetID = value;
				OnPropertyChanged("TargetID");
			}
		}

		/// <summary>
		/// Time is nullable; null means no time has been assigned, and nothing here compares it
		/// with the current clock.
		/// </summary>
		private DateTime? m_Time;
		public DateTime? Time
		{
			get { return this.m_Time; }
			set
			{
				this.m_Time = value;
				OnPropertyChanged("Time");
			}
		}

		private int m_CreatingUserID;
		public int CreatingUserID
		{
			get { return this.m_CreatingUserID; }
			set
			{
				this.m_CreatingUserID = value;
				OnPropertyChanged("CreatingUserID");
			}
		}

		/// <summary>
		/// Only TargetType needs a default, being the sole string; TargetID and the other ints
		/// start at 0.
		/// </summary>
		public eWorkOrderDelayedAssignment()
		{
			this.TargetType = string.Empty;
		}
	}
}
