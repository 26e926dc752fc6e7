/*
 * Carries per-store totals as four notifying properties: a store ID, a nullable start date, a
 * count and a decimal revenue amount. Each setter stores its value and then raises PropertyChanged
 * with the matching name, without checking whether the value changed.
 */
using System.ComponentModel;

using System;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Queue;
using Microsoft.WindowsAzure.Storage.Table;
using Newtonsoft.Json;

namespace evlalin {
  public class vStoreSum : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    int m_StoreID;
    public int StoreID
    {
      get { return m_StoreID; }
      set
      {
        m_StoreID = value;
        OnPropertyChanged("StoreID");
      }
    }

    /// <summary>
    /// Nullable, so a missing start date stays null rather than DateTime.MinValue.
    /// </summary>
    DateTime? m_StartDate;
    public DateTime? StartDate
    {
      get { return m_StartDate; }
      set
      {
        m_StartDate = value;
        OnPropertyChanged("StartDate");
      }
    }

    int m_NumberOfWO;
    public int NumberOfWO
    {
      get { return m_NumberOfWO; }
      set
      {
        m_NumberOfWO = value;
        OnPropertyChanged("NumberOfWO");
      }
    }

    /// <summary>
    /// Decimal keeps revenue sums exact in base ten. The value is 0 until set.
    /// </summary>
    decimal m_TotalRevenue;
    public decimal TotalRevenue
    {
      get { return m_TotalRevenue; }
      set
      {
        m_TotalRevenue = value;
        OnPropertyChanged("TotalRevenue");
      }
    }

  }

}
