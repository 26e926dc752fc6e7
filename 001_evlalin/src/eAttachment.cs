/*
 * Describes one uploaded file: its name, size, type, uploader, upload time, comments and a Defunct
 * flag, keyed by ResourceDescriptor and AttachmentID. Every setter stores the value and then
 * raises PropertyChanged with the matching property name, even when the value is unchanged, so
 * bound views refresh on each assignment. The constructor leaves all four string properties empty
 * rather than null.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
  public class eAttachment : INotifyPropertyChanged
  {
    #region Private Members

    private string m_ResourceDescriptor;
    private int m_AttachmentID;
    private string m_FileName;
    private int m_FileSize;
    private string m_FileType;
    private int m_UploaderID;
    private DateTime? m_UploadTime;
    private string m_Comments;
    private bool m_Defunct;
    #endregion

    #region INotifyPropertyChanged Interface

    public event PropertyChangedEventHandler PropertyChanged;
    /// <summary>
    /// Called by each setter after its field is updated; does nothing when no handler is
    /// subscribed.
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

    /// <summary>
    /// One of the two properties in this class with the PrimaryKey attribute; the other is
    /// AttachmentID.
    /// </summary>
    [PrimaryKey]
    public string ResourceDescriptor
    {
      get
      {
        return m_ResourceDescriptor;
      }
      set
      {
        m_ResourceDescriptor = value;
        OnPropertyChanged("ResourceDescriptor");
      }
    }

    [PrimaryKey]
    public int AttachmentID
    {
      get
      {
        return m_AttachmentID;
      }
      set
      {
        m_AttachmentID = value;
        OnPropertyChanged("AttachmentID");
      }
    }

    public string FileName
    {
      get
      {
        return m_FileName;
      }
      set
      {
        m_FileName = value;
        OnPropertyChanged("FileName");
      }
    }

    public int FileSize
    {
      get
      {
        return m_FileSize;
      }
      set
      {
        m_FileSize = value;
        OnPropertyChanged("FileSize");
      }
    }

    public string FileType
    {
      get
      {
        return m_FileType;
      }
      set
      {
        m_FileType = value;
        OnPropertyChanged("FileType");
      }
    }

    public int UploaderID
    {
      get
      {
        return m_UploaderID;
      }
      set
      {
        m_UploaderID = value;
        OnPropertyChanged("UploaderID");
      }
    }

    /// <summary>
    /// Nullable, so an attachment with no recorded upload time holds null rather than
    /// DateTime.MinValue.
    /// </summary>
    public DateTime? UploadTime
    {
      get
      {
        return m_UploadTime;
      }
      set
      {
        m_UploadTime = value;
        OnPropertyChanged("UploadTime");
      }
    }

    public string Comments
    {
      get
      {
        return m_Comments;
      }
      set
      {
        m_Comments = value;
        OnPropertyChanged("Comments");
      }
    }

    /// <summary>
    /// Defaults to false, so a new attachment is not defunct until set.
    /// </summary>
    public bool Defunct
    {
      get
      {
        return m_Defunct;
      }
      set
      {
        m_Defunct = value;
        OnPropertyChanged("Defunct");
      }
    }
    #endregion

    #region eAttachment Method

    /// <summary>
    /// Sets ResourceDescriptor, FileName, FileType and Comments to empty strings; AttachmentID,
    /// FileSize and UploaderID start at 0 and UploadTime at null.
    /// </summary>
    public eAttachment()
    {
      this.ResourceDescriptor = string.Empty;
      this.FileName = string.Empty;
      this.FileType = string.Empty;
      this.Comments = string.Empty;
    }

    #endregion
  }
}
