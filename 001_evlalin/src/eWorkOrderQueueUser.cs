/*
 * Links one user to one queue through the PrimaryKey pair WorkOrderQueueID and UserID. The user's
 * permissions for that queue are held as a single string, and each assignment raises
 * PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
  public class eWorkOrderQueueUser: INotifyPropertyChanged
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

    private Int32 m_UserID;
    [PrimaryKey]
    public Int32 UserID
    {
      get { return m_UserID; }
      set { m_UserID = value; OnPropertyChanged(nameof(UserID)); }
    }

    /// <summary>
    /// The class neither parses nor checks this string; any format is left to its readers.
    /// </summary>
    private string m_Permissions;
    public String Permissions
    {
      get { return m_Permissions; }
      set { m_Permissions = value; OnPropertyChanged(nameof(Permissions)); }
    }

    /// <summary>
    /// Permissions starts as String.Empty, so a new link carries no permissions text.
    /// </summary>
    public eWorkOrderQueueUser()
    {
      Permissions=String.Empty;
    }
  }
}
