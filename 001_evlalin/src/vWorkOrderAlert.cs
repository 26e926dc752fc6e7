/*
 * Holds one alert attached to a work order: what it targets, when it was created and when it
 * expires, which notification flags are on, and display names for the creating and target users.
 * Each setter stores its value and then raises PropertyChanged with the property's name. No value
 * is checked or derived from another.
 */
using System;
using System.ComponentModel;
using System.Data.Common;

/* BEGIN Using Clauses For Custom And Other Types */
using evlalin;
/* END Using Clauses For Custom And Other Types */

namespace evlalin
{
	public class vWorkOrderAlert : INotifyPropertyChanged
	{
		/* BEGIN Member Variables */
		private int m_WorkOrderID;
		/// <summary>
		/// TargetType and TargetID are stored as a pair, but nothing here checks that TargetID fits
		/// TargetType.
		/// </summary>
		private string m_TargetType;
		private int m_TargetID;
		private int m_CreatingUserID;
		private DateTime? m_CreatedTime;
		/// <summary>
		/// ExpiryTime is null until set, and this class never compares it with the current time. At
		/// this level, a past expiry looks no different from a future one.
		/// </summary>
		private DateTime? m_ExpiryTime;
		/// <summary>
		/// NotifyOnUpdate, NotifyOnExpiry and SendEmail all start false, so a new alert has every
		/// option off until each is set.
		/// </summary>
		private bool m_NotifyOnUpdate;
		private bool m_NotifyOnExpiry;
		private bool m_SendEmail;
		private string m_CreatingUserName;
		private string m_AlertGroupName;
		private string m_TargetUserName;
		/// <summary>
		/// TargetUserEmail is stored apart from SendEmail. Setting SendEmail to true does not
		/// require a non-null address here.
		/// </summary>
		private string m_TargetUserEmail;
		private string m_TargetUserStatus;
		/* END Member Variables */

		/* BEGIN Property Change Handler */
		public event PropertyChangedEventHandler PropertyChanged = null;
		/// <summary>
		/// propertyName has no default here, so every caller must pass the name. The null check on
		/// the event keeps a change with no subscribers from throwing.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if ((PropertyChanged != null))
			{
				// Handlers receive only the name and must read the property to get its value.
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		/* END Property Change Handler */

		/* BEGIN Properties */
		public int WorkOrderID
		{
			get
			{
				return this.m_WorkOrderID;
			}
			set
			{
				this.m_WorkOrderID = value;
				this.OnPropertyChanged("WorkOrderID");
			}
		}

		public string TargetType
		{
			get
			{
				return this.m_TargetType;
			}
			set
			{
				this.m_TargetType = value;
				this.OnPropertyChanged("TargetType");
			}
		}

		public int TargetID
		{
			get
			{
				return this.m_TargetID;
			}
			set
			{
				this.m_TargetID = value;
				this.OnPropertyChanged("TargetID");
			}
		}

		public int CreatingUserID
		{
			get
			{
				return this.m_CreatingUserID;
			}
			set
			{
				this.m_CreatingUserID = value;
				this.OnPropertyChanged("CreatingUserID");
			}
		}

		public DateTime? CreatedTime
		{
			get
			{
				return this.m_CreatedTime;
			}
			set
			{
				this.m_CreatedTime = value;
				this.OnPropertyChanged("CreatedTime");
			}
		}

		public DateTime? ExpiryTime
		{
			get
			{
				return this.m_ExpiryTime;
			}
			set
			{
				// The field is written before the event is raised, so a handler that reads
				// ExpiryTime sees the new expiry.
				this.m_ExpiryTime = value;
				this.OnPropertyChanged("ExpiryTime");
			}
		}

		public bool NotifyOnUpdate
		{
			get
			{
				return this.m_NotifyOnUpdate;
			}
			set
			{
				this.m_NotifyOnUpdate = value;
				this.OnPropertyChanged("NotifyOnUpdate");
			}
		}

		public bool NotifyOnExpiry
		{
			get
			{
				return this.m_NotifyOnExpiry;
			}
			set
			{
				this.m_NotifyOnExpiry = value;
				this.OnPropertyChanged("NotifyOnExpiry");
			}
		}

		public bool SendEmail
		{
			get
			{
				return this.m_SendEmail;
			}
			set
			{
				this.m_SendEmail = value;
				this.OnPropertyChanged("SendEmail");
			}
		}

		public string CreatingUserName
		{
			get
			{
				return this.m_CreatingUserName;
			}
			set
			{
				this.m_CreatingUserName = value;
				this.OnPropertyChanged("CreatingUserName");
			}
		}

		public string AlertGroupName
		{
			get
			{
				return this.m_AlertGroupName;
			}
			set
			{
				this.m_AlertGroupName = value;
				this.OnPropertyChanged("AlertGroupName");
			}
		}

		public string TargetUserName
		{
			get
			{
				return this.m_TargetUserName;
			}
			set
			{
				this.m_TargetUserName = value;
				this.OnPropertyChanged("TargetUserName");
			}
		}

		public string TargetUserEmail
		{
			get
			{
				return this.m_TargetUserEmail;
			}
			set
			{
				this.m_TargetUserEmail = value;
				this.OnPropertyChanged("TargetUserEmail");
			}
		}

		public string TargetUserStatus
		{
			get
			{
				return this.m_TargetUserStatus;
			}
			set
			{
				this.m_TargetUserStatus = value;
				this.OnPropertyChanged("TargetUserStatus");
			}
		}

		/* END Properties */

		/* BEGIN Object Constructor */
		public vWorkOrderAlert()
		{
		}
		/* END Object Constructor */
	} // end of vWorkOrderAlert

} // end of evlalin
