/*
 * Records one auto-billing event that links an AutoBillingSettingID to a WorkOrderID with an
 * optional timestamp, raising PropertyChanged on each assignment.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eAutoBillingRecord : INotifyPropertyChanged
	{
		#region Private Members

		private int m_AutoBillingRecordID;
		private int m_AutoBillingSettingID;
		private int m_WorkOrderID;
		private DateTime? m_DateTime;
		#endregion

		#region INotifyPropertyChanged Interface

		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region Public Accessors

		[PrimaryKey]
		public int AutoBillingRecordID
		{
			get
			{
				return m_AutoBillingRecordID;
			}
			set
			{
				m_AutoBillingRecordID = value;
				OnPropertyChanged("AutoBillingRecordID");
			}
		}

		public int AutoBillingSettingID
		{
			get
			{
				return m_AutoBillingSettingID;
			}
			set
			{
				m_AutoBillingSettingID = value;
				OnPropertyChanged("AutoBillingSettingID");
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
		/// Inside this class an expression using the simple name DateTime binds to this property,
		/// so the System type must be qualified there; in type positions such as the field
		/// declaration the name still means the type.
		/// </summary>
		public DateTime? DateTime
		{
			get
			{
				return m_DateTime;
			}
			set
			{
				m_DateTime = value;
				OnPropertyChanged("DateTime");
			}
		}
		#endregion

		#region eAutoBillingRecord Method
		/// <summary>
		/// Sets nothing: every ID starts at 0 and DateTime at null.
		/// </summary>
		public eAutoBillingRecord()
		{
		}
		#endregion
	}
}
