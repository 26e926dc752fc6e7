/*
 * Holds a Comment and an IsCreditDocumentationSubmit flag for a TxID and Revision pair, both
 * marked PrimaryKey, and raises PropertyChanged after each assignment.
 */
using System.ComponentModel;

namespace evlalin
{
  public class eTxDocumentation : INotifyPropertyChanged
  {
    private int m_TxID;
    private int m_Revision;  // Super or Credit rev at the time of submit 
    private string m_Comment;
    /// <summary>
    /// Defaults to false on a new instance until a caller sets it.
    /// </summary>
    private bool m_IsCreditDocumentationSubmit;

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
    public int Revision
    {
      get { return m_Revision; }
      set { 
        m_Revision = value;
        OnPropertyChanged("Revision"); 
      }
    }

    public string Comment
    {
      get { return m_Comment; }
      set { 
        // The setter accepts null, so Comment can still become null after construction.
        m_Comment = value;
        OnPropertyChanged("Comment"); 
      }
    }

    public bool IsCreditDocumentationSubmit
    {
      get { return m_IsCreditDocumentationSubmit; }
      set { 
        m_IsCreditDocumentationSubmit = value;
        OnPropertyChanged("IsCreditDocumentationSubmit"); 
      }
    }

    /// <summary>
    /// Starts Comment as empty rather than null. No handler can be attached yet, so the raise
    /// inside the setter reaches no one.
    /// </summary>
    public eTxDocumentation()
    {
      Comment = string.Empty;
    }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
