/*
 * Holds one paging request, identified by the pair WorkOrderID and GUID marked PrimaryKey. It also
 * holds the status, the sender, receiver, rescinder and page-back user ids, the timing, and the
 * page type and descriptor for an acknowledgement-failure notice. Every setter stores the value
 * and then raises PropertyChanged with the property's name. There is no validation or comparison,
 * so callers must supply consistent values.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
  public class eWorkOrderPageRequest: INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    private Int32 m_WorkOrderID;
    [PrimaryKey]
    public Int32 WorkOrderID
    {
      get { return m_WorkOrderID; }
      set { m_WorkOrderID = value; OnPropertyChanged(nameof(WorkOrderID)); }
    }

    private string m_GUID;
    [PrimaryKey]
    public String GUID
    {
      get { return m_GUID; }
      set { m_GUID = value; OnPropertyChanged(nameof(GUID)); }
    }

    private string m_Status;
    public String Status
    {
      get { return m_Status; }
      set { m_Status = value; OnPropertyChanged(nameof(Status)); }
    }

    private Int32 m_ReceiverID;
    public Int32 ReceiverID
    {
      get { return m_ReceiverID; }
      set { m_ReceiverID = value; OnPropertyChanged(nameof(ReceiverID)); }
    }

    private Int32 m_SenderID;
    public Int32 SenderID
    {
      get { return m_SenderID; }
      set { m_SenderID = value; OnPropertyChanged(nameof(SenderID)); }
    }

    /// <summary>
    /// Starts at 0 like the other user ids; the class gives 0 no meaning of its own.
    /// </summary>
    private Int32 m_RescinderID;
    public Int32 RescinderID
    {
      get { return m_RescinderID; }
      set { m_RescinderID = value; OnPropertyChanged(nameof(RescinderID)); }
    }

    private DateTime? m_EntryTime;
    public DateTime? EntryTime
    {
      get { return m_EntryTime; }
      set { m_EntryTime = value; OnPropertyChanged(nameof(EntryTime)); }
    }

    /// <summary>
    /// Null means no value was set. Nothing in this class compares NotBefore with EntryTime or the
    /// current time, and DelayProcessed is a separate flag that changes only when assigned.
    /// </summary>
    private DateTime? m_NotBefore;
    public DateTime? NotBefore
    {
      get { return m_NotBefore; }
      set { m_NotBefore = value; OnPropertyChanged(nameof(NotBefore)); }
    }

    private bool m_DelayProcessed;
    public bool DelayProcessed
    {
      get { return m_DelayProcessed; }
      set { m_DelayProcessed = value; OnPropertyChanged(nameof(DelayProcessed)); }
    }

    private Int32 m_PageBackUserID;
    public Int32 PageBackUserID
    {
      get { return m_PageBackUserID; }
      set { m_PageBackUserID = value; OnPropertyChanged(nameof(PageBackUserID)); }
    }

    private string m_NotifyAckFailurePageType;
    public String NotifyAckFailurePageType
    {
      get { return m_NotifyAckFailurePageType; }
      set { m_NotifyAckFailurePageType = value; OnPropertyChanged(nameof(NotifyAckFailurePageType)); }
    }

    private string m_NotifyAckFailurePageDescriptor;
    public String NotifyAckFailurePageDescriptor
    {
      get { return m_NotifyAckFailurePageDescriptor; }
      set { m_NotifyAckFailurePageDescriptor = value; OnPropertyChanged(nameof(NotifyAckFailurePageDescriptor)); }
    }

    /// <summary>
    /// All four string properties start as String.Empty rather than null. The ids are 0, the times
    /// null and DelayProcessed false until assigned.
    /// </summary>
    public eWorkOrderPageRequest()
    {
      GUID=String.Empty;
      Status=String.Empty;
      NotifyAckFailurePageType=String.Empty;
      NotifyAckFailurePageDescriptor=String.Empty;
    }
  }
}
