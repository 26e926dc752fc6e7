/*
 * Joins a team to a user and carries details of both: the team's name, description, type and
 * status, and the user's technician type, contact data, time zone and flags. The properties are
 * independent notifying fields. Each setter stores its value and raises PropertyChanged with its
 * own name, so a listener learns which single property changed. Nothing validates the strings or
 * ties one flag to another, and the object changes only when a caller assigns a property.
 */
using System.ComponentModel;

using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Queue;
using Microsoft.WindowsAzure.Storage.Table;
using Newtonsoft.Json;

namespace evlalin {
  public class vTeamMember : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Protected virtual, so a derived type can add behaviour by overriding it. The setters still
    /// call it after each write.
    /// </summary>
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

    string m_TeamName;
    public string TeamName
    {
      get { return m_TeamName; }
      set
      {
        m_TeamName = value;
        OnPropertyChanged("TeamName");
      }
    }

    string m_TeamDesc;
    public string TeamDesc
    {
      get { return m_TeamDesc; }
      set
      {
        m_TeamDesc = value;
        OnPropertyChanged("TeamDesc");
      }
    }

    string m_TeamType;
    public string TeamType
    {
      get { return m_TeamType; }
      set
      {
        m_TeamType = value;
        OnPropertyChanged("TeamType");
      }
    }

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

    string m_TechnicianType;
    public string TechnicianType
    {
      get { return m_TechnicianType; }
      set
      {
        m_TechnicianType = value;
        OnPropertyChanged("TechnicianType");
      }
    }

    /// <summary>
    /// IsThirdParty and AllowMultipleDispatch are separate flags; setting one leaves the other as
    /// it was.
    /// </summary>
    bool m_IsThirdParty;
    public bool IsThirdParty
    {
      get { return m_IsThirdParty; }
      set
      {
        m_IsThirdParty = value;
        OnPropertyChanged("IsThirdParty");
      }
    }

    bool m_AllowMultipleDispatch;
    public bool AllowMultipleDispatch
    {
      get { return m_AllowMultipleDispatch; }
      set
      {
        m_AllowMultipleDispatch = value;
        OnPropertyChanged("AllowMultipleDispatch");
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

    /// <summary>
    /// Held as entered, with no format enforced.
    /// </summary>
    string m_CellPhone;
    public string CellPhone
    {
      get { return m_CellPhone; }
      set
      {
        m_CellPhone = value;
        OnPropertyChanged("CellPhone");
      }
    }

    /// <summary>
    /// Stored as a string; no time zone lookup or conversion happens here.
    /// </summary>
    string m_Timezone;
    public string Timezone
    {
      get { return m_Timezone; }
      set
      {
        m_Timezone = value;
        OnPropertyChanged("Timezone");
      }
    }

    /// <summary>
    /// An int that defaults to 0, so an unassigned value cannot be told apart from an assigned 0.
    /// </summary>
    int m_EscalationSupervisorTeamID;
    public int EscalationSupervisorTeamID
    {
      get { return m_EscalationSupervisorTeamID; }
      set
      {
        m_EscalationSupervisorTeamID = value;
        OnPropertyChanged("EscalationSupervisorTeamID");
      }
    }

  }

}
