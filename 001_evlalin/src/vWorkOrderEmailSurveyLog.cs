/*
 * Pairs a work order's closing time, reference and account numbers, status and type with a send
 * time and a sending user ID. Two email addresses are also kept. Each setter stores its value and
 * then raises PropertyChanged with its own name. Values are neither checked nor linked to each
 * other, and the empty constructor leaves ints at 0 and strings and times at null.
 */
using System;
using System.ComponentModel;
using System.Data.Common;

/* BEGIN Using Clauses For Custom And Other Types */
using evlalin;
/* END Using Clauses For Custom And Other Types */

namespace evlalin
{
	public class vWorkOrderEmailSurveyLog : INotifyPropertyChanged
	{
		/* BEGIN Member Variables */
		private DateTime? m_ClosedTime;
		/// <summary>
		/// ClosedTimeLocal is kept apart from ClosedTime, and neither is derived from the other.
		/// </summary>
		private DateTime? m_ClosedTimeLocal;
		/// <summary>
		/// ContactEmail and Email are stored independently, and nothing here chooses one over the
		/// other or requires either to be set.
		/// </summary>
		private string m_ContactEmail;
		private string m_PrimaryReferenceNumber;
		private string m_SecondaryReferenceNumber;
		private string m_AccountNumber;
		private string m_ChargeAccountNumber;
		/// <summary>
		/// Status and WorkOrderType are free text with no allowed values enforced.
		/// </summary>
		private string m_Status;
		private string m_WorkOrderType;
		private string m_Email;
		/// <summary>
		/// SendTime stays null and SendingUserID stays 0 until assigned, so on a new object both
		/// read as unset.
		/// </summary>
		private DateTime? m_SendTime;
		private int m_SendingUserID;
		private int m_WorkOrderID;
		/* END Member Variables */

		/* BEGIN Property Change Handler */
		public event PropertyChangedEventHandler PropertyChanged = null;
		/// <summary>
		/// The name must be passed explicitly. When no handler is attached, the null check makes
		/// the call do nothing instead of throwing.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if ((PropertyChanged != null))
			{
				// The args carry only the property name, so handlers read the value back from the
				// property.
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		/* END Property Change Handler */

		/* BEGIN Properties */
		public DateTime? ClosedTime
		{
			get
			{
				return this.m_ClosedTime;
			}
			set
			{
				this.m_ClosedTime = value;
				this.OnPropertyChanged("ClosedTime");
			}
		}

		public DateTime? ClosedTimeLocal
		{
			get
			{
				return this.m_ClosedTimeLocal;
			}
			set
			{
				this.m_ClosedTimeLocal = value;
				this.OnPropertyChanged("ClosedTimeLocal");
			}
		}

		public string ContactEmail
		{
			get
			{
				return this.m_ContactEmail;
			}
			set
			{
				this.m_ContactEmail = value;
				this.OnPropertyChanged("ContactEmail");
			}
		}

		public string PrimaryReferenceNumber
		{
			get
			{
				return this.m_PrimaryReferenceNumber;
			}
			set
			{
				this.m_PrimaryReferenceNumber = value;
				this.OnPropertyChanged("PrimaryReferenceNumber");
			}
		}

		public string SecondaryReferenceNumber
		{
			get
			{
				return this.m_SecondaryReferenceNumber;
			}
			set
			{
				this.m_SecondaryReferenceNumber = value;
				this.OnPropertyChanged("SecondaryReferenceNumber");
			}
		}

		public string AccountNumber
		{
			get
			{
				return this.m_AccountNumber;
			}
			set
			{
				this.m_AccountNumber = value;
				this.OnPropertyChanged("AccountNumber");
			}
		}

		public string ChargeAccountNumber
		{
			get
			{
				return this.m_ChargeAccountNumber;
			}
			set
			{
				this.m_ChargeAccountNumber = value;
				this.OnPropertyChanged("ChargeAccountNumber");
			}
		}

		public string Status
		{
			get
			{
				return this.m_Status;
			}
			set
			{
				this.m_Status = value;
				this.OnPropertyChanged("Status");
			}
		}

		public string WorkOrderType
		{
			get
			{
				return this.m_WorkOrderType;
			}
			set
			{
				this.m_WorkOrderType = value;
				this.OnPropertyChanged("WorkOrderType");
			}
		}

		public string Email
		{
			get
			{
				return this.m_Email;
			}
			set
			{
				this.m_Email = value;
				this.OnPropertyChanged("Email");
			}
		}

		public DateTime? SendTime
		{
			get
			{
				return this.m_SendTime;
			}
			set
			{
				this.m_SendTime = value;
				this.OnPropertyChanged("SendTime");
			}
		}

		public int SendingUserID
		{
			get
			{
				return this.m_SendingUserID;
			}
			set
			{
				this.m_SendingUserID = value;
				this.OnPropertyChanged("SendingUserID");
			}
		}

		public int WorkOrderID
		{
			get
			{
				return this.m_WorkOrderID;
			}
			set
			{
				// The field is updated before the event is raised, so a handler that reads
				// WorkOrderID sees the new ID.
				this.m_WorkOrderID = value;
				this.OnPropertyChanged("WorkOrderID");
			}
		}

		/* END Properties */

		/* BEGIN Object Constructor */
		public vWorkOrderEmailSurveyLog()
		{
		}
		/* END Object Constructor */
	} // end of vWorkOrderEmailSurveyLog

} // end of evlalin
