/*
 * Holds one eTxSaas entry carrying a TxID, a Revision, a plan id and name, term months, counts and
 * unit prices for lanes, back office and tableside ordering, tax, discount and totals. Every
 * figure is stored as assigned, and nothing here multiplies counts by prices or sums totals. Each
 * setter raises PropertyChanged after storing.
 */
using System.ComponentModel;

namespace evlalin
{
  public class eTxSaas : INotifyPropertyChanged
  {
    /// <summary>
    /// TxSaasID is the only property marked PrimaryKey; TxID and Revision carry no attribute, and
    /// nothing here stops two entries holding the same TxID and Revision.
    /// </summary>
    private int m_TxSaasID;
    private int m_TxID;
    private int m_Revision;
    private int m_SaasPlanID;
    private string m_PlanName;
    private int m_MonthsOfTerm;
    /// <summary>
    /// Lanes, BackOfficeLanes and TablesideOrdering are int counts with prices in matching decimal
    /// fields; the setters accept 0 or negative counts.
    /// </summary>
    private int m_Lanes;
    private decimal m_PricePerLane;
    /// <summary>
    /// SubTotal, SubTotalBeforeDiscount, Discount, Taxes and Total are independent stored decimals.
    /// For example, changing Lanes from 2 to 3 leaves SubTotal unchanged until a caller sets it.
    /// </summary>
    private decimal m_SubTotal;
    /// <summary>
    /// TaxCodeID is a bare id; Taxes is not derived from it here.
    /// </summary>
    private int m_TaxCodeID;
    private decimal m_Taxes;
    private decimal m_SubTotalBeforeDiscount;
    private decimal m_Discount;
    private decimal m_Total;
    /// <summary>
    /// CostRatio is a double, unlike the decimal money fields, so a value such as 0.1 is held as
    /// the nearest binary fraction rather than exactly.
    /// </summary>
    private double m_CostRatio;
    private int m_BackOfficeLanes;
    private decimal m_PricePerBackOffice;
    /// <summary>
    /// QtyOfMonthFree and MonthsOfTerm are separate ints; nothing checks that the free months fit
    /// within the term.
    /// </summary>
    private int m_QtyOfMonthFree;
    private int m_TablesideOrdering;
    private decimal m_PricePerTablesideOrdering;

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

    public int TxID
    {
      get { return m_TxID; }
      set { 
        m_TxID = value;
        OnPropertyChanged("TxID"); 
      }
    }

    public int Revision
    {
      get { return m_Revision; }
      set { 
        m_Revision = value;
        OnPropertyChanged("Revision"); 
      }
    }

    public int SaasPlanID
    {
      get { return m_SaasPlanID; }
      set { 
        m_SaasPlanID = value;
        OnPropertyChanged("SaasPlanID"); 
      }
    }

    public string PlanName
    {
      get { return m_PlanName; }
      set { 
        m_PlanName = value;
        OnPropertyChanged("PlanName"); 
      }
    }

    public int MonthsOfTerm
    {
      get { return m_MonthsOfTerm; }
      set { 
        m_MonthsOfTerm = value;
        OnPropertyChanged("MonthsOfTerm"); 
      }
    }

    public int Lanes
    {
      get { return m_Lanes; }
      set { 
        m_Lanes = value;
        OnPropertyChanged("Lanes"); 
      }
    }

    public decimal PricePerLane
    {
      get { return m_PricePerLane; }
      set { 
        m_PricePerLane = value;
        OnPropertyChanged("PricePerLane"); 
      }
    }

    public decimal SubTotal
    {
      get { return m_SubTotal; }
      set { 
        m_SubTotal = value;
        OnPropertyChanged("SubTotal"); 
      }
    }

    public int TaxCodeID
    {
      get { return m_TaxCodeID; }
      set { 
        m_TaxCodeID = value;
        OnPropertyChanged("TaxCodeID"); 
      }
    }

    public decimal Taxes
    {
      get { return m_Taxes; }
      set { 
        m_Taxes = value;
        OnPropertyChanged("Taxes"); 
      }
    }

    public decimal SubTotalBeforeDiscount
    {
      get { return m_SubTotalBeforeDiscount; }
      set { 
        m_SubTotalBeforeDiscount = value;
        OnPropertyChanged("SubTotalBeforeDiscount"); 
      }
    }

    public decimal Discount
    {
      get { return m_Discount; }
      set { 
        m_Discount = value;
        OnPropertyChanged("Discount"); 
      }
    }

    public decimal Total
    {
      get { return m_Total; }
      set { 
        m_Total = value;
        OnPropertyChanged("Total"); 
      }
    }

    public double CostRatio
    {
      get { return m_CostRatio; }
      set { 
        m_CostRatio = value;
        OnPropertyChanged("CostRatio"); 
      }
    }

    public int BackOfficeLanes
    {
      get { return m_BackOfficeLanes; }
      set { 
        m_BackOfficeLanes = value;
        OnPropertyChanged("BackOfficeLanes"); 
      }
    }

    public decimal PricePerBackOffice
    {
      get { return m_PricePerBackOffice; }
      set { 
        m_PricePerBackOffice = value;
        OnPropertyChanged("PricePerBackOffice"); 
      }
    }

    public int QtyOfMonthFree
    {
      get { return m_QtyOfMonthFree; }
      set { 
        m_QtyOfMonthFree = value;
        OnPropertyChanged("QtyOfMonthFree"); 
      }
    }

    public int TablesideOrdering
    {
      get { return m_TablesideOrdering; }
      set { 
        m_TablesideOrdering = value;
        OnPropertyChanged("TablesideOrdering"); 
      }
    }

    public decimal PricePerTablesideOrdering
    {
      get { return m_PricePerTablesideOrdering; }
      set { 
        m_PricePerTablesideOrdering = value;
        OnPropertyChanged("PricePerTablesideOrdering"); 
      }
    }

    /// <summary>
    /// PlanName is the only string property, so it is the only one set here; the numeric fields
    /// keep their defaults of 0.
    /// </summary>
    public eTxSaas()
    {
      PlanName = string.Empty;
    }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
