/*
 * Holds one tag on a work order as a value stored under a namespace and key. WorkOrderID,
 * Namespace and Key are marked PrimaryKey, and Value is the only unmarked property. Every
 * assignment raises PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
  public class eWorkOrderTag: INotifyPropertyChanged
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

    private string m_Namespace;
    [PrimaryKey]
    public String Namespace
    {
      get { return m_Namespace; }
      set { m_Namespace = value; OnPropertyChanged(nameof(Namespace)); }
    }

    private string m_Key;
    [PrimaryKey]
    public String Key
    {
      get { return m_Key; }
      set { m_Key = value; OnPropertyChanged(nameof(Key)); }
    }

    private string m_Value;
    public String Value
    {
      get { return m_Value; }
      set { m_Value = value; OnPropertyChanged(nameof(Value)); }
    }

    /// <summary>
    /// Namespace, Key and Value start as String.Empty rather than null, so an unfilled tag has
    /// empty key parts.
    /// </summary>
    public eWorkOrderTag()
    {
      Namespace=String.Empty;
      Key=String.Empty;
      Value=String.Empty;
    }
  }
}
