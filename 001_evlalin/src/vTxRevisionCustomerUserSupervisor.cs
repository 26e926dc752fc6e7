/*
 * Holds one flat record in private backing fields behind public properties. Each setter stores its
 * value and then raises PropertyChanged, so bound views or other listeners can refresh. Nothing
 * here derives one value from another: totals, differences, approval fields and address parts are
 * each set on their own by the caller, and no setter validates its input. There is no required
 * call order, and a new instance keeps the type defaults until its setters run.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// Implementing INotifyPropertyChanged lets data binding and other observers learn of every
    /// property assignment on this object.
    /// </summary>
    public class vTxRevisionCustomerUserSupervisor : INotifyPropertyChanged
    {

        /// <summary>
        /// Stays null until a handler subscribes; with no subscribers, setters only store their
        /// value.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Sends the given name as the PropertyName of a new PropertyChangedEventArgs. For example,
        /// setting SupervisorID to 5 notifies listeners with "SupervisorID". Because it is
        /// protected virtual, a subclass can override it to act around each notification.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The null check skips raising when nobody listens; invoking a null delegate would
            // throw NullReferenceException.
            if (PropertyChanged != null) PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        } 
		
		/// <summary>
		/// Each setter hands a string literal to OnPropertyChanged, so renaming a property without
		/// editing its literal sends listeners a name that no longer matches. Every assignment
		/// notifies, even when the new value equals the old one.
		/// </summary>
		private Int32 m_SupervisorID;
		public int SupervisorID { get{return m_SupervisorID;
} set{m_SupervisorID=value;
OnPropertyChanged("SupervisorID");
}
}
private String m_SupervisorName;
		public string SupervisorName { get{return m_SupervisorName;
} set{m_SupervisorName=value;
OnPropertyChanged("SupervisorName");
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
/// <summary>
/// Nullable, so null means no time is recorded, and null is the starting value. The same holds for
/// SupervisorApprovalDate, CreditApprovalDate and ApprovalSubmitTime.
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
private Decimal m_Subtotal;
		public decimal Subtotal { get{return m_Subtotal;
} set{m_Subtotal=value;
OnPropertyChanged("Subtotal");
}
}
/// <summary>
/// Total is not computed from Subtotal, RevisionDiscount or Difference here, so whoever assigns
/// these amounts must keep them consistent.
/// </summary>
private Decimal m_Total;
		public decimal Total { get{return m_Total;
} set{m_Total=value;
OnPropertyChanged("Total");
}
}
private Decimal m_SubtotalDifference;
		public decimal SubtotalDifference { get{return m_SubtotalDifference;
} set{m_SubtotalDifference=value;
OnPropertyChanged("SubtotalDifference");
}
}
private Decimal m_Difference;
		public decimal Difference { get{return m_Difference;
} set{m_Difference=value;
OnPropertyChanged("Difference");
}
}
private DateTime? m_SupervisorApprovalDate;
		public DateTime? SupervisorApprovalDate { get{return m_SupervisorApprovalDate;
} set{m_SupervisorApprovalDate=value;
OnPropertyChanged("SupervisorApprovalDate");
}
}
private String m_SupervisorApprovalUserName;
		public string SupervisorApprovalUserName { get{return m_SupervisorApprovalUserName;
} set{m_SupervisorApprovalUserName=value;
OnPropertyChanged("SupervisorApprovalUserName");
}
}
private DateTime? m_CreditApprovalDate;
		public DateTime? CreditApprovalDate { get{return m_CreditApprovalDate;
} set{m_CreditApprovalDate=value;
OnPropertyChanged("CreditApprovalDate");
}
}
private String m_CreditApprovalUserName;
		public string CreditApprovalUserName { get{return m_CreditApprovalUserName;
} set{m_CreditApprovalUserName=value;
OnPropertyChanged("CreditApprovalUserName");
}
}
private String m_InstallType;
		public string InstallType { get{return m_InstallType;
} set{m_InstallType=value;
OnPropertyChanged("InstallType");
}
}
private Int32 m_SalesPersonID;
		public int SalesPersonID { get{return m_SalesPersonID;
} set{m_SalesPersonID=value;
OnPropertyChanged("SalesPersonID");
}
}
private String m_SupervisorApprovalComment;
		public string SupervisorApprovalComment { get{return m_SupervisorApprovalComment;
} set{m_SupervisorApprovalComment=value;
OnPropertyChanged("SupervisorApprovalComment");
}
}
private String m_CreditApprovalComment;
		public string CreditApprovalComment { get{return m_CreditApprovalComment;
} set{m_CreditApprovalComment=value;
OnPropertyChanged("CreditApprovalComment");
}
}
private DateTime? m_ApprovalSubmitTime;
		public DateTime? ApprovalSubmitTime { get{return m_ApprovalSubmitTime;
} set{m_ApprovalSubmitTime=value;
OnPropertyChanged("ApprovalSubmitTime");
}
}
private Int32 m_UserID;
		public int UserID { get{return m_UserID;
} set{m_UserID=value;
OnPropertyChanged("UserID");
}
}
private Decimal m_RevisionDiscount;
		public decimal RevisionDiscount { get{return m_RevisionDiscount;
} set{m_RevisionDiscount=value;
OnPropertyChanged("RevisionDiscount");
}
}
private String m_RevisionNotes;
		public string RevisionNotes { get{return m_RevisionNotes;
} set{m_RevisionNotes=value;
OnPropertyChanged("RevisionNotes");
}
}
private String m_InternalNotes;
		public string InternalNotes { get{return m_InternalNotes;
} set{m_InternalNotes=value;
OnPropertyChanged("InternalNotes");
}
}
/// <summary>
/// Starts false, just as the int and decimal fields start at zero. The string fields start null,
/// not empty.
/// </summary>
private Boolean m_Void;
		public bool Void { get{return m_Void;
} set{m_Void=value;
OnPropertyChanged("Void");
}
}
private String m_Contact;
		public string Contact { get{return m_Contact;
} set{m_Contact=value;
OnPropertyChanged("Contact");
}
}
private String m_QuotationDesc;
		public string QuotationDesc { get{return m_QuotationDesc;
} set{m_QuotationDesc=value;
OnPropertyChanged("QuotationDesc");
}
}
private Int32 m_CustomerID;
		public int CustomerID { get{return m_CustomerID;
} set{m_CustomerID=value;
OnPropertyChanged("CustomerID");
}
}
private String m_BizName;
		public string BizName { get{return m_BizName;
} set{m_BizName=value;
OnPropertyChanged("BizName");
}
}
private String m_LegalName;
		public string LegalName { get{return m_LegalName;
} set{m_LegalName=value;
OnPropertyChanged("LegalName");
}
}
private String m_Suite;
		public string Suite { get{return m_Suite;
} set{m_Suite=value;
OnPropertyChanged("Suite");
}
}
private String m_Address;
		public string Address { get{return m_Address;
} set{m_Address=value;
OnPropertyChanged("Address");
}
}
private String m_City;
		public string City { get{return m_City;
} set{m_City=value;
OnPropertyChanged("City");
}
}
private String m_Province;
		public string Province { get{return m_Province;
} set{m_Province=value;
OnPropertyChanged("Province");
}
}
private String m_Country;
		public string Country { get{return m_Country;
} set{m_Country=value;
OnPropertyChanged("Country");
}
}
private String m_Postal;
		public string Postal { get{return m_Postal;
} set{m_Postal=value;
OnPropertyChanged("Postal");
}
}
private String m_Phone;
		public string Phone { get{return m_Phone;
} set{m_Phone=value;
OnPropertyChanged("Phone");
}
}

		/// <summary>
		/// Leaves every field at its default and raises no notifications, since no setter runs.
		/// </summary>
		public vTxRevisionCustomerUserSupervisor()
		{
		}
    }
}
