/*
 * Holds one titled, ordered section of a TxID, keyed by TxID and TxSectionID. It carries its own
 * subtotal, discount, eco fee, tax, cost and total figures plus display and percentage settings.
 * Each value is stored exactly as assigned and announced through PropertyChanged; the class
 * computes none of its figures from the others.
 */
using System.ComponentModel;

namespace evlalin
{
  public class eTxSection : INotifyPropertyChanged
  {
    private int m_TxID;
    private int m_TxSectionID;
    private string m_Title;
    /// <summary>
    /// SortOrder is a plain int; nothing here keeps it unique or contiguous across sections.
    /// </summary>
    private int m_SortOrder;
    /// <summary>
    /// SubTotalBeforeDiscount, Discount, SubTotal, EcoFees, Taxes, Cost and Total are independent
    /// decimals. For example, setting Discount to 10 on a section with SubTotal 100 leaves SubTotal
    /// at 100.
    /// </summary>
    private decimal m_SubTotalBeforeDiscount;
    private decimal m_Discount;
    private decimal m_SubTotal;
    private decimal m_EcoFees;
    private decimal m_Taxes;
    private decimal m_Cost;
    private decimal m_Total;
    /// <summary>
    /// Defaults to false on a new section; the flag only stores a choice and hides nothing by
    /// itself.
    /// </summary>
    private bool m_HidePrice;
    /// <summary>
    /// SectionDiscount is a second decimal next to Discount; the two are never reconciled in this
    /// class.
    /// </summary>
    private decimal m_SectionDiscount;
    /// <summary>
    /// Both percentages are ints, so only whole numbers fit: assigning a computed 12.5 needs an
    /// explicit cast and truncates to 12.
    /// </summary>
    private int m_DiscountPercentage;
    private int m_MarginPercentage;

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
    public int TxSectionID
    {
      get { return m_TxSectionID; }
      set { 
        m_TxSectionID = value;
        OnPropertyChanged("TxSectionID"); 
      }
    }

    public string Title
    {
      get { return m_Title; }
      set { 
        m_Title = value;
        OnPropertyChanged("Title"); 
      }
    }

    public int SortOrder
    {
      get { return m_SortOrder; }
      set { 
        m_SortOrder = value;
        OnPropertyChanged("SortOrder"); 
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

    public decimal SubTotal
    {
      get { return m_SubTotal; }
      set { 
        m_SubTotal = value;
        OnPropertyChanged("SubTotal"); 
      }
    }

    public decimal EcoFees
    {
      get { return m_EcoFees; }
      set { 
        m_EcoFees = value;
        OnPropertyChanged("EcoFees"); 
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

    public decimal Cost
    {
      get { return m_Cost; }
      set { 
        m_Cost = value;
        OnPropertyChanged("Cost"); 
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

    public bool HidePrice
    {
      get { return m_HidePrice; }
      set { 
        m_HidePrice = value;
        OnPropertyChanged("HidePrice"); 
      }
    }

    public decimal SectionDiscount
    {
      get { return m_SectionDiscount; }
      set { 
        m_SectionDiscount = value;
        OnPropertyChanged("SectionDiscount"); 
      }
    }

    public int DiscountPercentage
    {
      get { return m_DiscountPercentage; }
      set { 
        m_DiscountPercentage = value;
        OnPropertyChanged("DiscountPercentage"); 
      }
    }

    public int MarginPercentage
    {
      get { return m_MarginPercentage; }
      set { 
        m_MarginPercentage = value;
        OnPropertyChanged("MarginPercentage"); 
      }
    }

    /// <summary>
    /// Only Title needs a non-null start. No handler can be subscribed yet, so the setter's raise
    /// goes unheard.
    /// </summary>
    public eTxSection()
    {
      Title = string.Empty;
    }

    public event PropertyChangedEventHandler PropertyChanged;
  }
}
