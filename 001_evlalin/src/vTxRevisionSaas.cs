/*
 * Carries one flat record of plan, pricing, tax and approval values. Every public property wraps a
 * private field, and its setter stores the value and then raises PropertyChanged with the
 * property's name, so bound listeners see each change. No property reads or updates another, and
 * nothing checks ranges or signs, so callers supply all values already worked out. A new instance
 * holds type defaults until assigned.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    public class vTxRevisionSaas : INotifyPropertyChanged
    {

        /// <summary>
        /// Null until a handler subscribes; setters then raise it once per assignment, with or
        /// without a change in value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Wraps the name in PropertyChangedEventArgs; a subclass may override it because it is
        /// protected virtual.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        } 
		
		/// <summary>
		/// The name passed by each setter is a literal that must match its property, so renaming a
		/// property means editing that literal too.
		/// </summary>
		private Int32 m_TxSaasID;
		public int TxSaasID { get{return m_TxSaasID;
} set{m_TxSaasID=value;
OnPropertyChanged("TxSaasID");
}
}
private Int32 m_TxID;
		public int TxID { get{return m_TxID;
} set{m_TxID=value;
OnPropertyChanged("TxID");
}
}
private Int32 m_Revision;
		public int Revision { get{return m_Revision;
} set{m_Revision=value;
OnPropertyChanged("Revision");
}
}
private Int32 m_SaasPlanID;
		public int SaasPlanID { get{return m_SaasPlanID;
} set{m_SaasPlanID=value;
OnPropertyChanged("SaasPlanID");
}
}
private String m_PlanName;
		public string PlanName { get{return m_PlanName;
} set{m_PlanName=value;
OnPropertyChanged("PlanName");
}
}
private Int32 m_MonthsOfTerm;
		public int MonthsOfTerm { get{return m_MonthsOfTerm;
} set{m_MonthsOfTerm=value;
OnPropertyChanged("MonthsOfTerm");
}
}
private Int32 m_Lanes;
		public int Lanes { get{return m_Lanes;
} set{m_Lanes=value;
OnPropertyChanged("Lanes");
}
}
private Decimal m_PricePerLane;
		public decimal PricePerLane { get{return m_PricePerLane;
} set{m_PricePerLane=value;
OnPropertyChanged("PricePerLane");
}
}
/// <summary>
/// SubTotal, Taxes, SubTotalBeforeDiscount, Discount and Total are stored separately. Setting Lanes
/// to 3 and PricePerLane to 10, for example, leaves SubTotal at whatever was last assigned, not 30.
/// </summary>
private Decimal m_SubTotal;
		public decimal SubTotal { get{return m_SubTotal;
} set{m_SubTotal=value;
OnPropertyChanged("SubTotal");
}
}
private Int32 m_TaxCodeID;
		public int TaxCodeID { get{return m_TaxCodeID;
} set{m_TaxCodeID=value;
OnPropertyChanged("TaxCodeID");
}
}
private Decimal m_Taxes;
		public decimal Taxes { get{return m_Taxes;
} set{m_Taxes=value;
OnPropertyChanged("Taxes");
}
}
private Decimal m_SubTotalBeforeDiscount;
		public decimal SubTotalBeforeDiscount { get{return m_SubTotalBeforeDiscount;
} set{m_SubTotalBeforeDiscount=value;
OnPropertyChanged("SubTotalBeforeDiscount");
}
}
private Decimal m_Discount;
		public decimal Discount { get{return m_Discount;
} set{m_Discount=value;
OnPropertyChanged("Discount");
}
}
private Decimal m_Total;
		public decimal Total { get{return m_Total;
} set{m_Total=value;
OnPropertyChanged("Total");
}
}
/// <summary>
/// Unlike the decimal money fields, this is a double, so it uses binary floating point and a value
/// such as 0.1 is held only approximately.
/// </summary>
private Double m_CostRatio;
		public double CostRatio { get{return m_CostRatio;
} set{m_CostRatio=value;
OnPropertyChanged("CostRatio");
}
}
private Int32 m_BackOfficeLanes;
		public int BackOfficeLanes { get{return m_BackOfficeLanes;
} set{m_BackOfficeLanes=value;
OnPropertyChanged("BackOfficeLanes");
}
}
private Decimal m_PricePerBackOffice;
		public decimal PricePerBackOffice { get{return m_PricePerBackOffice;
} set{m_PricePerBackOffice=value;
OnPropertyChanged("PricePerBackOffice");
}
}
private Int32 m_QtyOfMonthFree;
		public int QtyOfMonthFree { get{return m_QtyOfMonthFree;
} set{m_QtyOfMonthFree=value;
OnPropertyChanged("QtyOfMonthFree");
}
}
private Int32 m_TablesideOrdering;
		public int TablesideOrdering { get{return m_TablesideOrdering;
} set{m_TablesideOrdering=value;
OnPropertyChanged("TablesideOrdering");
}
}
private Decimal m_PricePerTablesideOrdering;
		public decimal PricePerTablesideOrdering { get{return m_PricePerTablesideOrdering;
} set{m_PricePerTablesideOrdering=value;
OnPropertyChanged("PricePerTablesideOrdering");
}
}
/// <summary>
/// Nullable dates start null, which stands for no time recorded; this also applies to both approval
/// dates below.
/// </summary>
private DateTime? m_CreateTime;
		public DateTime? CreateTime { get{return m_CreateTime;
} set{m_CreateTime=value;
OnPropertyChanged("CreateTime");
}
}
private String m_Status;
		public string Status { get{return m_Status;
} set{m_Status=value;
OnPropertyChanged("Status");
}
}
private DateTime? m_SupervisorApprovalDate;
		public DateTime? SupervisorApprovalDate { get{return m_SupervisorApprovalDate;
} set{m_SupervisorApprovalDate=value;
OnPropertyChanged("SupervisorApprovalDate");
}
}
private DateTime? m_CreditApprovalDate;
		public DateTime? CreditApprovalDate { get{return m_CreditApprovalDate;
} set{m_CreditApprovalDate=value;
OnPropertyChanged("CreditApprovalDate");
}
}
private Int32 m_SalesPersonID;
		public int SalesPersonID { get{return m_SalesPersonID;
} set{m_SalesPersonID=value;
OnPropertyChanged("SalesPersonID");
}
}
/// <summary>
/// A plain string with no format check; it starts null until assigned.
/// </summary>
private String m_CurrencyCode;
		public string CurrencyCode { get{return m_CurrencyCode;
} set{m_CurrencyCode=value;
OnPropertyChanged("CurrencyCode");
}
}

		/// <summary>
		/// Runs no setter, so construction raises no notifications and leaves every field at its
		/// default.
		/// </summary>
		public vTxRevisionSaas()
		{
		}
    }
}
