/*
 * Holds one priced section of a contract revision, with an order priority, pricing type, tax code,
 * discount and total amounts, a meta tag and a print flag. Setters store to backing fields and
 * raise PropertyChanged with the property's name. The three string properties start as empty
 * strings. ContractID, RevisionNumber and SectionNumber carry the PrimaryKey attribute, so
 * sections are numbered within one contract revision.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eContractSection : INotifyPropertyChanged
	{

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises the event only when a handler is attached, and notifies on every assignment
		/// because it never compares values.
		/// </summary>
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

		private int m_SectionNumber;
		/// <summary>
		/// Numbers the section within its contract revision. OrderPriority is a separate value, so
		/// renumbering sections and reordering them are independent changes.
		/// </summary>
		[PrimaryKey]
		public int SectionNumber
		{
			get
			{
				return m_SectionNumber;
			}
			set
			{
				m_SectionNumber = value;
				OnPropertyChanged("SectionNumber");
			}
		}

		private string m_SectionName;
		public string SectionName
		{
			get
			{
				return m_SectionName;
			}
			set
			{
				m_SectionName = value;
				OnPropertyChanged("SectionName");
			}
		}

		private int m_OrderPriority;
		public int OrderPriority
		{
			get
			{
				return m_OrderPriority;
			}
			set
			{
				m_OrderPriority = value;
				OnPropertyChanged("OrderPriority");
			}
		}

		private string m_PricingType;
		public string PricingType
		{
			get
			{
				return m_PricingType;
			}
			set
			{
				m_PricingType = value;
				OnPropertyChanged("PricingType");
			}
		}

		private int m_TaxCodeID;
		public int TaxCodeID
		{
			get
			{
				return m_TaxCodeID;
			}
			set
			{
				m_TaxCodeID = value;
				OnPropertyChanged("TaxCodeID");
			}
		}

		private decimal m_Discount;
		public decimal Discount
		{
			get
			{
				return m_Discount;
			}
			set
			{
				m_Discount = value;
				OnPropertyChanged("Discount");
			}
		}

		/// <summary>
		/// Discount, ProratedDiscount, TotalDiscount, TotalBeforeDiscount and Total are stored
		/// independently; no setter derives one from another, so Total stays unchanged after a
		/// discount changes until it is set too.
		/// </summary>
		private decimal m_ProratedDiscount;
		public decimal ProratedDiscount
		{
			get
			{
				return m_ProratedDiscount;
			}
			set
			{
				m_ProratedDiscount = value;
				OnPropertyChanged("ProratedDiscount");
			}
		}

		private decimal m_TotalDiscount;
		public decimal TotalDiscount
		{
			get
			{
				return m_TotalDiscount;
			}
			set
			{
				m_TotalDiscount = value;
				OnPropertyChanged("TotalDiscount");
			}
		}

		private decimal m_TotalBeforeDiscount;
		public decimal TotalBeforeDiscount
		{
			get
			{
				return m_TotalBeforeDiscount;
			}
			set
			{
				m_TotalBeforeDiscount = value;
				OnPropertyChanged("TotalBeforeDiscount");
			}
		}

		private decimal m_Total;
		public decimal Total
		{
			get
			{
				return m_Total;
			}
			set
			{
				m_Total = value;
				OnPropertyChanged("Total");
			}
		}

		private string m_MetaTag;
		public string MetaTag
		{
			get
			{
				return m_MetaTag;
			}
			set
			{
				m_MetaTag = value;
				OnPropertyChanged("MetaTag");
			}
		}

		/// <summary>
		/// Defaults to false on a new instance.
		/// </summary>
		private bool m_IsNotPrint;
		public bool IsNotPrint
		{
			get
			{
				return m_IsNotPrint;
			}
			set
			{
				m_IsNotPrint = value;
				OnPropertyChanged("IsNotPrint");
			}
		}

		/// <summary>
		/// Empty strings let callers read SectionName, PricingType and MetaTag on a fresh instance
		/// without a null check. The setters accept any value, so null can still be assigned later.
		/// </summary>
		public eContractSection()
		{
			this.SectionName = string.Empty;
			this.PricingType = string.Empty;
			this.MetaTag = string.Empty;
		}

	}

}
