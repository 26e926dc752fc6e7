/*
 * Holds one expense entry on a work order line, keyed by WorkOrderID, LineNumber and
 * ExpenseNumber, all three marked PrimaryKey. ExpenseAmount is a decimal, so a value such as 0.1
 * is held exactly rather than as a binary approximation. It is stored as given, with no sign or
 * range check. Each setter stores its value and raises PropertyChanged.
 */
using System.Data.SqlClient;
using System.ComponentModel;

namespace evlalin
{
	public class eWorkOrderLineExpense : INotifyPropertyChanged
	{
		public event PropertyChangedEventHandler PropertyChanged;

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

		private int m_LineNumber;
		[PrimaryKey]
		public int LineNumber
		{
			get { return this.m_LineNumber; }
			set
			{
				this.m_LineNumber = value;
				OnPropertyChanged("LineNumber");
			}
		}

		private int m_ExpenseNumber;
		[PrimaryKey]
		public int ExpenseNumber
		{
			get { return this.m_ExpenseNumber; }
			set
			{
				this.m_ExpenseNumber = value;
				OnPropertyChanged("ExpenseNumber");
			}
		}

		/// <summary>
		/// ExpenseDescription and ExpenseReference are free text with no length limit enforced
		/// here.
		/// </summary>
		private string m_ExpenseDescription;
		public string ExpenseDescription
		{
			get { return this.m_ExpenseDescription; }
			set
			{
				this.m_ExpenseDescription = value;
				OnPropertyChanged("ExpenseDescription");
			}
		}

		private string m_ExpenseReference;
		public string ExpenseReference
		{
			get { return this.m_ExpenseReference; }
			set
			{
				this.m_ExpenseReference = value;
				OnPropertyChanged("ExpenseReference");
			}
		}

		private decimal m_ExpenseAmount;
		public decimal ExpenseAmount
		{
			get { return this.m_ExpenseAmount; }
			set
			{
				this.m_ExpenseAmount = value;
				OnPropertyChanged("ExpenseAmount");
			}
		}

		/// <summary>
		/// Starts both strings as empty so bindings and string operations on a new expense do not
		/// meet null.
		/// </summary>
		public eWorkOrderLineExpense()
		{
			this.ExpenseDescription = string.Empty;
			this.ExpenseReference = string.Empty;
		}
	}
}
