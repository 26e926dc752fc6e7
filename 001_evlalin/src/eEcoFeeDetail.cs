/*
 * Holds one record of six values and reports each change through INotifyPropertyChanged. Every
 * setter stores its value and then calls OnPropertyChanged with its own property name, so a bound
 * listener already sees the new value when the event arrives. No setter compares the old and new
 * values, so assigning 5 to Fee twice raises two events.
 */
using System;
using System.ComponentModel;

namespace evlalin
{
	public class eEcoFeeDetail: INotifyPropertyChanged
	{
		private int m_EcoFeeID; 
		private int m_LineNumber; 
		private string m_Province; 
		private decimal m_Fee; 
		private DateTime? m_UpdateDate; 
		private string m_NetsuiteID; 

		public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// Raises PropertyChanged only when at least one handler is attached. Calling a null
		/// delegate would throw, so with no handler a setter just stores its value.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[PrimaryKey()]
		public int EcoFeeID
		{
			get
			{
				return m_EcoFeeID;
			}
			set
			{
				m_EcoFeeID = value;
				OnPropertyChanged("EcoFeeID");
			}
		}
		[PrimaryKey()]
		public int LineNumber
		{
			get
			{
				return m_LineNumber;
			}
			set
			{
				m_LineNumber = value;
				OnPropertyChanged("LineNumber");
			}
		}
		public string Province
		{
			get
			{
				return m_Province;
			}
			set
			{
				m_Province = value;
				OnPropertyChanged("Province");
			}
		}
		public decimal Fee
		{
			get
			{
				return m_Fee;
			}
			set
			{
				m_Fee = value;
				OnPropertyChanged("Fee");
			}
		}
		public DateTime? UpdateDate
		{
			get
			{
				return m_UpdateDate;
			}
			set
			{
				m_UpdateDate = value;
				OnPropertyChanged("UpdateDate");
			}
		}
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

		public eEcoFeeDetail()
		{
			Province = String.Empty;
			NetsuiteID = String.Empty;
		}
	}
}
