/*
 * Links a store to a territory, with the territory's code, name and province copied alongside the
 * IDs. Every setter assigns its backing field and then notifies listeners under the property's
 * literal name. Renaming a property therefore means updating that string too, or bindings will
 * stop refreshing.
 */
using System.ComponentModel;

using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Queue;
using Microsoft.WindowsAzure.Storage.Table;
using Newtonsoft.Json;

namespace evlalin {
  public class vStoreTerritory : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Sends one notification per call; nothing batches or suppresses events.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    int m_StoreID;
    public int StoreID
    {
      get { return m_StoreID; }
      set
      {
        m_StoreID = value;
        OnPropertyChanged("StoreID");
      }
    }

    /// <summary>
    /// LineNumber is an ordinary int that defaults to 0. The class enforces no ordering or
    /// uniqueness across instances.
    /// </summary>
    int m_LineNumber;
    public int LineNumber
    {
      get { return m_LineNumber; }
      set
      {
        m_LineNumber = value;
        OnPropertyChanged("LineNumber");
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

  }

}
