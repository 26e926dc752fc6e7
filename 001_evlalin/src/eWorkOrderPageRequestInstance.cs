/*
 * Holds one instance of a page request, keyed by GUID alone. It stores the status, page type and
 * descriptor, subject, payload and a reference to the request it came from. Each setter stores the
 * value and raises PropertyChanged with its own name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
  public class eWorkOrderPageRequestInstance: INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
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

    private string m_Status;
    public String Status
    {
      get { return m_Status; }
      set { m_Status = value; OnPropertyChanged(nameof(Status)); }
    }

    private string m_PageType;
    public String PageType
    {
      get { return m_PageType; }
      set { m_PageType = value; OnPropertyChanged(nameof(PageType)); }
    }

    private string m_PageDescriptor;
    public String PageDescriptor
    {
      get { return m_PageDescriptor; }
      set { m_PageDescriptor = value; OnPropertyChanged(nameof(PageDescriptor)); }
    }

    private string m_Subject;
    public String Subject
    {
      get { return m_Subject; }
      set { m_Subject = value; OnPropertyChanged(nameof(Subject)); }
    }

    private string m_Payload;
    public String Payload
    {
      get { return m_Payload; }
      set { m_Payload = value; OnPropertyChanged(nameof(Payload)); }
    }

    /// <summary>
    /// RequestGUID and RequestWorkOrderID match, by name and type, the two PrimaryKey properties of
    /// eWorkOrderPageRequest. Nothing in this class checks that such a request exists.
    /// </summary>
    private string m_RequestGUID;
    public String RequestGUID
    {
      get { return m_RequestGUID; }
      set { m_RequestGUID = value; OnPropertyChanged(nameof(RequestGUID)); }
    }

    private Int32 m_RequestWorkOrderID;
    public Int32 RequestWorkOrderID
    {
      get { return m_RequestWorkOrderID; }
      set { m_RequestWorkOrderID = value; OnPropertyChanged(nameof(RequestWorkOrderID)); }
    }

    /// <summary>
    /// Every string property, including RequestGUID, starts as String.Empty, so a fresh instance
    /// has no null strings. RequestWorkOrderID starts at 0.
    /// </summary>
    public eWorkOrderPageRequestInstance()
    {
      GUID=String.Empty;
      Status=String.Empty;
      PageType=String.Empty;
      PageDescriptor=String.Empty;
      Subject=String.Empty;
      Payload=String.Empty;
      RequestGUID=String.Empty;
    }
  }
}
