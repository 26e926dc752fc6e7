/*
 * Holds one decimal Amount tied to a TxID, LineNumber and TaxID, and raises PropertyChanged with
 * the property's name after each assignment. It has the same four members and the same behaviour
 * as eTxDetailTax.
 */
using System.ComponentModel;

namespace evlalin
{
  public class eTxDetailEcoFeeTax : INotifyPropertyChanged
  {
    private int m_TxID;
    private int m_LineNumber;
    private int m_TaxID;
    private decimal m_Amount;

    /// <summary>
    /// The null test keeps an assignment from throwing when no handler is attached.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName)
    { 
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    /// <summary>
    /// TxID, LineNumber and TaxID all carry PrimaryKey; Amount does not.
    /// </summary>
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
    public int LineNumber
    {
      get { return m_LineNumber; }
      set { 
        m_LineNumber = value;
        OnPropertyChanged("LineNumber"); 
      }
    }

    [PrimaryKey]
    public int TaxID
    {
      get { return m_TaxID; }
      set { 
        m_TaxID = value;
        OnPropertyChanged("TaxID"); 
      }
    }

    public decimal Amount
    {
      get { return m_Amount; }
      set { 
        m_Amount = value;
        OnPropertyChanged("Amount"); 
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
