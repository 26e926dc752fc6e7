/*
 * Holds one scheduled payment of a contract revision: a date, a decimal amount and two due times.
 * Each setter stores to its backing field and raises PropertyChanged with the property's name.
 * ContractID, RevisionNumber and ScheduledPaymentNumber carry the PrimaryKey attribute, and the
 * first two have the same names and types as the pair on eContractRevision.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eContractScheduledPayment : INotifyPropertyChanged
	{

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private int m_ContractID;
		[PrimaryKey]
		public int ContractID
		{
			get
			{
				return m_ContractID;
			}
			set
			{
				m_ContractID = value;
				OnPropertyChanged("ContractID");
			}
		}

		private int m_RevisionNumber;
		[PrimaryKey]
		public int RevisionNumber
		{
			get
			{
				return m_RevisionNumber;
			}
			set
			{
				m_RevisionNumber = value;
				OnPropertyChanged("RevisionNumber");
			}
		}

		private int m_ScheduledPaymentNumber;
		/// <summary>
		/// Third part of the key: payments 1 and 2 of revision 3 of contract 42 are keyed (42, 3,
		/// 1) and (42, 3, 2).
		/// </summary>
		[PrimaryKey]
		public int ScheduledPaymentNumber
		{
			get
			{
				return m_ScheduledPaymentNumber;
			}
			set
			{
				m_ScheduledPaymentNumber = value;
				OnPropertyChanged("ScheduledPaymentNumber");
			}
		}

		private DateTime? m_ScheduledDate;
		public DateTime? ScheduledDate
		{
			get
			{
				return m_ScheduledDate;
			}
			set
			{
				m_ScheduledDate = value;
				OnPropertyChanged("ScheduledDate");
			}
		}

		private decimal m_Amount;
		public decimal Amount
		{
			get
			{
				return m_Amount;
			}
			set
			{
				m_Amount = value;
				OnPropertyChanged("Amount");
			}
		}

		private DateTime? m_DueTime;
		public DateTime? DueTime
		{
			get
			{
				return m_DueTime;
			}
			set
			{
				m_DueTime = value;
				OnPropertyChanged("DueTime");
			}
		}

		/// <summary>
		/// DueTime and DueTimeLocal are set separately, and no conversion between them happens
		/// here, so they agree only if the caller sets both.
		/// </summary>
		private DateTime? m_DueTimeLocal;
		public DateTime? DueTimeLocal
		{
			get
			{
				return m_DueTimeLocal;
			}
			set
			{
				m_DueTimeLocal = value;
				OnPropertyChanged("DueTimeLocal");
			}
		}

	}

}
