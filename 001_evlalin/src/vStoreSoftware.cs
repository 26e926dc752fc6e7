/*
 * Holds one store-to-software record as a set of mutable properties that announce every change
 * through INotifyPropertyChanged. Each property has a private backing field and a setter that
 * writes the field and then calls OnPropertyChanged with the property's own name. A bound listener
 * therefore receives the sender and the name, and reads the new value back. No setter validates or
 * compares values, and the class keeps no state besides its fields.
 */
using System.ComponentModel;

using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Queue;
using Microsoft.WindowsAzure.Storage.Table;
using Newtonsoft.Json;

namespace evlalin {
  public class vStoreSoftware : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Raises PropertyChanged with this instance as sender. When no handler is attached the event
    /// is null and the call does nothing. Because it is protected virtual, a subclass can override
    /// it to intercept each notification.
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
        // The field is written before the notification, so a handler that reads StoreID sees the
        // new value. Assigning 7 twice raises two events, because nothing compares the old and new
        // values.
        m_StoreID = value;
        OnPropertyChanged("StoreID");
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
    /// Kept as a plain int; the class neither interprets nor range-checks it.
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
    /// The two item IDs are independent strings. Either may stay null, since nothing assigns a
    /// default.
    /// </summary>
    string m_NetsuiteSWContractItemID;
    public string NetsuiteSWContractItemID
    {
      get { return m_NetsuiteSWContractItemID; }
      set
      {
        m_NetsuiteSWContractItemID = value;
        OnPropertyChanged("NetsuiteSWContractItemID");
      }
    }

    string m_NetsuiteHWContractItemID;
    public string NetsuiteHWContractItemID
    {
      get { return m_NetsuiteHWContractItemID; }
      set
      {
        m_NetsuiteHWContractItemID = value;
        OnPropertyChanged("NetsuiteHWContractItemID");
      }
    }

  }

}
