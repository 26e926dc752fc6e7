/*
 * Stores the tax applied to one item line of a work order, keyed by the three PrimaryKey
 * properties WorkOrderID, ItemLineNumber and TaxID. Each setter stores its value and raises
 * PropertyChanged.
 */
using System.Data.SqlClient;
using System.ComponentModel;

namespace evlalin
{
	public class eWorkOrderItemTax : INotifyPropertyChanged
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

		private int m_ItemLineNumber;
		[PrimaryKey]
		public int ItemLineNumber
		{
			get { return this.m_ItemLineNumber; }
			set
			{
				this.m_ItemLineNumber = value;
				OnPropertyChanged("ItemLineNumber");
			}
		}

		private int m_TaxID;
		[PrimaryKey]
		public int TaxID
		{
			get { return this.m_TaxID; }
			set
			{
				this.m_TaxID = value;
				OnPropertyChanged("TaxID");
			}
		}

		/// <summary>
		/// TaxRate is a double while the amounts are decimal, and no property is derived from
		/// another: setting TaxRate to 0.1 and TaxableAmount to 200 leaves TaxAmount at 0 until it
		/// is assigned itself.
		/// </summary>
		private double m_TaxRate;
		public double TaxRate
		{
			get { return this.m_TaxRate; }
			set
			{
				this.m_TaxRate = value;
				OnPropertyChanged("TaxRate");
			}
		}

		private decimal m_TaxableAmount;
		public decimal TaxableAmount
		{
			get { return this.m_TaxableAmount; }
			set
			{
				this.m_TaxableAmount = value;
				OnPropertyChanged("TaxableAmount");
			}
		}

		private decimal m_TaxAmount;
		public decimal TaxAmount
		{
			get { return this.m_TaxAmount; }
			set
			{
				this.m_TaxAmount = value;
				OnPropertyChanged("TaxAmount");
			}
		}

		/// <summary>
		/// Has no strings to default, so the body is empty and every field keeps its type's default
		/// value.
		/// </summary>
		public eWorkOrderItemTax()
		{
		}
	}
}
