/*
 * Holds login data for one UserID: password and salt strings, a verification code with an expiry,
 * the last login time, an attempt count and a lockout expiry. Values are kept exactly as assigned,
 * with no hashing, comparison or counting done here, and each setter raises PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
  public class eUserCredential : INotifyPropertyChanged
  {
    private int m_UserID;
    private string m_Password;
    private string m_Salt;
    private string m_VerificationCode;
    /// <summary>
    /// VerificationExpiry, LastLoggedIn and LockoutExpiry are nullable and stay null until set;
    /// nothing here compares them with the current time.
    /// </summary>
    private DateTime? m_VerificationExpiry;
    private DateTime? m_LastLoggedIn;
    /// <summary>
    /// Attempts starts at 0; nothing in this class increments, resets or caps it.
    /// </summary>
    private int m_Attempts;
    private DateTime? m_LockoutExpiry;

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

    public string Password
    {
      get { return m_Password; }
      set { 
        m_Password = value;
        OnPropertyChanged("Password"); 
      }
    }

    public string Salt
    {
      get { return m_Salt; }
      set { 
        m_Salt = value;
        OnPropertyChanged("Salt"); 
      }
    }

    public string VerificationCode
    {
      get { return m_VerificationCode; }
      set { 
        m_VerificationCode = value;
        OnPropertyChanged("VerificationCode"); 
      }
    }

    public DateTime? VerificationExpiry
    {
      get { return m_VerificationExpiry; }
      set { 
        m_VerificationExpiry = value;
        OnPropertyChanged("VerificationExpiry"); 
      }
    }

    public DateTime? LastLoggedIn
    {
      get { return m_LastLoggedIn; }
      set { 
        m_LastLoggedIn = value;
        OnPropertyChanged("LastLoggedIn"); 
      }
    }

    public int Attempts
    {
      get { return m_Attempts; }
      set { 
        m_Attempts = value;
        OnPropertyChanged("Attempts"); 
      }
    }

    public DateTime? LockoutExpiry
    {
      get { return m_LockoutExpiry; }
      set { 
        m_LockoutExpiry = value;
        OnPropertyChanged("LockoutExpiry"); 
      }
    }

    /// <summary>
    /// Empties the three strings. The dates stay null, so a new credential has no expiry or lockout
    /// recorded.
    /// </summary>
    public eUserCredential()
    {
      Password = string.Empty;
      Salt = string.Empty;
      VerificationCode = string.Empty;
    }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
