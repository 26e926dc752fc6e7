/*
 * Records one acknowledgement keyed by GUID, holding who acknowledged and when. Like the other
 * entity classes, it raises PropertyChanged on each assignment.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
  public class eWorkOrderPageAcknowledgement: INotifyPropertyChanged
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

    private Int32 m_AcknowledgingUserID;
    public Int32 AcknowledgingUserID
    {
      get { return m_AcknowledgingUserID; }
      set { m_AcknowledgingUserID = value; OnPropertyChanged(nameof(AcknowledgingUserID)); }
    }

    /// <summary>
    /// Null until assigned, so a null value means no acknowledgement time has been stored.
    /// </summary>
    private DateTime? m_AcknowledgeTime;
    public DateTime? AcknowledgeTime
    {
      get { return m_AcknowledgeTime; }
      set { m_AcknowledgeTime = value; OnPropertyChanged(nameof(AcknowledgeTime)); }
    }

    public eWorkOrderPageAcknowledgement()
    {
      // Only GUID is set, to String.Empty. AcknowledgingUserID starts at 0 and AcknowledgeTime at
      // null.
      GUID=String.Empty;
    }
  }
}
