/*
 * Holds the same revision fields as vTxRevision, with the first 22 properties matching it in name
 * and type. It adds customer fields: CustomerID, BizName, address parts, Phone, BizType, Contact,
 * QuotationDesc, BranchID, IsNewCustomer and CurrencyCode. It lacks vTxRevision's SalesPersonName
 * and StoreID and does not inherit from it. A field added or retyped in one class must be repeated
 * by hand in the other, and an instance of one cannot be passed where the other is expected. Each
 * setter stores its value and then raises PropertyChanged with its own name; no value is checked
 * or computed.
 */
using System;

namespace evlalin
{
    /// <summary>
    /// Defaults hold until set: 0 for numbers, false for flags, and null for strings and nullable
    /// times.
    /// </summary>
    public class vTxRevisionCustomer : System.ComponentModel.INotifyPropertyChanged
    {
        #region Declarations

        private int m_TxID;
        private int m_Revision;
        private DateTime? m_CreateTime;
        private string m_Status;
        private decimal m_Subtotal;
        private decimal m_Total;
        private decimal m_SubtotalDifference;
        private decimal m_Difference;
        /// <summary>
        /// Approval date and user name are independent fields; either can be null while the other
        /// is set.
        /// </summary>
        private DateTime? m_SupervisorApprovalDate;
        private string m_SupervisorApprovalUserName;
        private DateTime? m_CreditApprovalDate;
        private string m_CreditApprovalUserName;
        private string m_InstallType;
        private int m_SalesPersonID;
        private string m_SupervisorApprovalComment;
        private string m_CreditApprovalComment;
        private DateTime? m_ApprovalSubmitTime;
        private int m_UserID;
        private decimal m_RevisionDiscount;
        private string m_RevisionNotes;
        private string m_InternalNotes;
        private bool m_Void;
        /// <summary>
        /// CustomerID is not tied to BizName or any address field. Each is assigned on its own, so
        /// they can disagree.
        /// </summary>
        private int m_CustomerID;
        private string m_BizName;
        private string m_Address;
        private string m_Suite;
        private string m_City;
        private string m_Province;
        private string m_Country;
        private string m_Postal;
        private string m_Phone;
        private string m_BizType;
        private string m_Contact;
        private string m_QuotationDesc;
        private int m_BranchID;
        private bool m_IsNewCustomer;
        private string m_CurrencyCode;



        /// <summary>
        /// Raises PropertyChanged only when a handler is attached. It runs after the field is
        /// stored, so handlers read the new value.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged; protected virtual void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Public Properties

        public int TxID
        {
            get { return m_TxID;}
            set { m_TxID = value; OnPropertyChanged("TxID"); }
        }
        
        public int Revision
        {
            get { return m_Revision;}
            set { m_Revision = value; OnPropertyChanged("Revision"); }
        }
        
        public DateTime? CreateTime
        {
            get { return m_CreateTime;}
            set { m_CreateTime = value; OnPropertyChanged("CreateTime"); }
        }
        
        public string Status
        {
            get { return m_Status;}
            set { m_Status = value; OnPropertyChanged("Status"); }
        }
        
        public decimal Subtotal
        {
            get { return m_Subtotal;}
            set { m_Subtotal = value; OnPropertyChanged("Subtotal"); }
        }
        
        public decimal Total
        {
            get { return m_Total;}
            set { m_Total = value; OnPropertyChanged("Total"); }
        }
        
        public decimal SubtotalDifference
        {
            get { return m_SubtotalDifference;}
            set { m_SubtotalDifference = value; OnPropertyChanged("SubtotalDifference"); }
        }
        
        /// <summary>
        /// Stored, not derived: changing Subtotal or Total leaves Difference and SubtotalDifference
        /// as they were.
        /// </summary>
        public decimal Difference
        {
            get { return m_Difference;}
            set { m_Difference = value; OnPropertyChanged("Difference"); }
        }
        
        public DateTime? SupervisorApprovalDate
        {
            get { return m_SupervisorApprovalDate;}
            set { m_SupervisorApprovalDate = value; OnPropertyChanged("SupervisorApprovalDate"); }
        }
        
        public string SupervisorApprovalUserName
        {
            get { return m_SupervisorApprovalUserName;}
            set { m_SupervisorApprovalUserName = value; OnPropertyChanged("SupervisorApprovalUserName"); }
        }
        
        public DateTime? CreditApprovalDate
        {
            get { return m_CreditApprovalDate;}
            set { m_CreditApprovalDate = value; OnPropertyChanged("CreditApprovalDate"); }
        }
        
        public string CreditApprovalUserName
        {
            get { return m_CreditApprovalUserName;}
            set { m_CreditApprovalUserName = value; OnPropertyChanged("CreditApprovalUserName"); }
        }
        
        public string InstallType
        {
            get { return m_InstallType;}
            set { m_InstallType = value; OnPropertyChanged("InstallType"); }
        }
        
        public int SalesPersonID
        {
            get { return m_SalesPersonID;}
            set { m_SalesPersonID = value; OnPropertyChanged("SalesPersonID"); }
        }
        
        public string SupervisorApprovalComment
        {
            get { return m_SupervisorApprovalComment;}
            set { m_SupervisorApprovalComment = value; OnPropertyChanged("SupervisorApprovalComment"); }
        }
        
        public string CreditApprovalComment
        {
            get { return m_CreditApprovalComment;}
            set { m_CreditApprovalComment = value; OnPropertyChanged("CreditApprovalComment"); }
        }
        
        public DateTime? ApprovalSubmitTime
        {
            get { return m_ApprovalSubmitTime;}
            set { m_ApprovalSubmitTime = value; OnPropertyChanged("ApprovalSubmitTime"); }
        }
        
        public int UserID
        {
            get { return m_UserID;}
            set { m_UserID = value; OnPropertyChanged("UserID"); }
        }
        
        public decimal RevisionDiscount
        {
            get { return m_RevisionDiscount;}
            set { m_RevisionDiscount = value; OnPropertyChanged("RevisionDiscount"); }
        }
        
        public string RevisionNotes
        {
            get { return m_RevisionNotes;}
            set { m_RevisionNotes = value; OnPropertyChanged("RevisionNotes"); }
        }
        
        public string InternalNotes
        {
            get { return m_InternalNotes;}
            set { m_InternalNotes = value; OnPropertyChanged("InternalNotes"); }
        }
        
        /// <summary>
        /// Capitalised Void is a normal property name here; false by default.
        /// </summary>
        public bool Void
        {
            get { return m_Void;}
            set { m_Void = value; OnPropertyChanged("Void"); }
        }
        
        public int CustomerID
        {
            get { return m_CustomerID;}
            set { m_CustomerID = value; OnPropertyChanged("CustomerID"); }
        }
        
        public string BizName
        {
            get { return m_BizName;}
            set { m_BizName = value; OnPropertyChanged("BizName"); }
        }
        
        /// <summary>
        /// Each address part is a separate string that may be null. Joining them, such as Address
        /// with a null Suite, needs null handling by the caller.
        /// </summary>
        public string Address
        {
            get { return m_Address;}
            set { m_Address = value; OnPropertyChanged("Address"); }
        }
        
        public string Suite
        {
            get { return m_Suite;}
            set { m_Suite = value; OnPropertyChanged("Suite"); }
        }
        
        public string City
        {
            get { return m_City;}
            set { m_City = value; OnPropertyChanged("City"); }
        }
        
        public string Province
        {
            get { return m_Province;}
            set { m_Province = value; OnPropertyChanged("Province"); }
        }
        
        public string Country
        {
            get { return m_Country;}
            set { m_Country = value; OnPropertyChanged("Country"); }
        }
        
        /// <summary>
        /// No format check is applied to Postal or Phone; any text, null or empty is kept.
        /// </summary>
        public string Postal
        {
            get { return m_Postal;}
            set { m_Postal = value; OnPropertyChanged("Postal"); }
        }
        
        public string Phone
        {
            get { return m_Phone;}
            set { m_Phone = value; OnPropertyChanged("Phone"); }
        }
        
        public string BizType
        {
            get { return m_BizType;}
            set { m_BizType = value; OnPropertyChanged("BizType"); }
        }
        
        public string Contact
        {
            get { return m_Contact;}
            set { m_Contact = value; OnPropertyChanged("Contact"); }
        }
        
        /// <summary>
        /// Stored exactly as given, with no length limit or trimming.
        /// </summary>
        public string QuotationDesc
        {
            get { return m_QuotationDesc;}
            set { m_QuotationDesc = value; OnPropertyChanged("QuotationDesc"); }
        }
        
        public int BranchID
        {
            get { return m_BranchID;}
            set { m_BranchID = value; OnPropertyChanged("BranchID"); }
        }
        
        /// <summary>
        /// Defaults to false and is not inferred from CustomerID being 0.
        /// </summary>
        public bool IsNewCustomer
        {
            get { return m_IsNewCustomer;}
            set { m_IsNewCustomer = value; OnPropertyChanged("IsNewCustomer"); }
        }
        
        /// <summary>
        /// The decimal amounts carry no currency of their own; this string is the only currency
        /// value on the instance, and it is never checked against a list.
        /// </summary>
        public string CurrencyCode
        {
            get { return m_CurrencyCode;}
            set { m_CurrencyCode = value; OnPropertyChanged("CurrencyCode"); }
        }


        #endregion
    }
}
