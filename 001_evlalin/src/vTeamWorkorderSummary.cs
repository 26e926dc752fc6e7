/*
 * Summarizes one work order for a team. It holds team, work order and user IDs, a status, and
 * created and closed times, each time held twice: once plain and once with a Local suffix. Setters
 * store the value and then raise PropertyChanged under the property's name. No conversion happens
 * between the plain and local times; each of the four is set on its own.
 */
using System.ComponentModel;

using System;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Queue;
using Microsoft.WindowsAzure.Storage.Table;
using Newtonsoft.Json;

namespace evlalin {
  public class vTeamWorkorderSummary : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    int m_TeamID;
    public int TeamID
    {
      get { return m_TeamID; }
      set
      {
        m_TeamID = value;
        OnPropertyChanged("TeamID");
      }
    }

    int m_WorkOrderID;
    public int WorkOrderID
    {
      get { return m_WorkOrderID; }
      set
      {
        m_WorkOrderID = value;
        OnPropertyChanged("WorkOrderID");
      }
    }

    /// <summary>
    /// Nullable, so an absent time is null instead of DateTime.MinValue.
    /// </summary>
    DateTime? m_CreatedTime;
    public DateTime? CreatedTime
    {
      get { return m_CreatedTime; }
      set
      {
        m_CreatedTime = value;
        OnPropertyChanged("CreatedTime");
      }
    }

    DateTime? m_CreatedTimeLocal;
    public DateTime? CreatedTimeLocal
    {
      get { return m_CreatedTimeLocal; }
      set
      {
        m_CreatedTimeLocal = value;
        OnPropertyChanged("CreatedTimeLocal");
      }
    }

    /// <summary>
    /// ClosedTime is not checked against CreatedTime. A null ClosedTime can sit beside a set
    /// CreatedTime.
    /// </summary>
    DateTime? m_ClosedTime;
    public DateTime? ClosedTime
    {
      get { return m_ClosedTime; }
      set
      {
        m_ClosedTime = value;
        OnPropertyChanged("ClosedTime");
      }
    }

    DateTime? m_ClosedTimeLocal;
    public DateTime? ClosedTimeLocal
    {
      get { return m_ClosedTimeLocal; }
      set
      {
        m_ClosedTimeLocal = value;
        OnPropertyChanged("ClosedTimeLocal");
      }
    }

    int m_UserID;
    public int UserID
    {
      get { return m_UserID; }
      set
      {
        m_UserID = value;
        OnPropertyChanged("UserID");
      }
    }

    /// <summary>
    /// Free text; the class places no restriction on its values.
    /// </summary>
    string m_Status;
    public string Status
    {
      get { return m_Status; }
      set
      {
        m_Status = value;
        OnPropertyChanged("Status");
      }
    }

  }

}
