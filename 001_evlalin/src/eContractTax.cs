/*
 * Holds one tax line of a contract revision, with a taxable amount, a rate and a tax amount.
 * ContractID, RevisionNumber and TaxID carry the PrimaryKey attribute. Each setter stores its
 * value and raises PropertyChanged with the property's name.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eContractTax : INotifyPropertyChanged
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

		private int m_TaxID;
		[PrimaryKey]
		public int TaxID
		{
			get
			{
				return m_TaxID;
			}
			set
			{
				m_TaxID = value;
				OnPropertyChanged("TaxID");
			}
		}

		private decimal m_TaxableAmount;
		public decimal TaxableAmount
		{
			get
			{
				return m_TaxableAmount;
			}
			set
			{
				m_TaxableAmount = value;
				OnPropertyChanged("TaxableAmount");
			}
		}

		/// <summary>
		/// TaxRate is a double while the amounts are decimal, so combining them needs an explicit
		/// conversion such as (decimal)TaxRate. TaxAmount is not derived from TaxableAmount and
		/// TaxRate here.
		/// </summary>
		private double m_TaxRate;
		public double TaxRate
		{
			get
			{
				return m_TaxRate;
			}
			set
			{
				m_TaxRate = value;
				OnPropertyChanged("TaxRate");
			}
		}

		private decimal m_TaxAmount;
		public decimal TaxAmount
		{
			get
			{
				return m_TaxAmount;
			}
			set
			{
				m_TaxAmount = value;
				OnPropertyChanged("TaxAmount");
			}
		}

	}

}
