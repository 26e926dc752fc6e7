/*
 * Counts terminals of one TerminalType under a TxSaasID, which shares its name with the key of
 * eTxSaas. Both properties are marked PrimaryKey, and the setters raise PropertyChanged.
 */
using System.ComponentModel;

namespace evlalin
{
  public class eTxSaasTerminal : INotifyPropertyChanged
  {
    private int m_TxSaasID;
    private string m_TerminalType;
    /// <summary>
    /// Qty defaults to 0 and accepts negative numbers.
    /// </summary>
    private int m_Qty;

    protected virtual void OnPropertyChanged(string propertyName)
    { 
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    [PrimaryKey]
    public int TxSaasID
    {
      get { return m_TxSaasID; }
      set { 
        m_TxSaasID = value;
        OnPropertyChanged("TxSaasID"); 
      }
    }

    [PrimaryKey]
    public string TerminalType
    {
      get { return m_TerminalType; }
      set { 
        m_TerminalType = value;
        OnPropertyChanged("TerminalType"); 
      }
    }

    public int Qty
    {
      get { return m_Qty; }
      set { 
        m_Qty = value;
        OnPropertyChanged("Qty"); 
      }
    }

    /// <summary>
    /// TerminalType starts empty, not null, though its setter still accepts null later.
    /// </summary>
    public eTxSaasTerminal()
    {
      TerminalType = string.Empty;
    }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
