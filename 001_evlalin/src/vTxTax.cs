/*
 * Holds one tax line tied to a transaction: an amount, a separate SMS amount, the tax's name,
 * number and rate, and raises PropertyChanged each time a property is set.
 */
using System.ComponentModel;
using System.Data.SqlClient;
using System.Data.Odbc; 

namespace evlalin
{
	public class vTxTax : INotifyPropertyChanged
	{

		#region builder
		private int m_TxID;
		private int m_TaxID;
		private decimal m_Amount;
		private decimal m_SmsAmount;
		private string m_TaxName;
		private string m_TaxNumber;
		/// <summary>
		/// TaxRate is double while Amount and SmsAmount are decimal; neither amount is computed
		/// from the rate here.
		/// </summary>
		private double m_TaxRate;
		#endregion

		#region events
		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Each setter calls this after storing its value; with no subscribers nothing further
		/// happens.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion

		#region public properties
		public int TxID { get { return m_TxID; } set { m_TxID = value; OnPropertyChanged("TxID"); } }
		/// <summary>
		/// TxID and TaxID are plain ints with no link enforced between them.
		/// </summary>
		public int TaxID { get { return m_TaxID; } set { m_TaxID = value; OnPropertyChanged("TaxID"); } }
		public decimal Amount { get { return m_Amount; } set { m_Amount = value; OnPropertyChanged("Amount"); } }
		public decimal SmsAmount { get { return m_SmsAmount; } set { m_SmsAmount = value; OnPropertyChanged("SmsAmount"); } }
		public string TaxName { get { return m_TaxName; } set { m_TaxName = value; OnPropertyChanged("TaxName"); } }
		public string TaxNumber { get { return m_TaxNumber; } set { m_TaxNumber = value; OnPropertyChanged("TaxNumber"); } }
		public double TaxRate { get { return m_TaxRate; } set { m_TaxRate = value; OnPropertyChanged("TaxRate"); } }
		#endregion

	}
}
