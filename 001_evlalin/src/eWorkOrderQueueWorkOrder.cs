/*
 * Links one work order to one queue through the PrimaryKey pair WorkOrderQueueID and WorkOrderID,
 * and holds nothing else. Each assignment raises PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
  public class eWorkOrderQueueWorkOrder: INotifyPropertyChanged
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

    private Int32 m_WorkOrderID;
    [PrimaryKey]
    public Int32 WorkOrderID
    {
      get { return m_WorkOrderID; }
      set { m_WorkOrderID = value; OnPropertyChanged(nameof(WorkOrderID)); }
    }

    /// <summary>
    /// Nothing to initialize, because both ids start at 0 until set.
    /// </summary>
    public eWorkOrderQueueWorkOrder()
    {
    }
  }
}
