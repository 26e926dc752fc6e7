/*
 * Records one rejection of a TxID at a given Revision, with Type as the third PrimaryKey member,
 * alongside a salesperson id, the rejecting user id, a reason and an optional date. Each setter
 * stores its value and raises PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
  public class eTxRejection : INotifyPropertyChanged
  {
    private int m_TxID;
    private int m_Revision;
    private string m_Type;
    /// <summary>
    /// SalesPersonID and RejectingUserID are separate ints, both 0 on a new instance.
    /// </summary>
    private int m_SalesPersonID;
    private int m_RejectingUserID;
    private string m_RejectionReason;
    /// <summary>
    /// Nullable, so a rejection can exist with no date. It stays null until set, unlike the
    /// strings, which the constructor empties.
    /// </summary>
    private DateTime? m_RejectionDate;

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

    [PrimaryKey]
    public int Revision
    {
      get { return m_Revision; }
      set { 
        m_Revision = value;
        OnPropertyChanged("Revision"); 
      }
    }

    /// <summary>
    /// A string key part: the constructor makes it empty, but the setter takes null or any text
    /// unchanged.
    /// </summary>
    [PrimaryKey]
    public string Type
    {
      get { return m_Type; }
      set { 
        m_Type = value;
        OnPropertyChanged("Type"); 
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

    public int RejectingUserID
    {
      get { return m_RejectingUserID; }
      set { 
        m_RejectingUserID = value;
        OnPropertyChanged("RejectingUserID"); 
      }
    }

    public string RejectionReason
    {
      get { return m_RejectionReason; }
      set { 
        m_RejectionReason = value;
        OnPropertyChanged("RejectionReason"); 
      }
    }

    public DateTime? RejectionDate
    {
      get { return m_RejectionDate; }
      set { 
        m_RejectionDate = value;
        OnPropertyChanged("RejectionDate"); 
      }
    }

    public eTxRejection()
    {
      Type = string.Empty;
      RejectionReason = string.Empty;
    }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
