/*
 * Holds a currency record keyed by its CurrencyCode string through the PrimaryKey attribute, with
 * an exchange rate, a country and an external ID string. Setters raise PropertyChanged, and the
 * constructor replaces null strings with empty ones.
 */
using System.ComponentModel;

namespace evlalin
{
	public class eCurrency : INotifyPropertyChanged
	{

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		private string m_CurrencyCode;
		[PrimaryKey]
		public string CurrencyCode
		{
			get
			{
				return m_CurrencyCode;
			}
			set
			{
				m_CurrencyCode = value;
				OnPropertyChanged("CurrencyCode");
			}
		}

		/// <summary>
		/// A double, so combining it with a decimal amount needs an explicit cast in either
		/// direction. It stays 0 until set.
		/// </summary>
		private double m_ExchangeRate;
		public double ExchangeRate
		{
			get
			{
				return m_ExchangeRate;
			}
			set
			{
				m_ExchangeRate = value;
				OnPropertyChanged("ExchangeRate");
			}
		}

		private string m_Country;
		public string Country
		{
			get
			{
				return m_Country;
			}
			set
			{
				m_Country = value;
				OnPropertyChanged("Country");
			}
		}

		private string m_NetsuiteID;
		public string NetsuiteID
		{
			get
			{
				return m_NetsuiteID;
			}
			set
			{
				m_NetsuiteID = value;
				OnPropertyChanged("NetsuiteID");
			}
		}

		public eCurrency()
		{
			this.CurrencyCode = string.Empty;
			this.Country = string.Empty;
			this.NetsuiteID = string.Empty;
		}

	}

}
