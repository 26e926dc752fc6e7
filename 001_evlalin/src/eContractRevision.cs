/*
 * Holds one revision of a contract as a bindable record. It carries identifying numbers, coverage
 * and pricing references, nullable software and hardware warranty and contract dates, and decimal
 * money totals. Every property setter stores its value in a private backing field and then calls
 * OnPropertyChanged with the property's own name, so an attached handler hears about each
 * assignment. ContractID and RevisionNumber both carry the PrimaryKey attribute, so a revision is
 * identified by the pair rather than by either number alone. The constructor replaces the null
 * defaults of the three string properties with empty strings.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eContractRevision : INotifyPropertyChanged
	{

		/// <summary>
		/// Stays null until a handler is attached. Handlers receive this revision as the sender and
		/// the changed property's name in the event arguments, but not the value, so they read the
		/// new value back from the sender.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Raises PropertyChanged only when at least one handler is attached; the null check keeps
		/// setters from throwing while nobody listens. It does not compare old and new values, so
		/// assigning the same value again still notifies. Being virtual, a derived class can
		/// override it, and an override that skips the base call stops the event from firing.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private int m_ContractID;
		/// <summary>
		/// Marked PrimaryKey together with RevisionNumber: for example, contract 42 revision 3 and
		/// contract 42 revision 4 are distinct records sharing ContractID 42.
		/// </summary>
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
				// The literal must match the property name exactly; if the property is renamed
				// without changing it, handlers that filter on the name stop matching.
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

		private string m_ContractType;
		public string ContractType
		{
			get
			{
				return m_ContractType;
			}
			set
			{
				m_ContractType = value;
				OnPropertyChanged("ContractType");
			}
		}

		private int m_CreatingUserID;
		public int CreatingUserID
		{
			get
			{
				return m_CreatingUserID;
			}
			set
			{
				m_CreatingUserID = value;
				OnPropertyChanged("CreatingUserID");
			}
		}

		/// <summary>
		/// Null means no creation time has been stored; the setter does not fill it in
		/// automatically.
		/// </summary>
		private DateTime? m_CreatedTime;
		public DateTime? CreatedTime
		{
			get
			{
				return m_CreatedTime;
			}
			set
			{
				m_CreatedTime = value;
				OnPropertyChanged("CreatedTime");
			}
		}

		/// <summary>
		/// Like the other int references here, it is 0 until assigned, and no setter checks that
		/// the referenced record exists.
		/// </summary>
		private int m_SoftwareCoverageID;
		public int SoftwareCoverageID
		{
			get
			{
				return m_SoftwareCoverageID;
			}
			set
			{
				m_SoftwareCoverageID = value;
				OnPropertyChanged("SoftwareCoverageID");
			}
		}

		private int m_HardwareCoverageID;
		public int HardwareCoverageID
		{
			get
			{
				return m_HardwareCoverageID;
			}
			set
			{
				m_HardwareCoverageID = value;
				OnPropertyChanged("HardwareCoverageID");
			}
		}

		private int m_ServiceTypeID;
		public int ServiceTypeID
		{
			get
			{
				return m_ServiceTypeID;
			}
			set
			{
				m_ServiceTypeID = value;
				OnPropertyChanged("ServiceTypeID");
			}
		}

		private int m_PrincipalSoftwareID;
		public int PrincipalSoftwareID
		{
			get
			{
				return m_PrincipalSoftwareID;
			}
			set
			{
				m_PrincipalSoftwareID = value;
				OnPropertyChanged("PrincipalSoftwareID");
			}
		}

		private string m_PaymentMethod;
		public string PaymentMethod
		{
			get
			{
				return m_PaymentMethod;
			}
			set
			{
				m_PaymentMethod = value;
				OnPropertyChanged("PaymentMethod");
			}
		}

		private string m_BillingSchedule;
		public string BillingSchedule
		{
			get
			{
				return m_BillingSchedule;
			}
			set
			{
				m_BillingSchedule = value;
				OnPropertyChanged("BillingSchedule");
			}
		}

		private int m_ContractPricingSchemeID;
		public int ContractPricingSchemeID
		{
			get
			{
				return m_ContractPricingSchemeID;
			}
			set
			{
				m_ContractPricingSchemeID = value;
				OnPropertyChanged("ContractPricingSchemeID");
			}
		}

		/// <summary>
		/// The eight warranty and contract dates are independent nullable values. Any of them may
		/// be null, and no setter checks that a start date precedes its end date.
		/// </summary>
		private DateTime? m_SWWarrantyStartDate;
		public DateTime? SWWarrantyStartDate
		{
			get
			{
				return m_SWWarrantyStartDate;
			}
			set
			{
				m_SWWarrantyStartDate = value;
				OnPropertyChanged("SWWarrantyStartDate");
			}
		}

		private DateTime? m_SWWarrantyEndDate;
		public DateTime? SWWarrantyEndDate
		{
			get
			{
				return m_SWWarrantyEndDate;
			}
			set
			{
				m_SWWarrantyEndDate = value;
				OnPropertyChanged("SWWarrantyEndDate");
			}
		}

		private DateTime? m_SWContractStartDate;
		public DateTime? SWContractStartDate
		{
			get
			{
				return m_SWContractStartDate;
			}
			set
			{
				m_SWContractStartDate = value;
				OnPropertyChanged("SWContractStartDate");
			}
		}

		private DateTime? m_SWContractEndDate;
		public DateTime? SWContractEndDate
		{
			get
			{
				return m_SWContractEndDate;
			}
			set
			{
				m_SWContractEndDate = value;
				OnPropertyChanged("SWContractEndDate");
			}
		}

		private DateTime? m_HWWarrantyStartDate;
		public DateTime? HWWarrantyStartDate
		{
			get
			{
				return m_HWWarrantyStartDate;
			}
			set
			{
				m_HWWarrantyStartDate = value;
				OnPropertyChanged("HWWarrantyStartDate");
			}
		}

		private DateTime? m_HWWarrantyEndDate;
		public DateTime? HWWarrantyEndDate
		{
			get
			{
				return m_HWWarrantyEndDate;
			}
			set
			{
				m_HWWarrantyEndDate = value;
				OnPropertyChanged("HWWarrantyEndDate");
			}
		}

		private DateTime? m_HWContractStartDate;
		public DateTime? HWContractStartDate
		{
			get
			{
				return m_HWContractStartDate;
			}
			set
			{
				m_HWContractStartDate = value;
				OnPropertyChanged("HWContractStartDate");
			}
		}

		private DateTime? m_HWContractEndDate;
		public DateTime? HWContractEndDate
		{
			get
			{
				return m_HWContractEndDate;
			}
			set
			{
				m_HWContractEndDate = value;
				OnPropertyChanged("HWContractEndDate");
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

		/// <summary>
		/// The money values are only stored. No setter derives Total, TotalBeforeTax or
		/// TotalDiscount from the others, so after Discount or Taxes change, the totals keep their
		/// old values until they are set separately.
		/// </summary>
		private decimal m_Taxes;
		public decimal Taxes
		{
			get
			{
				return m_Taxes;
			}
			set
			{
				m_Taxes = value;
				OnPropertyChanged("Taxes");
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

		private decimal m_TotalBeforeTax;
		public decimal TotalBeforeTax
		{
			get
			{
				return m_TotalBeforeTax;
			}
			set
			{
				m_TotalBeforeTax = value;
				OnPropertyChanged("TotalBeforeTax");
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

		/// <summary>
		/// Assigning through the properties means OnPropertyChanged runs three times here. No
		/// handler can be attached yet, but an override in a derived class would run before that
		/// class's constructor body. The int, decimal and DateTime? properties keep their defaults
		/// of 0, 0 and null.
		/// </summary>
		public eContractRevision()
		{
			this.ContractType = string.Empty;
			this.PaymentMethod = string.Empty;
			this.BillingSchedule = string.Empty;
		}

	}

}
