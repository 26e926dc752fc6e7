/*
 * Describes a stock item paired with a substitute item, together with the substitute's naming,
 * sourcing, pricing and cost details. Every property follows one pattern: a private field, a
 * getter that returns it, and a setter that writes it and then raises PropertyChanged with the
 * property's name. Each assignment therefore produces exactly one notification. Prices and costs
 * are decimal, dates are nullable, and no property constrains another; for instance, UnitCostUSD
 * and UnitCostCAD are stored separately and nothing converts one into the other.
 */
using System.ComponentModel;

using System;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Queue;
using Microsoft.WindowsAzure.Storage.Table;
using Newtonsoft.Json;

namespace evlalin {
  public class vSubstituteStockItem : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// Tests the event for null before raising it. With no subscribers, assignments only update
    /// fields.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    /// <summary>
    /// StockItemID and SubstituteStockItemID are two separate ints. The class allows them to be
    /// equal and checks neither.
    /// </summary>
    int m_StockItemID;
    public int StockItemID
    {
      get { return m_StockItemID; }
      set
      {
        m_StockItemID = value;
        OnPropertyChanged("StockItemID");
      }
    }

    int m_SubstituteStockItemID;
    public int SubstituteStockItemID
    {
      get { return m_SubstituteStockItemID; }
      set
      {
        m_SubstituteStockItemID = value;
        OnPropertyChanged("SubstituteStockItemID");
      }
    }

    string m_ItemName;
    public string ItemName
    {
      get { return m_ItemName; }
      set
      {
        m_ItemName = value;
        OnPropertyChanged("ItemName");
      }
    }

    string m_ItemShortName;
    public string ItemShortName
    {
      get { return m_ItemShortName; }
      set
      {
        m_ItemShortName = value;
        OnPropertyChanged("ItemShortName");
      }
    }

    string m_PartNumber;
    public string PartNumber
    {
      get { return m_PartNumber; }
      set
      {
        m_PartNumber = value;
        OnPropertyChanged("PartNumber");
      }
    }

    string m_Source;
    public string Source
    {
      get { return m_Source; }
      set
      {
        m_Source = value;
        OnPropertyChanged("Source");
      }
    }

    string m_Manufacturer;
    public string Manufacturer
    {
      get { return m_Manufacturer; }
      set
      {
        m_Manufacturer = value;
        OnPropertyChanged("Manufacturer");
      }
    }

    string m_Status;
    public string Status
    {
      get { return m_Status; }
      set
      {
        m_Status = value;
        OnPropertyChanged("Status");
      }
    }

    /// <summary>
    /// UnitPrice, MSRP, SwapPrice and ReplacementPrice are independent decimals; setting one never
    /// recalculates the others.
    /// </summary>
    decimal m_UnitPrice;
    public decimal UnitPrice
    {
      get { return m_UnitPrice; }
      set
      {
        m_UnitPrice = value;
        OnPropertyChanged("UnitPrice");
      }
    }

    decimal m_UnitCostUSD;
    public decimal UnitCostUSD
    {
      get { return m_UnitCostUSD; }
      set
      {
        m_UnitCostUSD = value;
        OnPropertyChanged("UnitCostUSD");
      }
    }

    decimal m_UnitCostCAD;
    public decimal UnitCostCAD
    {
      get { return m_UnitCostCAD; }
      set
      {
        m_UnitCostCAD = value;
        OnPropertyChanged("UnitCostCAD");
      }
    }

    /// <summary>
    /// Null means no cost update time was recorded. Setting this property does not touch the cost
    /// fields.
    /// </summary>
    DateTime? m_CostLastUpdate;
    public DateTime? CostLastUpdate
    {
      get { return m_CostLastUpdate; }
      set
      {
        m_CostLastUpdate = value;
        OnPropertyChanged("CostLastUpdate");
      }
    }

    decimal m_MSRP;
    public decimal MSRP
    {
      get { return m_MSRP; }
      set
      {
        m_MSRP = value;
        OnPropertyChanged("MSRP");
      }
    }

    int m_SupplierID;
    public int SupplierID
    {
      get { return m_SupplierID; }
      set
      {
        m_SupplierID = value;
        OnPropertyChanged("SupplierID");
      }
    }

    string m_ItemType;
    public string ItemType
    {
      get { return m_ItemType; }
      set
      {
        m_ItemType = value;
        OnPropertyChanged("ItemType");
      }
    }

    /// <summary>
    /// A plain flag that defaults to false; no other member of the class reads it.
    /// </summary>
    bool m_Serialized;
    public bool Serialized
    {
      get { return m_Serialized; }
      set
      {
        m_Serialized = value;
        OnPropertyChanged("Serialized");
      }
    }

    decimal m_SwapPrice;
    public decimal SwapPrice
    {
      get { return m_SwapPrice; }
      set
      {
        m_SwapPrice = value;
        OnPropertyChanged("SwapPrice");
      }
    }

    decimal m_ReplacementPrice;
    public decimal ReplacementPrice
    {
      get { return m_ReplacementPrice; }
      set
      {
        m_ReplacementPrice = value;
        OnPropertyChanged("ReplacementPrice");
      }
    }

    /// <summary>
    /// Stored only as a string; the class does not check that the file exists.
    /// </summary>
    string m_ImageFileName;
    public string ImageFileName
    {
      get { return m_ImageFileName; }
      set
      {
        m_ImageFileName = value;
        OnPropertyChanged("ImageFileName");
      }
    }

  }

}
