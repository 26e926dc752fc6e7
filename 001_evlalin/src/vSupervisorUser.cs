/*
 * Pairs a user with a supervisor and carries the user's name, branch and email as notifying
 * properties. Each setter writes its field first and then raises PropertyChanged with the property
 * name, so handlers always read the value just assigned.
 */
using System.ComponentModel;

using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Queue;
using Microsoft.WindowsAzure.Storage.Table;
using Newtonsoft.Json;

namespace evlalin {
  public class vSupervisorUser : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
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
    /// The class does not prevent SupervisorID from being equal to UserID.
    /// </summary>
    int m_SupervisorID;
    public int SupervisorID
    {
      get { return m_SupervisorID; }
      set
      {
        m_SupervisorID = value;
        OnPropertyChanged("SupervisorID");
      }
    }

    string m_UserName;
    public string UserName
    {
      get { return m_UserName; }
      set
      {
        m_UserName = value;
        OnPropertyChanged("UserName");
      }
    }

    int m_BranchID;
    public int BranchID
    {
      get { return m_BranchID; }
      set
      {
        m_BranchID = value;
        OnPropertyChanged("BranchID");
      }
    }

    /// <summary>
    /// Stored as given, with no format check.
    /// </summary>
    string m_Email;
    public string Email
    {
      get { return m_Email; }
      set
      {
        m_Email = value;
        OnPropertyChanged("Email");
      }
    }

  }

}
