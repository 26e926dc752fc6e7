using System;
using System.ComponentModel;

namespace evlalin
{
    /// <summary>
    /// Holds one line of a purchase, keyed by PurchaseID and Line, both marked PrimaryKey. The line
    /// records the stock item, the requested, received and back-ordered quantities, unit and total
    /// cost, a refurbished flag and the last receiving time. Setters only store and notify; none
    /// derives one value from another.
    /// </summary>
    public class ePurchaseDetail : INotifyPropertyChanged
    {
        #region OnPropertyChanged        
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
        #endregion


		private int m_PurchaseID;
		[PrimaryKey]
		public int PurchaseID 
		{
			get { return m_PurchaseID;}
			set 
			{
				m_PurchaseID = value;
				OnPropertyChanged("PurchaseID");
			}
		}

		/// <summary>
		/// Line is a short, so line numbers can go no higher than 32767.
		/// </summary>
		private short m_Line;
		[PrimaryKey]
		public short Line 
		{
			get { return m_Line;}
			set 
			{
				m_Line = value;
				OnPropertyChanged("Line");
			}
		}

		private int m_StockItemID;
		public int StockItemID 
		{
			get { return m_StockItemID;}
			set 
			{
				m_StockItemID = value;
				OnPropertyChanged("StockItemID");
			}
		}

		/// <summary>
		/// Quantities are double while costs are decimal, so quantity arithmetic can carry binary
		/// rounding that cost values do not.
		/// </summary>
		private double m_RequestQty;
		public double RequestQty 
		{
			get { return m_RequestQty;}
			set 
			{
				m_RequestQty = value;
				OnPropertyChanged("RequestQty");
			}
		}

		private double m_ReceivedQty;
		public double ReceivedQty 
		{
			get { return m_ReceivedQty;}
			set 
			{
				m_ReceivedQty = value;
				OnPropertyChanged("ReceivedQty");
			}
		}

		private double m_BackOrder;
		public double BackOrder 
		{
			get { return m_BackOrder;}
			set 
			{
				m_BackOrder = value;
				OnPropertyChanged("BackOrder");
			}
		}

		private decimal m_UnitCost;
		public decimal UnitCost 
		{
			get { return m_UnitCost;}
			set 
			{
				m_UnitCost = value;
				OnPropertyChanged("UnitCost");
			}
		}

		/// <summary>
		/// Cost is not computed from UnitCost and a quantity here. A caller that sets UnitCost to
		/// 2.50 and RequestQty to 4 must set Cost to 10.00 itself.
		/// </summary>
		private decimal m_Cost;
		public decimal Cost 
		{
			get { return m_Cost;}
			set 
			{
				m_Cost = value;
				OnPropertyChanged("Cost");
			}
		}

		private bool m_Refurbished;
		public bool Refurbished 
		{
			get { return m_Refurbished;}
			set 
			{
				m_Refurbished = value;
				OnPropertyChanged("Refurbished");
			}
		}

		private DateTime? m_LastReceivingTime;
		public DateTime? LastReceivingTime 
		{
			get { return m_LastReceivingTime;}
			set 
			{
				m_LastReceivingTime = value;
				OnPropertyChanged("LastReceivingTime");
			}
		}

		/// <summary>
		/// Nothing is initialised here, as the class has no strings. Numbers start at 0,
		/// Refurbished at false and LastReceivingTime at null.
		/// </summary>
		public ePurchaseDetail()
		{
		}
	}
}
