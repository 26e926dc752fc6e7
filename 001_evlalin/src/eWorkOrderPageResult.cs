/*
 * Holds the outcome of one page attempt for one pager, with a result code, text and handler name.
 * Its first four PrimaryKey properties have the same names and types as those of eWorkOrderPage. A
 * fifth, PagerOrdinal, is added so that two results matching on the other four still differ in
 * their marked key. Each assignment raises PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
  public class eWorkOrderPageResult: INotifyPropertyChanged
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

    /// <summary>
    /// Starts at 0, and nothing in this class assigns it, so whatever creates the result must
    /// number the pagers.
    /// </summary>
    private Int32 m_PagerOrdinal;
    [PrimaryKey]
    public Int32 PagerOrdinal
    {
      get { return m_PagerOrdinal; }
      set { m_PagerOrdinal = value; OnPropertyChanged(nameof(PagerOrdinal)); }
    }

    private string m_ResultCode;
    public String ResultCode
    {
      get { return m_ResultCode; }
      set { m_ResultCode = value; OnPropertyChanged(nameof(ResultCode)); }
    }

    private string m_ResultText;
    public String ResultText
    {
      get { return m_ResultText; }
      set { m_ResultText = value; OnPropertyChanged(nameof(ResultText)); }
    }

    private string m_PageHandler;
    public String PageHandler
    {
      get { return m_PageHandler; }
      set { m_PageHandler = value; OnPropertyChanged(nameof(PageHandler)); }
    }

    /// <summary>
    /// All six string properties start as String.Empty. AttemptNumber and PagerOrdinal start at 0.
    /// </summary>
    public eWorkOrderPageResult()
    {
      GUID=String.Empty;
      PageType=String.Empty;
      PageDescriptor=String.Empty;
      ResultCode=String.Empty;
      ResultText=String.Empty;
      PageHandler=String.Empty;
    }
  }
}
