/*
 * Pairs a user ID with a key type ID and its name as three notifying properties. Each setter
 * writes its field and then raises PropertyChanged with the property name.
 */
using System.ComponentModel;

using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Queue;
using Microsoft.WindowsAzure.Storage.Table;
using Newtonsoft.Json;

namespace evlalin {
  public class vTechKeyType : INotifyPropertyChanged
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
    /// The class does not check that KeyTypeName matches KeyTypeID; both are simply stored.
    /// </summary>
    int m_KeyTypeID;
    public int KeyTypeID
    {
      get { return m_KeyTypeID; }
      set
      {
        m_KeyTypeID = value;
        OnPropertyChanged("KeyTypeID");
      }
    }

    string m_KeyTypeName;
    public string KeyTypeName
    {
      get { return m_KeyTypeName; }
      set
      {
        m_KeyTypeName = value;
        OnPropertyChanged("KeyTypeName");
      }
    }

  }

}
