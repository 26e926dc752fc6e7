/*
 * Carries the detail of one tax within a tax code: IDs, the tax's name and number, its location
 * fields, a rate and a flag. Every setter writes the backing field and then notifies listeners
 * with the property name. No value is parsed, checked or derived.
 */
using System.ComponentModel;

using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using Microsoft.WindowsAzure.Storage.Queue;
using Microsoft.WindowsAzure.Storage.Table;
using Newtonsoft.Json;

namespace evlalin {
  public class vTaxCodeDetail : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
      }
    }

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

    /// <summary>
    /// TaxCodeID and TaxID are both stored as given. The class does not enforce that any
    /// combination of them is unique.
    /// </summary>
    int m_TaxID;
    public int TaxID
    {
      get { return m_TaxID; }
      set
      {
        m_TaxID = value;
        OnPropertyChanged("TaxID");
      }
    }

    string m_TaxName;
    public string TaxName
    {
      get { return m_TaxName; }
      set
      {
        m_TaxName = value;
        OnPropertyChanged("TaxName");
      }
    }

    /// <summary>
    /// Country, Province, County and City are independent strings, and each may be null.
    /// </summary>
    string m_Country;
    public string Country
    {
      get { return m_Country; }
      set
      {
        m_Country = value;
        OnPropertyChanged("Country");
      }
    }

    string m_Province;
    public string Province
    {
      get { return m_Province; }
      set
      {
        m_Province = value;
        OnPropertyChanged("Province");
      }
    }

    string m_County;
    public string County
    {
      get { return m_County; }
      set
      {
        m_County = value;
        OnPropertyChanged("County");
      }
    }

    string m_City;
    public string City
    {
      get { return m_City; }
      set
      {
        m_City = value;
        OnPropertyChanged("City");
      }
    }

    string m_TaxNumber;
    public string TaxNumber
    {
      get { return m_TaxNumber; }
      set
      {
        m_TaxNumber = value;
        OnPropertyChanged("TaxNumber");
      }
    }

    /// <summary>
    /// Stored as double, unlike the decimal money fields in the sibling classes, and the class
    /// neither scales nor range-checks it. Binary floating point cannot hold a value such as 0.05
    /// exactly, so sums of rates may carry tiny rounding differences.
    /// </summary>
    double m_TaxRate;
    public double TaxRate
    {
      get { return m_TaxRate; }
      set
      {
        m_TaxRate = value;
        OnPropertyChanged("TaxRate");
      }
    }

    string m_TaxCodeName;
    public string TaxCodeName
    {
      get { return m_TaxCodeName; }
      set
      {
        m_TaxCodeName = value;
        OnPropertyChanged("TaxCodeName");
      }
    }

    /// <summary>
    /// A plain bool that is false until assigned.
    /// </summary>
    bool m_ForItem;
    public bool ForItem
    {
      get { return m_ForItem; }
      set
      {
        m_ForItem = value;
        OnPropertyChanged("ForItem");
      }
    }

  }

}
