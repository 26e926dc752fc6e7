/*
 * Describes one work order queue keyed by WorkOrderQueueID, with a name and a visibility string.
 * It raises PropertyChanged whenever any of the three is assigned.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
  public class eWorkOrderQueue: INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    private Int32 m_WorkOrderQueueID;
    [PrimaryKey]
    public Int32 WorkOrderQueueID
    {
      get { return m_WorkOrderQueueID; }
      set { m_WorkOrderQueueID = value; OnPropertyChanged(nameof(WorkOrderQueueID)); }
    }

    private string m_QueueName;
    public String QueueName
    {
      get { return m_QueueName; }
      set { m_QueueName = value; OnPropertyChanged(nameof(QueueName)); }
    }

    /// <summary>
    /// Stored as free text; the class accepts any string, including an empty one.
    /// </summary>
    private string m_Visibility;
    public String Visibility
    {
      get { return m_Visibility; }
      set { m_Visibility = value; OnPropertyChanged(nameof(Visibility)); }
    }

    /// <summary>
    /// QueueName and Visibility start as String.Empty, and WorkOrderQueueID starts at 0 until
    /// assigned.
    /// </summary>
    public eWorkOrderQueue()
    {
      QueueName=String.Empty;
      Visibility=String.Empty;
    }
  }
}
