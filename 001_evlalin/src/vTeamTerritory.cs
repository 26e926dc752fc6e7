/*
 * Links a team to a territory and holds the team's name, description and type together with the
 * territory's province, code and name. Every setter assigns its backing field and then announces
 * the change under the property's literal name, so bindings refresh after each assignment.
 * Renaming a property without changing its string would leave listeners waiting for a name that is
 * never raised.
 */
using System.ComponentModel;

using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Queue;
using Microsoft.WindowsAzure.Storage.Table;
using Newtonsoft.Json;

namespace evlalin {
  public class vTeamTerritory : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// With no handler attached, the call returns without effect.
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

    int m_TerritoryID;
    public int TerritoryID
    {
      get { return m_TerritoryID; }
      set
      {
        m_TerritoryID = value;
        OnPropertyChanged("TerritoryID");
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

    /// <summary>
    /// Province, TerritoryCode and TerritoryName are independent strings; changing one does not
    /// update the others.
    /// </summary>
    string m_Province;
    public string Province
    {
      get { return m_Province; }
      set
      {
        m_Province = value;
        OnPropertyChanged("Province");
      }
    }

    string m_TerritoryCode;
    public string TerritoryCode
    {
      get { return m_TerritoryCode; }
      set
      {
        m_TerritoryCode = value;
        OnPropertyChanged("TerritoryCode");
      }
    }

    string m_TerritoryName;
    public string TerritoryName
    {
      get { return m_TerritoryName; }
      set
      {
        m_TerritoryName = value;
        OnPropertyChanged("TerritoryName");
      }
    }

  }

}
