/*
 * Describes an item as offered by one supplier: identifiers and names, cost in two currencies,
 * pricing, warranty, tax and fee references, promotion terms, timestamps and a priority. Each
 * property setter stores the new value and then raises PropertyChanged under the property's own
 * name. No member derives or validates anything. Bound consumers get a notification for every
 * assignment, including one that repeats the current value, so code that assigns all properties
 * raises one event per property.
 */
using System.ComponentModel;

using System;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Queue;
using Microsoft.WindowsAzure.Storage.Table;
using Newtonsoft.Json;

namespace evlalin {
  public class vSupplierItem : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    /// <summary>
    /// The sender is always this instance, which lets one handler serve several objects.
    /// </summary>
    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    int m_ItemID;
    public int ItemID
    {
      get { return m_ItemID; }
      set
      {
        m_ItemID = value;
        OnPropertyChanged("ItemID");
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

    /// <summary>
    /// The cost fields hold whatever is assigned. UnitCostUSD and UnitCostCAD are not linked by any
    /// rate.
    /// </summary>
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

    /// <summary>
    /// Warranty is a bare int; the class attaches no unit to it.
    /// </summary>
    int m_Warranty;
    public int Warranty
    {
      get { return m_Warranty; }
      set
      {
        m_Warranty = value;
        OnPropertyChanged("Warranty");
      }
    }

    /// <summary>
    /// TaxCodeID and EcoFeeID are integer references that default to 0. Nothing in this class
    /// resolves them.
    /// </summary>
    int m_TaxCodeID;
    public int TaxCodeID
    {
      get { return m_TaxCodeID; }
      set
      {
        m_TaxCodeID = value;
        OnPropertyChanged("TaxCodeID");
      }
    }

    int m_EcoFeeID;
    public int EcoFeeID
    {
      get { return m_EcoFeeID; }
      set
      {
        m_EcoFeeID = value;
        OnPropertyChanged("EcoFeeID");
      }
    }

    DateTime? m_CreatedTime;
    public DateTime? CreatedTime
    {
      get { return m_CreatedTime; }
      set
      {
        m_CreatedTime = value;
        OnPropertyChanged("CreatedTime");
      }
    }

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

    /// <summary>
    /// PromoCost and PromoExpiry are separate properties. The class never compares the expiry with
    /// the current time, so an expiry in the past leaves PromoCost as it was.
    /// </summary>
    decimal m_PromoCost;
    public decimal PromoCost
    {
      get { return m_PromoCost; }
      set
      {
        m_PromoCost = value;
        OnPropertyChanged("PromoCost");
      }
    }

    DateTime? m_PromoExpiry;
    public DateTime? PromoExpiry
    {
      get { return m_PromoExpiry; }
      set
      {
        m_PromoExpiry = value;
        OnPropertyChanged("PromoExpiry");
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

    /// <summary>
    /// Only a stored flag; no cost property reads it.
    /// </summary>
    bool m_IsVariableCost;
    public bool IsVariableCost
    {
      get { return m_IsVariableCost; }
      set
      {
        m_IsVariableCost = value;
        OnPropertyChanged("IsVariableCost");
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

    /// <summary>
    /// SupplierName is stored beside SupplierID, but nothing keeps the two consistent.
    /// </summary>
    string m_SupplierName;
    public string SupplierName
    {
      get { return m_SupplierName; }
      set
      {
        m_SupplierName = value;
        OnPropertyChanged("SupplierName");
      }
    }

    /// <summary>
    /// An int that defaults to 0; the class does no ordering by it.
    /// </summary>
    int m_ItemPriority;
    public int ItemPriority
    {
      get { return m_ItemPriority; }
      set
      {
        m_ItemPriority = value;
        OnPropertyChanged("ItemPriority");
      }
    }

  }

}
