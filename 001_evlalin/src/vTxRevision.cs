/*
 * Holds one record's values as read/write properties: TxID and Revision keys, creation, submit and
 * approval times, status text, subtotal and total amounts with their differences, approval names
 * and comments, notes, a Void flag, and salesperson and store ids. Each setter stores its value
 * and then raises PropertyChanged with the property's own name, so bindings update one field at a
 * time. Nothing is validated or derived, and the difference fields are kept as assigned.
 */
using System;

namespace evlalin
{
    /// <summary>
    /// Until set, ints and decimals are 0, Void is false, and strings and nullable times are null.
    /// </summary>
    public class vTxRevision : System.ComponentModel.INotifyPropertyChanged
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
        /// Null until set. A filled SupervisorApprovalDate does not imply
        /// SupervisorApprovalUserName is filled, since each field is assigned separately.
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
        private string m_SalesPersonName;
        private int m_StoreID;



        /// <summary>
        /// Notifies subscribers, if any, with this object and the property name. It fires on every
        /// assignment, including one that does not change the value.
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
        
        /// <summary>
        /// A plain int; two instances with the same TxID and Revision are not detected or merged.
        /// </summary>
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
        /// Not computed from Subtotal and Total. With Total set to 113 and no assignment here,
        /// Difference still reads 0.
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
        
        /// <summary>
        /// Stored only; setting it does not adjust Subtotal or Total.
        /// </summary>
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
        /// Void with a capital V is an ordinary identifier, not the void keyword. It defaults to
        /// false.
        /// </summary>
        public bool Void
        {
            get { return m_Void;}
            set { m_Void = value; OnPropertyChanged("Void"); }
        }
        
        /// <summary>
        /// Not looked up from SalesPersonID; the two are set independently.
        /// </summary>
        public string SalesPersonName
        {
            get { return m_SalesPersonName;}
            set { m_SalesPersonName = value; OnPropertyChanged("SalesPersonName"); }
        }
        
        public int StoreID
        {
            get { return m_StoreID;}
            set { m_StoreID = value; OnPropertyChanged("StoreID"); }
        }


        #endregion
    }
}
