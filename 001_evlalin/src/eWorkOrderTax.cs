/*
 * Holds one tax line on a work order, keyed by WorkOrderID and TaxID, with a rate, a taxable
 * amount and a tax amount. Each assignment raises PropertyChanged.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
  public class eWorkOrderTax: INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }

    private Int32 m_WorkOrderID;
    [PrimaryKey]
    public Int32 WorkOrderID
    {
      get { return m_WorkOrderID; }
      set { m_WorkOrderID = value; OnPropertyChanged(nameof(WorkOrderID)); }
    }

    private Int32 m_TaxID;
    [PrimaryKey]
    public Int32 TaxID
    {
      get { return m_TaxID; }
      set { m_TaxID = value; OnPropertyChanged(nameof(TaxID)); }
    }

    /// <summary>
    /// TaxRate is a double while both amounts are decimal, so any arithmetic combining them needs
    /// an explicit cast. Nothing here computes TaxAmount from the other two; each value is stored
    /// as assigned.
    /// </summary>
    private double m_TaxRate;
    public double TaxRate
    {
      get { return m_TaxRate; }
      set { m_TaxRate = value; OnPropertyChanged(nameof(TaxRate)); }
    }

    private decimal m_TaxableAmount;
    public decimal TaxableAmount
    {
      get { return m_TaxableAmount; }
      set { m_TaxableAmount = value; OnPropertyChanged(nameof(TaxableAmount)); }
    }

    private decimal m_TaxAmount;
    public decimal TaxAmount
    {
      get { return m_TaxAmount; }
      set { m_TaxAmount = value; OnPropertyChanged(nameof(TaxAmount)); }
    }

    /// <summary>
    /// No strings to initialize; the ids and amounts start at 0.
    /// </summary>
    public eWorkOrderTax()
    {
    }
  }
}
