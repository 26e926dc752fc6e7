/*
 * Holds one remark on a work order, keyed by WorkOrderRemarkID alone. It stores the author's id
 * and name, two timestamps, the text and type, several flags, and a file name and hash. As in the
 * other entity classes, each setter stores the value and then raises PropertyChanged with the
 * property's name. Nothing checks one field against another.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
  public class eWorkOrderRemark: INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    private Int32 m_WorkOrderRemarkID;
    [PrimaryKey]
    public Int32 WorkOrderRemarkID
    {
      get { return m_WorkOrderRemarkID; }
      set { m_WorkOrderRemarkID = value; OnPropertyChanged(nameof(WorkOrderRemarkID)); }
    }

    /// <summary>
    /// WorkOrderID carries no PrimaryKey attribute, so within this class only WorkOrderRemarkID is
    /// marked as identifying the remark.
    /// </summary>
    private Int32 m_WorkOrderID;
    public Int32 WorkOrderID
    {
      get { return m_WorkOrderID; }
      set { m_WorkOrderID = value; OnPropertyChanged(nameof(WorkOrderID)); }
    }

    private Int32 m_UserID;
    public Int32 UserID
    {
      get { return m_UserID; }
      set { m_UserID = value; OnPropertyChanged(nameof(UserID)); }
    }

    private string m_UserName;
    public String UserName
    {
      get { return m_UserName; }
      set { m_UserName = value; OnPropertyChanged(nameof(UserName)); }
    }

    private DateTime? m_Time;
    public DateTime? Time
    {
      get { return m_Time; }
      set { m_Time = value; OnPropertyChanged(nameof(Time)); }
    }

    /// <summary>
    /// Time and TimeLocal are stored independently, and neither setter derives or updates the
    /// other, so callers must set each one.
    /// </summary>
    private DateTime? m_TimeLocal;
    public DateTime? TimeLocal
    {
      get { return m_TimeLocal; }
      set { m_TimeLocal = value; OnPropertyChanged(nameof(TimeLocal)); }
    }

    private string m_Content;
    public String Content
    {
      get { return m_Content; }
      set { m_Content = value; OnPropertyChanged(nameof(Content)); }
    }

    private string m_RemarkType;
    public String RemarkType
    {
      get { return m_RemarkType; }
      set { m_RemarkType = value; OnPropertyChanged(nameof(RemarkType)); }
    }

    private bool m_ManagerReviewRequested;
    public bool ManagerReviewRequested
    {
      get { return m_ManagerReviewRequested; }
      set { m_ManagerReviewRequested = value; OnPropertyChanged(nameof(ManagerReviewRequested)); }
    }

    /// <summary>
    /// FileName and FileHash are plain strings with no link enforced between them, and both start
    /// empty.
    /// </summary>
    private string m_FileName;
    public String FileName
    {
      get { return m_FileName; }
      set { m_FileName = value; OnPropertyChanged(nameof(FileName)); }
    }

    private Int32 m_CloseLineNumber;
    public Int32 CloseLineNumber
    {
      get { return m_CloseLineNumber; }
      set { m_CloseLineNumber = value; OnPropertyChanged(nameof(CloseLineNumber)); }
    }

    private bool m_IsImportant;
    public bool IsImportant
    {
      get { return m_IsImportant; }
      set { m_IsImportant = value; OnPropertyChanged(nameof(IsImportant)); }
    }

    private bool m_Tagged;
    public bool Tagged
    {
      get { return m_Tagged; }
      set { m_Tagged = value; OnPropertyChanged(nameof(Tagged)); }
    }

    private string m_FileHash;
    public String FileHash
    {
      get { return m_FileHash; }
      set { m_FileHash = value; OnPropertyChanged(nameof(FileHash)); }
    }

    /// <summary>
    /// The five string properties start as String.Empty. The ids, CloseLineNumber and the three
    /// flags start at 0 or false, and both times start at null.
    /// </summary>
    public eWorkOrderRemark()
    {
      UserName=String.Empty;
      Content=String.Empty;
      RemarkType=String.Empty;
      FileName=String.Empty;
      FileHash=String.Empty;
    }
  }
}
