/*
 * Holds one page row as a plain object that reports every property assignment through
 * INotifyPropertyChanged, so a bound view or other listener sees each change. Each property pairs
 * a private field with a setter that stores the value and then calls OnPropertyChanged with the
 * property's own name, taken from nameof so the reported name follows any rename. Four properties
 * carry the PrimaryKey attribute: GUID, AttemptNumber, PageType and PageDescriptor.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
  public class eWorkOrderPage: INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      // The event is raised only when at least one handler is attached. No old and new values are
      // compared, so assigning the same value again still notifies.
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    private string m_GUID;
    [PrimaryKey]
    public String GUID
    {
      get { return m_GUID; }
      set { m_GUID = value; OnPropertyChanged(nameof(GUID)); }
    }

    private Int32 m_AttemptNumber;
    [PrimaryKey]
    public Int32 AttemptNumber
    {
      get { return m_AttemptNumber; }
      set { m_AttemptNumber = value; OnPropertyChanged(nameof(AttemptNumber)); }
    }

    private string m_PageType;
    [PrimaryKey]
    public String PageType
    {
      get { return m_PageType; }
      set { m_PageType = value; OnPropertyChanged(nameof(PageType)); }
    }

    private string m_PageDescriptor;
    [PrimaryKey]
    public String PageDescriptor
    {
      get { return m_PageDescriptor; }
      set { m_PageDescriptor = value; OnPropertyChanged(nameof(PageDescriptor)); }
    }

    private DateTime? m_SendTime;
    public DateTime? SendTime
    {
      get { return m_SendTime; }
      set { m_SendTime = value; OnPropertyChanged(nameof(SendTime)); }
    }

    private Int32 m_ReceiverID;
    public Int32 ReceiverID
    {
      get { return m_ReceiverID; }
      set { m_ReceiverID = value; OnPropertyChanged(nameof(ReceiverID)); }
    }

    private string m_Payload;
    public String Payload
    {
      get { return m_Payload; }
      set { m_Payload = value; OnPropertyChanged(nameof(Payload)); }
    }

    private string m_ResultText;
    public String ResultText
    {
      get { return m_ResultText; }
      set { m_ResultText = value; OnPropertyChanged(nameof(ResultText)); }
    }

    private bool m_Successful;
    public bool Successful
    {
      get { return m_Successful; }
      set { m_Successful = value; OnPropertyChanged(nameof(Successful)); }
    }

    private string m_PageHandler;
    public String PageHandler
    {
      get { return m_PageHandler; }
      set { m_PageHandler = value; OnPropertyChanged(nameof(PageHandler)); }
    }

    /// <summary>
    /// Every string property starts as String.Empty instead of null. SendTime stays null, and the
    /// numbers and flag start at 0 and false. The notifications raised here reach no outside
    /// listener, because none can have subscribed yet.
    /// </summary>
    public eWorkOrderPage()
    {
      GUID=String.Empty;
      PageType=String.Empty;
      PageDescriptor=String.Empty;
      Payload=String.Empty;
      ResultText=String.Empty;
      PageHandler=String.Empty;
    }
  }
}
