/*
 * Links a UserID to a target given by a TargetType string and a TargetID, with all three marked
 * PrimaryKey; each setter raises PropertyChanged.
 */
using System.ComponentModel;

namespace evlalin
{
  public class eUserAlertSubscription : INotifyPropertyChanged
  {
    private int m_UserID;
    private string m_TargetType;
    /// <summary>
    /// TargetID is an int with no range check, so 0 or negative values are stored as given.
    /// </summary>
    private int m_TargetID;

    protected virtual void OnPropertyChanged(string propertyName)
    { 
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    [PrimaryKey]
    public int UserID
    {
      get { return m_UserID; }
      set { 
        m_UserID = value;
        OnPropertyChanged("UserID"); 
      }
    }

    [PrimaryKey]
    public string TargetType
    {
      get { return m_TargetType; }
      set { 
        m_TargetType = value;
        OnPropertyChanged("TargetType"); 
      }
    }

    [PrimaryKey]
    public int TargetID
    {
      get { return m_TargetID; }
      set { 
        m_TargetID = value;
        OnPropertyChanged("TargetID"); 
      }
    }

    /// <summary>
    /// Starts TargetType as empty rather than null; the int key parts remain 0.
    /// </summary>
    public eUserAlertSubscription()
    {
      TargetType = string.Empty;
    }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
