/*
 * Holds two decimal amounts, Amount and SmsAmount, for a TxID and TaxID pair, both marked
 * PrimaryKey, and raises PropertyChanged after each assignment.
 */
using System.ComponentModel;

namespace evlalin
{
  public class eTxTax : INotifyPropertyChanged
  {
    private int m_TxID;
    private int m_TaxID;
    private decimal m_Amount;
    /// <summary>
    /// SmsAmount is stored beside Amount with no relation enforced; both default to 0.
    /// </summary>
    private decimal m_SmsAmount;

    protected virtual void OnPropertyChanged(string propertyName)
    { 
      // Skipping the call when the event is null avoids a NullReferenceException for objects with
      // no listeners.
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

    public decimal SmsAmount
    {
      get { return m_SmsAmount; }
      set { 
        m_SmsAmount = value;
        OnPropertyChanged("SmsAmount"); 
      }
    }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
