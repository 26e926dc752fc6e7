/*
 * Holds a small snapshot of work-order state, with change notification. Each setter stores its
 * value and then raises PropertyChanged naming that property, even when the value is unchanged. No
 * field is a time, so only System.ComponentModel is imported.
 */
using System.ComponentModel;

namespace evlalin
{
	public class vWorkOrderLineState : INotifyPropertyChanged
	{
		private int m_CustomerID;
		private string m_AccountNumber;
		private string m_ChargeAccountNumber;
		private int m_WorkOrderID;
		private int m_StoreID;
		private string m_StoreName;
		private string m_Status;
		private string m_LineStatus;
		private int m_TechnicianID;

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Invokes the event only when a handler is attached; a subclass can override it to react
		/// to every assignment.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}

		public int CustomerID
		{
			get { return m_CustomerID; }
			set
			{
				m_CustomerID = value;
				OnPropertyChanged("CustomerID");
			}
		}
		public string AccountNumber
		{
			get { return m_AccountNumber; }
			set
			{
				m_AccountNumber = value;
				OnPropertyChanged("AccountNumber");
			}
		}
		/// <summary>
		/// AccountNumber and ChargeAccountNumber are stored independently; neither setter copies
		/// into the other, so an unset ChargeAccountNumber stays null.
		/// </summary>
		public string ChargeAccountNumber
		{
			get { return m_ChargeAccountNumber; }
			set
			{
				m_ChargeAccountNumber = value;
				OnPropertyChanged("ChargeAccountNumber");
			}
		}
		public int WorkOrderID
		{
			get { return m_WorkOrderID; }
			set
			{
				m_WorkOrderID = value;
				OnPropertyChanged("WorkOrderID");
			}
		}
		public int StoreID
		{
			get { return m_StoreID; }
			set
			{
				m_StoreID = value;
				OnPropertyChanged("StoreID");
			}
		}
		public string StoreName
		{
			get { return m_StoreName; }
			set
			{
				m_StoreName = value;
				OnPropertyChanged("StoreName");
			}
		}
		public string Status
		{
			get { return m_Status; }
			set
			{
				m_Status = value;
				OnPropertyChanged("Status");
			}
		}
		/// <summary>
		/// Status and LineStatus are separate strings, and assigning one leaves the other
		/// unchanged.
		/// </summary>
		public string LineStatus
		{
			get { return m_LineStatus; }
			set
			{
				m_LineStatus = value;
				OnPropertyChanged("LineStatus");
			}
		}
		public int TechnicianID
		{
			get { return m_TechnicianID; }
			set
			{
				m_TechnicianID = value;
				OnPropertyChanged("TechnicianID");
			}
		}

	}
}
