/*
 * Carries one attachment record: its resource descriptor, id, file name, size and type, uploader
 * id and name, upload time, comments and a defunct flag. No property carries the PrimaryKey
 * attribute. Each setter stores the value and raises PropertyChanged with the property's name.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
  public class vAttachment: INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    private string m_ResourceDescriptor;
    public String ResourceDescriptor
    {
      get { return m_ResourceDescriptor; }
      set { m_ResourceDescriptor = value; OnPropertyChanged(nameof(ResourceDescriptor)); }
    }

    private Int32 m_AttachmentID;
    public Int32 AttachmentID
    {
      get { return m_AttachmentID; }
      set { m_AttachmentID = value; OnPropertyChanged(nameof(AttachmentID)); }
    }

    private string m_FileName;
    public String FileName
    {
      get { return m_FileName; }
      set { m_FileName = value; OnPropertyChanged(nameof(FileName)); }
    }

    /// <summary>
    /// FileSize is an Int32, so it holds at most 2,147,483,647. The class checks it against no
    /// limit, not even zero.
    /// </summary>
    private Int32 m_FileSize;
    public Int32 FileSize
    {
      get { return m_FileSize; }
      set { m_FileSize = value; OnPropertyChanged(nameof(FileSize)); }
    }

    private string m_FileType;
    public String FileType
    {
      get { return m_FileType; }
      set { m_FileType = value; OnPropertyChanged(nameof(FileType)); }
    }

    private Int32 m_UploaderID;
    public Int32 UploaderID
    {
      get { return m_UploaderID; }
      set { m_UploaderID = value; OnPropertyChanged(nameof(UploaderID)); }
    }

    private DateTime? m_UploadTime;
    public DateTime? UploadTime
    {
      get { return m_UploadTime; }
      set { m_UploadTime = value; OnPropertyChanged(nameof(UploadTime)); }
    }

    private string m_Comments;
    public String Comments
    {
      get { return m_Comments; }
      set { m_Comments = value; OnPropertyChanged(nameof(Comments)); }
    }

    /// <summary>
    /// Defunct is only a flag; setting it changes no other property.
    /// </summary>
    private bool m_Defunct;
    public bool Defunct
    {
      get { return m_Defunct; }
      set { m_Defunct = value; OnPropertyChanged(nameof(Defunct)); }
    }

    private string m_UploaderUserName;
    public String UploaderUserName
    {
      get { return m_UploaderUserName; }
      set { m_UploaderUserName = value; OnPropertyChanged(nameof(UploaderUserName)); }
    }

    /// <summary>
    /// Nothing is set here, so every string and UploadTime start as null, and the ids, size and
    /// flag start at 0 or false.
    /// </summary>
    public vAttachment()
    {
    }
  }
}
