/*
 * Holds a user's profile keyed by UserID: name, email, phone, branch, culture, time zone, status,
 * two id strings and an IsSalesPerson flag. Each setter stores its value and raises
 * PropertyChanged with the property's name.
 */
using System.ComponentModel;

namespace evlalin
{
  public class eUser : INotifyPropertyChanged
  {
    private int m_UserID;
    private string m_UserName;
    private string m_Email;
    /// <summary>
    /// IsSalesPerson defaults to false, so a new user is not flagged until set.
    /// </summary>
    private bool m_IsSalesPerson;
    private string m_CellPhone;
    /// <summary>
    /// BranchID defaults to 0 on a new user.
    /// </summary>
    private int m_BranchID;
    /// <summary>
    /// Culture and Timezone are raw strings; nothing here parses or validates them, so any text is
    /// accepted.
    /// </summary>
    private string m_Culture;
    private string m_Timezone;
    /// <summary>
    /// Status is free text, and no allowed set is checked in this class.
    /// </summary>
    private string m_Status;
    /// <summary>
    /// TimeClockNumber is a string rather than an int, so leading zeros such as 0042 are kept as
    /// typed.
    /// </summary>
    private string m_TimeClockNumber;
    private string m_NetsuiteID;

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

    public string UserName
    {
      get { return m_UserName; }
      set { 
        m_UserName = value;
        OnPropertyChanged("UserName"); 
      }
    }

    public string Email
    {
      get { return m_Email; }
      set { 
        m_Email = value;
        OnPropertyChanged("Email"); 
      }
    }

    public bool IsSalesPerson
    {
      get { return m_IsSalesPerson; }
      set { 
        m_IsSalesPerson = value;
        OnPropertyChanged("IsSalesPerson"); 
      }
    }

    public string CellPhone
    {
      get { return m_CellPhone; }
      set { 
        m_CellPhone = value;
        OnPropertyChanged("CellPhone"); 
      }
    }

    public int BranchID
    {
      get { return m_BranchID; }
      set { 
        m_BranchID = value;
        OnPropertyChanged("BranchID"); 
      }
    }

    public string Culture
    {
      get { return m_Culture; }
      set { 
        m_Culture = value;
        OnPropertyChanged("Culture"); 
      }
    }

    public string Timezone
    {
      get { return m_Timezone; }
      set { 
        m_Timezone = value;
        OnPropertyChanged("Timezone"); 
      }
    }

    public string Status
    {
      get { return m_Status; }
      set { 
        m_Status = value;
        OnPropertyChanged("Status"); 
      }
    }

    public string TimeClockNumber
    {
      get { return m_TimeClockNumber; }
      set { 
        m_TimeClockNumber = value;
        OnPropertyChanged("TimeClockNumber"); 
      }
    }

    public string NetsuiteID
    {
      get { return m_NetsuiteID; }
      set { 
        m_NetsuiteID = value;
        OnPropertyChanged("NetsuiteID"); 
      }
    }

    /// <summary>
    /// All eight string properties start empty rather than null. No handler can be attached yet, so
    /// the raises reach no one.
    /// </summary>
    public eUser()
    {
      UserName = string.Empty;
      Email = string.Empty;
      CellPhone = string.Empty;
      Culture = string.Empty;
      Timezone = string.Empty;
      Status = string.Empty;
      TimeClockNumber = string.Empty;
      NetsuiteID = string.Empty;
    }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
