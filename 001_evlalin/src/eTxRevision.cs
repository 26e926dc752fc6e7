/*
 * Holds one revision of a TxID, keyed by TxID and Revision, with its status, money figures,
 * supervisor and credit approval details, notes and a Void flag. All values are stored exactly as
 * assigned, with no calculation or validation, and each setter raises PropertyChanged with its
 * property name afterwards. On a new instance the dates are null, the numbers are 0 and Void is
 * false.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
  public class eTxRevision : INotifyPropertyChanged
  {
    private int m_TxID;
    private int m_Revision;
    /// <summary>
    /// CreateTime, SupervisorApprovalDate, CreditApprovalDate and ApprovalSubmitTime are nullable
    /// and stay null until a caller sets them. Readers must check HasValue first, because .Value
    /// throws InvalidOperationException on null.
    /// </summary>
    private DateTime? m_CreateTime;
    private string m_Status;
    private decimal m_Subtotal;
    private decimal m_Total;
    /// <summary>
    /// SubtotalDifference and Difference are plain stored values; nothing here recalculates them
    /// when Subtotal or Total change.
    /// </summary>
    private decimal m_SubtotalDifference;
    private decimal m_Difference;  // Total Difference
    private DateTime? m_SupervisorApprovalDate;
    /// <summary>
    /// Approvals are stored as a user name string plus a date and a comment, while SalesPersonID
    /// and UserID are numeric ids.
    /// </summary>
    private string m_SupervisorApprovalUserName;
    private DateTime? m_CreditApprovalDate;
    private string m_CreditApprovalUserName;
    private string m_InstallType;
    private int m_SalesPersonID;
    private string m_SupervisorApprovalComment;
    private string m_CreditApprovalComment;
    private DateTime? m_ApprovalSubmitTime;
    private int m_UserID;
    /// <summary>
    /// A single decimal with no sign check, so a negative value is kept as given.
    /// </summary>
    private decimal m_RevisionDiscount;
    /// <summary>
    /// RevisionNotes and InternalNotes are two separate strings; the class applies no length limit
    /// to either.
    /// </summary>
    private string m_RevisionNotes;
    private string m_InternalNotes;
    /// <summary>
    /// Void is a legal identifier because C# keywords are lowercase; the field defaults to false.
    /// </summary>
    private bool m_Void;

    protected virtual void OnPropertyChanged(string propertyName)
    { 
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    [PrimaryKey]
    public int TxID
    {
      get { return m_TxID; }
      set { 
        m_TxID = value;
        OnPropertyChanged("TxID"); 
      }
    }

    /// <summary>
    /// Revision is the second PrimaryKey member alongside TxID; its setter accepts any int,
    /// including 0 and negatives.
    /// </summary>
    [PrimaryKey]
    public int Revision
    {
      get { return m_Revision; }
      set { 
        m_Revision = value;
        OnPropertyChanged("Revision"); 
      }
    }

    public DateTime? CreateTime
    {
      get { return m_CreateTime; }
      set { 
        m_CreateTime = value;
        OnPropertyChanged("CreateTime"); 
      }
    }

    /// <summary>
    /// Status is free text. No set of allowed values is checked here, so any string, including
    /// null, is accepted.
    /// </summary>
    public string Status
    {
      get { return m_Status; }
      set { 
        m_Status = value;
        OnPropertyChanged("Status"); 
      }
    }

    public decimal Subtotal
    {
      get { return m_Subtotal; }
      set { 
        m_Subtotal = value;
        OnPropertyChanged("Subtotal"); 
      }
    }

    public decimal Total
    {
      get { return m_Total; }
      set { 
        m_Total = value;
        OnPropertyChanged("Total"); 
      }
    }

    public decimal SubtotalDifference
    {
      get { return m_SubtotalDifference; }
      set { 
        m_SubtotalDifference = value;
        OnPropertyChanged("SubtotalDifference"); 
      }
    }

    public decimal Difference
    {
      get { return m_Difference; }
      set { 
        m_Difference = value;
        OnPropertyChanged("Difference"); 
      }
    }

    public DateTime? SupervisorApprovalDate
    {
      get { return m_SupervisorApprovalDate; }
      set { 
        m_SupervisorApprovalDate = value;
        OnPropertyChanged("SupervisorApprovalDate"); 
      }
    }

    public string SupervisorApprovalUserName
    {
      get { return m_SupervisorApprovalUserName; }
      set { 
        m_SupervisorApprovalUserName = value;
        OnPropertyChanged("SupervisorApprovalUserName"); 
      }
    }

    public DateTime? CreditApprovalDate
    {
      get { return m_CreditApprovalDate; }
      set { 
        m_CreditApprovalDate = value;
        OnPropertyChanged("CreditApprovalDate"); 
      }
    }

    public string CreditApprovalUserName
    {
      get { return m_CreditApprovalUserName; }
      set { 
        m_CreditApprovalUserName = value;
        OnPropertyChanged("CreditApprovalUserName"); 
      }
    }

    public string InstallType
    {
      get { return m_InstallType; }
      set { 
        m_InstallType = value;
        OnPropertyChanged("InstallType"); 
      }
    }

    public int SalesPersonID
    {
      get { return m_SalesPersonID; }
      set { 
        m_SalesPersonID = value;
        OnPropertyChanged("SalesPersonID"); 
      }
    }

    public string SupervisorApprovalComment
    {
      get { return m_SupervisorApprovalComment; }
      set { 
        m_SupervisorApprovalComment = value;
        OnPropertyChanged("SupervisorApprovalComment"); 
      }
    }

    public string CreditApprovalComment
    {
      get { return m_CreditApprovalComment; }
      set { 
        m_CreditApprovalComment = value;
        OnPropertyChanged("CreditApprovalComment"); 
      }
    }

    public DateTime? ApprovalSubmitTime
    {
      get { return m_ApprovalSubmitTime; }
      set { 
        m_ApprovalSubmitTime = value;
        OnPropertyChanged("ApprovalSubmitTime"); 
      }
    }

    public int UserID
    {
      get { return m_UserID; }
      set { 
        m_UserID = value;
        OnPropertyChanged("UserID"); 
      }
    }

    public decimal RevisionDiscount
    {
      get { return m_RevisionDiscount; }
      set { 
        m_RevisionDiscount = value;
        OnPropertyChanged("RevisionDiscount"); 
      }
    }

    public string RevisionNotes
    {
      get { return m_RevisionNotes; }
      set { 
        m_RevisionNotes = value;
        OnPropertyChanged("RevisionNotes"); 
      }
    }

    public string InternalNotes
    {
      get { return m_InternalNotes; }
      set { 
        m_InternalNotes = value;
        OnPropertyChanged("InternalNotes"); 
      }
    }

    public bool Void
    {
      get { return m_Void; }
      // As with every setter here there is no equality check, so setting Void to false on a fresh
      // instance still raises PropertyChanged with "Void".
      set { 
        m_Void = value;
        OnPropertyChanged("Void"); 
      }
    }

    /// <summary>
    /// Empties all eight strings. Each assignment goes through a setter and raises PropertyChanged,
    /// but no handler can be attached before the constructor finishes, so none is notified.
    /// </summary>
    public eTxRevision ()
    {
      Status = string.Empty;
      SupervisorApprovalUserName = string.Empty;
      CreditApprovalUserName = string.Empty;
      InstallType = string.Empty;
      SupervisorApprovalComment = string.Empty;
      CreditApprovalComment = string.Empty;
      RevisionNotes = string.Empty;
      InternalNotes = string.Empty;
    }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
