/*
 * Holds one ancillary reference code as an ID, a name and a description, and notifies listeners
 * through PropertyChanged whenever any of them is assigned. Each setter stores the value first and
 * then calls OnPropertyChanged with the property's own name, so a handler that reads the property
 * sees the new value.
 */
using System.ComponentModel;

namespace evlalin
{
  public class eAncillaryReferenceCode : INotifyPropertyChanged
  {
    #region Private Members

    private int m_AncillaryReferenceCodeID;
    private string m_Name;
    private string m_Description;
    #endregion

    #region INotifyPropertyChanged Interface

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Raises PropertyChanged only when a handler is attached; with none, a setter just stores its
    /// value.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion

    #region Public Accessors

    [PrimaryKey]
    public int AncillaryReferenceCodeID
    {
      get
      {
        return m_AncillaryReferenceCodeID;
      }
      set
      {
        m_AncillaryReferenceCodeID = value;
        OnPropertyChanged("AncillaryReferenceCodeID");
      }
    }

    public string Name
    {
      get
      {
        return m_Name;
      }
      set
      {
        m_Name = value;
        OnPropertyChanged("Name");
      }
    }

    public string Description
    {
      get
      {
        return m_Description;
      }
      set
      {
        m_Description = value;
        OnPropertyChanged("Description");
      }
    }
    #endregion

    #region eAncillaryReferenceCode Method
    /// <summary>
    /// Replaces the null defaults of both strings with empty strings; AncillaryReferenceCodeID
    /// stays 0 until assigned.
    /// </summary>
    public eAncillaryReferenceCode()
    {
      this.Name = string.Empty;
      this.Description = string.Empty;
    }
    #endregion
  }
}
