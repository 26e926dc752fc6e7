/*
 * Describes one file entry for a TxID, with FileNumber also carrying PrimaryKey. It adds a UserID
 * and three strings for a display name, a storage name and a Url, and each setter raises
 * PropertyChanged after storing.
 */
using System.ComponentModel;

namespace evlalin
{
  public class eTxFile : INotifyPropertyChanged
  {
    private int m_TxID;
    private int m_FileNumber;
    private int m_UserID;
    /// <summary>
    /// DisplayFileName and StorageFileName are independent strings; nothing here derives one from
    /// the other or builds Url from them.
    /// </summary>
    private string m_DisplayFileName;
    private string m_StorageFileName;
    private string m_Url;

    protected virtual void OnPropertyChanged(string propertyName)
    { 
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    [PrimaryKey]
    public int TxID
    {
      get { return m_TxID; }
      set { 
        m_TxID = value;
        OnPropertyChanged("TxID"); 
      }
    }

    [PrimaryKey]
    public int FileNumber
    {
      get { return m_FileNumber; }
      set { 
        m_FileNumber = value;
        OnPropertyChanged("FileNumber"); 
      }
    }

    public int UserID
    {
      get { return m_UserID; }
      set { 
        m_UserID = value;
        OnPropertyChanged("UserID"); 
      }
    }

    public string DisplayFileName
    {
      get { return m_DisplayFileName; }
      set { 
        m_DisplayFileName = value;
        OnPropertyChanged("DisplayFileName"); 
      }
    }

    public string StorageFileName
    {
      get { return m_StorageFileName; }
      set { 
        m_StorageFileName = value;
        OnPropertyChanged("StorageFileName"); 
      }
    }

    public string Url
    {
      get { return m_Url; }
      set { 
        m_Url = value;
        OnPropertyChanged("Url"); 
      }
    }

    /// <summary>
    /// Sets all three strings to empty so a fresh instance returns no null text; UserID and
    /// FileNumber stay 0.
    /// </summary>
    public eTxFile()
    {
      DisplayFileName = string.Empty;
      StorageFileName = string.Empty;
      Url = string.Empty;
    }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
