/*
 * Links a team to a software entry and copies descriptive fields from both sides. From the team it
 * copies the name, description and type; from the software it copies the name, short name, display
 * color and inactive flag; it also holds two further IDs. Each property is backed by a private
 * field, and each setter writes that field and then raises PropertyChanged with the property's
 * name. The class holds no other logic, so keeping the copied fields consistent with their sources
 * is left to whoever fills the object.
 */
using System.ComponentModel;

using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Queue;
using Microsoft.WindowsAzure.Storage.Table;
using Newtonsoft.Json;

namespace evlalin {
  public class vTeamSoftware : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Creates a new PropertyChangedEventArgs on each call, so every handler receives the name of
    /// the property that changed.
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

    int m_SoftwareID;
    public int SoftwareID
    {
      get { return m_SoftwareID; }
      set
      {
        m_SoftwareID = value;
        OnPropertyChanged("SoftwareID");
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

    string m_SoftwareName;
    public string SoftwareName
    {
      get { return m_SoftwareName; }
      set
      {
        m_SoftwareName = value;
        OnPropertyChanged("SoftwareName");
      }
    }

    string m_SoftwareShortName;
    public string SoftwareShortName
    {
      get { return m_SoftwareShortName; }
      set
      {
        m_SoftwareShortName = value;
        OnPropertyChanged("SoftwareShortName");
      }
    }

    /// <summary>
    /// Kept as an int; the class does not turn it into a color.
    /// </summary>
    int m_SoftwareDisplayColor;
    public int SoftwareDisplayColor
    {
      get { return m_SoftwareDisplayColor; }
      set
      {
        m_SoftwareDisplayColor = value;
        OnPropertyChanged("SoftwareDisplayColor");
      }
    }

    /// <summary>
    /// Defaults to false, so an object built without assigning IsInactive reads as active.
    /// </summary>
    bool m_IsInactive;
    public bool IsInactive
    {
      get { return m_IsInactive; }
      set
      {
        m_IsInactive = value;
        OnPropertyChanged("IsInactive");
      }
    }

    /// <summary>
    /// SCTypeGroupID and EscalationSupervisorTeamID are bare ints; nothing in this class looks them
    /// up.
    /// </summary>
    int m_SCTypeGroupID;
    public int SCTypeGroupID
    {
      get { return m_SCTypeGroupID; }
      set
      {
        m_SCTypeGroupID = value;
        OnPropertyChanged("SCTypeGroupID");
      }
    }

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
