/*
 * Holds one alert record for a work order as a set of change-notifying properties. Each setter
 * stores the value in its backing field and then raises PropertyChanged with the property's name,
 * so bound listeners can refresh. WorkOrderID, TargetType and TargetID carry the PrimaryKey
 * attribute and together form the record's key. The class does no validation of its own.
 */
using System;
using System.Data.SqlClient;
using System.ComponentModel;

namespace evlalin
{
	public class eWorkOrderAlert : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged only when at least one handler is attached; the null check avoids
		/// a NullReferenceException on instances nobody has subscribed to, such as during
		/// construction. Listeners match on the name passed, so each literal must equal its
		/// property's name if a property is renamed.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		private int m_WorkOrderID;
		[PrimaryKey]
		public int WorkOrderID
		{
			get { return this.m_WorkOrderID; }
			set
			{
				this.m_WorkOrderID = value;
				OnPropertyChanged("WorkOrderID");
			}
		}

		private string m_TargetType;
		[PrimaryKey]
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
		[PrimaryKey]
		public int TargetID
		{
			get { return this.m_TargetID; }
			set
			{
				this.m_TargetID = value;
				OnPropertyChanged("TargetID");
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
		/// Nullable, so a new alert has no created or expiry time until one is assigned; the class
		/// never fills either in.
		/// </summary>
		private DateTime? m_CreatedTime;
		public DateTime? CreatedTime
		{
			get { return this.m_CreatedTime; }
			set
			{
				this.m_CreatedTime = value;
				OnPropertyChanged("CreatedTime");
			}
		}

		private DateTime? m_ExpiryTime;
		public DateTime? ExpiryTime
		{
			get { return this.m_ExpiryTime; }
			set
			{
				this.m_ExpiryTime = value;
				OnPropertyChanged("ExpiryTime");
			}
		}

		/// <summary>
		/// NotifyOnUpdate, NotifyOnExpiry and SendEmail are independent flags starting false;
		/// setting one does not change the others.
		/// </summary>
		private bool m_NotifyOnUpdate;
		public bool NotifyOnUpdate
		{
			get { return this.m_NotifyOnUpdate; }
			set
			{
				this.m_NotifyOnUpdate = value;
				OnPropertyChanged("NotifyOnUpdate");
			}
		}

		private bool m_NotifyOnExpiry;
		public bool NotifyOnExpiry
		{
			get { return this.m_NotifyOnExpiry; }
			set
			{
				this.m_NotifyOnExpiry = value;
				OnPropertyChanged("NotifyOnExpiry");
			}
		}

		private bool m_SendEmail;
		public bool SendEmail
		{
			get { return this.m_SendEmail; }
			set
			{
				this.m_SendEmail = value;
				OnPropertyChanged("SendEmail");
			}
		}

		/// <summary>
		/// Starts TargetType, the only string property, as empty rather than null; the ints start
		/// at 0, the bools at false and the times at null.
		/// </summary>
		public eWorkOrderAlert()
		{
			this.TargetType = string.Empty;
		}
	}
}
